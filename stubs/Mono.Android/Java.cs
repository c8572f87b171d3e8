// Stand-in for Xamarin's Java.Lang, Java.IO and Java.Util bindings: only what the app calls, working on
// .NET strings and real files.
using System;
using System.IO;

namespace Java.Lang
{
    public interface ICharSequence
    {
        string ToString();
    }

    public class Object : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }
    }

    public class Exception : System.Exception
    {
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child))
        {
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || Directory.Exists(Path);
        }

        public bool Mkdirs()
        {
            return !Exists() && Directory.CreateDirectory(Path).Exists;
        }

        public bool Delete()
        {
            if (!System.IO.File.Exists(Path))
            {
                return false;
            }
            System.IO.File.Delete(Path);
            return true;
        }
    }

    public class FileInputStream : Java.Lang.Object
    {
        private readonly byte[] contents;
        private int position;

        public FileInputStream(File file)
        {
            contents = System.IO.File.ReadAllBytes(file.Path);
        }

        /// <summary>
        /// Reads up to buffer.Length bytes; -1 at the end of the file.
        /// </summary>
        public int Read(byte[] buffer)
        {
            if (position >= contents.Length)
            {
                return -1;
            }
            int count = Math.Min(buffer.Length, contents.Length - position);
            Array.Copy(contents, position, buffer, 0, count);
            position += count;
            return count;
        }
    }
}

namespace Java.Util
{
    /// <summary>
    /// The app only imports this namespace.
    /// </summary>
    internal static class NamespaceImportedByTheApp
    {
    }
}
