/*
 * Turns each message type into a flat binary stream and back. There is one worker class per type,
 * and each pair of methods writes fields through a BinaryWriter and reads them back in the same
 * order through a BinaryReader. Nothing in the stream tags or names a field, so the order in a
 * write method is the whole format and its read method must mirror it exactly. Workers for nested
 * message types are borrowed from the manager registered under that type in
 * InternalSpringDataSerializer.AllBaseSerializerManagers and returned through RecycleWorker once
 * the nested value is done. Lists and arrays go out as a 32-bit count followed by their elements,
 * and a negative count on read raises InvalidDataException.
 */
using System.IO;
using Spring.DataBinding.Data;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Spring.DataBinding.Workers
{
    /// <summary>
    /// Lays out an LBE_Packet as string ID, 32-bit Score, 32-bit Rank, then string Name. With the
    /// default UTF-8 encoding, ID "ab", Score 5, Rank 1 and an empty Name take 3 + 4 + 4 + 1 = 12
    /// bytes. Each string carries a one-byte length prefix while it is under 128 bytes long.
    /// </summary>
    public class LBE_Packet_SerializerWork : BaseSerializerWorker<LBE_Packet>
    {
        /// <summary>
        /// The method never reassigns inBWriter; it only appends to the stream behind it, so the
        /// stream position after return is just past this record.
        /// </summary>
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, LBE_Packet inData)
        {
            // BinaryWriter picks the overload from the field's static type, so ID must stay a
            // string here for ReadString in the reader to line up.
            inBWriter.Write(inData.ID);
            inBWriter.Write(inData.Score);
            inBWriter.Write(inData.Rank);
            inBWriter.Write(inData.Name);
        }
        /// <summary>
        /// A fresh LBE_Packet is built on each call, so separate reads never share or overwrite a
        /// previously returned object.
        /// </summary>
        public override LBE_Packet ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            LBE_Packet TempVal = new LBE_Packet();
            // Reads must follow the write order exactly. Swapping two reads would misparse
            // everything after them rather than fail at once, because nothing in the data marks
            // where a field starts.
            TempVal.ID = inReader.ReadString();
            TempVal.Score = inReader.ReadInt32();
            TempVal.Rank = inReader.ReadInt32();
            TempVal.Name = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// The stream layout is int SType, bool NEW (one byte), string PIXID, then string ATOK, as the
    /// reads below show.
    /// </summary>
    public class LoginResponse_SerializerWork : BaseSerializerWorker<LoginResponse>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, LoginResponse inData)
        {
            inBWriter.Write(inData.SType);
            inBWriter.Write(inData.NEW);
            inBWriter.Write(inData.PIXID);
            inBWriter.Write(inData.ATOK);
        }
        public override LoginResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            LoginResponse TempVal = new LoginResponse();
            TempVal.SType = inReader.ReadInt32();
            // ReadBoolean consumes a single byte, matching the one byte that Write(bool) emits;
            // any nonzero byte reads as true.
            TempVal.NEW = inReader.ReadBoolean();
            TempVal.PIXID = inReader.ReadString();
            TempVal.ATOK = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// Six fields go in fixed order: int, string, string, bool, string, string. SubAcc sits between
    /// strings, so moving it in one method but not the other shifts every later field.
    /// </summary>
    public class Login_SerializerWork : BaseSerializerWorker<Login>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Login inData)
        {
            inBWriter.Write(inData.SType);
            inBWriter.Write(inData.ATokenID);
            inBWriter.Write(inData.SubAccID);
            inBWriter.Write(inData.SubAcc);
            inBWriter.Write(inData.PIXID);
            inBWriter.Write(inData.REG);
        }
        public override Login ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            Login TempVal = new Login();
            // SType is read as a four-byte Int32, so the write side must use the same width or
            // ATokenID and everything after it would start at the wrong byte.
            TempVal.SType = inReader.ReadInt32();
            TempVal.ATokenID = inReader.ReadString();
            TempVal.SubAccID = inReader.ReadString();
            TempVal.SubAcc = inReader.ReadBoolean();
            TempVal.PIXID = inReader.ReadString();
            TempVal.REG = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// Two strings, OPPID then NPPID. This is the worker that SendPixBoxConvoPackResponse borrows
    /// for each element of its IDPS list.
    /// </summary>
    public class MSGIDPair_SerializerWork : BaseSerializerWorker<MSGIDPair>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, MSGIDPair inData)
        {
            inBWriter.Write(inData.OPPID);
            inBWriter.Write(inData.NPPID);
        }
        public override MSGIDPair ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            MSGIDPair TempVal = new MSGIDPair();
            TempVal.OPPID = inReader.ReadString();
            TempVal.NPPID = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// Two one-byte booleans come first, then the MID and SID strings, so a status with both flags
    /// set starts with the bytes 1, 1.
    /// </summary>
    public class MSGStatus_SerializerWork : BaseSerializerWorker<MSGStatus>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, MSGStatus inData)
        {
            inBWriter.Write(inData.READ);
            inBWriter.Write(inData.RECV);
            inBWriter.Write(inData.MID);
            inBWriter.Write(inData.SID);
        }
        public override MSGStatus ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            MSGStatus TempVal = new MSGStatus();
            TempVal.READ = inReader.ReadBoolean();
            TempVal.RECV = inReader.ReadBoolean();
            TempVal.MID = inReader.ReadString();
            TempVal.SID = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// Five strings in a row. ProcessPixBoxRequestResponse, SendPixBoxConvoPack and
    /// SendPixBoxPackage all borrow this worker for their nested packages.
    /// </summary>
    public class PixPackage_SerializerWork : BaseSerializerWorker<PixPackage>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, PixPackage inData)
        {
            // BinaryWriter.Write(string) throws ArgumentNullException on a null string, so each of
            // these five fields needs a value before writing.
            inBWriter.Write(inData.SID);
            inBWriter.Write(inData.PT);
            inBWriter.Write(inData.PPID);
            inBWriter.Write(inData.PLO);
            inBWriter.Write(inData.PLOH);
        }
        public override PixPackage ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            PixPackage TempVal = new PixPackage();
            TempVal.SID = inReader.ReadString();
            TempVal.PT = inReader.ReadString();
            TempVal.PPID = inReader.ReadString();
            TempVal.PLO = inReader.ReadString();
            TempVal.PLOH = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// Writes the SUCCED flag and then a whole PixPackage inline, with no length or presence
    /// marker, by handing the package to the PixPackage worker.
    /// </summary>
    public class ProcessPixBoxRequestResponse_SerializerWork : BaseSerializerWorker<ProcessPixBoxRequestResponse>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ProcessPixBoxRequestResponse inData)
        {
            inBWriter.Write(inData.SUCCED);
            // The PixPackage manager is looked up by type and a free worker is taken from it; the
            // cast matches the type key used in the lookup.
            BaseSerializer_ManagerWrapper LocalManager_PMSG = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_PMSG = (BaseSerializerWorker<PixPackage>)LocalManager_PMSG.GetFreeWorker();
            // A null PMSG is replaced on the caller's object by a new PixPackage, so after this
            // call inData.PMSG is no longer null. The stream therefore always holds a package in
            // this slot, and the reader needs no null case.
            if (inData.PMSG == null)
            {
                inData.PMSG = new PixPackage();
            }
            LocalWorker_PMSG.WriteInMemory_WithMemory(ref inBWriter, inData.PMSG);
            // The worker goes back to its manager right after use so later calls can take it
            // again; it is held only for the span of one nested write.
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_PMSG);
        }
        public override ProcessPixBoxRequestResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            ProcessPixBoxRequestResponse TempVal = new ProcessPixBoxRequestResponse();
            TempVal.SUCCED = inReader.ReadBoolean();
            BaseSerializer_ManagerWrapper LocalManager_PMSG = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_PMSG = (BaseSerializerWorker<PixPackage>)LocalManager_PMSG.GetFreeWorker();
            // The package is read unconditionally at this point, so the read side always yields a
            // non-null PMSG even when the sender had null.
            TempVal.PMSG = LocalWorker_PMSG.ReadInMemory_WithMemory(ref inReader);
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_PMSG);
            return TempVal;
        }
    }

    /// <summary>
    /// Two strings and then the bool OK, which takes one byte on the wire.
    /// </summary>
    public class ProcessPixBoxRequest_SerializerWork : BaseSerializerWorker<ProcessPixBoxRequest>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, ProcessPixBoxRequest inData)
        {
            inBWriter.Write(inData.PID);
            inBWriter.Write(inData.MID);
            inBWriter.Write(inData.OK);
        }
        public override ProcessPixBoxRequest ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            ProcessPixBoxRequest TempVal = new ProcessPixBoxRequest();
            TempVal.PID = inReader.ReadString();
            TempVal.MID = inReader.ReadString();
            TempVal.OK = inReader.ReadBoolean();
            return TempVal;
        }
    }

    /// <summary>
    /// Writes two lists back to back, IDPS of MSGIDPair then MST of MSGStatus. Each list is an int
    /// count followed by that many nested records written by a borrowed worker.
    /// </summary>
    public class SendPixBoxConvoPackResponse_SerializerWork : BaseSerializerWorker<SendPixBoxConvoPackResponse>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SendPixBoxConvoPackResponse inData)
        {
            BaseSerializer_ManagerWrapper LocalManager_IDPS = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(MSGIDPair)];
            BaseSerializerWorker<MSGIDPair> LocalWorker_IDPS = (BaseSerializerWorker<MSGIDPair>)LocalManager_IDPS.GetFreeWorker();
            // A null list is swapped for an empty one on inData, so it goes out as a four-byte
            // count of zero with no elements after it.
            if (inData.IDPS == null)
            {
                inData.IDPS = new List<MSGIDPair>();
            }
            // The count goes before the elements so the reader knows how many nested records to
            // pull; with two pairs the stream holds 2 followed by four strings.
            inBWriter.Write(inData.IDPS.Count);
            for (int TempVal = 0; TempVal < inData.IDPS.Count; TempVal++)
            {
                // Each element goes through the same borrowed worker one after another, so the
                // elements land in the stream in list order.
                LocalWorker_IDPS.WriteInMemory_WithMemory(ref inBWriter, inData.IDPS[TempVal]);
            }
            // Each worker is recycled as soon as its list is finished, before the next one is
            // borrowed.
            InternalSpringDataSerializer.RecycleWorker<MSGIDPair>(LocalWorker_IDPS);
            BaseSerializer_ManagerWrapper LocalManager_MST = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(MSGStatus)];
            BaseSerializerWorker<MSGStatus> LocalWorker_MST = (BaseSerializerWorker<MSGStatus>)LocalManager_MST.GetFreeWorker();
            if (inData.MST == null)
            {
                inData.MST = new List<MSGStatus>();
            }
            inBWriter.Write(inData.MST.Count);
            for (int TempVal = 0; TempVal < inData.MST.Count; TempVal++)
            {
                LocalWorker_MST.WriteInMemory_WithMemory(ref inBWriter, inData.MST[TempVal]);
            }
            InternalSpringDataSerializer.RecycleWorker<MSGStatus>(LocalWorker_MST);
        }
        public override SendPixBoxConvoPackResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SendPixBoxConvoPackResponse TempVal = new SendPixBoxConvoPackResponse();
            BaseSerializer_ManagerWrapper LocalManager_IDPS = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(MSGIDPair)];
            BaseSerializerWorker<MSGIDPair> LocalWorker_IDPS = (BaseSerializerWorker<MSGIDPair>)LocalManager_IDPS.GetFreeWorker();
            // The write side never emits a count below zero, so a negative value is treated as
            // corrupt input. It stops the read with InvalidDataException before any list is built.
            int LocalCount_IDPS = inReader.ReadInt32();
            if (LocalCount_IDPS < 0)
            {
                throw new InvalidDataException();
            }
            // The list is always created, so a count of zero yields an empty list rather than
            // null.
            TempVal.IDPS = new List<MSGIDPair>();
            for (int i = 0; i < LocalCount_IDPS; i++)
            {
                TempVal.IDPS.Add(LocalWorker_IDPS.ReadInMemory_WithMemory(ref inReader));
            }
            InternalSpringDataSerializer.RecycleWorker<MSGIDPair>(LocalWorker_IDPS);
            BaseSerializer_ManagerWrapper LocalManager_MST = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(MSGStatus)];
            BaseSerializerWorker<MSGStatus> LocalWorker_MST = (BaseSerializerWorker<MSGStatus>)LocalManager_MST.GetFreeWorker();
            // This count sits right after the last IDPS element, so it can only be read correctly
            // once the whole IDPS list has been consumed.
            int LocalCount_MST = inReader.ReadInt32();
            if (LocalCount_MST < 0)
            {
                throw new InvalidDataException();
            }
            TempVal.MST = new List<MSGStatus>();
            for (int i = 0; i < LocalCount_MST; i++)
            {
                TempVal.MST.Add(LocalWorker_MST.ReadInMemory_WithMemory(ref inReader));
            }
            InternalSpringDataSerializer.RecycleWorker<MSGStatus>(LocalWorker_MST);
            return TempVal;
        }
    }

    /// <summary>
    /// Writes the PID and CID strings, then four sequences in order: MFOID strings, PMSGS packages,
    /// RECID strings and MST packages. Every sequence carries its own int count.
    /// </summary>
    public class SendPixBoxConvoPack_SerializerWork : BaseSerializerWorker<SendPixBoxConvoPack>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SendPixBoxConvoPack inData)
        {
            inBWriter.Write(inData.PID);
            inBWriter.Write(inData.CID);
            // MFOID elements are plain strings written directly, so no worker is borrowed for
            // them.
            inBWriter.Write(inData.MFOID.Count);
            for (int TempVal = 0; TempVal < inData.MFOID.Count; TempVal++)
            {
                inBWriter.Write(inData.MFOID[TempVal]);
            }
            BaseSerializer_ManagerWrapper LocalManager_PMSGS = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_PMSGS = (BaseSerializerWorker<PixPackage>)LocalManager_PMSGS.GetFreeWorker();
            // When PMSGS is null it becomes an empty list on inData and is written as a count of
            // zero.
            if (inData.PMSGS == null)
            {
                inData.PMSGS = new List<PixPackage>();
            }
            inBWriter.Write(inData.PMSGS.Count);
            for (int TempVal = 0; TempVal < inData.PMSGS.Count; TempVal++)
            {
                LocalWorker_PMSGS.WriteInMemory_WithMemory(ref inBWriter, inData.PMSGS[TempVal]);
            }
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_PMSGS);
            inBWriter.Write(inData.RECID.Count);
            for (int TempVal = 0; TempVal < inData.RECID.Count; TempVal++)
            {
                inBWriter.Write(inData.RECID[TempVal]);
            }
            // MST is handled through the PixPackage manager, and the reader below uses the same
            // PixPackage worker for it. Both sides therefore agree on a five-string layout per
            // element.
            BaseSerializer_ManagerWrapper LocalManager_MST = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_MST = (BaseSerializerWorker<PixPackage>)LocalManager_MST.GetFreeWorker();
            if (inData.MST == null)
            {
                inData.MST = new List<PixPackage>();
            }
            inBWriter.Write(inData.MST.Count);
            for (int TempVal = 0; TempVal < inData.MST.Count; TempVal++)
            {
                LocalWorker_MST.WriteInMemory_WithMemory(ref inBWriter, inData.MST[TempVal]);
            }
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_MST);
        }
        public override SendPixBoxConvoPack ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SendPixBoxConvoPack TempVal = new SendPixBoxConvoPack();
            TempVal.PID = inReader.ReadString();
            TempVal.CID = inReader.ReadString();
            // A stream with an MFOID count of 2 holds two strings next. A count of 0 produces an
            // empty list and moves straight on to the PMSGS count.
            int LocalCount_MFOID = inReader.ReadInt32();
            if (LocalCount_MFOID < 0)
            {
                throw new InvalidDataException();
            }
            TempVal.MFOID = new List<string>();
            for (int i = 0; i < LocalCount_MFOID; i++)
            {
                TempVal.MFOID.Add(inReader.ReadString());
            }
            BaseSerializer_ManagerWrapper LocalManager_PMSGS = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_PMSGS = (BaseSerializerWorker<PixPackage>)LocalManager_PMSGS.GetFreeWorker();
            int LocalCount_PMSGS = inReader.ReadInt32();
            if (LocalCount_PMSGS < 0)
            {
                throw new InvalidDataException();
            }
            TempVal.PMSGS = new List<PixPackage>();
            for (int i = 0; i < LocalCount_PMSGS; i++)
            {
                TempVal.PMSGS.Add(LocalWorker_PMSGS.ReadInMemory_WithMemory(ref inReader));
            }
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_PMSGS);
            // The RECID count is only in position after every PMSGS package has been read, which
            // the loop above guarantees.
            int LocalCount_RECID = inReader.ReadInt32();
            if (LocalCount_RECID < 0)
            {
                throw new InvalidDataException();
            }
            TempVal.RECID = new List<string>();
            for (int i = 0; i < LocalCount_RECID; i++)
            {
                TempVal.RECID.Add(inReader.ReadString());
            }
            BaseSerializer_ManagerWrapper LocalManager_MST = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_MST = (BaseSerializerWorker<PixPackage>)LocalManager_MST.GetFreeWorker();
            int LocalCount_MST = inReader.ReadInt32();
            if (LocalCount_MST < 0)
            {
                throw new InvalidDataException();
            }
            TempVal.MST = new List<PixPackage>();
            for (int i = 0; i < LocalCount_MST; i++)
            {
                TempVal.MST.Add(LocalWorker_MST.ReadInMemory_WithMemory(ref inReader));
            }
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_MST);
            return TempVal;
        }
    }

    /// <summary>
    /// Three strings followed by the REFAIL string list as count plus items. No nested worker is
    /// needed because every value is a string or an int.
    /// </summary>
    public class SendPixBoxPackageResponse_SerializerWork : BaseSerializerWorker<SendPixBoxPackageResponse>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SendPixBoxPackageResponse inData)
        {
            inBWriter.Write(inData.PPID);
            inBWriter.Write(inData.PLO);
            inBWriter.Write(inData.PLOH);
            inBWriter.Write(inData.REFAIL.Count);
            for (int TempVal = 0; TempVal < inData.REFAIL.Count; TempVal++)
            {
                inBWriter.Write(inData.REFAIL[TempVal]);
            }
        }
        public override SendPixBoxPackageResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SendPixBoxPackageResponse TempVal = new SendPixBoxPackageResponse();
            TempVal.PPID = inReader.ReadString();
            TempVal.PLO = inReader.ReadString();
            TempVal.PLOH = inReader.ReadString();
            // The negative-count check guards the loop below. A positive count larger than the
            // remaining data instead runs the reader past the end of the stream, where
            // BinaryReader raises EndOfStreamException.
            int LocalCount_REFAIL = inReader.ReadInt32();
            if (LocalCount_REFAIL < 0)
            {
                throw new InvalidDataException();
            }
            TempVal.REFAIL = new List<string>();
            for (int i = 0; i < LocalCount_REFAIL; i++)
            {
                TempVal.REFAIL.Add(inReader.ReadString());
            }
            return TempVal;
        }
    }

    /// <summary>
    /// Writes a single nested PixPackage first with no marker, followed by the RECID string list.
    /// </summary>
    public class SendPixBoxPackage_SerializerWork : BaseSerializerWorker<SendPixBoxPackage>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SendPixBoxPackage inData)
        {
            BaseSerializer_ManagerWrapper LocalManager_PPCKG = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_PPCKG = (BaseSerializerWorker<PixPackage>)LocalManager_PPCKG.GetFreeWorker();
            // A null PPCKG becomes a new PixPackage on inData, so the five-string block is always
            // present in the stream.
            if (inData.PPCKG == null)
            {
                inData.PPCKG = new PixPackage();
            }
            LocalWorker_PPCKG.WriteInMemory_WithMemory(ref inBWriter, inData.PPCKG);
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_PPCKG);
            inBWriter.Write(inData.RECID.Count);
            for (int TempVal = 0; TempVal < inData.RECID.Count; TempVal++)
            {
                inBWriter.Write(inData.RECID[TempVal]);
            }
        }
        public override SendPixBoxPackage ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SendPixBoxPackage TempVal = new SendPixBoxPackage();
            BaseSerializer_ManagerWrapper LocalManager_PPCKG = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)];
            BaseSerializerWorker<PixPackage> LocalWorker_PPCKG = (BaseSerializerWorker<PixPackage>)LocalManager_PPCKG.GetFreeWorker();
            TempVal.PPCKG = LocalWorker_PPCKG.ReadInMemory_WithMemory(ref inReader);
            InternalSpringDataSerializer.RecycleWorker<PixPackage>(LocalWorker_PPCKG);
            // The RECID count follows directly after the five PixPackage strings, so it has to be
            // read only after the nested package is fully consumed.
            int LocalCount_RECID = inReader.ReadInt32();
            if (LocalCount_RECID < 0)
            {
                throw new InvalidDataException();
            }
            TempVal.RECID = new List<string>();
            for (int i = 0; i < LocalCount_RECID; i++)
            {
                TempVal.RECID.Add(inReader.ReadString());
            }
            return TempVal;
        }
    }

    /// <summary>
    /// Combines a string, an int array, an int, a bool and a nested SerializerBenchmark_CLASS in
    /// that order, so one record covers primitives, arrays and nesting.
    /// </summary>
    public class SerializerBenchmarkParent_CLASS_SerializerWork : BaseSerializerWorker<SerializerBenchmarkParent_CLASS>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SerializerBenchmarkParent_CLASS inData)
        {
            inBWriter.Write(inData.THEDATATOPUT);
            // Arrays use their Length as the count. An array {7, 9} writes 2, 7, 9 as three
            // four-byte integers, twelve bytes in all.
            inBWriter.Write(inData.ARRAYINT.Length);
            for (int TempVal = 0; TempVal < inData.ARRAYINT.Length; TempVal++)
            {
                inBWriter.Write(inData.ARRAYINT[TempVal]);
            }
            inBWriter.Write(inData.WHATMOREDATA);
            inBWriter.Write(inData.KKNBCCB);
            BaseSerializer_ManagerWrapper LocalManager_KLASS = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SerializerBenchmark_CLASS)];
            BaseSerializerWorker<SerializerBenchmark_CLASS> LocalWorker_KLASS = (BaseSerializerWorker<SerializerBenchmark_CLASS>)LocalManager_KLASS.GetFreeWorker();
            // A null KLASS is replaced on inData by a new SerializerBenchmark_CLASS, so the nested
            // block is always written.
            if (inData.KLASS == null)
            {
                inData.KLASS = new SerializerBenchmark_CLASS();
            }
            LocalWorker_KLASS.WriteInMemory_WithMemory(ref inBWriter, inData.KLASS);
            InternalSpringDataSerializer.RecycleWorker<SerializerBenchmark_CLASS>(LocalWorker_KLASS);
        }
        public override SerializerBenchmarkParent_CLASS ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SerializerBenchmarkParent_CLASS TempVal = new SerializerBenchmarkParent_CLASS();
            TempVal.THEDATATOPUT = inReader.ReadString();
            int LocalCount_ARRAYINT = inReader.ReadInt32();
            if (LocalCount_ARRAYINT < 0)
            {
                throw new InvalidDataException();
            }
            // The elements are collected in a List and converted with ToArray, so the resulting
            // array length always equals the count read.
            List<int> LocalList_ARRAYINT = new List<int>();
            for (int i = 0; i < LocalCount_ARRAYINT; i++)
            {
                LocalList_ARRAYINT.Add(inReader.ReadInt32());
            }
            TempVal.ARRAYINT = LocalList_ARRAYINT.ToArray();
            TempVal.WHATMOREDATA = inReader.ReadInt32();
            TempVal.KKNBCCB = inReader.ReadBoolean();
            // The nested record is read last because it was written last. Its manager is keyed by
            // SerializerBenchmark_CLASS, the same type used on the write side.
            BaseSerializer_ManagerWrapper LocalManager_KLASS = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SerializerBenchmark_CLASS)];
            BaseSerializerWorker<SerializerBenchmark_CLASS> LocalWorker_KLASS = (BaseSerializerWorker<SerializerBenchmark_CLASS>)LocalManager_KLASS.GetFreeWorker();
            TempVal.KLASS = LocalWorker_KLASS.ReadInMemory_WithMemory(ref inReader);
            InternalSpringDataSerializer.RecycleWorker<SerializerBenchmark_CLASS>(LocalWorker_KLASS);
            return TempVal;
        }
    }

    /// <summary>
    /// Holds a single-precision float followed by a string array. The reader uses ReadSingle, so
    /// THEDATATOUSE must go out as a four-byte float for the two sides to match.
    /// </summary>
    public class SerializerBenchmark_CLASS_SerializerWork : BaseSerializerWorker<SerializerBenchmark_CLASS>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SerializerBenchmark_CLASS inData)
        {
            inBWriter.Write(inData.THEDATATOUSE);
            inBWriter.Write(inData.STRINGINT.Length);
            for (int TempVal = 0; TempVal < inData.STRINGINT.Length; TempVal++)
            {
                inBWriter.Write(inData.STRINGINT[TempVal]);
            }
        }
        public override SerializerBenchmark_CLASS ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SerializerBenchmark_CLASS TempVal = new SerializerBenchmark_CLASS();
            TempVal.THEDATATOUSE = inReader.ReadSingle();
            // The same count rules apply as for the other sequences: a negative count is rejected
            // and zero gives an empty array.
            int LocalCount_STRINGINT = inReader.ReadInt32();
            if (LocalCount_STRINGINT < 0)
            {
                throw new InvalidDataException();
            }
            List<string> LocalList_STRINGINT = new List<string>();
            for (int i = 0; i < LocalCount_STRINGINT; i++)
            {
                LocalList_STRINGINT.Add(inReader.ReadString());
            }
            TempVal.STRINGINT = LocalList_STRINGINT.ToArray();
            return TempVal;
        }
    }

    /// <summary>
    /// Two strings, SCOMMKEY then CSPK, with nothing else in the record.
    /// </summary>
    public class SessionFinalizeRequest_SerializerWork : BaseSerializerWorker<SessionFinalizeRequest>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SessionFinalizeRequest inData)
        {
            inBWriter.Write(inData.SCOMMKEY);
            inBWriter.Write(inData.CSPK);
        }
        public override SessionFinalizeRequest ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SessionFinalizeRequest TempVal = new SessionFinalizeRequest();
            TempVal.SCOMMKEY = inReader.ReadString();
            TempVal.CSPK = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// The whole record is one byte, the SUCCED flag.
    /// </summary>
    public class SessionFinalizeResponse_SerializerWork : BaseSerializerWorker<SessionFinalizeResponse>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SessionFinalizeResponse inData)
        {
            inBWriter.Write(inData.SUCCED);
        }
        public override SessionFinalizeResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SessionFinalizeResponse TempVal = new SessionFinalizeResponse();
            TempVal.SUCCED = inReader.ReadBoolean();
            return TempVal;
        }
    }

    /// <summary>
    /// SEX and SMO are written as two consecutive strings and read back in the same order.
    /// </summary>
    public class SessionResponse_SerializerWork : BaseSerializerWorker<SessionResponse>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, SessionResponse inData)
        {
            inBWriter.Write(inData.SEX);
            inBWriter.Write(inData.SMO);
        }
        public override SessionResponse ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            SessionResponse TempVal = new SessionResponse();
            TempVal.SEX = inReader.ReadString();
            TempVal.SMO = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// Only SCOMMKEY goes on the wire; SessionFinalizeRequest starts with the same string and adds
    /// CSPK after it.
    /// </summary>
    public class Session_SerializerWork : BaseSerializerWorker<Session>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Session inData)
        {
            inBWriter.Write(inData.SCOMMKEY);
        }
        public override Session ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            Session TempVal = new Session();
            TempVal.SCOMMKEY = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// A single 32-bit TCOLLECTED value, four bytes on the wire.
    /// </summary>
    public class Set_GameEventCollectReward_Return_SerializerWork : BaseSerializerWorker<Set_GameEventCollectReward_Return>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Set_GameEventCollectReward_Return inData)
        {
            inBWriter.Write(inData.TCOLLECTED);
        }
        public override Set_GameEventCollectReward_Return ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            Set_GameEventCollectReward_Return TempVal = new Set_GameEventCollectReward_Return();
            TempVal.TCOLLECTED = inReader.ReadInt32();
            return TempVal;
        }
    }

    /// <summary>
    /// Two strings, EID then ID, in that order on both sides.
    /// </summary>
    public class Set_GameEventCollectReward_SerializerWork : BaseSerializerWorker<Set_GameEventCollectReward>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Set_GameEventCollectReward inData)
        {
            inBWriter.Write(inData.EID);
            inBWriter.Write(inData.ID);
        }
        public override Set_GameEventCollectReward ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            Set_GameEventCollectReward TempVal = new Set_GameEventCollectReward();
            TempVal.EID = inReader.ReadString();
            TempVal.ID = inReader.ReadString();
            return TempVal;
        }
    }

    /// <summary>
    /// Holds one int SUCCSTATE. It is read back with ReadInt32, so the field must be written
    /// through the four-byte int overload.
    /// </summary>
    public class Set_GameEventParticipationRequest_Return_SerializerWork : BaseSerializerWorker<Set_GameEventParticipationRequest_Return>
    {
        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, Set_GameEventParticipationRequest_Return inData)
        {
            inBWriter.Write(inData.SUCCSTATE);
        }
        public override Set_GameEventParticipationRequest_Return ReadInMemory_WithMemory(ref BinaryReader inReader)
        {
            Set_GameEventParticipationRequest_Return TempVal = new Set_GameEventParticipationRequest_Return();
            TempVal.SUCCSTATE = inReader.ReadInt32();
            return TempVal;
        }
    }
}
