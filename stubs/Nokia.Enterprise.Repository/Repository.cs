// Stand-in for Nokia.Enterprise.Repository, Nokia's firmware repository client, which
// can't be had. It holds only the members that ecl_phoenix_wrapper calls. The repository
// is the folder or web server named by ServerConfiguration.RepositoryUrl; see
// FirmwareRepository.cs for its catalog file.

namespace Nokia.Enterprise.Repository
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    #region Enumerations

    /// <summary>
    /// How the user is authenticated to the server.
    /// </summary>
    public enum AuthenticationMethod
    {
        None = 0,
        WebSso = 1,
        Nol = 2
    }

    /// <summary>
    /// Whether a file of a package may be left out.
    /// </summary>
    public enum OptionalStatus
    {
        Unknown = -1,
        No = 0,
        Yes = 1
    }

    /// <summary>
    /// How the first of two versions compares with the second.
    /// </summary>
    public enum VersionComparisonResult
    {
        FirstIsOlder = -1,
        BothAreSame = 0,
        FirstIsNewer = 1
    }

    #endregion

    #region Server settings

    /// <summary>
    /// Where the repository is and how to authenticate to it.
    /// </summary>
    public class ServerConfiguration
    {
        public ServerConfiguration()
        {
            Properties = new Dictionary<string, string>();
        }

        public ServerConfiguration(string name, string authenticationUrl, string repositoryUrl, bool authenticationRequired, AuthenticationMethod authenticationMethod)
            : this()
        {
            Name = name;
            AuthenticationUrl = authenticationUrl;
            RepositoryUrl = repositoryUrl;
            AuthenticationRequired = authenticationRequired;
            AuthenticationMethod = authenticationMethod;
        }

        public string Name { get; set; }

        public string AuthenticationUrl { get; set; }

        /// <summary>
        /// Gets or sets the repository: a file:// or http:// URL, or a folder path (relative to the current directory).
        /// </summary>
        public string RepositoryUrl { get; set; }

        public string ServiceBreakNotificationUrl { get; set; }

        public bool AuthenticationRequired { get; set; }

        public AuthenticationMethod AuthenticationMethod { get; set; }

        public Dictionary<string, string> Properties { get; private set; }
    }

    /// <summary>
    /// The user and application that access the server, and the server's configuration.
    /// </summary>
    public class ServerAccessProperties
    {
        public ServerAccessProperties()
        {
            ServerConfiguration = new ServerConfiguration();
        }

        public ServerAccessProperties(string userName, string password, string applicationName, string applicationVersion, string applicationVendor, ServerConfiguration serverConfiguration)
        {
            UserName = userName;
            Password = password;
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
            ApplicationVendor = applicationVendor;
            ServerConfiguration = serverConfiguration;
        }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ApplicationName { get; set; }

        public string ApplicationVersion { get; set; }

        public string ApplicationVendor { get; set; }

        public ServerConfiguration ServerConfiguration { get; set; }
    }

    #endregion

    #region Files and reports

    /// <summary>
    /// A file of a package, as the catalog lists it.
    /// </summary>
    public class RepositoryFile
    {
        /// <summary>ChecksumType of an MD5 checksum, the only kind the stand-in knows.</summary>
        public const int Md5ChecksumType = 1;

        public string Name { get; internal set; }

        /// <summary>
        /// Gets the folder of the file, relative to the repository and to the download directory.
        /// </summary>
        public string RelativePath { get; internal set; }

        public long Size { get; internal set; }

        /// <summary>
        /// Gets the MD5 checksum of the file in hex, checked after download.
        /// </summary>
        public string Checksum { get; internal set; }

        public int ChecksumType { get; internal set; }

        public OptionalStatus Optional { get; internal set; }

        /// <summary>
        /// Gets the file's type: a bit matched against a file type filter.
        /// </summary>
        public int FileType { get; internal set; }

        public string DownloadUrl { get; internal set; }
    }

    /// <summary>
    /// A status report sent to the repository: one line of Name=value fields.
    /// </summary>
    public class ReportStatusArgs
    {
        private readonly object[] m_InitialFields;

        /// <summary>
        /// Creates a report with the caller's initial fields, kept as given at the end of the report.
        /// </summary>
        public ReportStatusArgs(params object[] initialFields)
        {
            m_InitialFields = initialFields;
        }

        public long TimeStamp { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public string ApplicationVendorName { get; set; }
        public string ProductType { get; set; }
        public string ProductCode { get; set; }
        public string ActionDescription { get; set; }
        public string ApiError { get; set; }
        public string ApiErrorText { get; set; }
        public string IP { get; set; }
        public string Imei { get; set; }
        public string DebugField { get; set; }
        public string UriDescription { get; set; }
        public long Uri { get; set; }
        public long DownloadDuration { get; set; }
        public long Duration { get; set; }

        /// <summary>
        /// Gives the report as one tab separated line.
        /// </summary>
        public override string ToString()
        {
            return string.Join("\t", GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(this, null))
                .Concat(new[] { "InitialFields=" + string.Join("|", m_InitialFields) }));
        }
    }

    #endregion

    #region Event arguments

    /// <summary>
    /// Progress of a whole download; setting Cancel stops it.
    /// </summary>
    public class DownloadProgressEventArgs : EventArgs
    {
        public DownloadProgressEventArgs(long bytesReceived, long totalBytesToReceive)
        {
            BytesReceived = bytesReceived;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public long BytesReceived { get; private set; }

        public long TotalBytesToReceive { get; private set; }

        public int ProgressPercentage
        {
            get { return TotalBytesToReceive <= 0 ? 100 : (int)(BytesReceived * 100 / TotalBytesToReceive); }
        }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Progress of one file of a download; setting Cancel stops the download.
    /// </summary>
    public class FileDownloadProgressEventArgs : DownloadProgressEventArgs
    {
        public FileDownloadProgressEventArgs(long bytesReceived, long totalBytesToReceive)
            : base(bytesReceived, totalBytesToReceive)
        {
        }
    }

    /// <summary>
    /// A file is about to be downloaded; setting SkipFile leaves it out.
    /// </summary>
    public class FileDownloadStartedEventArgs : EventArgs
    {
        public FileDownloadStartedEventArgs(string localFileName, RepositoryFile repositoryFile)
        {
            LocalFileName = localFileName;
            RepositoryFile = repositoryFile;
        }

        public string LocalFileName { get; private set; }

        public RepositoryFile RepositoryFile { get; private set; }

        public bool SkipFile { get; set; }
    }

    /// <summary>
    /// A file was downloaded, skipped, cancelled or failed (Error).
    /// </summary>
    public class FileDownloadCompletedEventArgs : AsyncCompletedEventArgs
    {
        public FileDownloadCompletedEventArgs(Exception error, bool cancelled, string localFileName, RepositoryFile repositoryFile, bool skipped)
            : base(error, cancelled, null)
        {
            LocalFileName = localFileName;
            RepositoryFile = repositoryFile;
            Skipped = skipped;
        }

        public string LocalFileName { get; private set; }

        public RepositoryFile RepositoryFile { get; private set; }

        public bool Skipped { get; private set; }
    }

    #endregion
}
