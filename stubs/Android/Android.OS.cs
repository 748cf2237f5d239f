// Stands in for Xamarin.Android's Android.OS namespace: only the members the code calls.
using System.Collections.Generic;
using System.IO;

namespace Android.OS
{
    /// <summary>
    /// Free space of the volume that holds a path, read from this machine's drives.
    /// </summary>
    public class StatFs
    {
        public long BlockSizeLong = 4096;
        public long AvailableBlocksLong;

        public StatFs(string path)
        {
            string full = Path.GetFullPath(path);
            DriveInfo volume = null;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (full.StartsWith(drive.RootDirectory.FullName) && (volume == null || drive.RootDirectory.FullName.Length > volume.RootDirectory.FullName.Length))
                {
                    volume = drive;
                }
            }
            AvailableBlocksLong = volume == null ? 0 : volume.AvailableFreeSpace / BlockSizeLong;
        }
    }

    /// <summary>
    /// A plain map of named values.
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        public string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as string : null;
        }

        public int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public void PutStringArrayList(string key, IList<string> value)
        {
            values[key] = value;
        }

        public IList<string> GetStringArrayList(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as IList<string> : null;
        }

        public Java.Lang.Object GetParcelable(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as Java.Lang.Object : null;
        }
    }

    public interface IBinder
    {
    }

    /// <summary>
    /// This machine's processes: the game's own id, and ending a process by its id.
    /// </summary>
    public static class Process
    {
        public static int MyPid()
        {
            return System.Environment.ProcessId;
        }

        public static void KillProcess(int pid)
        {
            System.Diagnostics.Process.GetProcessById(pid).Kill();
        }
    }

    public static class SystemClock
    {
        public static long ElapsedRealtime()
        {
            return System.Environment.TickCount64;
        }
    }

    /// <summary>
    /// The public Pictures folder is the user's own pictures folder, made where it is missing (a device always has one).
    /// </summary>
    public static class Environment
    {
        public static string DirectoryPictures = "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures, System.Environment.SpecialFolderOption.Create));
        }
    }
}
