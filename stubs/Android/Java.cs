// Stand-in: Java.IO (File, FileOutputStream on the real file system) and Java.Util.Locale of the Android platform.
using System.IO;

namespace Java.IO
{
    public class File
    {
        public File(string? parent, string child) { AbsolutePath = Path.GetFullPath(Path.Combine(parent ?? "", child)); }
        public File(File? parent, string child) : this(parent?.AbsolutePath, child) { }

        public string AbsolutePath { get; }
        public File AbsoluteFile => this;

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        /// <summary>Makes this one folder; false when it exists already or its parent is missing.</summary>
        public bool Mkdir()
        {
            if (Exists() || !Directory.Exists(Path.GetDirectoryName(AbsolutePath)))
                return false;
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }

        public bool Delete()
        {
            if (!System.IO.File.Exists(AbsolutePath))
                return false;
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        /// <summary>Makes an empty file; false when it exists already; throws when its folder is missing.</summary>
        public bool CreateNewFile()
        {
            if (Exists())
                return false;
            using (new FileStream(AbsolutePath, FileMode.CreateNew)) { }
            return true;
        }

        public override string ToString() => AbsolutePath;
    }

    public class FileOutputStream
    {
        readonly FileStream stream;
        public FileOutputStream(File file) : this(file, false) { }
        public FileOutputStream(File file, bool append) { stream = new FileStream(file.AbsolutePath, append ? FileMode.Append : FileMode.Create); }
        public void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public void Flush() => stream.Flush();
        public void Close() => stream.Dispose();
    }
}

namespace Java.Util
{
    public class Locale
    {
        public Locale(string language, string country) { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; }
        /// <summary>The device's default locale, settable as in Java.</summary>
        public static Locale Default { get; set; } = new Locale("en", "US");
    }
}
