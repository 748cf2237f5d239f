/*
 * Holds one received message as five strings and moves it between memory and two storage formats:
 * a GalvoVio writer and reader that tag every field with the same "p" key, and a System.IO binary
 * writer and reader. Each save method and its matching reading constructor handle the fields in
 * one fixed order (MessageUID, SenderUID, PixMessageType, PayLoadHeading, PayLoad), so adding or
 * reordering a field means changing both sides together.
 */
namespace BrasaVel.PixBox.Messages
{
    public class LocalRecievedPixMessage
    {
        public string MessageUID;
        public string SenderUID;
        public string PixMessageType;
        public string PayLoadHeading;
        public string PayLoad;


        public LocalRecievedPixMessage(string _MessageUID, string _SenderUID, string _PixMessageType, string _PyLoadHading, string _PayLoad)
        {
            MessageUID = _MessageUID;
            SenderUID = _SenderUID;
            PixMessageType = _PixMessageType;
            PayLoadHeading = _PyLoadHading;
            PayLoad = _PayLoad;
        }


        /// <summary>
        /// Copies the five string references; strings are immutable, so the copy and the source
        /// share no state that either one can change.
        /// </summary>
        public LocalRecievedPixMessage(LocalRecievedPixMessage deepcopythis)
        {
            MessageUID = deepcopythis.MessageUID;
            SenderUID = deepcopythis.SenderUID;
            PixMessageType = deepcopythis.PixMessageType;
            PayLoadHeading = deepcopythis.PayLoadHeading;
            PayLoad = deepcopythis.PayLoad;
        }

        public void SaveLocalRecievedPixMessage(GalvoVio.Writer writer)
        {
            writer.WriteString("p", MessageUID);
            writer.WriteString("p", SenderUID);
            writer.WriteString("p", PixMessageType);
            writer.WriteString("p", PayLoadHeading);
            writer.WriteString("p", PayLoad);
        }

        public void SaveLocalRecievedPixMessage(System.IO.BinaryWriter binarywriter)
        {
            // BinaryWriter.Write(string) throws on a null string, so every field must be non-null
            // before saving in this format.
            binarywriter.Write(MessageUID);
            binarywriter.Write(SenderUID);
            binarywriter.Write(PixMessageType);
            binarywriter.Write(PayLoadHeading);
            binarywriter.Write(PayLoad);
        }
       

        public LocalRecievedPixMessage(GalvoVio.Reader reader)
        {
            reader.ReadString("p", ref MessageUID);
            reader.ReadString("p", ref SenderUID);
            reader.ReadString("p", ref PixMessageType);
            reader.ReadString("p", ref PayLoadHeading);
            reader.ReadString("p", ref PayLoad);
        }

        public LocalRecievedPixMessage(System.IO.BinaryReader binaryreader)
        {
            // Reads the length-prefixed strings back in the same order the binary save wrote them.
            MessageUID = binaryreader.ReadString();
            SenderUID = binaryreader.ReadString();
            PixMessageType = binaryreader.ReadString();
            PayLoadHeading = binaryreader.ReadString();
            PayLoad = binaryreader.ReadString();
        }
       
    }
}
