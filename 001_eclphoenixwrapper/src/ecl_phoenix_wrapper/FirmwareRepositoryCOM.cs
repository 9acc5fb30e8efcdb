/*
 * Exposes a firmware repository client to COM callers by wrapping one FirmwareRepository instance.
 * Results are copied from it into COM-facing objects, and COM-supplied settings are copied back
 * into it. Download calls start the library's Begin operation and then block in the matching End,
 * keeping the pending IAsyncResult in a field so SetCancelDownload can cancel it meanwhile.
 * Library events are relayed to callbacks from an IDownloadEventsInterfaceCOM once the add_
 * methods have subscribed them. Callbacks get their cancel and skip flags by value, so callers
 * answer through SetCancelDownload or SetSkipFile, whose one-shot flags the relaying handlers
 * apply and then clear.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using Nokia.Enterprise.Repository;
using Nokia.Enterprise.Repository.Firmware;
using ecl_com_wrapper;

namespace ecl_phoenix_wrapper
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach these
    /// members only through IFirmwareRepositoryCOM, created by the ProgId registered here.
    /// </summary>
    [Guid("F0AF5EBC-DFE7-4075-B31A-3994A1A8D62D"),
    ClassInterface(ClassInterfaceType.None),
    ComVisibleAttribute(true),
    ProgIdAttribute("ecl_phoenix_wrapper.FirmwareRepositoryCOM")]
    public class FirmwareRepositoryCOM:IFirmwareRepositoryCOM
    {

        /// <summary>
        /// DownloadProgressDelegate
        /// </summary>
        /// <param name="lBytesReceived"></param>
        /// <param name="lBytesToReceive"></param>
        /// <param name="iProgressPercentage"></param>
        /// <param name="bCancel"></param>
        public delegate void DownloadProgressDelegate(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel);
        /// <summary>
        /// The bool parameters of these delegates are passed by value, so a callback that changes
        /// bCancel or bSkipFile has no effect here; the caller answers instead by calling
        /// SetCancelDownload or SetSkipFile before returning from the callback.
        /// </summary>
        public delegate void FileDownloadProgressDelegate(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel);
        public delegate void FileDownloadStartedDelegate(string LocalFileName, IRepositoryFileCOM RepositoryFile, bool bSkipFile);
        public delegate void FileDownloadCompletedDelegate(bool bCancelled, string exeption, string LocalFileName, IRepositoryFileCOM RepositoryFile, bool bSkipped);

        /// <summary>
        /// One-shot request set by SetSkipFile. FileDownloadStartedEvent copies it into the
        /// library's event args after the start callback returns and then clears it, so it affects
        /// only the file whose start event is being handled.
        /// </summary>
        private bool SkipFile;

        /// <summary>
        /// One-shot request set by SetCancelDownload. Only DownloadProgressEvent reads it, copying
        /// it into the library's event args after the COM callback returns and then clearing it;
        /// the per-file progress handler never looks at it.
        /// </summary>
        private bool CancelDownload;
        public event DownloadProgressDelegate DownloadProgressCOM;
        public event FileDownloadCompletedDelegate FileDownloadCompletedCOM;
        public event FileDownloadProgressDelegate FileDownloadProgressCOM;
        public event FileDownloadStartedDelegate FileDownloadStartedCOM;

        /// <summary>
        /// AsyncResult
        /// </summary>
        private IAsyncResult AsyncResult;

        /// <summary>
        /// The library instance that every forwarding method calls. It is created in the
        /// constructor and set to null by FinishDownloadLatestOperation, after which those methods
        /// have no object to call.
        /// </summary>
        private Nokia.Enterprise.Repository.Firmware.FirmwareRepository FirmwareRepositoryObject;

        /// <summary>
        /// Used only to tag trace lines. It starts at 1 and the optional-files overload of
        /// DownloadLatestVariantPackage increments it before logging, so the first such call is
        /// tagged 2, the next 3, and so on.
        /// </summary>
        private int ThreadId;

        public FirmwareRepositoryCOM()
        {
            ThreadId = 1;
            SkipFile = false;
            CancelDownload = false;
            // Each wrapper creates its own repository object, which set_AccessProperties
            // configures and all forwarding methods use.
            FirmwareRepositoryObject = new Nokia.Enterprise.Repository.Firmware.FirmwareRepository();
        }

        ~FirmwareRepositoryCOM()
        {
            // The finalizer only writes a trace line and releases nothing.
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ~FirmwareRepositoryCOM()");
        }

        #region EVENT HANDLERS

        #region DownloadProgress event handler

        /// <summary>
        /// DownloadProgressEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownloadProgressEvent(object sender, DownloadProgressEventArgs e)
        {
            // The cancel flag is applied only when a COM callback is registered. With no callback
            // the handler does nothing, and a pending CancelDownload stays set until a later
            // progress event that has a callback.
            if(DownloadProgressCOM != null)
            {
                DownloadProgressCOM(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage, e.Cancel);
                // Checked after the callback, so a SetCancelDownload made from inside the callback
                // is seen on this same event. Setting e.Cancel passes the request to the library,
                // and clearing the flag keeps it from also cancelling a later download.
                if (CancelDownload)
                {
                    e.Cancel = true;
                    CancelDownload = false;
                }
            }
        }
        #endregion

        #region FileDownloadStarted event handler
        /// <summary>
        /// FileDownloadStartedEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileDownloadStartedEvent(object sender, FileDownloadStartedEventArgs e)
        {
            // Nothing is built when no callback is registered. In that case a pending SkipFile
            // request is not applied to this file and stays set for the next one.
            if(FileDownloadStartedCOM != null)
            {
                // The COM side gets a fresh copy of the library's file description, with
                // OptionalStatus converted between the two enums by underlying value; changes the
                // callback makes to this copy are not written back.
                RepositoryFileCOM RepositoryFile = new RepositoryFileCOM();

                RepositoryFile.set_Checksum(e.RepositoryFile.Checksum);
                RepositoryFile.set_ChecksumType(e.RepositoryFile.ChecksumType);
                RepositoryFile.set_DownloadUrl(e.RepositoryFile.DownloadUrl);
                RepositoryFile.set_Name(e.RepositoryFile.Name);
                RepositoryFile.set_Optional((OptionalStatus)e.RepositoryFile.Optional);
                RepositoryFile.set_RelativePath(e.RepositoryFile.RelativePath);
                RepositoryFile.set_Size(e.RepositoryFile.Size);
                // e.SkipFile is passed as its current value, so the callback sees the library's
                // setting but cannot change it through this argument.
                FileDownloadStartedCOM(e.LocalFileName, RepositoryFile, e.SkipFile);
                // A SkipFile set to true during the callback marks this file as skipped in the
                // library's args and is then reset, so the next file downloads unless it is
                // skipped again.
                if(SkipFile == true)
                {
                    e.SkipFile = true;
                    SkipFile = false;
                }
            }      
        }
        #endregion

        #region FileDownloadedProgress event handler
        /// <summary>
        /// FileDownloadProgressEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
       private void FileDownloadProgressEvent(object sender, FileDownloadProgressEventArgs e)
        {
           // Forwards per-file progress only. Unlike the overall progress handler it never applies
           // CancelDownload, so a cancel requested from this callback depends on
           // SetCancelDownload's CancelAsync call or on the next overall progress event.
           if(FileDownloadProgressCOM != null)
            {
                FileDownloadProgressCOM(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage, e.Cancel);
            }
        }
        #endregion

        #region FileDownloadCompleted event handler
        /// <summary>
        /// FileDownloadCompletedEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileDownloadCompletedEvent(object sender, FileDownloadCompletedEventArgs e)
        {
            if(FileDownloadCompletedCOM != null)
            {
                // Same field-by-field copy as in the start handler, so the completion callback
                // receives its own file description object.
                RepositoryFileCOM RepositoryFile = new RepositoryFileCOM();

                RepositoryFile.set_Checksum(e.RepositoryFile.Checksum);
                RepositoryFile.set_ChecksumType(e.RepositoryFile.ChecksumType);
                RepositoryFile.set_DownloadUrl(e.RepositoryFile.DownloadUrl);
                RepositoryFile.set_Name(e.RepositoryFile.Name);
                RepositoryFile.set_Optional((OptionalStatus)e.RepositoryFile.Optional);
                RepositoryFile.set_RelativePath(e.RepositoryFile.RelativePath);
                RepositoryFile.set_Size(e.RepositoryFile.Size);


                // The error is reduced to its message. No error and an error with a null or empty
                // message both reach COM as an empty string, so when the string is empty the
                // caller tells outcomes apart by bCancelled and bSkipped.
                string exception = "";
                if (e.Error != null)
                {
                    if (!(string.IsNullOrEmpty(e.Error.Message)))
                    {
                        exception = e.Error.Message;
                    }
                }

                FileDownloadCompletedCOM(e.Cancelled, exception, e.LocalFileName, RepositoryFile, e.Skipped);
            }
         }
        #endregion

        #endregion

        #region METHODS

        /// <summary>
        /// Detaches this wrapper's handlers from the library events and removes the delegates built
        /// from ev's callback methods. Delegate removal matches on target object and method, so ev
        /// has to be the same object that was passed to the add_ methods. Removing a handler that
        /// was never added leaves the event unchanged. Each removal takes out one subscription, so
        /// if an add method ran twice, one copy of each subscription remains.
        /// </summary>
        public void remove_allEvents(IDownloadEventsInterfaceCOM ev)
        {
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] remove_allEvents(IDownloadEventsInterfaceCOM ev)");
            this.FirmwareRepositoryObject.DownloadProgress -= new System.EventHandler<Nokia.Enterprise.Repository.DownloadProgressEventArgs>(this.DownloadProgressEvent);
            this.DownloadProgressCOM -= new DownloadProgressDelegate(ev.DownloadProgressCallback);
            this.FileDownloadStartedCOM -= new FileDownloadStartedDelegate(ev.FileDownloadStartedCallback);
            this.FileDownloadProgressCOM -= new FileDownloadProgressDelegate(ev.FileDownloadProgressCallback);
            this.FileDownloadCompletedCOM -= new FileDownloadCompletedDelegate(ev.FileDownloadCompletedCallback);
            this.FirmwareRepositoryObject.FileDownloadStarted -= new System.EventHandler<Nokia.Enterprise.Repository.FileDownloadStartedEventArgs>(this.FileDownloadStartedEvent);
            this.FirmwareRepositoryObject.FileDownloadProgress -= new System.EventHandler<Nokia.Enterprise.Repository.FileDownloadProgressEventArgs>(this.FileDownloadProgressEvent);
            this.FirmwareRepositoryObject.FileDownloadCompleted -= new System.EventHandler<Nokia.Enterprise.Repository.FileDownloadCompletedEventArgs>(this.FileDownloadCompletedEvent);
        }

        /// <summary>
        /// Subscribes both sides at once: the wrapper's handler to the library event and ev's
        /// callback to the COM-facing event. If this is called twice, the library runs the handler
        /// twice and each run invokes the callback twice, so the callback fires four times per
        /// progress event.
        /// </summary>
        public void add_DownloadProgressEvent(IDownloadEventsInterfaceCOM ev)
        {
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] add_DownloadProgressEvent(IDownloadEventsInterfaceCOM ev)");
            
            this.FirmwareRepositoryObject.DownloadProgress += new System.EventHandler<Nokia.Enterprise.Repository.DownloadProgressEventArgs>(this.DownloadProgressEvent);
            this.DownloadProgressCOM += new DownloadProgressDelegate(ev.DownloadProgressCallback);
        }

        /// <summary>
        /// Subscribes the three per-file events together, so a caller gets start, progress and
        /// completion notifications as a set; remove_allEvents undoes them along with the overall
        /// progress subscription.
        /// </summary>
        public void add_FileDownloadProgressEvents(IDownloadEventsInterfaceCOM ev)
        {
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] add_FileDownloadProgressEvents(IDownloadEventsInterfaceCOM ev)");
            this.FirmwareRepositoryObject.FileDownloadStarted += new System.EventHandler<Nokia.Enterprise.Repository.FileDownloadStartedEventArgs>(this.FileDownloadStartedEvent);
            this.FileDownloadStartedCOM += new FileDownloadStartedDelegate(ev.FileDownloadStartedCallback);
            this.FirmwareRepositoryObject.FileDownloadProgress += new System.EventHandler<Nokia.Enterprise.Repository.FileDownloadProgressEventArgs>(this.FileDownloadProgressEvent);
            this.FileDownloadProgressCOM += new FileDownloadProgressDelegate(ev.FileDownloadProgressCallback);
            this.FirmwareRepositoryObject.FileDownloadCompleted += new System.EventHandler<Nokia.Enterprise.Repository.FileDownloadCompletedEventArgs>(this.FileDownloadCompletedEvent);
            this.FileDownloadCompletedCOM += new FileDownloadCompletedDelegate(ev.FileDownloadCompletedCallback);
        }

        /// <summary>
        /// get_AccessProperties
        /// </summary>
        /// <param name="pServerAccessPropertiesCOM"></param>
        public void get_AccessProperties(out IServerAccessPropertiesCOM pServerAccessPropertiesCOM)
        {
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] get_AccessProperties(out IServerAccessPropertiesCOM pServerAccessPropertiesCOM)");

            // Builds new COM objects from the repository's current settings, so the result is a
            // snapshot; changing it does not affect the repository until it is passed back through
            // set_AccessProperties.
            IServerAccessPropertiesCOM properties = new ServerAccessPropertiesCOM();
            ServerAccessProperties accessProperties = this.FirmwareRepositoryObject.AccessProperties;

            //Server access
            properties.set_ApplicationName(accessProperties.ApplicationName);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ApplicationName: " + accessProperties.ApplicationName);
            properties.set_ApplicationVendor(accessProperties.ApplicationVendor);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ApplicationVendor: " + accessProperties.ApplicationVendor);
            properties.set_ApplicationVersion(accessProperties.ApplicationVersion);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ApplicationVersion: " + accessProperties.ApplicationVersion);
            // User name and password are copied like the other fields but are kept out of the
            // trace output.
            properties.set_Password(accessProperties.Password);
            properties.set_UserName(accessProperties.UserName);

            //Server configuration
            ServerConfiguration sconfig = accessProperties.ServerConfiguration;

            IServerConfigurationCOM config = new ServerConfigurationCOM();
            // AuthenticationMethod crosses between the library enum and the COM enum by underlying
            // integer value, so both enums have to keep the same member values.
            config.set_AuthenticationMethod((AuthenticationMethod)sconfig.AuthenticationMethod);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] AuthenticationMethod: " + sconfig.AuthenticationMethod.ToString());
            config.set_AuthenticationRequired(sconfig.AuthenticationRequired);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] AuthenticationRequired: " + sconfig.AuthenticationRequired.ToString());
            config.set_AuthenticationUrl(sconfig.AuthenticationUrl);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] AuthenticationUrl: " + sconfig.AuthenticationUrl);
            config.set_Name(sconfig.Name);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] Name: " + sconfig.Name);
            config.set_RepositoryUrl(sconfig.RepositoryUrl);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] RepositoryUrl: " + sconfig.RepositoryUrl);
            // The notification URL and related properties are copied directly into the concrete
            // ServerConfigurationCOM's Configuration. This requires casting config from its
            // interface type, and the cast holds because config was created as that class above.
            ServerConfigurationCOM.CopyNotificationUrlAndProperties(sconfig, ((ServerConfigurationCOM)config).Configuration);

            //Set server configuration
            properties.set_ServerConfiguration(config);
            pServerAccessPropertiesCOM = properties;
        }

        /// <summary>
        /// set_AccessProperties
        /// </summary>
        /// <param name="serverAccessPropertiesCOM"></param>
        public void set_AccessProperties(IServerAccessPropertiesCOM serverAccessPropertiesCOM)
        {
            //Server access properties
            string sUserName;
            // Every value here is read through the COM getters, so any IServerAccessPropertiesCOM
            // implementation supplies these fields; only the notification settings copied below
            // need the concrete class.
            serverAccessPropertiesCOM.get_UserName(out sUserName);
            string sPassword;
            serverAccessPropertiesCOM.get_Password(out sPassword);
            string sApplicationName;
            serverAccessPropertiesCOM.get_ApplicationName(out sApplicationName);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ApplicationName: " + sApplicationName);
            string sApplicationVendor;
            serverAccessPropertiesCOM.get_ApplicationVendor(out sApplicationVendor);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ApplicationVendor: " + sApplicationVendor);
            string sApplicationVersion;
            serverAccessPropertiesCOM.get_ApplicationVersion(out sApplicationVersion);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ApplicationVersion: " + sApplicationVersion);

            //Server configuration
            IServerConfigurationCOM serverConfigurationCOM;
            serverAccessPropertiesCOM.get_ServerConfiguration(out serverConfigurationCOM);
            string sName;
            serverConfigurationCOM.get_Name(out sName);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] Name: " + sName);
            string sAuthenticationUrl;
            serverConfigurationCOM.get_AuthenticationUrl(out sAuthenticationUrl);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] AuthenticationUrl: " + sAuthenticationUrl);
            string sRepositoryUrl;
            serverConfigurationCOM.get_RepositoryUrl(out sRepositoryUrl);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] RepositoryUrl: " + sRepositoryUrl);
            bool bAuthenticationRequired;
            serverConfigurationCOM.get_AuthenticationRequired(out bAuthenticationRequired);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] AuthenticationRequired: " + bAuthenticationRequired.ToString());
            AuthenticationMethod authenticationMethod;
            serverConfigurationCOM.get_AuthenticationMethod(out authenticationMethod);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] AuthenticationMethod: " + authenticationMethod.ToString());

            // A new ServerConfiguration is built from the values read above, with
            // AuthenticationMethod converted back by underlying value.
            ServerConfiguration config = new ServerConfiguration(sName, sAuthenticationUrl, sRepositoryUrl, bAuthenticationRequired, (Nokia.Enterprise.Repository.AuthenticationMethod)authenticationMethod);
            // The notification URL and extra properties are taken only from the concrete
            // ServerConfigurationCOM. If the caller supplied another implementation of the
            // interface, the new configuration is built without them.
            ServerConfigurationCOM configurationCOM = serverConfigurationCOM as ServerConfigurationCOM;
            if (configurationCOM != null)
            {
                ServerConfigurationCOM.CopyNotificationUrlAndProperties(configurationCOM.Configuration, config);
            }
            // The constructor takes version before vendor, the reverse of the order in which they
            // were read above. The object assigned next replaces the repository's access settings
            // as a whole.
            ServerAccessProperties prop = new ServerAccessProperties(sUserName, sPassword, sApplicationName, sApplicationVersion, sApplicationVendor, config);

            //Set properties
            this.FirmwareRepositoryObject.AccessProperties = prop;
        }

        public void CheckFirmwareVersion(string productCode, string currentVersion, out string foundVersion, out VersionComparisonResult versionComparisonResult)
        {
            // The library's comparison result is converted to the COM VersionComparisonResult by
            // underlying value, and foundVersion comes straight from the library's out parameter.
            versionComparisonResult = (VersionComparisonResult)this.FirmwareRepositoryObject.CheckFirmwareVersion(productCode, currentVersion, out foundVersion);
        }

        /// <summary>
        /// Forwards unchanged; the other overload passes a module id as well.
        /// </summary>
        public void DownloadAllTypePackages(string downloadDirectory)
        {
            this.FirmwareRepositoryObject.DownloadAllTypePackages(downloadDirectory);
        }

        public void DownloadAllTypePackages(int moduleId, string downloadDirectory)
        {
            this.FirmwareRepositoryObject.DownloadAllTypePackages(moduleId, downloadDirectory);
        }

        /// <summary>
        /// DownloadLatestVariantPackage_async
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="downloadDirectory"></param>
        /// <param name="includeOptionalFiles"></param>
        /// <param name="latestVariantPackage"></param>
        public void DownloadLatestVariantPackage(string productCode, string downloadDirectory, bool includeOptionalFiles, out string latestVariantPackage)
        {
                               
            // Incremented before logging, so all three trace lines of one call carry the same tag.
            ThreadId = ThreadId + 1;
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] [" + ThreadId.ToString() + "] DownloadLatestVariantPackage(" + productCode + "," + downloadDirectory + "," + includeOptionalFiles.ToString() + ")");

            // Calling Begin and End back to back makes this method block until the download
            // finishes. Storing the IAsyncResult first gives SetCancelDownload, called from a
            // callback or another thread, a pending operation to pass to CancelAsync while End
            // waits. No completion callback or state object is passed to Begin.
            this.AsyncResult = this.FirmwareRepositoryObject.BeginDownloadLatestVariantPackage(productCode, downloadDirectory, includeOptionalFiles, null, null );
            latestVariantPackage = this.FirmwareRepositoryObject.EndDownloadLatestVariantPackage(this.AsyncResult);

            // A null or empty package path is logged as a failure. In both cases the value is
            // returned unchanged, so the caller checks it too.
            if (string.IsNullOrEmpty(latestVariantPackage))
            {
                System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper][" + ThreadId.ToString() + "] DownloadLatestVariantPackage failed");
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper][" + ThreadId.ToString() + "] DownloadLatestVariantPackage succeeded");
            }

            // Clearing the stored result after End means a later SetCancelDownload finds no
            // pending operation and only sets the flag. If End throws, this step is skipped and
            // the old result stays stored until the next Begin or FinishDownloadLatestOperation.
            if (AsyncResult != null)
            {
                AsyncResult = null;
            }
        }

        /// <summary>
        /// DownloadLatestVariantPackage_sync
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="downloadDirectory"></param>
        /// <param name="latestVariantPackage"></param>
        public void DownloadLatestVariantPackage(string productCode, string downloadDirectory, out string latestVariantPackage)
        {
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] DownloadLatestVariantPackage(" + productCode + "," + downloadDirectory + ")");
            // Calls the library's blocking method directly, so AsyncResult is never set and
            // SetCancelDownload cannot reach this download through CancelAsync; only the
            // progress-event flag applies.
            latestVariantPackage = this.FirmwareRepositoryObject.DownloadLatestVariantPackage(productCode, downloadDirectory);     
        }

        public void DownloadLatestVariantPackage(string productType, string productCode, string downloadDirectory, out string latestVariantPackage)
        {
            // The same blocking path with a product type added; this download is also not
            // reachable through AsyncResult.
            latestVariantPackage = this.FirmwareRepositoryObject.DownloadLatestVariantPackage(productType, productCode, downloadDirectory);
        }

        public void DownloadTypePackage(string typeDesignator, string downloadDirectory, out string typePackage)
        {
            // Uses the same Begin/End pattern as the variant download, so this download can be
            // cancelled while it runs. Unlike the four-argument overload, it passes no file type
            // filter.
            this.AsyncResult = this.FirmwareRepositoryObject.BeginDownloadTypePackage(typeDesignator, downloadDirectory, null, null);
            typePackage = this.FirmwareRepositoryObject.EndDownloadTypePackage(this.AsyncResult);

            if (AsyncResult != null)
            {
                AsyncResult = null;
            }
        }

        public void GetListOfAllProductCodes(string productType, out string[] listOfAllProductCodes)
        {
            // These list methods hand the library's arrays to COM as returned.
            listOfAllProductCodes = this.FirmwareRepositoryObject.GetListOfAllProductCodes(productType);
        }

        public void GetListOfAllSoftwareVersions(string productType, out string[] listOfAllSoftwareVersions)
        {
            listOfAllSoftwareVersions = this.FirmwareRepositoryObject.GetListOfAllSoftwareVersions(productType);
        }

        public void GetListOfAllVariants(string productType, out IVariantPackageInfoCOM[] pListOfAllVariants)
        {
            // Get list of variants
            ReadOnlyCollection<VariantPackageInfo> variants = this.FirmwareRepositoryObject.GetListOfAllVariants(productType);
            // Allocated as VariantPackageInfoCOM[] but exposed as IVariantPackageInfoCOM[] through
            // array covariance, so only the concrete class can be stored in it. It is sized to the
            // collection count, so variantIndex fills it exactly. For example, three variants with
            // two files each give three entries, each holding a two-element file array.
            IVariantPackageInfoCOM[] listOfVariants = new VariantPackageInfoCOM[variants.Count];
            int variantIndex = 0;

            // Go through list of variants
            foreach (VariantPackageInfo variantPackageInfoLocal in variants)
            {
                // Create parameters for IVariantPackageInfoCOM
                VariantPackageInfoCOM variantPackageInfoCOM = new VariantPackageInfoCOM();
                IRepositoryFileCOM[] irepositoryFileCOM;

                // Set values of IVariantPackageInfoCOM
                variantPackageInfoCOM.set_Id(variantPackageInfoLocal.Id);
                variantPackageInfoCOM.set_Name(variantPackageInfoLocal.Name);
                variantPackageInfoCOM.set_ProductCode(variantPackageInfoLocal.ProductCode);
                variantPackageInfoCOM.set_Size(variantPackageInfoLocal.Size);
                variantPackageInfoCOM.set_SoftwareVersion(variantPackageInfoLocal.SoftwareVersion);

                // Each variant gets its own file array, sized to its Files count and filled in
                // enumeration order; a variant with no files gets an empty array, not null.
                irepositoryFileCOM = new IRepositoryFileCOM[variantPackageInfoLocal.Files.Count];

                // Go through list of variant package files
                int index = 0;
                foreach (RepositoryFile repositoryFile in variantPackageInfoLocal.Files)
                {
                    // Create parameters for IRepositoryFileCOM
                    RepositoryFileCOM repositoryFileCOM = new RepositoryFileCOM();
                    
                    // Set values of IRepositoryFileCOM
                    repositoryFileCOM.set_Checksum(repositoryFile.Checksum);
                    repositoryFileCOM.set_ChecksumType(repositoryFile.ChecksumType);
                    repositoryFileCOM.set_DownloadUrl(repositoryFile.DownloadUrl);
                    repositoryFileCOM.set_Name(repositoryFile.Name);
                    repositoryFileCOM.set_Optional((OptionalStatus)repositoryFile.Optional);
                    repositoryFileCOM.set_RelativePath(repositoryFile.RelativePath);
                    repositoryFileCOM.set_Size(repositoryFile.Size);

                    irepositoryFileCOM.SetValue(repositoryFileCOM, index);

                    index++;
                }

                // Unlike the single-product lookup, this list keeps the library's Name and does
                // not compute SizeWithoutOptional.
                variantPackageInfoCOM.set_RepositoryFileCollection(irepositoryFileCOM);

                listOfVariants[variantIndex] = variantPackageInfoCOM;
                variantIndex++;
            }

            pListOfAllVariants = listOfVariants;
        }

        /// <summary>
        /// GetListOfProductCodes
        /// </summary>
        /// <param name="productType"></param>
        /// <param name="softwareVersion"></param>
        /// <param name="listOfProductCodes"></param>
        public void GetListOfProductCodes(string productType, string softwareVersion, out string[] listOfProductCodes)
        {
            listOfProductCodes = this.FirmwareRepositoryObject.GetListOfProductCodes(productType, softwareVersion);
        }

        public void GetListOfSoftwareVersions(string productCode, string productType, out string[] listOfSoftwareVersions)
        {
            listOfSoftwareVersions = this.FirmwareRepositoryObject.GetListOfSoftwareVersions(productCode, productType);
        }

        public void GetVariantPackageInfo(string productCode, out IVariantPackageInfoCOM pVariantPackageInfoCOM)
        {
            // Differs from the other overload: it derives the package name from file paths and
            // sets SizeWithoutOptional, and it never copies the library's own Name.
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] GetVariantPackageInfo(" + productCode + ", pVariantPackageInfoCOM)");
            
            // Get variant package info from repository
            VariantPackageInfo variantPackageInfoLocal = this.FirmwareRepositoryObject.GetVariantPackageInfo(productCode);

            //Getting Variant Name from file path
            string sVariantName = "";

            //Counters
            long lmemorySize = 0;
            long lmemorySizeOptional = 0;
            
            // Create parameters for IVariantPackageInfoCOM
            VariantPackageInfoCOM variantPackageInfoCOM = new VariantPackageInfoCOM();
            IRepositoryFileCOM[] irepositoryFileCOM;

           // Set values of IVariantPackageInfoCOM
            variantPackageInfoCOM.set_Id(variantPackageInfoLocal.Id);
            variantPackageInfoCOM.set_ProductCode(variantPackageInfoLocal.ProductCode);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] ProductCode: " + variantPackageInfoLocal.ProductCode);
            variantPackageInfoCOM.set_Size(variantPackageInfoLocal.Size);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] Size: " + variantPackageInfoLocal.Size);
            variantPackageInfoCOM.set_SoftwareVersion(variantPackageInfoLocal.SoftwareVersion);
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] SoftwareVersion: " + variantPackageInfoLocal.SoftwareVersion);

            irepositoryFileCOM = new IRepositoryFileCOM[variantPackageInfoLocal.Files.Count];

            // Go through list of variant package files
            int index = 0;      //Index for array
            foreach (RepositoryFile repositoryFile in variantPackageInfoLocal.Files)
            {
                // The name comes from the first file whose RelativePath contains a slash: the text
                // after its last slash, upper-cased. For "fw/pkg/variant_a" that gives
                // "VARIANT_A", and later files are not consulted. A path ending in a slash yields
                // an empty name, so the next file with a slash is tried. If no path has a slash,
                // the name stays empty.
                if (string.IsNullOrEmpty(sVariantName) && repositoryFile.RelativePath.LastIndexOf("/") >= 0)
                {
                    // Last item of the relative path, in upper case
                    sVariantName = repositoryFile.RelativePath.Substring(repositoryFile.RelativePath.LastIndexOf("/") + 1).ToUpper();
                }

                // Create parameters for IRepositoryFileCOM
                RepositoryFileCOM repositoryFileCOM = new RepositoryFileCOM();

                // Set values of IRepositoryFileCOM
                repositoryFileCOM.set_Checksum(repositoryFile.Checksum);
                repositoryFileCOM.set_ChecksumType(repositoryFile.ChecksumType);
                repositoryFileCOM.set_DownloadUrl(repositoryFile.DownloadUrl);
                repositoryFileCOM.set_Name(repositoryFile.Name); // Name of file

                repositoryFileCOM.set_Optional((OptionalStatus)repositoryFile.Optional);
                // Only files marked OptionalStatus.Yes add to the optional total; every other
                // status counts as required.
                if(repositoryFile.Optional ==  Nokia.Enterprise.Repository.OptionalStatus.Yes)
                {
                    lmemorySizeOptional += repositoryFile.Size;

                }
                repositoryFileCOM.set_RelativePath(repositoryFile.RelativePath);
                repositoryFileCOM.set_Size(repositoryFile.Size);

                irepositoryFileCOM.SetValue(repositoryFileCOM, index);

                index++;
            }

            // Required size is the package Size minus the optional files' sizes. A package Size of
            // 1000 with optional files of 200 and 50 gives a SizeWithoutOptional of 750; if the
            // optional sizes summed above Size, the result would be negative.
            lmemorySize = variantPackageInfoLocal.Size - lmemorySizeOptional;

            variantPackageInfoCOM.set_SizeWithoutOptional(lmemorySize);
            // Name of the Variant package (file name from relative path)
            variantPackageInfoCOM.set_Name(sVariantName);
            variantPackageInfoCOM.set_RepositoryFileCollection(irepositoryFileCOM);

            // Set COM parameter
            pVariantPackageInfoCOM = variantPackageInfoCOM;
        }

        /// <summary>
        /// A straight copy that keeps the library's Name; SizeWithoutOptional is not set here.
        /// </summary>
        public void GetVariantPackageInfo(string productCode, string productType, out IVariantPackageInfoCOM pVariantPackageInfoCOM)
        {
            // Get variant package info from repository
            VariantPackageInfo variantPackageInfoLocal = this.FirmwareRepositoryObject.GetVariantPackageInfo(productCode, productType);

            // Create parameters for IVariantPackageInfoCOM
            VariantPackageInfoCOM variantPackageInfoCOM = new VariantPackageInfoCOM();
            IRepositoryFileCOM[] irepositoryFileCOM;

            // Set values of IVariantPackageInfoCOM
            variantPackageInfoCOM.set_Id(variantPackageInfoLocal.Id);
            variantPackageInfoCOM.set_Name(variantPackageInfoLocal.Name);
            variantPackageInfoCOM.set_ProductCode(variantPackageInfoLocal.ProductCode);
            variantPackageInfoCOM.set_Size(variantPackageInfoLocal.Size);
            variantPackageInfoCOM.set_SoftwareVersion(variantPackageInfoLocal.SoftwareVersion);

            irepositoryFileCOM = new IRepositoryFileCOM[variantPackageInfoLocal.Files.Count];

            // Go through list of variant package files
            int index = 0;
            foreach (RepositoryFile repositoryFile in variantPackageInfoLocal.Files)
            {
                // Create parameters for IRepositoryFileCOM
                RepositoryFileCOM repositoryFileCOM = new RepositoryFileCOM();

                // Set values of IRepositoryFileCOM
                repositoryFileCOM.set_Checksum(repositoryFile.Checksum);
                repositoryFileCOM.set_ChecksumType(repositoryFile.ChecksumType);
                repositoryFileCOM.set_DownloadUrl(repositoryFile.DownloadUrl);
                repositoryFileCOM.set_Name(repositoryFile.Name);
                repositoryFileCOM.set_Optional((OptionalStatus)repositoryFile.Optional);
                repositoryFileCOM.set_RelativePath(repositoryFile.RelativePath);
                repositoryFileCOM.set_Size(repositoryFile.Size);

                irepositoryFileCOM.SetValue(repositoryFileCOM, index);

                index++;
            }

            variantPackageInfoCOM.set_RepositoryFileCollection(irepositoryFileCOM);

            // Set COM parameter
            pVariantPackageInfoCOM = variantPackageInfoCOM;
        }

        /// <summary>
        /// Read only by FileDownloadStartedEvent after a start callback returns. Called from inside
        /// FileDownloadStartedCallback, it skips that file; set at any other time, it applies to
        /// the next file whose start event reaches a registered callback.
        /// </summary>
        public void SetSkipFile(bool bSkip)
        {           
            SkipFile = bSkip;
        }

        /// <summary>
        /// SetCancelDownload
        /// </summary>
        /// <param name="bCancel"></param>
        public void SetCancelDownload(bool bCancel)
        {
            // The flag is stored first, so the next overall progress event also sets e.Cancel.
            // CancelAsync is then called whenever a Begin/End download is pending, whatever
            // bCancel is.
            CancelDownload = bCancel;
            if (AsyncResult != null)
            {
                // COM user can request a cancel of the asynchronous update operation.
                this.FirmwareRepositoryObject.CancelAsync(AsyncResult);
            }
        }

        /// <summary>
        /// FinishDownloadLatestOperation
        /// </summary>
        public void FinishDownloadLatestOperation()
        {
            // Clears both the pending result and the repository object, then forces a collection
            // so the library object can be reclaimed. Methods that forward to the repository
            // dereference this field, so this has to be the last such call on the instance.
            if (AsyncResult != null)
            {
                AsyncResult = null;
            }

            if (FirmwareRepositoryObject != null)
            {
                FirmwareRepositoryObject = null;
            }

            GC.Collect();
        }

        /// <summary>
        /// DownloadTypePackage_async
        /// </summary>
        /// <param name="typeDesignator"></param>
        /// <param name="downloadDirectory"></param>
        /// <param name="fileTypeFilter"></param>
        /// <param name="typePackage"></param>
        public void DownloadTypePackage(string typeDesignator, string downloadDirectory, int fileTypeFilter, out string typePackage)
        {
            // This overload logs with the current ThreadId without incrementing it, so its lines
            // share the tag of the most recent variant download.
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] [" + ThreadId.ToString() + "] DownloadTypePackage(" + typeDesignator + ", " + downloadDirectory + ", " + fileTypeFilter.ToString() + ",out typePackage)");
            
            // The true argument and fileTypeFilter go to the library's filtered Begin overload. As
            // with the variant download, Begin followed by End blocks, and the stored result lets
            // SetCancelDownload cancel the download meanwhile.
            this.AsyncResult = this.FirmwareRepositoryObject.BeginDownloadTypePackage(typeDesignator, downloadDirectory, true, fileTypeFilter, null, null);
            typePackage = this.FirmwareRepositoryObject.EndDownloadTypePackage(this.AsyncResult);
            
            // A null or empty path is logged as a failure but still returned as is.
            if (string.IsNullOrEmpty(typePackage))
            {
                System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper][" + ThreadId.ToString() + "] DownloadTypePackage failed");
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper][" + ThreadId.ToString() + "] DownloadTypePackage succeeded");
            }

            if (AsyncResult != null)
            {
                AsyncResult = null;
            }
        }

        /// <summary>
        /// GetTypePackageInfo
        /// </summary>
        /// <param name="typeDesignator"></param>
        /// <param name="fileTypeFilter"></param>
        /// <param name="typePackageInfo"></param>
        public void GetTypePackageInfo(string typeDesignator, int fileTypeFilter, out ITypePackageInfoCOM typePackageInfo)
        {
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] GetTypePackageInfo(" + typeDesignator + ", " + fileTypeFilter.ToString() + ", typePackageInfo)");
            
            List<RepositoryFile> repositoryFileList = this.FirmwareRepositoryObject.GetTypePackageInfo(typeDesignator, fileTypeFilter);

            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] GetTypePackageInfo succeeded");

            //Calculate total size of FW-package
            long memorySizeRequired = 0;
            // Total size is the sum of the listed files' sizes: files of 100, 200 and 300 give
            // 600, and an empty list gives 0.
            foreach(RepositoryFile repositoryFile in repositoryFileList)
            {
                memorySizeRequired += repositoryFile.Size;
            }
            // Only the summed size and the designator go into the returned TypePackageInfo; the
            // file list itself is not passed on.
            TypePackageInfo TypePackageInformation = new TypePackageInfo(memorySizeRequired, typeDesignator);

            typePackageInfo = TypePackageInformation;
        }

        /// <summary>
        /// ReportStatus
        /// </summary>
        /// <param name="reportStatusArgsCOM"></param>
        /// <param name="result"></param>
        public void ReportStatus(IReportStatusArgsCOM reportStatusArgsCOM, out int result)
        {
            // The argument is cast to the concrete ReportStatusArgsCOM to reach the library
            // arguments it holds, so any other IReportStatusArgsCOM implementation raises an
            // InvalidCastException here.
            ReportStatusArgs args = ((ReportStatusArgsCOM)reportStatusArgsCOM).get_ReportStatusArgs();
            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] [" + ThreadId.ToString() + "]  ReportStatus - action: " + args.ActionDescription);
            result = this.FirmwareRepositoryObject.ReportStatus(args);
            // Only a result of 1 is logged as a successful send, and every other value is logged
            // as a failure; the raw value is returned to the caller in both cases.
            if (result == 1)
            {
                System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] [" + ThreadId.ToString() + "] ReportStatus - report send successfully");
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] [" + ThreadId.ToString() + "] ReportStatus - report send failed");
            }
        }
        #endregion  
    }
}
