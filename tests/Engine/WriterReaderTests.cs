/*
 * Round-trips values through the engine's tagged Writer and Reader on a MemoryStream, and checks
 * that NumberObfiscatorV1 keeps its value across both save paths and through adds. Each Reader
 * call names the same tag its Writer call used, in the same order. The first test also expects the
 * reader to end exactly at the stream's length, so nothing written is left unread.
 */
using System;
using System.IO;
using GalvoVio;
using GalvoVio.Objects;
using Xunit;

namespace Tests.Engine
{
    public class WriterReaderTests
    {
        [Fact]
        public void EveryWrittenKindComesBackThroughReader()
        {
            var stream = new MemoryStream();
            var writer = new Writer(stream);
            DateTime when = new DateTime(2020, 5, 17, 8, 30, 0, DateTimeKind.Utc);
            writer.WriteInt("a", -42);
            writer.WriteInt32("b", 7);
            writer.WriteBool("c", true);
            writer.WriteString("d", "naïve");
            writer.WriteString("e", null);
            writer.WriteByte("f", 200);
            writer.WriteDateTime("g", when);
            // The generic Write with an int and then a string is expected to produce bytes that
            // ReadInt and ReadString accept under the same tags, as the last equality checks.
            writer.Write("h", 99);
            writer.Write("i", "via Write");

            // Rewinding matters because the reader starts at the stream's current position, which
            // is at the end after writing.
            stream.Position = 0;
            var reader = new Reader(stream);
            int i = 0, i32 = 0, w = 0;
            bool b = false;
            // none starts as "x" so the null check proves ReadString put null back rather than
            // leaving the variable unchanged.
            string s = null, none = "x", ws = null;
            byte by = 0;
            reader.ReadInt("a", ref i);
            reader.ReadInt32("b", ref i32);
            reader.ReadBool("c", ref b);
            reader.ReadString("d", ref s);
            reader.ReadString("e", ref none);
            reader.ReadByte("f", ref by);
            DateTime back = reader.ReadDateTime("g");
            reader.ReadInt("h", ref w);
            reader.ReadString("i", ref ws);

            Assert.Equal((-42, 7, true, "naïve", (string)null, (byte)200), (i, i32, b, s, none, by));
            Assert.Equal(when, back);
            // Kind is checked on its own because DateTime equality compares ticks only, so a value
            // read back as Local or Unspecified would still pass the line above.
            Assert.Equal(DateTimeKind.Utc, back.Kind);
            Assert.Equal((99, "via Write"), (w, ws));
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void ReadingUnderAnotherTagThrows()
        {
            var stream = new MemoryStream();
            // Tag "s" is written and "e" is asked for; the mismatch is expected to raise
            // InvalidDataException rather than return the stored 1.
            new Writer(stream).WriteInt("s", 1);
            stream.Position = 0;
            int value = 0;
            Assert.Throws<InvalidDataException>(() => new Reader(stream).ReadInt("e", ref value));
        }

        [Fact]
        public void ObfiscatedNumberSurvivesBothSavePaths()
        {
            // One seeded Random is used to build the number and is handed to each load as well.
            var rnd = new Random(3);
            var number = new NumberObfiscatorV1(rnd);
            number.ForceSetNewValue(rnd, 1234);

            var stream = new MemoryStream();
            number.SaveObfiscator(new Writer(stream));
            stream.Position = 0;
            var loaded = new NumberObfiscatorV1();
            loaded.LoadObfiscatorValuesFromFile(rnd, new Reader(stream));
            Assert.Equal(1234, loaded.SmartGetValue(true, 0));

            // The same number is saved again through a plain BinaryWriter, and that load is
            // expected to consume exactly the bytes written.
            var binary = new MemoryStream();
            number.SaveObfiscator(new BinaryWriter(binary));
            binary.Position = 0;
            var loadedBinary = new NumberObfiscatorV1();
            loadedBinary.LoadObfiscatorValuesFromFile(rnd, new BinaryReader(binary));
            Assert.Equal(1234, loadedBinary.SmartGetValue(true, 0));
            Assert.Equal(binary.Length, binary.Position);
        }

        [Fact]
        public void ObfiscatedNumberAddsAndKeepsItsMinimum()
        {
            var number = new NumberObfiscatorV1(new Random(5));
            // Starting from 0, adding 50 gives 50 and AddOrRemoveValue(-20) gives 30; adding -100
            // would give -70, but the test expects the minimum threshold of 0 to hold instead.
            number.SmartAddValue_MinimumThreshold(false, 50, 0, 0);
            number.AddOrRemoveValue(-20);
            Assert.Equal(30, number.GetUnvallidatedValue());
            number.SmartAddValue_MinimumThreshold(false, -100, 0, 0);
            Assert.Equal(0, number.SmartGetValue(false, -1));
        }
    }
}
