// Stand-in for Nokia.Enterprise.Repository.Firmware, the firmware part of Nokia's repository
// client, which can't be had. It holds only the members that ecl_phoenix_wrapper calls.
//
// The repository (ServerConfiguration.RepositoryUrl) holds catalog.txt beside the files.
// Each catalog line is a keyword and fields parted by blanks; '#' starts a comment line:
//   type <type designator> <module id>
//   variant <product type> <product code> <software version> <id> <name>
//   file <relative path> <name> <size> <md5 checksum> <optional|mandatory> <file type bit>
// A file line belongs to the type or variant line above it. Reports are appended to reports.txt.

namespace Nokia.Enterprise.Repository.Firmware
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// The files of one product code at one software version.
    /// </summary>
    public class VariantPackageInfo
    {
        internal readonly List<RepositoryFile> m_Files = new List<RepositoryFile>();

        public string Id { get; internal set; }

        public string Name { get; internal set; }

        public string ProductType { get; internal set; }

        public string ProductCode { get; internal set; }

        public string SoftwareVersion { get; internal set; }

        /// <summary>
        /// Gets the size of all files, optional ones included.
        /// </summary>
        public long Size
        {
            get { return m_Files.Sum(f => f.Size); }
        }

        public ReadOnlyCollection<RepositoryFile> Files
        {
            get { return m_Files.AsReadOnly(); }
        }
    }

    /// <summary>
    /// Client of a firmware repository: lists its catalog and downloads its packages.
    /// </summary>
    public class FirmwareRepository
    {
        #region Fields

        private const string CatalogFileName = "catalog.txt";
        private const string ReportFileName = "reports.txt";
        private const int BufferSize = 64 * 1024;

        private readonly Dictionary<IAsyncResult, CancellationTokenSource> m_Operations = new Dictionary<IAsyncResult, CancellationTokenSource>();
        private List<VariantPackageInfo> m_Variants;
        private List<TypePackage> m_Types;

        private class TypePackage
        {
            public string Designator;
            public int ModuleId;
            public readonly List<RepositoryFile> Files = new List<RepositoryFile>();
        }

        #endregion

        public FirmwareRepository()
        {
            AccessProperties = new ServerAccessProperties();
        }

        public ServerAccessProperties AccessProperties { get; set; }

        #region Events

        public event EventHandler<DownloadProgressEventArgs> DownloadProgress;
        public event EventHandler<FileDownloadStartedEventArgs> FileDownloadStarted;
        public event EventHandler<FileDownloadProgressEventArgs> FileDownloadProgress;
        public event EventHandler<FileDownloadCompletedEventArgs> FileDownloadCompleted;

        #endregion

        #region Queries

        public string[] GetListOfAllProductCodes(string productType)
        {
            return Variants(productType).Select(v => v.ProductCode).Distinct().ToArray();
        }

        public string[] GetListOfAllSoftwareVersions(string productType)
        {
            return Variants(productType).Select(v => v.SoftwareVersion).Distinct().ToArray();
        }

        public string[] GetListOfProductCodes(string productType, string softwareVersion)
        {
            return Variants(productType).Where(v => v.SoftwareVersion == softwareVersion).Select(v => v.ProductCode).Distinct().ToArray();
        }

        public string[] GetListOfSoftwareVersions(string productCode, string productType)
        {
            return Variants(productType).Where(v => v.ProductCode == productCode).Select(v => v.SoftwareVersion).Distinct().ToArray();
        }

        public ReadOnlyCollection<VariantPackageInfo> GetListOfAllVariants(string productType)
        {
            return Variants(productType).ToList().AsReadOnly();
        }

        /// <summary>
        /// Gets the variant package of the product code with the highest software version.
        /// </summary>
        public VariantPackageInfo GetVariantPackageInfo(string productCode)
        {
            return GetVariantPackageInfo(productCode, null);
        }

        /// <summary>
        /// Gets the variant package of the product code and type with the highest software version.
        /// </summary>
        public VariantPackageInfo GetVariantPackageInfo(string productCode, string productType)
        {
            VariantPackageInfo latest = null;
            foreach (VariantPackageInfo variant in Variants(productType).Where(v => v.ProductCode == productCode))
            {
                if (latest == null || CompareVersions(variant.SoftwareVersion, latest.SoftwareVersion) > 0)
                {
                    latest = variant;
                }
            }
            if (latest == null)
            {
                throw new ArgumentException("No variant package for product code " + productCode + " in " + AccessProperties.ServerConfiguration.RepositoryUrl);
            }
            return latest;
        }

        /// <summary>
        /// Gets the files of the type package whose file type is in the filter (a mask of file type bits).
        /// </summary>
        public List<RepositoryFile> GetTypePackageInfo(string typeDesignator, int fileTypeFilter)
        {
            ReadCatalog();
            TypePackage type = m_Types.FirstOrDefault(t => t.Designator == typeDesignator);
            if (type == null)
            {
                throw new ArgumentException("No type package " + typeDesignator + " in " + AccessProperties.ServerConfiguration.RepositoryUrl);
            }
            return type.Files.Where(f => (f.FileType & fileTypeFilter) != 0).ToList();
        }

        /// <summary>
        /// Finds the latest software version of the product code and compares the current version with it.
        /// </summary>
        public VersionComparisonResult CheckFirmwareVersion(string productCode, string currentVersion, out string foundVersion)
        {
            foundVersion = GetVariantPackageInfo(productCode).SoftwareVersion;
            return (VersionComparisonResult)Math.Sign(CompareVersions(currentVersion, foundVersion));
        }

        #endregion

        #region Downloads

        public IAsyncResult BeginDownloadLatestVariantPackage(string productCode, string downloadDirectory, bool includeOptionalFiles, AsyncCallback callback, object state)
        {
            return BeginDownload(Select(GetVariantPackageInfo(productCode).m_Files, includeOptionalFiles), downloadDirectory, callback, state);
        }

        public string EndDownloadLatestVariantPackage(IAsyncResult asyncResult)
        {
            return EndDownload(asyncResult);
        }

        /// <summary>
        /// Downloads the latest variant package of the product code with its optional files.
        /// </summary>
        public string DownloadLatestVariantPackage(string productCode, string downloadDirectory)
        {
            return Download(GetVariantPackageInfo(productCode).m_Files, downloadDirectory, CancellationToken.None);
        }

        public string DownloadLatestVariantPackage(string productType, string productCode, string downloadDirectory)
        {
            return Download(GetVariantPackageInfo(productCode, productType).m_Files, downloadDirectory, CancellationToken.None);
        }

        /// <summary>
        /// Begins to download the type package without its optional files.
        /// </summary>
        public IAsyncResult BeginDownloadTypePackage(string typeDesignator, string downloadDirectory, AsyncCallback callback, object state)
        {
            return BeginDownloadTypePackage(typeDesignator, downloadDirectory, false, -1, callback, state);
        }

        public IAsyncResult BeginDownloadTypePackage(string typeDesignator, string downloadDirectory, bool includeOptionalFiles, int fileTypeFilter, AsyncCallback callback, object state)
        {
            return BeginDownload(Select(GetTypePackageInfo(typeDesignator, fileTypeFilter), includeOptionalFiles), downloadDirectory, callback, state);
        }

        public string EndDownloadTypePackage(IAsyncResult asyncResult)
        {
            return EndDownload(asyncResult);
        }

        /// <summary>
        /// Downloads every type package without optional files.
        /// </summary>
        public void DownloadAllTypePackages(string downloadDirectory)
        {
            ReadCatalog();
            Download(Select(m_Types.SelectMany(t => t.Files), false), downloadDirectory, CancellationToken.None);
        }

        /// <summary>
        /// Downloads the type packages of the module without optional files.
        /// </summary>
        public void DownloadAllTypePackages(int moduleId, string downloadDirectory)
        {
            ReadCatalog();
            Download(Select(m_Types.Where(t => t.ModuleId == moduleId).SelectMany(t => t.Files), false), downloadDirectory, CancellationToken.None);
        }

        /// <summary>
        /// Cancels the asynchronous download; its End method then gives null.
        /// </summary>
        public void CancelAsync(IAsyncResult asyncResult)
        {
            CancellationTokenSource cancel;
            lock (m_Operations)
            {
                if (m_Operations.TryGetValue(asyncResult, out cancel))
                {
                    cancel.Cancel();
                }
            }
        }

        #endregion

        /// <summary>
        /// Appends the report to the repository's report file (posts it to a web repository).
        /// </summary>
        /// <returns>1 when the report is stored, -1 when it fails.</returns>
        public int ReportStatus(ReportStatusArgs args)
        {
            try
            {
                Uri reports = new Uri(RepositoryUri(), ReportFileName);
                if (reports.IsFile)
                {
                    File.AppendAllText(reports.LocalPath, args + Environment.NewLine);
                }
                else
                {
                    CreateClient().UploadString(reports, args + Environment.NewLine);
                }
                return 1;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("[Nokia.Enterprise.Repository] ReportStatus failed: " + e.Message);
                return -1;
            }
        }

        #region Helpers

        /// <summary>
        /// Compares dotted numeric versions; missing parts count as 0.
        /// </summary>
        private static int CompareVersions(string first, string second)
        {
            int[] a = first.Split('.').Select(int.Parse).ToArray();
            int[] b = second.Split('.').Select(int.Parse).ToArray();
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int difference = (i < a.Length ? a[i] : 0).CompareTo(i < b.Length ? b[i] : 0);
                if (difference != 0)
                {
                    return difference;
                }
            }
            return 0;
        }

        private static List<RepositoryFile> Select(IEnumerable<RepositoryFile> files, bool includeOptionalFiles)
        {
            return files.Where(f => includeOptionalFiles || f.Optional != OptionalStatus.Yes).ToList();
        }

        private Uri RepositoryUri()
        {
            string url = AccessProperties.ServerConfiguration.RepositoryUrl;
            return new Uri(new Uri(Directory.GetCurrentDirectory() + "/"), url.EndsWith("/") ? url : url + "/");
        }

        private WebClient CreateClient()
        {
            WebClient client = new WebClient();
            if (AccessProperties.ServerConfiguration.AuthenticationRequired)
            {
                client.Credentials = new NetworkCredential(AccessProperties.UserName, AccessProperties.Password);
            }
            return client;
        }

        private IEnumerable<VariantPackageInfo> Variants(string productType)
        {
            ReadCatalog();
            return m_Variants.Where(v => productType == null || v.ProductType == productType);
        }

        /// <summary>
        /// Reads the catalog afresh from the repository.
        /// </summary>
        private void ReadCatalog()
        {
            Uri repository = RepositoryUri();
            List<VariantPackageInfo> variants = new List<VariantPackageInfo>();
            List<TypePackage> types = new List<TypePackage>();
            List<RepositoryFile> files = null;
            using (WebClient client = CreateClient())
            {
                foreach (string line in client.DownloadString(new Uri(repository, CatalogFileName)).Split('\n'))
                {
                    string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (f.Length == 0 || f[0].StartsWith("#"))
                    {
                        continue;
                    }
                    switch (f[0])
                    {
                        case "type":
                            TypePackage type = new TypePackage { Designator = f[1], ModuleId = int.Parse(f[2]) };
                            types.Add(type);
                            files = type.Files;
                            break;
                        case "variant":
                            VariantPackageInfo variant = new VariantPackageInfo { ProductType = f[1], ProductCode = f[2], SoftwareVersion = f[3], Id = f[4], Name = f[5] };
                            variants.Add(variant);
                            files = variant.m_Files;
                            break;
                        case "file":
                            files.Add(new RepositoryFile
                            {
                                RelativePath = f[1],
                                Name = f[2],
                                Size = long.Parse(f[3]),
                                Checksum = f[4],
                                ChecksumType = RepositoryFile.Md5ChecksumType,
                                Optional = f[5] == "optional" ? OptionalStatus.Yes : OptionalStatus.No,
                                FileType = int.Parse(f[6]),
                                DownloadUrl = new Uri(repository, f[1] + "/" + f[2]).AbsoluteUri
                            });
                            break;
                        default:
                            throw new FormatException("Unknown catalog line: " + line);
                    }
                }
            }
            m_Variants = variants;
            m_Types = types;
        }

        private IAsyncResult BeginDownload(List<RepositoryFile> files, string downloadDirectory, AsyncCallback callback, object state)
        {
            CancellationTokenSource cancel = new CancellationTokenSource();
            Task<string> task = new Task<string>(s => Download(files, downloadDirectory, cancel.Token), state);
            lock (m_Operations)
            {
                m_Operations[task] = cancel;
            }
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            task.Start();
            return task;
        }

        private string EndDownload(IAsyncResult asyncResult)
        {
            try
            {
                return ((Task<string>)asyncResult).GetAwaiter().GetResult();
            }
            finally
            {
                lock (m_Operations)
                {
                    m_Operations.Remove(asyncResult);
                }
            }
        }

        /// <summary>
        /// Downloads the files under the download directory, each into its relative path.
        /// </summary>
        /// <returns>The local folder of the first file; null when cancelled.</returns>
        private string Download(List<RepositoryFile> files, string downloadDirectory, CancellationToken cancel)
        {
            long[] bytes = { 0, files.Sum(f => f.Size) };
            foreach (RepositoryFile file in files)
            {
                string localFileName = Path.Combine(Path.Combine(downloadDirectory, file.RelativePath), file.Name);
                FileDownloadStartedEventArgs started = new FileDownloadStartedEventArgs(localFileName, file);
                FileDownloadStarted?.Invoke(this, started);
                if (started.SkipFile)
                {
                    bytes[1] -= file.Size;
                    FileDownloadCompleted?.Invoke(this, new FileDownloadCompletedEventArgs(null, false, localFileName, file, true));
                    continue;
                }
                bool cancelled = cancel.IsCancellationRequested;
                Exception error = null;
                try
                {
                    cancelled = cancelled || !Copy(file, localFileName, bytes, cancel);
                }
                catch (Exception e)
                {
                    error = e;
                }
                if ((cancelled || error != null) && File.Exists(localFileName))
                {
                    File.Delete(localFileName);
                }
                FileDownloadCompleted?.Invoke(this, new FileDownloadCompletedEventArgs(error, cancelled, localFileName, file, false));
                if (error != null)
                {
                    throw new IOException("Download of " + file.DownloadUrl + " failed: " + error.Message, error);
                }
                if (cancelled)
                {
                    return null;
                }
            }
            return files.Count == 0 ? downloadDirectory : Path.Combine(downloadDirectory, files[0].RelativePath);
        }

        /// <summary>
        /// Copies one file, raising progress events and checking its checksum.
        /// </summary>
        /// <param name="bytes">Bytes received and to receive by the whole download.</param>
        /// <returns>false when the download was cancelled.</returns>
        private bool Copy(RepositoryFile file, string localFileName, long[] bytes, CancellationToken cancel)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(localFileName));
            using (WebClient client = CreateClient())
            using (Stream source = client.OpenRead(file.DownloadUrl))
            using (Stream target = File.Create(localFileName))
            using (MD5 md5 = MD5.Create())
            {
                byte[] buffer = new byte[BufferSize];
                long received = 0;
                int count;
                while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    target.Write(buffer, 0, count);
                    md5.TransformBlock(buffer, 0, count, null, 0);
                    received += count;
                    bytes[0] += count;
                    FileDownloadProgressEventArgs fileProgress = new FileDownloadProgressEventArgs(received, file.Size);
                    FileDownloadProgress?.Invoke(this, fileProgress);
                    DownloadProgressEventArgs progress = new DownloadProgressEventArgs(bytes[0], bytes[1]);
                    DownloadProgress?.Invoke(this, progress);
                    if (fileProgress.Cancel || progress.Cancel || cancel.IsCancellationRequested)
                    {
                        return false;
                    }
                }
                md5.TransformFinalBlock(buffer, 0, 0);
                string checksum = BitConverter.ToString(md5.Hash).Replace("-", "");
                if (!checksum.Equals(file.Checksum, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException("Checksum " + checksum + " is not " + file.Checksum);
                }
            }
            return true;
        }

        #endregion
    }
}
