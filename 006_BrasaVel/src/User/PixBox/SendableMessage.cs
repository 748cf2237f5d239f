/*
 * Holds one outgoing message as a PixPackage together with its recipient and social type, built
 * either from a client message or from saved data. The save methods write the package's five
 * strings and then, depending on SocialManagerMain.VersionNumber, the recipient (version 13 and
 * up) and the social type (14 and up); the load methods read the same fields gated by the version
 * passed in, so data must be loaded with the version that was current when it was saved.
 */
using System;
using System.IO;
using Spring.Comms;
using SEngine.Utils;
using GalvoVio;
using Spring.DataBinding;
using Spring.DataBinding.Data;

namespace BrasaVel.User.PixBox
{
    public class SendableMessage
    { 
        public SocialType socialType;
        public PixPackage pxmessageToSend;
        public string SendToThisUser;

        /// <summary>
        /// Counts send attempts in the current session; neither save method writes it, so a loaded
        /// message starts at zero.
        /// </summary>
        public int AttemptsThisSession;
        public static int MaximumAttemptsPerSession = 10;

        public SendableMessage(BrasaVel.PixBox.Messages.SendableMessageFromClient sendablemessageDeepCopy)
        {
            pxmessageToSend = new PixPackage();
            pxmessageToSend.SID = sendablemessageDeepCopy.UsersSelvanexUID;
            // Each construction gets a fresh package id from UID.GetGUID, so building twice from
            // the same client message gives two distinct ids.
            pxmessageToSend.PPID = UID.GetGUID();
            pxmessageToSend.PT = sendablemessageDeepCopy.MessageType;
            pxmessageToSend.PLOH = sendablemessageDeepCopy.MessageHeading;
            pxmessageToSend.PLO = sendablemessageDeepCopy.MessagePayLoad;
            SendToThisUser = sendablemessageDeepCopy.SendToThisUser;
            socialType = sendablemessageDeepCopy.SocialType;
        }
        public SendableMessage()
        { }

        public SendableMessage(Reader reader, int VersionForLoad)
        {
            LoadSendableMessage(reader, VersionForLoad);
        }

        public SendableMessage(BinaryReader binaryreader, int VersionForLoad)
        {
            LoadSendableMessage(binaryreader, VersionForLoad);
        }


        public void SaveSendableMessage(Writer writer)
        {
            writer.WriteString("p", pxmessageToSend.SID);
            writer.WriteString("p", pxmessageToSend.PPID);
            writer.WriteString("p", pxmessageToSend.PT);
            writer.WriteString("p", pxmessageToSend.PLOH);
            writer.WriteString("p", pxmessageToSend.PLO);
            // Every field uses the same key, so LoadSendableMessage reads them by position and
            // must follow this order exactly.
            if(SocialManagerMain.VersionNumber >= 13)
            {
                writer.WriteString("p", SendToThisUser);
            }
            if (SocialManagerMain.VersionNumber >= 14)
            {
                writer.WriteInt32("p", (Int32)socialType);
            }
        }

        public void SaveSendableMessage(BinaryWriter binarywriter)
        {
            binarywriter.Write(pxmessageToSend.SID);
            binarywriter.Write(pxmessageToSend.PPID);
            binarywriter.Write(pxmessageToSend.PT);
            binarywriter.Write(pxmessageToSend.PLOH);
            binarywriter.Write(pxmessageToSend.PLO);
            if (SocialManagerMain.VersionNumber >= 13)
            {
                binarywriter.Write(SendToThisUser);
            }
            if (SocialManagerMain.VersionNumber >= 14)
            {
                binarywriter.Write((Int32)socialType);
            }
        }

        internal void LoadSendableMessage(Reader reader, int VersionForLoad)
        {
            pxmessageToSend = new PixPackage();
            string holdingstring = "";
            reader.ReadString("p", ref holdingstring);
            pxmessageToSend.SID = holdingstring;
            reader.ReadString("p", ref holdingstring);
            pxmessageToSend.PPID = holdingstring;
            reader.ReadString("p", ref holdingstring);
            pxmessageToSend.PT = holdingstring;
            reader.ReadString("p", ref holdingstring);
            pxmessageToSend.PLOH = holdingstring;
            reader.ReadString("p", ref holdingstring);
            pxmessageToSend.PLO = holdingstring;

            if (VersionForLoad >= 13)
            {
                // Below version 13 SendToThisUser is left unchanged.
                reader.ReadString("p", ref SendToThisUser);
            }
            // Below version 14 nothing is read and socialType becomes (SocialType)0.
            int intvalue = 0;
            if (VersionForLoad >= 14)
            {
                reader.ReadInt32("p", ref intvalue);
            }
            socialType = (SocialType)intvalue;
        }

        internal void LoadSendableMessage(BinaryReader binaryreader, int VersionForLoad)
        {            
            pxmessageToSend = new PixPackage();
            pxmessageToSend.SID = binaryreader.ReadString();
            pxmessageToSend.PPID = binaryreader.ReadString();
            pxmessageToSend.PT = binaryreader.ReadString();
            pxmessageToSend.PLOH = binaryreader.ReadString();
            pxmessageToSend.PLO = binaryreader.ReadString();            

            if (VersionForLoad >= 13)
            {
                SendToThisUser = binaryreader.ReadString();
            }
            // Below version 14 socialType keeps whatever value the object already had; for an
            // object built by the loading constructor that is the field's default, 0.
            if (VersionForLoad >= 14)
            {
                socialType = (SocialType) binaryreader.ReadInt32();
            }
        }

    }
}
