/*
 * Tests SpringDataSerializer by round-tripping an inbox response, by feeding it bytes of another
 * type or cut short, and by using one worker manager from many threads at once. It also runs the
 * separately built data programs and compares what they print with the worker source in the
 * repository. Every serialize or deserialize takes a unit with GetSerialzerUnit and hands it back
 * with RecycleSerialzerUnit around the call, so each unit returns to the pool after one use.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Xunit;

namespace Tests.Serializer
{
    public class SerializerTests
    {
        /// <summary>
        /// Two packages whose fields all differ by tag and index, so a swapped or dropped field
        /// changes Flat's output.
        /// </summary>
        static GetPixBoxInboxResponse Inbox(string inTag)
        {
            GetPixBoxInboxResponse LocalInbox = new GetPixBoxInboxResponse();
            LocalInbox.PMSG = new List<PixPackage>();
            for (int i = 0; i < 2; i++)
            {
                LocalInbox.PMSG.Add(new PixPackage { SID = inTag + i, PT = "text", PPID = "p" + i, PLO = "hello " + inTag, PLOH = "h" });
            }
            return LocalInbox;
        }

        static byte[] Serialize<T>(BaseSerializableData inData)
        {
            byte[] LocalBytes = null;
            // DoSerialize fills LocalBytes through ref and returns its unit, which is recycled
            // straight away.
            SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().DoSerialize<T>(ref LocalBytes, inData));
            return LocalBytes;
        }

        static T Deserialize<T>(byte[] inBytes, out bool outSuccess)
        {
            // outSuccess reports whether the bytes decoded as T; the returned data can still be
            // non-null when it is false, as the error packet test shows.
            SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().DoDeserialize<T>(ref inBytes, out T LocalData, out outSuccess));
            return LocalData;
        }

        static string Flat(GetPixBoxInboxResponse inInbox)
        {
            // Joins each package's fields with commas and the packages with bars, so equal strings
            // mean equal order and contents.
            return string.Join("|", inInbox.PMSG.Select(p => p.SID + "," + p.PT + "," + p.PPID + "," + p.PLO + "," + p.PLOH));
        }

        [Fact]
        public void InboxWithTwoPackagesRoundTrips()
        {
            GetPixBoxInboxResponse LocalInbox = Inbox("a");
            GetPixBoxInboxResponse LocalRead = Deserialize<GetPixBoxInboxResponse>(Serialize<GetPixBoxInboxResponse>(LocalInbox), out bool LocalSuccess);
            Assert.True(LocalSuccess);
            Assert.Equal(2, LocalRead.PMSG.Count);
            Assert.Equal(Flat(LocalInbox), Flat(LocalRead));
        }

        [Fact]
        public void ErrorPacketBytesDoNotPassForAReply()
        {
            // An empty ErrorDataPacket starts with a zero count, which also reads as an empty string:
            // only the bytes left over tell it from a GetNameResponse.
            byte[] LocalBytes = Serialize<ErrorDataPacket>(new ErrorDataPacket());
            // Read as GetNameResponse, the bytes are expected to give a non-null object with
            // success false, while reading them as ErrorDataPacket succeeds.
            GetNameResponse LocalRead = Deserialize<GetNameResponse>(LocalBytes, out bool LocalSuccess);
            Assert.NotNull(LocalRead);
            Assert.False(LocalSuccess);
            Deserialize<ErrorDataPacket>(LocalBytes, out LocalSuccess);
            Assert.True(LocalSuccess);
        }

        [Fact]
        public void TruncatedBytesReportFailure()
        {
            byte[] LocalBytes = Serialize<GetPixBoxInboxResponse>(Inbox("a"));
            // Drops the last byte; the test expects null and failure rather than a partial inbox.
            Array.Resize(ref LocalBytes, LocalBytes.Length - 1);
            Assert.Null(Deserialize<GetPixBoxInboxResponse>(LocalBytes, out bool LocalSuccess));
            Assert.False(LocalSuccess);
        }

        [Fact]
        public void PooledWorkerServesOneRequestAtATime()
        {
            // 008 runs each request on its own task: a worker in use must never be handed out again.
            SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit());
            BaseSerializer_ManagerWrapper LocalManager = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            ConcurrentDictionary<object, bool> LocalInUse = new ConcurrentDictionary<object, bool>();
            // Across 200000 parallel iterations, TryAdd fails, and the assertion with it, if
            // GetFreeWorker hands out a worker another iteration still holds; the worker leaves
            // the in-use set before it is recycled, so being handed out again after recycling
            // never trips the check.
            Parallel.For(0, 200000, i =>
            {
                object LocalWorker = LocalManager.GetFreeWorker();
                Assert.True(LocalInUse.TryAdd(LocalWorker, true));
                LocalInUse.TryRemove(LocalWorker, out bool LocalFlag);
                LocalManager.RecycleWorker(LocalWorker);
            });
        }

        /// <summary>
        /// Walks up from the test output folder until Spring.slnx is found; at the file system root
        /// Parent is null, so a missing file ends in a NullReferenceException.
        /// </summary>
        static string RepoRoot()
        {
            DirectoryInfo LocalDir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(LocalDir.FullName, "Spring.slnx")))
            {
                LocalDir = LocalDir.Parent;
            }
            return LocalDir.FullName;
        }

        /// <summary>
        /// Starts one of the data programs, built beside the tests, and returns what it prints.
        /// </summary>
        static string RunProgram(string inAssemblyName)
        {
            // The path is quoted so a folder name with spaces stays one argument.
            ProcessStartInfo LocalStart = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, inAssemblyName + ".dll") + "\"");
            LocalStart.RedirectStandardOutput = true;
            LocalStart.UseShellExecute = false;
            using (Process LocalProcess = Process.Start(LocalStart))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // stall the child process.
                string LocalOut = LocalProcess.StandardOutput.ReadToEnd();
                LocalProcess.WaitForExit();
                Assert.Equal(0, LocalProcess.ExitCode);
                // Line endings become \n so the comparisons below hold on every platform.
                return LocalOut.Replace("\r\n", "\n");
            }
        }

        [Fact]
        public void CoreProgramPrintsTheWorkersOfSerializerFile()
        {
            // Drops lines that start with // once trimmed, then takes everything from the first "
            // public class" up to the last closing brace as the worker classes; the text before
            // that first class is expected to be exactly how the program's output starts.
            string LocalFile = string.Join("\n", File.ReadAllLines(Path.Combine(RepoRoot(), "013_SpringDataBinding/src/Workers/_Serializer.cs"))
                .Where(l => !l.TrimStart().StartsWith("//")));
            string LocalWorkers = LocalFile.Substring(LocalFile.IndexOf("    public class"));
            LocalWorkers = LocalWorkers.Substring(0, LocalWorkers.LastIndexOf("}"));
            string LocalOut = RunProgram("Spring.Data.Core");
            Assert.StartsWith(LocalFile.Substring(0, LocalFile.IndexOf("    public class")), LocalOut);
            Assert.Contains(LocalWorkers, LocalOut);
        }

        [Fact]
        public void SocialProgramPrintsTheSocialWorkers()
        {
            string LocalOut = RunProgram("Spring.Data.Social");
            // The social output must contain the GetNameResponse worker, reading field n as a
            // string, and must leave out the PixPackage worker.
            Assert.Contains("    public class GetNameResponse_SerializerWork : BaseSerializerWorker<GetNameResponse>\n", LocalOut);
            Assert.Contains("            TempVal.n = inReader.ReadString();\n", LocalOut);
            Assert.DoesNotContain("PixPackage_SerializerWork", LocalOut);
        }

        [Fact]
        public void PrisonPlanetProgramPrintsAnEmptyNamespace()
        {
            // The PrisonPlanet program is expected to end its output with a workers namespace that
            // holds nothing.
            Assert.EndsWith("namespace Spring.DataBinding.Workers\n{\n}\n", RunProgram("PrisonPlanet.Data.Core"));
        }
    }
}
