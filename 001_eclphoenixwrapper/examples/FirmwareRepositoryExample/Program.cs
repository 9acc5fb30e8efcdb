/*
 * Runs a firmware repository through its COM interfaces from the command line, using five
 * positional arguments: a server configuration file, a product type, a product code, a current
 * version and a download folder. An XML server configuration is wrapped in access properties, and
 * these are attached to the repository before any query. The repository then lists product codes
 * and variants for the type, reads the latest variant package and the type package, and compares
 * the given version. It downloads the latest variant package while a sink prints progress, and
 * finally reports a status. The exit code is 2 for a wrong argument count, 0 when the status
 * report returns 1, and 1 otherwise.
 */
namespace ecl_phoenix_wrapper.Example
{
    using System;
    using ecl_com_wrapper;
    using ecl_phoenix_wrapper;

    /// <summary>
    /// Plays the COM client's part: sets up the repository from a server configuration,
    /// queries it, checks a version, downloads a variant package and reports a status.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The arguments below are read strictly by position from args[0] to args[4], so any
            // other count stops here before the repository is touched.
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: FirmwareRepositoryExample.exe <server configuration xml> <product type> <product code> <current version> <download folder>");
                return 2;
            }

            IServerConfigurationCOM configuration = new ServerConfigurationCOM();
            configuration.LoadConfigurationFromXmlFile(args[0]);
            IServerAccessPropertiesCOM properties = new ServerAccessPropertiesCOM();
            properties.set_ApplicationName("FirmwareRepositoryExample");
            properties.set_ApplicationVendor("Nokia");
            properties.set_ApplicationVersion("1.0");
            properties.set_UserName("");
            properties.set_Password("");
            properties.set_ServerConfiguration(configuration);
            IFirmwareRepositoryCOM repository = new FirmwareRepositoryCOM();
            // Attached before every repository call below, so each call runs with this
            // configuration and application identity.
            repository.set_AccessProperties(properties);

            string[] productCodes;
            repository.GetListOfAllProductCodes(args[1], out productCodes);
            Console.WriteLine("Product codes of " + args[1] + ": " + string.Join(", ", productCodes));
            IVariantPackageInfoCOM[] variants;
            repository.GetListOfAllVariants(args[1], out variants);
            foreach (IVariantPackageInfoCOM variant in variants)
            {
                string id, code, version;
                variant.get_Id(out id);
                variant.get_ProductCode(out code);
                variant.get_SoftwareVersion(out version);
                Console.WriteLine("  variant " + id + ": " + code + " at " + version);
            }

            IVariantPackageInfoCOM latest;
            repository.GetVariantPackageInfo(args[2], out latest);
            string name;
            long size, sizeWithoutOptional;
            latest.get_Name(out name);
            latest.get_Size(out size);
            latest.get_SizeWithoutOptional(out sizeWithoutOptional);
            Console.WriteLine("Latest variant package of " + args[2] + ": " + name + ", " + size + " bytes, " + sizeWithoutOptional + " without optional files");
            ITypePackageInfoCOM typePackage;
            repository.GetTypePackageInfo(args[1], -1, out typePackage);
            typePackage.get_Size(out size);
            Console.WriteLine("Type package of " + args[1] + ": " + size + " bytes");

            string foundVersion;
            VersionComparisonResult comparison;
            // Compares args[3] with what the repository holds for product code args[2], and prints
            // both outputs as returned; the comparison appears as its enum member name.
            repository.CheckFirmwareVersion(args[2], args[3], out foundVersion, out comparison);
            Console.WriteLine("Version " + args[3] + " against " + foundVersion + " in the repository: " + comparison);

            // The same sink is registered for overall and per-file progress just before the
            // download and removed right after it, so progress lines appear only while
            // DownloadLatestVariantPackage runs.
            ProgressSink sink = new ProgressSink();
            repository.add_DownloadProgressEvent(sink);
            repository.add_FileDownloadProgressEvents(sink);
            string package;
            repository.DownloadLatestVariantPackage(args[2], args[4], false, out package);
            repository.remove_allEvents(sink);
            Console.WriteLine("Downloaded to " + package);

            IReportStatusArgsCOM report = new ReportStatusArgsCOM();
            // The time stamp is the current UTC time as DateTime ticks, counted in 100-nanosecond
            // units.
            report.set_TimeStamp(DateTime.UtcNow.Ticks);
            report.set_ApplicationName("FirmwareRepositoryExample");
            report.set_ProductType(args[1]);
            report.set_ProductCode(args[2]);
            report.set_ActionDescription("Download of the latest variant package");
            int result;
            repository.ReportStatus(report, out result);
            Console.WriteLine("ReportStatus: " + result);
            // Called only once the status of the download has been reported.
            repository.FinishDownloadLatestOperation();
            // A report result of 1 gives exit code 0, and any other value, such as 0, gives exit
            // code 1.
            return result == 1 ? 0 : 1;
        }

        /// <summary>
        /// The client's download event sink: prints the progress.
        /// </summary>
        private class ProgressSink : IDownloadEventsInterfaceCOM
        {
            /// <summary>
            /// Only prints the progress; the cancel flag is not read.
            /// </summary>
            public void DownloadProgressCallback(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel)
            {
                Console.WriteLine("  total: " + lBytesReceived + "/" + lBytesToReceive + " bytes, " + iProgressPercentage + "%");
            }

            public void FileDownloadStartedCallback(string LocalFileName, IRepositoryFileCOM RepositoryFile, bool bSkipFile)
            {
                Console.WriteLine("  started " + LocalFileName);
            }

            public void FileDownloadProgressCallback(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel)
            {
                Console.WriteLine("  file: " + lBytesReceived + "/" + lBytesToReceive + " bytes, " + iProgressPercentage + "%");
            }

            public void FileDownloadCompletedCallback(bool bCancelled, string exeption, string LocalFileName, IRepositoryFileCOM RepositoryFile, bool bSkipped)
            {
                // Appends a marker for each condition that holds. For example, a cancelled,
                // skipped file with an empty error text prints "completed name (cancelled)
                // (skipped)".
                Console.WriteLine("  completed " + LocalFileName + (bCancelled ? " (cancelled)" : "") + (bSkipped ? " (skipped)" : "") + (exeption.Length > 0 ? " error: " + exeption : ""));
            }
        }
    }
}
