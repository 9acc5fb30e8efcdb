using System;

#region INITIALIZE
namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;
    using ecl_com_wrapper;

    /// <summary>
    /// use COM interafce and implement rest of the functions in the manner of IFirmwareRepository 
    /// </summary>
    [Guid("AE92E1C0-11AD-4754-BB48-8C7386DE0AC7")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFirmwareRepositoryCOM
        {
            /// <summary>
            /// Assigns event handler to receive download progress status changes which are aggregate 
            /// from all downloaded files.
            /// </summary>
               void add_DownloadProgressEvent(IDownloadEventsInterfaceCOM ev);

            /// <summary>
            /// Assigns event handler to receive individual file's download progress changes
            /// 
            /// While for progress of the whole quantity, use add_DownloadProgressEvent.
            /// </summary>
               void add_FileDownloadProgressEvents(IDownloadEventsInterfaceCOM ev);

            /// <summary>
            /// Remove any event handler that was added to this module by the current COM client.
            /// </summary>
              void remove_allEvents(IDownloadEventsInterfaceCOM ev);



            /// <summary>
            /// Get the Server access properties for the current Repository object.
            /// </summary>
               void get_AccessProperties(out IServerAccessPropertiesCOM serverAccessPropertiesCOM);


            /// <summary>
            /// Set the server access properties for the current Repository object.
            /// </summary>
               void set_AccessProperties(IServerAccessPropertiesCOM serverAccessPropertiesCOM);

            #endregion

            /// <summary>
            /// This method finish the operation immediately and marks latest operation as finished.
            /// 
            /// WARNING: soft dependencies may remain and cause exception when accessing repository later.
            /// </summary>
            void FinishDownloadLatestOperation();

            /// <summary>
            /// Check the repository for updates and return the version if available.
            /// </summary>
             void CheckFirmwareVersion(string productCode, 
                                        string currentVersion,
                                        out string foundVersion,
                                        out VersionComparisonResult versionComparisonResult);

            /// <summary>
            /// Download all type packages for all supported product codes.
            /// </summary>
             void DownloadAllTypePackages(string downloadDirectory);

            /// <summary>
            /// Download all type packages for all supported product codes.
            /// </summary>
             void DownloadAllTypePackages(int moduleId, string downloadDirectory);

            /// <summary>
            /// Download the type package.
            /// Download the given type for given software and product code.
            /// Soft dependency files may be ignored or loaded depending on <paramref name="fileTypeFilter"/>
            /// </summary>
             void DownloadTypePackage(string typeDesignator,
                                     string downloadDirectory,
                                     int fileTypeFilter,
                                     out string typePackage);

            /// <summary>
            /// Downloads the latest variant package including all soft dependency files.
            /// </summary>
             void DownloadLatestVariantPackage(string productCode, string downloadDirectory, bool includeOptionalFiles, out string latestVariantPackage);

            /// <summary>
            /// Downloads the latest variant package including all soft dependency files.
            /// </summary>
             void DownloadLatestVariantPackage(string productCode,
                                              string downloadDirectory,
                                              out string latestVariantPackage);
        
            /// <summary>
            /// Downloads the latest variant package including all soft dependency files.
            /// </summary>
             void DownloadLatestVariantPackage(string productType, 
                                              string productCode,
                                              string downloadDirectory,
                                              out string latestVariantPackage);



            /// <summary>
            /// Downloads the type package only without any soft dependency files.
            /// </summary>
             void DownloadTypePackage(string typeDesignator,
                                     string downloadDirectory,
                                     out string typePackage);

            /// <summary>
            /// This method returns a list of all compatible product codes
            /// </summary>
             void GetListOfAllProductCodes(string productType, out string[] listOfAllProductCodes);

            /// <summary>
            /// This method returns a list of all software versions.
            /// </summary>
             void GetListOfAllSoftwareVersions(string productType, out string[] listOfAllSoftwareVersions);

            /// <summary>
            /// This method returns a list of all variants.
            /// </summary>
             void GetListOfAllVariants(string productType, out IVariantPackageInfoCOM[] listOfAllVariants);

            /// <summary>
            /// This method returns a list of all product codes for given software version.
            /// </summary>
             void GetListOfProductCodes(string productType, string softwareVersion, out string[] listOfProductCodes);

            /// <summary>
            /// This method returns a list of all software versions for given product code
            /// </summary>
             void GetListOfSoftwareVersions(string productCode, string productType, out string[] listOfSoftwareVersions);

            /// <summary>
            /// This method returns general information of the variant package.
            /// </summary>
             void GetVariantPackageInfo(string productCode, out IVariantPackageInfoCOM variantPackageInfo);

            /// <summary>
            /// This method returns general information of the variant package.
            /// </summary>
             void GetVariantPackageInfo(string productCode, string productType, out IVariantPackageInfoCOM variantPackageInfo);

            /// <summary>
            /// Get information of the type package.
            /// </summary>
             void GetTypePackageInfo(string typeDesignator, int fileTypeFilter, out ITypePackageInfoCOM typePckageInfo);

            /// <summary>
            /// The bool parameters of the IDownloadEventsInterfaceCOM callbacks are passed by
            /// value, so assigning bSkipFile inside a callback does not reach the caller. A client
            /// has to hand its choice back through this method. New members of this dual interface
            /// belong after the existing ones, because slots follow declaration order.
            /// </summary>
            void SetSkipFile(bool bSkip);

            /// <summary>
            /// The same applies to bCancel in the progress callbacks: changing it inside the
            /// callback has no effect, so a cancel request has to come through this call.
            /// </summary>
            void SetCancelDownload(bool bCancel);

            /// <summary>
            /// Report a status to the FR server
            /// </summary>
            /// <param name="reportStatusArgs">Special class containing information to report test action</param>
            /// <param name="result">Result of the report method when its execution has finished or -1 when an exception has been thrown.</param>
            void ReportStatus(IReportStatusArgsCOM reportStatusArgs, out int result);
        }
}
