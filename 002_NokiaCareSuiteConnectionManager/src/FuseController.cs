/*
 * Wraps one FuseServices object and the IConnectionManagement interface taken from its Management
 * property, and uses them to initialize, list, add, modify, reorder and remove connections.
 * InitializeFuseController must run before any other call. It creates the FuseServices for a
 * server URL, or points an existing one at a new URL, and caches its Management object, which the
 * edit methods call directly. Initialization, reordering, add, remove, modify and disposal all
 * take the shared m_Lock. Most public methods wrap any failure in a new Exception with a context
 * message and keep the original as the inner exception.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

using FuseLib;
using Microsoft.Win32;

namespace Nokia.CareSuite.ConnectionManager
{
    [CLSCompliant(false)]
    public class FuseController : IDisposable
    {
        /// <summary>
        /// Compared with COMException.ErrorCode to pick the "host not found" message; the unchecked
        /// cast is needed because the literal is larger than int.MaxValue.
        /// </summary>
        private const int FuseServiceHostNotFoundErrorCode = unchecked((int)0x8400F00F);

        /// <summary>
        /// Null until the first successful initialization and set back to null by Dispose. Methods
        /// that dereference it before or after that fail, and most of them wrap the resulting
        /// error.
        /// </summary>
        private FuseServices m_FuseServices = null;
        /// <summary>
        /// Cached copy of FuseServices.Management. It is re-read on every initialization and
        /// cleared in Dispose before FuseServices is disposed.
        /// </summary>
        IConnectionManagement m_ConnectionManagement = null;
        /// <summary>
        /// Static, so one reporting service is shared by every controller instance; if it is set to
        /// null, ReportException throws instead of reporting.
        /// </summary>
        static ConnectionManagerExceptionService m_ExceptionService = new ConnectionManagerExceptionService();
        /// <summary>
        /// Stored only after InitializeConnectionServices returns without error, so a failed server
        /// switch leaves FuseServerUrl showing the previous URL.
        /// </summary>
        string fuseServerUrl;
        /// <summary>
        /// Serializes initialization, edits and disposal so none of them sees FuseServices and
        /// m_ConnectionManagement halfway through being replaced.
        /// </summary>
        object m_Lock = new object();

        public FuseController() { }

        #region Properties

        public FuseServices FuseServices
        {
            get { return m_FuseServices; }
            set { m_FuseServices = value; }
        }

        public IConnectionManagement ConnectionManagement
        {
            get { return m_ConnectionManagement; }
            private set { m_ConnectionManagement = value; }
        }

        public static ConnectionManagerExceptionService ExceptionService
        {
            get { return m_ExceptionService; }
            set { m_ExceptionService = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// May be called again with a different URL to switch servers. Any failure, including the
        /// host-not-found case, reaches the caller as the inner exception of this method's wrapper.
        /// </summary>
        public void InitializeFuseController(string fuseServerUrl)
        {
            try
            {
                lock (m_Lock)
                {
                    // Mono's X11 driver handles other threads' windows (the splash screen's) in each message loop.
                    System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = Type.GetType("Mono.Runtime") == null;

                    InitializeConnectionServices(fuseServerUrl);
                    this.fuseServerUrl = fuseServerUrl;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to initialize the FuseController.", ex);
            }
        }

        private void InitializeConnectionServices(string fuseServerUrl)
        {
            try
            {
                // Records whether this is a re-initialization; only in that case is the
                // connection-order-changed event sent further down.
                bool alreadyExists = (FuseServices == null) ? false : true;

                if (FuseServices == null)
                {
                    FuseServices = new FuseServices(fuseServerUrl);
                }
                else
                {
                    FuseServices.ChangeFuseServer(fuseServerUrl);
                }

                // Must be re-read after ChangeFuseServer so the cached interface matches whatever
                // FuseServices exposes now, not the one from before the switch.
                ConnectionManagement = FuseServices.Management;

                if (alreadyExists)
                {
                    // Raised after ConnectionManagement is updated, so handlers that run here
                    // already see the refreshed interface.
                    FuseServices.SendConnectionOrderChangedEvent();
                }
            }
            catch (System.Runtime.InteropServices.COMException comException)
            {
                // The COMException catch precedes the general one, so COM errors get the specific
                // message that includes the URL, and other COM codes get the generic one.
                if (comException.ErrorCode == FuseServiceHostNotFoundErrorCode)
                {
                    throw new Exception("Could not connect to Fuse service at " + fuseServerUrl + " because Fuse service host was not found.", comException);
                }
                else
                {
                    throw new Exception("An error occurred while attempting to initialize the FuseServices.", comException);
                }
            }
            catch (Exception ex)
            {
                // Non-COM failures, such as an error from the FuseServices constructor, end up
                // here with the same generic message.
                throw new Exception("An error occurred while attempting to initialize the FuseServices.", ex);
            }
        }

        public ReadOnlyCollection<IDCMInfo> GetMediaConfigurations()
        {
            try
            {
                return FuseServices.GetMediaConfigurations();
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while attempting to retrieve MediaConfigurations.", ex);
            }
        }

        /// <summary>
        /// Counts only connections whose IsProductConnected is true. For example, three connections
        /// with a product attached to one of them returns 1. The read is not locked.
        /// </summary>
        public int GetActiveConnectionCount()
        {
            try
            {
                int activeConnectionCount = 0;
                foreach (Connection connection in FuseServices.Connections)
                {
                    if (connection.IsProductConnected)
                    {
                        activeConnectionCount++;
                    }
                }

                return activeConnectionCount;
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to retrieve the count of active Connections.", ex);
            }
        }

        public Connection GetConnection(IDtlConnectionIdentifier connectionToGet)
        {
            try
            {
                if (connectionToGet != null)
                {
                    return FuseServices.GetConnection(connectionToGet);
                }
                else
                {
                    // Thrown inside the try, so the caller receives the wrapping Exception with
                    // this ArgumentNullException as its inner exception.
                    throw new ArgumentNullException("The incoming IDtlConnectionIdentifier was null.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to retrieve a Connection.", ex);
            }
        }

        public ModifiableConnection GetModifiableConnection(IDtlConnectionIdentifier connectionToModify)
        {
            try
            {
                if (connectionToModify != null)
                {
                    return FuseServices.GetModifiableConnection(connectionToModify);
                }
                else
                {
                    throw new ArgumentNullException("The incoming IDtlConnectionIdentifier was null.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to retrieve a ModifiableConnection.", ex);
            }
        }

        public ReadOnlyCollection<Connection> GetConnections()
        {
            try
            {
                return FuseServices.Connections;
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to retrieve connections.", ex);
            }
        }

        /// <summary>
        /// Reads Configuration straight from the given connection; FuseServices is not used here.
        /// </summary>
        public ConnectionConfiguration GetConnectionConfiguration(Connection connection)
        {
            try
            {
                if (connection != null)
                {
                    return connection.Configuration;
                }
                else
                {
                    throw new ArgumentNullException("The incoming Connection was null.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to get the ConnectionConfiguration", ex);
            }
        }

        public ConnectionConfiguration GetDefaultConnectionConfiguration(IDCMInfo dcmInfo)
        {
            try
            {
                if (dcmInfo != null)
                {
                    // Passing null for the scan distinguishes a plain default configuration from
                    // the scan configuration built in GetDefaultScanConfiguration.
                    ConnectionConfiguration connectionConfiguration = new ConnectionConfiguration(dcmInfo, null);
                    return connectionConfiguration;
                }
                else
                {
                    throw new ArgumentNullException("The incoming MediaConfiguration was null.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to get the default ConnectionConfiguration.", ex);
            }
        }

        public ConnectionConfiguration GetDefaultScanConfiguration(IDCMInfo dcmInfo, IDtlDeviceScan dtlDeviceScan)
        {
            try
            {
                // Both arguments are required; if either is null the call is rejected and wrapped
                // like the other null checks.
                if (dcmInfo != null && dtlDeviceScan != null)
                {
                    ConnectionConfiguration connectionConfiguration = new ConnectionConfiguration(dcmInfo, dtlDeviceScan);
                    return connectionConfiguration;
                }
                else
                {
                    throw new ArgumentNullException("The incoming MediaConfiguration or DeviceScan was null.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to get the ScanConfiguration.", ex);
            }
        }

        public void MoveConnectionBefore(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertBefore)
        {
            try
            {
                lock (m_Lock)
                {
                    // FuseServices is updated first and then the management interface with the
                    // same identifiers. Both calls run under the lock, so no other locked
                    // operation runs between them.
                    FuseServices.MoveConnectionBefore(movedConnection, insertBefore);
                    m_ConnectionManagement.MoveConnectionBefore(movedConnection, insertBefore);
                }
            }
            catch (Exception ex)
            {
                // The message reads Guid from both identifiers to name the connections involved.
                throw new Exception("An error occurred while attempting to move connection " + movedConnection.Guid + " before " + insertBefore.Guid, ex);
            }
        }

        public void MoveConnectionAfter(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertAfter)
        {
            try
            {
                lock (m_Lock)
                {
                    // Same two-step order as MoveConnectionBefore, with the connection placed
                    // after insertAfter instead.
                    FuseServices.MoveConnectionAfter(movedConnection, insertAfter);
                    m_ConnectionManagement.MoveConnectionAfter(movedConnection, insertAfter);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to move connection " + movedConnection.Guid + " after " + insertAfter.Guid, ex);
            }
        }

        public DtlConnectionIdentifier AddConnection(string connectionName, ConnectionConfiguration connectionConfiguration)
        {
            try
            {
                lock (m_Lock)
                {
                    // Only the wrapper's CurrentConfiguration is passed on. The identifier
                    // returned by the management interface is handed back to the caller.
                    return m_ConnectionManagement.AddConnection(connectionName, connectionConfiguration.CurrentConfiguration);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to create a new connection", ex);
            }
        }

        public void RemoveConnection(DtlConnectionIdentifier dtlConnectionIdentifier)
        {
            // The lock is taken outside the try. Failures to unregister events are only reported
            // and removal still goes ahead, but a failure in the removal itself is not wrapped.
            lock (m_Lock)
            {
                try
                {
                    FuseServices.ProductIdentification.UnregisterProductIdentificationEvents(dtlConnectionIdentifier);
                    FuseServices.ProductPresence.UnregisterProductPresenceEvents(dtlConnectionIdentifier);
                }
                catch (Exception ex)
                {
                    // Only the message is carried into the reported exception. It is logged
                    // without being shown to the user (showToUser is false).
                    ReportException(new Exception(ex.Message), false); // This should be infrequent and  a log of this type of "exception" is nice to have.
                }
                
                m_ConnectionManagement.RemoveConnection(dtlConnectionIdentifier);
            }
        }

        public IDtlConnectionIdentifier ModifyConnection(ModifiableConnection connectionToModify)
        {
            try
            {
                lock (m_Lock)
                {
                    // Clears the ModifyConnection flag on FuseServices before the management call.
                    // This uses the field directly rather than the property.
                    m_FuseServices.ModifyConnection = false;
                    // Sends the identifier, friendly name and current configuration from the
                    // modifiable wrapper, and returns the identifier the management interface
                    // gives back.
                    return m_ConnectionManagement.ModifyConnection(connectionToModify.DtlConnectionIdentifier, connectionToModify.FriendlyName, connectionToModify.Configuration.CurrentConfiguration);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while attempting to modify a connection.", ex);
            }
        }

        /// <summary>
        /// Passes the exception to the shared service and then writes it to Trace. With no service
        /// set, it throws instead, so callers such as RemoveConnection would then fail.
        /// </summary>
        internal void ReportException(Exception exceptionToReport, bool showToUser)
        { 
            if (ExceptionService != null)
            {
                ExceptionService.ReportException("Nokia.ConnectionManager.ConnectionManagerController", exceptionToReport, showToUser);

                Trace.WriteLine(
                    "Exception from Nokia.ConnectionManager.ConnectionManagerController: " + exceptionToReport.ToString());
            }
            else
            {
                throw new Exception(
                    "An error occurred while attempting to report an exception. The ConnectionManagerController.ExceptionService property has not been set.");
            }
        }

        #endregion

        public string FuseServerUrl
        {
            get
            {
                return fuseServerUrl;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Does nothing when disposing is false. A second call finds FuseServices null and skips
        /// the cleanup. Exceptions raised inside are written to Trace rather than rethrown.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    lock (m_Lock)
                    {
                        Trace.WriteLine(DateTime.Now + " Disposing in ConnectionManagerController");

                        if (FuseServices != null)
                        {
                            // The cached management interface is dropped before FuseServices is
                            // disposed, so later edit calls find it null.
                            m_ConnectionManagement = null;
                            FuseServices.Dispose();
                            FuseServices = null;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(DateTime.Now + " ConnectionManagerController::Dispose() failed, message: " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other edit methods, this call and the pairing calls below take no lock and do
        /// not wrap errors.
        /// </summary>
        internal void RefreshConnection(DtlConnectionIdentifier dtlConnectionIdentifier)
        {
            m_ConnectionManagement.RefreshConnection(dtlConnectionIdentifier);
        }

        internal void PairConnectionWithServiceAdapter(DtlConnectionIdentifier dtlConnectionIdentifier)
        {
            m_ConnectionManagement.PairServiceAdapterWithConnection(dtlConnectionIdentifier);
            // Set only after the management call returns; if pairing throws, the flag on
            // FuseServices is left unchanged.
            FuseServices.serviceAdapterPairedConnectionsNeedsUpdating = true;
        }

        internal void UnpairServiceAdapter()
        {
            m_ConnectionManagement.UnpairServiceAdapter();
            // Same order as pairing: the flag is set only once unpairing has succeeded.
            FuseServices.serviceAdapterPairedConnectionsNeedsUpdating = true;
        }
    }
}
