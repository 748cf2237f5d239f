// Stands in for Xamarin.Android's Java.IO namespace: only the members the code calls, over this
// machine's own files.
namespace Java.IO
{
    public class File
    {
        public string Path { get; }
        /// <summary>
        /// GetFullPath also folds away . and .. segments, which Java's getAbsolutePath keeps.
        /// </summary>
        public string AbsolutePath { get { return System.IO.Path.GetFullPath(Path); } }

        public File(string path)
        {
            Path = path;
        }

        public File(string parent, string child)
        {
            Path = System.IO.Path.Combine(parent, child);
        }

        public bool CreateNewFile()
        {
            if (System.IO.File.Exists(Path))
            {
                return false;
            }
            System.IO.File.Create(Path).Dispose();
            return true;
        }

        public override string ToString()
        {
            return Path;
        }
    }

    public class FileOutputStream
    {
        private readonly System.IO.FileStream stream;

        public FileOutputStream(File file)
        {
            stream = new System.IO.FileStream(file.Path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        }

        public void Write(byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
        }

        public void Flush()
        {
            stream.Flush();
        }

        public void Close()
        {
            stream.Dispose();
        }
    }
}
