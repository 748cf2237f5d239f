using System;
using System.IO;
using System.Text;

namespace GalvoVio
{
    /// <summary>
    /// Writes a save into a stream the game hands in. Every value is preceded by its tag, which the
    /// matching Reader call checks, so a save that is read in another order fails at once. The
    /// stream stays open; the game flushes and closes it.
    /// </summary>
    public class Writer
    {
        private BinaryWriter binarywriter;

        public Writer(Stream stream)
        {
            binarywriter = new BinaryWriter(stream, Encoding.UTF8, true);
        }

        public void WriteInt(string tag, int value)
        {
            binarywriter.Write(tag);
            binarywriter.Write(value);
        }

        public void WriteInt32(string tag, int value)
        {
            WriteInt(tag, value);
        }

        public void WriteBool(string tag, bool value)
        {
            binarywriter.Write(tag);
            binarywriter.Write(value);
        }

        public void WriteByte(string tag, byte value)
        {
            binarywriter.Write(tag);
            binarywriter.Write(value);
        }

        /// <summary>
        /// A null string is kept as null: a flag says whether text follows.
        /// </summary>
        public void WriteString(string tag, string value)
        {
            binarywriter.Write(tag);
            binarywriter.Write(value != null);
            if (value != null)
            {
                binarywriter.Write(value);
            }
        }

        /// <summary>
        /// Kept with its Kind (DateTime.ToBinary).
        /// </summary>
        public void WriteDateTime(string tag, DateTime value)
        {
            binarywriter.Write(tag);
            binarywriter.Write(value.ToBinary());
        }

        // The loaders read these back with ReadInt and ReadString.
        public void Write(string tag, int value)
        {
            WriteInt(tag, value);
        }

        public void Write(string tag, string value)
        {
            WriteString(tag, value);
        }
    }
}
