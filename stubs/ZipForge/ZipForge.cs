// Stand-in for ComponentAce ZipForge, a commercial zip library that no package
// registry serves. It holds only the members that Nokia.ZipManagement calls and
// hands the real work on to System.IO.Compression's ZipArchive.

namespace ComponentAce.Compression.Archiver
{
    /// <summary>
    /// An entry of an archive: the folder it is stored under and its file name.
    /// </summary>
    public class ArchiveItem
    {
        /// <summary>
        /// Gets or sets the folder part of the entry's path in the archive.
        /// </summary>
        public string StoredPath { get; set; }

        /// <summary>
        /// Gets or sets the file name of the entry, empty for a folder entry.
        /// </summary>
        public string FileName { get; set; }
    }
}

namespace ComponentAce.Compression.ZipForge
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Text.RegularExpressions;
    using ComponentAce.Compression.Archiver;

    /// <summary>
    /// A zip archive opened from <see cref="FileName"/>; files are extracted under <see cref="BaseDir"/>.
    /// </summary>
    public class ZipForge : IEnumerable<ArchiveItem>, IDisposable
    {
        private ZipArchive m_archive;

        /// <summary>
        /// Gets or sets the path of the archive file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the folder that files are extracted to.
        /// </summary>
        public string BaseDir { get; set; }

        /// <summary>
        /// Opens the archive named by <see cref="FileName"/>.
        /// </summary>
        public void OpenArchive(FileMode mode, FileAccess access, FileShare share)
        {
            CloseArchive();
            m_archive = new ZipArchive(new FileStream(FileName, mode, access, share), ZipArchiveMode.Read);
        }

        /// <summary>
        /// Extracts the files that match the mask under <see cref="BaseDir"/>, overwriting existing files.
        /// </summary>
        public void ExtractFiles(string fileMask)
        {
            foreach (ZipArchiveEntry entry in Matching(fileMask))
            {
                string target = Path.Combine(BaseDir, entry.FullName.Replace('\\', '/').TrimStart('/'));
                if (entry.FullName.EndsWith("/"))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                entry.ExtractToFile(target, true);
            }
        }

        /// <summary>
        /// Finds the first entry that matches the mask.
        /// </summary>
        /// <returns>true when an entry was found and put into <paramref name="item"/>.</returns>
        public bool FindFirst(string fileMask, ref ArchiveItem item)
        {
            foreach (ZipArchiveEntry entry in Matching(fileMask))
            {
                item = ToItem(entry);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the contents of the first entry that matches the name into the stream.
        /// </summary>
        public void ExtractToStream(string fileName, Stream stream)
        {
            foreach (ZipArchiveEntry entry in Matching(fileName))
            {
                using (Stream source = entry.Open())
                {
                    source.CopyTo(stream);
                }
                return;
            }
            throw new FileNotFoundException(fileName);
        }

        /// <summary>
        /// Closes the archive.
        /// </summary>
        public void CloseArchive()
        {
            if (m_archive != null)
            {
                m_archive.Dispose();
                m_archive = null;
            }
        }

        /// <inheritdoc />
        public IEnumerator<ArchiveItem> GetEnumerator()
        {
            foreach (ZipArchiveEntry entry in m_archive.Entries)
            {
                yield return ToItem(entry);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            CloseArchive();
        }

        private IEnumerable<ZipArchiveEntry> Matching(string fileMask)
        {
            string pattern = "^" + Regex.Escape(fileMask.Replace('\\', '/').TrimStart('/'))
                .Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            foreach (ZipArchiveEntry entry in m_archive.Entries)
            {
                if (Regex.IsMatch(entry.FullName.Replace('\\', '/'), pattern, RegexOptions.IgnoreCase))
                {
                    yield return entry;
                }
            }
        }

        private static ArchiveItem ToItem(ZipArchiveEntry entry)
        {
            string path = entry.FullName.Replace('\\', '/').TrimEnd('/');
            int slash = path.LastIndexOf('/');
            bool folder = entry.FullName.EndsWith("/");
            return new ArchiveItem
            {
                StoredPath = folder ? path : (slash < 0 ? string.Empty : path.Substring(0, slash)),
                FileName = folder ? string.Empty : path.Substring(slash + 1),
            };
        }
    }
}
