namespace Nokia.ZipManagement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using ComponentAce.Compression.Archiver;
    using ComponentAce.Compression.ZipForge;

    /// <summary>
    /// Provides convenient methods to manage zip archives.
    /// </summary>
    public class ZipManager
    {
        /// <summary>
        /// Extracts the contents of a zip file to a directory, overwriting any
        /// files with the same name that already exist in that directory.
        /// </summary>
        /// <param name="zipFilePath">The zip archive file path.</param>
        /// <param name="outputDirectoryPath">
        /// The directory to extract the zip archive to.
        /// </param>
        public static void ExtractAll(string zipFilePath, string outputDirectoryPath)
        {
            if (string.IsNullOrEmpty(zipFilePath))
            {
                throw new ArgumentException(
                    "Zip file path cannot be null or empty.",
                    "zipFilePath");
            }
            if (string.IsNullOrEmpty(outputDirectoryPath))
            {
                throw new ArgumentException(
                    "Output directory path cannot be null or empty.",
                    "outputDirectoryPath");
            }

            // BaseDir is the folder the entries are extracted into.
            using (ZipForge forge =
                new ZipForge { FileName = zipFilePath, BaseDir = outputDirectoryPath })
            {
                // FileShare.Read lets other readers open the archive at the same time.
                forge.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.Read);
                forge.ExtractFiles("*");
                forge.CloseArchive();
            }
        }

        /// <summary>
        /// Extracts a file from a zip file and returns the unzipped file data
        /// as a stream positioned at the beginning of the stream.
        /// </summary>
        /// <param name="zipFilePath">The zip archive file path.</param>
        /// <param name="zippedFilePath">The path of a file in the zip archive.</param>
        /// <returns>A stream of unzipped file data.</returns>
        public static Stream ExtractFileToStream(string zipFilePath, string zippedFilePath)
        {
            if (string.IsNullOrEmpty(zipFilePath))
            {
                throw new ArgumentException(
                    "Zip file path cannot be null or empty.",
                    "zipFilePath");
            }
            if (string.IsNullOrEmpty(zippedFilePath))
            {
                throw new ArgumentException(
                    "Zipped file path cannot be null or empty.",
                    "zippedFilePath");
            }

            using (ZipForge forge = new ZipForge { FileName = zipFilePath })
            {
                forge.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.Read);

                ArchiveItem archiveItem = new ArchiveItem();
                // Check that the entry exists first, so a missing entry raises
                // FileNotFoundException naming both the entry and the archive file.
                if (!forge.FindFirst(zippedFilePath, ref archiveItem))
                {
                    throw new FileNotFoundException(
                        string.Format(
                            Properties.Resources.FileNotFoundException_Message,
                            zippedFilePath,
                            Path.GetFileName(zipFilePath)));
                }

                // The whole entry is buffered in memory, and the stream outlives the archive, so
                // the caller owns it and must dispose it.
                Stream stream = new MemoryStream();

                forge.ExtractToStream(zippedFilePath, stream);
                forge.CloseArchive();

                // Extraction leaves the position at the end of the data, so rewind it to honour
                // the documented contract that the stream starts at the beginning.
                stream.Seek(0, SeekOrigin.Begin);

                return stream;
            }
        }

        /// <summary>
        /// Gets all of the <see cref="FileSystemInfo"/>s for the files and directories
        /// stored in a zip file.
        /// </summary>
        /// <param name="zipFilePath">The zip archive file path.</param>
        /// <returns>
        /// An <see cref="IEnumerable{FileSystemInfo}"/> representing the file
        /// system entries stored in the zip file.
        /// </returns>
        public static IEnumerable<FileSystemInfo> GetZipFileEntries(string zipFilePath)
        {
            if (string.IsNullOrEmpty(zipFilePath))
            {
                throw new ArgumentException(
                    "Zip file path cannot be null or empty.",
                    "zipFilePath");
            }

            // Keyed by path, so a directory shared by several items is listed once; a repeated
            // path keeps the last entry seen.
            Dictionary<string, FileSystemInfo> zipFileEntries =
                new Dictionary<string, FileSystemInfo>();

            using (ZipForge forge =
                new ZipForge { FileName = zipFilePath })
            {
                forge.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.Read);

                foreach (ArchiveItem item in forge)
                {
                    // One item can add both its containing directory and its file.
                    if (!string.IsNullOrEmpty(item.StoredPath))
                    {
                        zipFileEntries[item.StoredPath] =
                            new DirectoryInfo(item.StoredPath);
                    }
                    if (!string.IsNullOrEmpty(item.FileName))
                    {
                        // A null StoredPath becomes empty so Path.Combine does not throw; for
                        // example, "docs" and "a.txt" give "docs\a.txt" on Windows.
                        string filePath =
                            Path.Combine(item.StoredPath ?? string.Empty, item.FileName);
                        zipFileEntries[filePath] = new FileInfo(filePath);
                    }
                }

                forge.CloseArchive();
            }

            // Return a copy so callers never hold the dictionary's live value collection.
            return new List<FileSystemInfo>(zipFileEntries.Values);
        }
    }
}
