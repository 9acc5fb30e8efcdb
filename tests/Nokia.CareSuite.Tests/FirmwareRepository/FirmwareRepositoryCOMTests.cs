/*
 * Tests the COM-facing firmware repository wrapper against a repository built on disk: a temp
 * folder of files plus a catalog.txt that describes product types, variants and their files. The
 * constructor writes each file with known bytes, records its size and MD5 in the catalog, then
 * points the wrapper at the folder through a file URI, so every test starts from the same catalog.
 * Tests query lists, sizes and version comparisons, download into a separate folder and check
 * which files arrived. The Sink class records download callbacks in order so tests can check skip,
 * cancel and event removal.
 */
namespace Nokia.CareSuite.Tests.FirmwareRepository
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using ecl_com_wrapper;
    using ecl_phoenix_wrapper;
    using Xunit;

    public class FirmwareRepositoryCOMTests : IDisposable
    {
        /// <summary>
        /// The folder name carries a new Guid so that concurrent or repeated runs never share a
        /// repository or download folder.
        /// </summary>
        private readonly string m_folder =
            Path.Combine(Path.GetTempPath(), "FirmwareRepositoryTests" + Guid.NewGuid().ToString("N"));

        private readonly string m_repository;
        private readonly string m_download;
        /// <summary>
        /// Catalog lines are gathered here while the files are written, and the whole catalog is
        /// saved once at the end of the constructor.
        /// </summary>
        private readonly StringBuilder m_catalog = new StringBuilder();
        private readonly FirmwareRepositoryCOM m_com = new FirmwareRepositoryCOM();

        public FirmwareRepositoryCOMTests()
        {
            m_repository = Path.Combine(m_folder, "repository");
            m_download = Path.Combine(m_folder, "download");
            m_catalog.AppendLine("type RM-1 7");
            // RM-1 has a mandatory mcu.bin of 10 bytes with file type 1 and an optional tune.ini
            // of 20 bytes with file type 2; the type-package tests rely on these sizes.
            AddFile("RM-1", "mcu.bin", 10, "mandatory", 1);
            AddFile("RM-1", "tune.ini", 20, "optional", 2);
            m_catalog.AppendLine("type RM-2 8");
            AddFile("RM-2", "mcu.bin", 30, "mandatory", 1);
            m_catalog.AppendLine("variant RM-1 0100001 1.9.0 V1 One");
            AddFile("RM-1/1.9.0/0100001_one", "uda.bin", 40, "mandatory", 8);
            // Code 0100001 gets two versions. 1.10.0 is the latest only under numeric comparison,
            // since 1.9.0 sorts after it as text.
            m_catalog.AppendLine("variant RM-1 0100001 1.10.0 V2 One");
            AddFile("RM-1/1.10.0/0100001_one", "uda.bin", 50, "mandatory", 8);
            // Variant 1.10.0 of 0100001 totals 50 + 60 = 110 bytes, of which 60 are the optional
            // maps.bin.
            AddFile("RM-1/1.10.0/0100001_one", "maps.bin", 60, "optional", 16);
            m_catalog.AppendLine("variant RM-1 0100002 1.9.0 V3 Two");
            AddFile("RM-1/1.9.0/0100002_two", "uda.bin", 70, "mandatory", 8);
            m_catalog.AppendLine("variant RM-2 0200001 2.0 V4 Three");
            AddFile("RM-2/2.0/0200001_three", "uda.bin", 80, "mandatory", 8);
            // The catalog must be complete before set_AccessProperties, because the wrapper is
            // pointed at the repository only after this line.
            File.WriteAllText(Path.Combine(m_repository, "catalog.txt"), m_catalog.ToString());
            // AbsoluteUri turns the local folder into a file URI used as the repository URL.
            m_com.set_AccessProperties(Properties(Configuration(new Uri(m_repository).AbsoluteUri)));
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        private void AddFile(string relativePath, string name, int size, string optional, int fileType)
        {
            // File content is the bytes 0, 1, …, size−1; for size 50 that is 0..49, which the
            // download test compares byte for byte.
            byte[] data = Enumerable.Range(0, size).Select(i => (byte)i).ToArray();
            Directory.CreateDirectory(Path.Combine(m_repository, relativePath));
            File.WriteAllBytes(Path.Combine(m_repository, relativePath, name), data);
            // The MD5 is written as upper-case hex with BitConverter's dashes removed.
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "");
            // The optional and file type fields go last, in the order the other catalog lines
            // expect.
            m_catalog.AppendLine(string.Join(" ", "file", relativePath, name, size, md5, optional, fileType));
        }

        private static IServerConfigurationCOM Configuration(string repositoryUrl)
        {
            IServerConfigurationCOM configuration = new ServerConfigurationCOM();
            configuration.set_RepositoryUrl(repositoryUrl);
            return configuration;
        }

        private static IServerAccessPropertiesCOM Properties(IServerConfigurationCOM configuration)
        {
            IServerAccessPropertiesCOM properties = new ServerAccessPropertiesCOM();
            properties.set_ServerConfiguration(configuration);
            return properties;
        }

        /// <summary>
        /// Download checks look for the same relative path under the download folder that the file
        /// has in the repository.
        /// </summary>
        private bool Downloaded(string relativePath, string name)
        {
            return File.Exists(Path.Combine(m_download, relativePath, name));
        }

        [Fact]
        public void ServerSettingsLoadedFromXmlComeBackFromTheRepository()
        {
            string xml = Path.Combine(m_folder, "server.xml");
            File.WriteAllText(xml, "<ServerConfiguration><Name>Test</Name><AuthenticationUrl>http://localhost/auth</AuthenticationUrl>"
                + "<RepositoryUrl>http://localhost/fr</RepositoryUrl><ServiceBreakNotificationUrl>http://localhost/break</ServiceBreakNotificationUrl>"
                + "<AuthenticationRequired>1</AuthenticationRequired><AuthenticationMethod>0</AuthenticationMethod>"
                + "<Properties><Region>Europe</Region></Properties></ServerConfiguration>");
            IServerConfigurationCOM configuration = new ServerConfigurationCOM();
            // The XML is loaded first; its authentication method is then read and overwritten to
            // check both the load and the setter.
            configuration.LoadConfigurationFromXmlFile(xml);
            AuthenticationMethod loadedMethod;
            configuration.get_AuthenticationMethod(out loadedMethod);
            // The 0 in the XML's AuthenticationMethod element loads as AuthenticationMethod.None.
            Assert.Equal(AuthenticationMethod.None, loadedMethod);
            configuration.set_AuthenticationMethod(AuthenticationMethod.Nol);
            IServerAccessPropertiesCOM properties = Properties(configuration);
            properties.set_UserName("user");
            properties.set_Password("secret");
            properties.set_ApplicationName("Tests");
            properties.set_ApplicationVendor("Nokia");
            properties.set_ApplicationVersion("2.1");

            // The properties go in and are read back through the wrapper, so each asserted value
            // must survive that round trip.
            m_com.set_AccessProperties(properties);
            IServerAccessPropertiesCOM back;
            m_com.get_AccessProperties(out back);

            string userName, password, name, vendor, version, configName, authUrl, repoUrl;
            back.get_UserName(out userName);
            back.get_Password(out password);
            back.get_ApplicationName(out name);
            back.get_ApplicationVendor(out vendor);
            back.get_ApplicationVersion(out version);
            Assert.Equal(new[] { "user", "secret", "Tests", "Nokia", "2.1" }, new[] { userName, password, name, vendor, version });
            IServerConfigurationCOM backConfiguration;
            back.get_ServerConfiguration(out backConfiguration);
            bool required;
            AuthenticationMethod method;
            backConfiguration.get_Name(out configName);
            backConfiguration.get_AuthenticationUrl(out authUrl);
            backConfiguration.get_RepositoryUrl(out repoUrl);
            backConfiguration.get_AuthenticationRequired(out required);
            backConfiguration.get_AuthenticationMethod(out method);
            Assert.Equal(new[] { "Test", "http://localhost/auth", "http://localhost/fr" }, new[] { configName, authUrl, repoUrl });
            Assert.True(required);
            Assert.Equal(AuthenticationMethod.Nol, method);

            // The notification URL and the properties, which the COM interface doesn't carry, reach the repository and come back.
            FirmwareRepositoryCOM other = new FirmwareRepositoryCOM();
            // A second wrapper receives only what came back out of the first, showing that the
            // values outside the COM interface travel along with it.
            other.set_AccessProperties(back);
            foreach (FirmwareRepositoryCOM com in new[] { m_com, other })
            {
                // The repository object sits in a private field, so reflection is the only way
                // this test can reach the wrapped configuration.
                Nokia.Enterprise.Repository.ServerConfiguration repositoryConfiguration = ((Nokia.Enterprise.Repository.Firmware.FirmwareRepository)typeof(FirmwareRepositoryCOM)
                    .GetField("FirmwareRepositoryObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(com)).AccessProperties.ServerConfiguration;
                Assert.Equal("http://localhost/break", repositoryConfiguration.ServiceBreakNotificationUrl);
                Assert.Equal("Europe", repositoryConfiguration.Properties["Region"]);
            }
        }

        [Fact]
        public void ListsComeFromTheCatalog()
        {
            string[] codes, versions, versionsOfCode, codesOfVersion;
            // Code 0100001 appears in two catalog variants but is listed once, so duplicates are
            // merged.
            m_com.GetListOfAllProductCodes("RM-1", out codes);
            m_com.GetListOfAllSoftwareVersions("RM-1", out versions);
            m_com.GetListOfSoftwareVersions("0100001", "RM-1", out versionsOfCode);
            m_com.GetListOfProductCodes("RM-1", "1.9.0", out codesOfVersion);
            IVariantPackageInfoCOM[] variants;
            m_com.GetListOfAllVariants("RM-2", out variants);

            Assert.Equal(new[] { "0100001", "0100002" }, codes);
            // The expected order is 1.9.0 before 1.10.0, which is numeric order rather than text
            // order.
            Assert.Equal(new[] { "1.9.0", "1.10.0" }, versions);
            Assert.Equal(new[] { "1.9.0", "1.10.0" }, versionsOfCode);
            Assert.Equal(new[] { "0100001", "0100002" }, codesOfVersion);
            string id;
            IRepositoryFileCOM[] files;
            Assert.Single(variants);
            variants[0].get_Id(out id);
            variants[0].get_RepositoryFileCollection(out files);
            Assert.Equal("V4", id);
            Assert.Single(files);
        }

        [Fact]
        public void VariantPackageInfoIsTheLatestVersionAndLeavesOptionalFilesOutOfTheSize()
        {
            IVariantPackageInfoCOM latest, ofType;
            // Without a type, the latest version of code 0100001 is expected, which is 1.10.0.
            m_com.GetVariantPackageInfo("0100001", out latest);
            m_com.GetVariantPackageInfo("0100002", "RM-1", out ofType);

            string name, version, typedName;
            long size, sizeWithoutOptional;
            latest.get_Name(out name);
            latest.get_SoftwareVersion(out version);
            latest.get_Size(out size);
            latest.get_SizeWithoutOptional(out sizeWithoutOptional);
            ofType.get_Name(out typedName);
            Assert.Equal("0100001_ONE", name);
            Assert.Equal("1.10.0", version);
            // Size counts both files of 1.10.0 (50 + 60 = 110), while SizeWithoutOptional leaves
            // out the optional 60-byte maps.bin, giving 50.
            Assert.Equal(110, size);
            Assert.Equal(50, sizeWithoutOptional);
            // The typed overload reports the catalog's variant name, while the untyped one above
            // reports the code with the upper-cased folder suffix.
            Assert.Equal("Two", typedName);
        }

        [Fact]
        public void TypePackageInfoSumsTheFilesUnderTheFilter()
        {
            ITypePackageInfoCOM all, filtered;
            // −1 applies no filter and sums mcu.bin and tune.ini to 10 + 20 = 30; filter 2 keeps
            // only tune.ini, whose file type is 2, giving 20.
            m_com.GetTypePackageInfo("RM-1", -1, out all);
            m_com.GetTypePackageInfo("RM-1", 2, out filtered);

            long allSize, filteredSize;
            all.get_Size(out allSize);
            filtered.get_Size(out filteredSize);
            Assert.Equal(30, allSize);
            Assert.Equal(20, filteredSize);
        }

        [Fact]
        public void CheckFirmwareVersionComparesWithTheLatestVersion()
        {
            string found;
            VersionComparisonResult older, same, newer;
            m_com.CheckFirmwareVersion("0100001", "1.9.5", out found, out older);
            m_com.CheckFirmwareVersion("0100001", "1.10", out found, out same);
            m_com.CheckFirmwareVersion("0100001", "1.10.0.1", out found, out newer);

            Assert.Equal("1.10.0", found);
            Assert.Equal(VersionComparisonResult.FirstIsOlder, older);
            Assert.Equal(VersionComparisonResult.BothAreSame, same);
            Assert.Equal(VersionComparisonResult.FirstIsNewer, newer);
        }

        [Fact]
        public void DownloadLatestVariantPackageReportsProgressToTheSink()
        {
            Sink sink = new Sink();
            // The same sink is registered for both overall and per-file progress, so Events
            // interleaves both kinds.
            m_com.add_DownloadProgressEvent(sink);
            m_com.add_FileDownloadProgressEvents(sink);
            string package;
            // With the flag false, the optional maps.bin is not fetched; the skip test passes true
            // and gets it.
            m_com.DownloadLatestVariantPackage("0100001", m_download, false, out package);

            Assert.Equal(Path.Combine(m_download, "RM-1/1.10.0/0100001_one"), package);
            Assert.Equal(Enumerable.Range(0, 50).Select(i => (byte)i), File.ReadAllBytes(Path.Combine(package, "uda.bin")));
            Assert.False(Downloaded("RM-1/1.10.0/0100001_one", "maps.bin"));
            // For the single 50-byte file, expected order is start, file progress, overall
            // progress at 100%, then completion.
            Assert.Equal(new[] { "started uda.bin", "file 50/50", "total 50/50 100%", "completed uda.bin" }, sink.Events);
        }

        [Fact]
        public void OtherDownloadFormsCopyTheirFiles()
        {
            string package, typed, typePackage, filteredTypePackage;
            // This overload has no flag and still fetches the optional maps.bin.
            m_com.DownloadLatestVariantPackage("0100001", m_download, out package);
            m_com.DownloadLatestVariantPackage("RM-2", "0200001", m_download, out typed);
            m_com.DownloadTypePackage("RM-1", m_download, out typePackage);
            Assert.True(Downloaded("RM-1/1.10.0/0100001_one", "maps.bin"));
            Assert.True(Downloaded("RM-2/2.0/0200001_three", "uda.bin"));
            Assert.True(Downloaded("RM-1", "mcu.bin"));
            // A type package without a filter leaves out the optional tune.ini.
            Assert.False(Downloaded("RM-1", "tune.ini"));

            // Filter 2 matches tune.ini's file type, so the optional file now arrives.
            m_com.DownloadTypePackage("RM-1", m_download, 2, out filteredTypePackage);
            Assert.True(Downloaded("RM-1", "tune.ini"));
            // With filter 8, RM-2's mcu.bin (file type 1) is still expected to arrive.
            m_com.DownloadAllTypePackages(8, m_download);
            Assert.True(Downloaded("RM-2", "mcu.bin"));
            // The download folder is emptied so the unfiltered overload must fetch both types'
            // mcu.bin again.
            Directory.Delete(m_download, true);
            m_com.DownloadAllTypePackages(m_download);
            Assert.True(Downloaded("RM-1", "mcu.bin") && Downloaded("RM-2", "mcu.bin"));
        }

        [Fact]
        public void SetSkipFileInTheStartedCallbackSkipsThatFile()
        {
            // The callback's bSkipFile is passed by value, so skipping goes through SetSkipFile.
            // It is set for every file, false for maps.bin, so that a skip meant for uda.bin does
            // not also apply to later files.
            Sink sink = new Sink { OnStarted = name => m_com.SetSkipFile(name == "uda.bin") };
            m_com.add_FileDownloadProgressEvents(sink);
            string package;
            m_com.DownloadLatestVariantPackage("0100001", m_download, true, out package);

            Assert.False(Downloaded("RM-1/1.10.0/0100001_one", "uda.bin"));
            Assert.True(Downloaded("RM-1/1.10.0/0100001_one", "maps.bin"));
            Assert.Contains("skipped uda.bin", sink.Events);
        }

        [Fact]
        public void SetCancelDownloadStopsTheDownloadAndKeepsNoFile()
        {
            // The cancel request is made as the first file, uda.bin, starts, so nothing gets
            // written.
            Sink sink = new Sink { OnStarted = name => m_com.SetCancelDownload(true) };
            m_com.add_DownloadProgressEvent(sink);
            m_com.add_FileDownloadProgressEvents(sink);
            string package;
            m_com.DownloadLatestVariantPackage("0100001", m_download, true, out package);

            // A cancelled download yields a null package path.
            Assert.Null(package);
            Assert.False(Downloaded("RM-1/1.10.0/0100001_one", "uda.bin"));
            Assert.Equal("cancelled uda.bin", sink.Events.Last());
        }

        [Fact]
        public void RemoveAllEventsStopsTheCallbacksAndFinishEndsTheOperation()
        {
            Sink sink = new Sink();
            m_com.add_DownloadProgressEvent(sink);
            m_com.add_FileDownloadProgressEvents(sink);
            // Removing the sink from all events means the download below must complete without a
            // single callback.
            m_com.remove_allEvents(sink);
            string package;
            m_com.DownloadLatestVariantPackage("0100002", m_download, false, out package);
            // After FinishDownloadLatestOperation the test expects the next download on this
            // instance to throw NullReferenceException, so Finish has to be the last call here.
            m_com.FinishDownloadLatestOperation();

            Assert.True(Downloaded("RM-1/1.9.0/0100002_two", "uda.bin"));
            Assert.Empty(sink.Events);
            Assert.Throws<NullReferenceException>(() => m_com.DownloadLatestVariantPackage("0100002", m_download, false, out package));
        }

        [Fact]
        public void ReportStatusStoresTheReportAtTheRepository()
        {
            ReportStatusArgsCOM report = new ReportStatusArgsCOM();
            report.set_ProductCode("0100001");
            report.set_ActionDescription("flash");
            int result;
            m_com.ReportStatus(report, out result);

            // A result of 1 is what the test treats as a stored report.
            Assert.Equal(1, result);
            // The report is expected in reports.txt at the repository root, one Name=value entry
            // per field that was set.
            string stored = File.ReadAllText(Path.Combine(m_repository, "reports.txt"));
            Assert.Contains("ProductCode=0100001", stored);
            Assert.Contains("ActionDescription=flash", stored);
        }

        [Fact]
        public void ReportStatusToAMissingRepositoryFails()
        {
            // The wrapper is pointed at a folder that was never created, so storing the report
            // cannot succeed and the result must differ from 1.
            m_com.set_AccessProperties(Properties(Configuration(new Uri(Path.Combine(m_folder, "missing")).AbsoluteUri)));
            int result;
            m_com.ReportStatus(new ReportStatusArgsCOM(), out result);

            Assert.NotEqual(1, result);
        }

        /// <summary>
        /// Each callback becomes one short string in Events, in call order. The bool parameters are
        /// by-value copies, so the sink cannot return skip or cancel through them.
        /// </summary>
        private class Sink : IDownloadEventsInterfaceCOM
        {
            public readonly List<string> Events = new List<string>();

            /// <summary>
            /// Runs after the "started" event is recorded; the default does nothing.
            /// </summary>
            public Action<string> OnStarted = name => { };

            public void DownloadProgressCallback(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel)
            {
                Events.Add("total " + lBytesReceived + "/" + lBytesToReceive + " " + iProgressPercentage + "%");
            }

            public void FileDownloadStartedCallback(string LocalFileName, IRepositoryFileCOM RepositoryFile, bool bSkipFile)
            {
                string name;
                RepositoryFile.get_Name(out name);
                Events.Add("started " + name);
                OnStarted(name);
            }

            public void FileDownloadProgressCallback(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel)
            {
                Events.Add("file " + lBytesReceived + "/" + lBytesToReceive);
            }

            public void FileDownloadCompletedCallback(bool bCancelled, string exeption, string LocalFileName, IRepositoryFileCOM RepositoryFile, bool bSkipped)
            {
                string name;
                RepositoryFile.get_Name(out name);
                // Cancellation wins over skipping, and skipping over normal completion, when
                // choosing the recorded word.
                Events.Add((bCancelled ? "cancelled " : bSkipped ? "skipped " : "completed ") + name);
            }
        }
    }
}
