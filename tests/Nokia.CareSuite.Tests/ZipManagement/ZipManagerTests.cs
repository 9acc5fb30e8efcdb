/*
 * Tests the static zip helpers against a small archive that is rebuilt for every test. xUnit
 * creates a new instance per test, so the constructor writes sample.zip, holding a top-level file
 * and a file in a subfolder, into a unique temp folder. Dispose deletes that folder and everything
 * in it. The tests cover full extraction, reading one entry as a stream, listing entries and
 * rejecting empty arguments.
 */
namespace Nokia.CareSuite.Tests.ZipManagement
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using Nokia.ZipManagement;
    using Xunit;

    public class ZipManagerTests : IDisposable
    {
        /// <summary>
        /// The "N" GUID format gives 32 hex digits with no hyphens, so every instance gets its own
        /// folder.
        /// </summary>
        private readonly string m_folder =
            Path.Combine(Path.GetTempPath(), "ZipManagerTests" + Guid.NewGuid().ToString("N"));

        private readonly string m_zip;

        public ZipManagerTests()
        {
            Directory.CreateDirectory(m_folder);
            m_zip = Path.Combine(m_folder, "sample.zip");
            // Disposing the archive finishes writing it, so the file is complete before any test
            // opens it.
            using (ZipArchive archive = ZipFile.Open(m_zip, ZipArchiveMode.Create))
            {
                Write(archive, "readme.txt", "top level");
                Write(archive, "docs/manual.txt", "the manual");
            }
        }

        public void Dispose()
        {
            // The recursive delete also removes any extraction output created inside the folder.
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void ExtractAllWritesEveryFileOverwritingExistingOnes()
        {
            string output = Path.Combine(m_folder, "out");
            Directory.CreateDirectory(output);
            // Pre-creates a file with different contents, so the test shows that extraction
            // overwrites it.
            File.WriteAllText(Path.Combine(output, "readme.txt"), "old contents");

            ZipManager.ExtractAll(m_zip, output);

            Assert.Equal("top level", File.ReadAllText(Path.Combine(output, "readme.txt")));
            Assert.Equal("the manual", File.ReadAllText(Path.Combine(output, "docs", "manual.txt")));
        }

        [Fact]
        public void ExtractFileToStreamGivesTheFileFromItsStart()
        {
            using (Stream stream = ZipManager.ExtractFileToStream(m_zip, "docs/manual.txt"))
            {
                // The text is read in full without seeking, so the stream comes back positioned at
                // its start.
                Assert.Equal("the manual", new StreamReader(stream).ReadToEnd());
            }
        }

        [Fact]
        public void ExtractFileToStreamOfAMissingPathNamesItAndTheZip()
        {
            FileNotFoundException error = Assert.Throws<FileNotFoundException>(
                () => ZipManager.ExtractFileToStream(m_zip, "missing.txt"));

            // The message names the entry and the zip's file name only, not its full path.
            Assert.Equal("The file 'missing.txt' was not found in the zip archive 'sample.zip'.", error.Message);
        }

        [Fact]
        public void GetZipFileEntriesListsFilesAndTheirFolders()
        {
            // Separators are normalised and the names sorted so the comparison does not depend on
            // platform or order. "docs" appears even though the archive has no entry of its own
            // for it.
            string[] entries = ZipManager.GetZipFileEntries(m_zip)
                .Select(entry => (entry is DirectoryInfo ? "dir:" : "file:") + entry.ToString().Replace('\\', '/'))
                .OrderBy(name => name)
                .ToArray();

            Assert.Equal(new[] { "dir:docs", "file:docs/manual.txt", "file:readme.txt" }, entries);
        }

        [Fact]
        public void EmptyArgumentsAreRefused()
        {
            // Assert.Throws matches the exact type, so both null and empty arguments must raise a
            // plain ArgumentException.
            Assert.Throws<ArgumentException>(() => ZipManager.ExtractAll(string.Empty, m_folder));
            Assert.Throws<ArgumentException>(() => ZipManager.ExtractAll(m_zip, null));
            Assert.Throws<ArgumentException>(() => ZipManager.ExtractFileToStream(m_zip, string.Empty));
            Assert.Throws<ArgumentException>(() => ZipManager.GetZipFileEntries(null));
        }

        /// <summary>
        /// Disposing the writer flushes the text and closes the entry stream before the next entry
        /// is created.
        /// </summary>
        private static void Write(ZipArchive archive, string name, string text)
        {
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry(name).Open()))
            {
                writer.Write(text);
            }
        }
    }
}
