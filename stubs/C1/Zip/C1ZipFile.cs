// Stand-in for the control vendor's C1.C1Zip library (C1ZipFile, C1ZipEntry), written on
// System.IO.Compression: opens a zip file and reads or extracts its entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace C1.C1Zip
{
    /// <summary>An open zip file.</summary>
    public class C1ZipFile : IDisposable
    {
        private readonly ZipArchive archive;

        /// <summary>Opens the zip file at path for reading.</summary>
        public C1ZipFile(string path)
        {
            archive = System.IO.Compression.ZipFile.OpenRead(path);
            Entries = archive.Entries.Select(e => new C1ZipEntry(e)).ToList();
        }

        /// <summary>The entries, in the order the file holds them.</summary>
        public IEnumerable<C1ZipEntry> Entries { get; }

        public void Dispose() => archive.Dispose();
    }

    /// <summary>One file stored in a zip file.</summary>
    public class C1ZipEntry
    {
        private readonly ZipArchiveEntry entry;

        internal C1ZipEntry(ZipArchiveEntry entry)
        {
            this.entry = entry;
        }

        /// <summary>The entry's path inside the zip file.</summary>
        public string FileName => entry.FullName;

        /// <summary>The uncompressed content, in a stream whose Length is known.</summary>
        public Stream OpenReader()
        {
            var copy = new MemoryStream((int)Math.Min(entry.Length, int.MaxValue));
            using (Stream s = entry.Open())
                s.CopyTo(copy);
            copy.Position = 0;
            return copy;
        }

        /// <summary>Writes the uncompressed content to destPath, replacing a file there.</summary>
        public void Extract(string destPath)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(destPath));
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            entry.ExtractToFile(destPath, true);
        }
    }
}
