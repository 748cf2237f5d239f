using System;
using System.IO;
using System.Text;

namespace GalvoVio
{
    /// <summary>
    /// Reads a save written by Writer from a stream the game hands in. Each call must name the
    /// tag the value was written with; a different tag means the save and the loader have come
    /// apart, and InvalidDataException is thrown.
    /// </summary>
    public class Reader
    {
        private BinaryReader binaryreader;

        public Reader(Stream stream)
        {
            binaryreader = new BinaryReader(stream, Encoding.UTF8, true);
        }

        private void ReadTag(string tag)
        {
            string found = binaryreader.ReadString();
            if (found != tag)
            {
                throw new InvalidDataException("Reader expected tag \"" + tag + "\" but found \"" + found + "\"");
            }
        }

        public void ReadInt(string tag, ref int value)
        {
            ReadTag(tag);
            value = binaryreader.ReadInt32();
        }

        public void ReadInt32(string tag, ref int value)
        {
            ReadInt(tag, ref value);
        }

        public void ReadBool(string tag, ref bool value)
        {
            ReadTag(tag);
            value = binaryreader.ReadBoolean();
        }

        public void ReadByte(string tag, ref byte value)
        {
            ReadTag(tag);
            value = binaryreader.ReadByte();
        }

        public void ReadString(string tag, ref string value)
        {
            ReadTag(tag);
            value = binaryreader.ReadBoolean() ? binaryreader.ReadString() : null;
        }

        public DateTime ReadDateTime(string tag)
        {
            ReadTag(tag);
            return DateTime.FromBinary(binaryreader.ReadInt64());
        }
    }
}
