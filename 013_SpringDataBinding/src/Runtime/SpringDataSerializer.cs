using System;
using System.IO;

namespace Spring.DataBinding
{
    /// <summary>
    /// Hands out pooled units that turn a message into bytes and back.
    /// </summary>
    public class SpringDataSerializer
    {
        static BaseSerializer_Manager<SpringDataSerializerUnit> FreeUnits = new BaseSerializer_Manager<SpringDataSerializerUnit>();

        /// <summary>
        /// Also fills the serializer tables from any data assembly loaded since the last call.
        /// </summary>
        public static SpringDataSerializerUnit GetSerialzerUnit()
        {
            InternalSpringDataSerializer.InitializeManagers();
            return (SpringDataSerializerUnit)FreeUnits.GetFreeWorker();
        }

        public static void RecycleSerialzerUnit(SpringDataSerializerUnit inUnit)
        {
            FreeUnits.RecycleWorker(inUnit);
        }
    }

    /// <summary>
    /// One unit serves one call at a time; its write buffer is reused between calls.
    /// </summary>
    public class SpringDataSerializerUnit
    {
        MemoryStream WriteStream = new MemoryStream();

        /// <summary>
        /// Writes inData with the worker registered for T. The bytes carry no type header.
        /// </summary>
        public SpringDataSerializerUnit DoSerialize<T>(ref byte[] outData, BaseSerializableData inData)
        {
            WriteStream.SetLength(0);
            BinaryWriter LocalWriter = new BinaryWriter(WriteStream);
            Utils.SerializeWithWorker<T>(ref LocalWriter, (T)(object)inData);
            LocalWriter.Flush();
            outData = WriteStream.ToArray();
            return this;
        }

        /// <summary>
        /// outSuccess is true only when the bytes read as T to the last byte, so the bytes of
        /// another message (an ErrorDataPacket, say) do not pass for a T.
        /// </summary>
        public SpringDataSerializerUnit DoDeserialize<T>(ref byte[] inData, out T outData, out bool outSuccess)
        {
            outData = default(T);
            outSuccess = false;
            try
            {
                MemoryStream LocalStream = new MemoryStream(inData, false);
                BinaryReader LocalReader = new BinaryReader(LocalStream);
                outData = Utils.DeserializeWithWorker<T>(ref LocalReader);
                outSuccess = LocalStream.Position == LocalStream.Length;
            }
            catch (Exception)
            {
                outSuccess = false;
            }
            return this;
        }

        public SpringDataSerializerUnit DoDeserialize<T>(ref byte[] inData, out T outData)
        {
            return DoDeserialize<T>(ref inData, out outData, out bool LocalSuccess);
        }
    }
}
