/*
 * Builds and inspects file paths. Some helpers reduce a path to its last segment or map a name
 * into a CSV/ folder. Others use the Android app context to locate the app's external files
 * directory, either to build a writable path there or to measure its free space.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio.FileInOut
{
    public static class FilePathUtils
    {
        public static string StripToFileNameOnly(string _originalFilePath)
        {
            //strip directory markers
            string[] splitString = _originalFilePath.Split(new string[] { "/", "\\" }, StringSplitOptions.RemoveEmptyEntries);
            return splitString.Last();
        }

        public static string GetFilePath_UnityWebPlayer(string fileName)
        {
            string _filePath = fileName;

            string[] splitString;

            if (_filePath.Contains('/'))
            {
                splitString = _filePath.Split('/');
            }
            else
            {
                splitString = _filePath.Split('\\');

            }

            // Everything from the first dot is dropped, so data/items.v2.csv becomes CSV/items.
            _filePath = "CSV/" + splitString[splitString.Count() - 1].Split('.')[0];

            return _filePath;
        }
        public static string GetFilePath_Server(string fileName)
        {
            string _filePath = fileName;

            string[] splitString;

            // Only one separator is used per call: any '/' means backslashes are kept, so
            // a/b\c.csv gives CSV/b\c.csv.
            if (_filePath.Contains('/'))
            {
                splitString = _filePath.Split('/');
            }
            else
            {
                splitString = _filePath.Split('\\');

            }

            _filePath = splitString[splitString.Count() - 1];

            return "CSV/" + _filePath;
        }

        public static string GetWritableFilePath_Android(string _originalPath)
        {
            Java.IO.File path = Application.Context.GetExternalFilesDir(null);

            string stringpath = path.Path;

            var x = System.IO.Path.Combine(stringpath, _originalPath);

            return x;
        }
        
        public static bool StorageHasEnoughFreeSpace(long minMemoryRequired = 1048576)
        {
            Java.IO.File path = Application.Context.GetExternalFilesDir(null);

            //what is the free space on thios volume?
            Android.OS.StatFs stat = new Android.OS.StatFs(path.AbsolutePath);
            long bytesAvailable = (long)stat.AvailableBlocksLong;
            // megAvailable is available blocks times block size, a byte count, and it must
            // strictly exceed minMemoryRequired for the result to be true.
            long megAvailable = bytesAvailable * stat.BlockSizeLong;

            bool isStorageAllocated = megAvailable > minMemoryRequired;

            return isStorageAllocated;
        }
    }
}
