/*
 * Keeps a lock-guarded list of Connection objects that mirrors the connections of a Fuse server
 * and passes the server's events on to listeners. Connect opens the server, reads its media types
 * and every connection, collects per-connection read failures in ExceptionsDuringStartup and then
 * subscribes to server events. Disconnect undoes the subscriptions and disposes the server. Each
 * server event handler changes the list under m_Lock, by adding, removing, re-sorting to the
 * server's order or re-reading a connection's configuration, presence and identity, and then
 * raises its own event outside the lock through Raise. The service adapter's paired connection is
 * read on demand and cached until an add, remove, modify or reconnect marks it stale.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using FuseLib;

namespace Nokia.CareSuite.ConnectionManager
{
    /// <summary>
    /// Wraps the Fuse service at a server URL: its connections as <see cref="Connection"/> objects in
    /// Fuse's order, whose product presence and identity are kept current from Fuse's events, and
    /// the events the views listen to. Events come on a thread of the Fuse service.
    /// </summary>
    [CLSCompliant(false)]
    public class FuseServices : IDisposable
    {
        #region Fields

        /// <summary>
        /// Replaced by Connect and set to null by Disconnect; Management, ProductPresence and
        /// ProductIdentification all return this same object.
        /// </summary>
        private FuseServer m_FuseServer;
        /// <summary>
        /// Media types read once per Connect; every ConnectionConfiguration built here parses its
        /// configuration string against them.
        /// </summary>
        private ReadOnlyCollection<IDCMInfo> m_MediaConfigurations;
        /// <summary>
        /// Kept in the server's order by SortByFuseOrder after adds and order changes; guarded by
        /// m_Lock because server events arrive on another thread.
        /// </summary>
        private List<Connection> m_Connections = new List<Connection>();
        /// <summary>
        /// Replaced at each Connect, so it only holds failures from the latest server.
        /// </summary>
        private List<Exception> m_ExceptionsDuringStartup = new List<Exception>();
        /// <summary>
        /// Cached result of the server's pairing query; only valid while
        /// serviceAdapterPairedConnectionsNeedsUpdating is false.
        /// </summary>
        private IDtlConnectionIdentifier m_ServiceAdapterPairedConnection;
        /// <summary>
        /// Guards m_Connections and the pairing cache against server-thread events running at the
        /// same time as calls from views.
        /// </summary>
        private readonly object m_Lock = new object();

        /// <summary>
        /// Set when the service adapter pairing may have changed, so that it is read again from Fuse.
        /// </summary>
        internal bool serviceAdapterPairedConnectionsNeedsUpdating = true;

        #endregion

        #region Events

        public event EventHandler<ConnectionIdentifierEventArgs> ConnectionAdded;
        public event EventHandler<ConnectionIdentifierEventArgs> ConnectionRemoved;
        public event EventHandler<ConnectionIdentifierEventArgs> ConnectionModified;
        public event EventHandler<ConnectionIdentifierEventArgs> DeviceConnected;
        public event EventHandler<ConnectionIdentifierEventArgs> DeviceDisconnected;
        public event EventHandler<MobileDeviceEventArgs> DeviceIdentified;
        public event EventHandler<EventArgs> ConnectionOrderChanged;

        #endregion

        /// <summary>
        /// Connects to the Fuse service at the server URL (the default server when empty).
        /// </summary>
        public FuseServices(string fuseServerUrl)
        {
            // Set before Connect so the first ConnectionModified event reloads the configuration.
            ModifyConnection = true;
            Connect(fuseServerUrl);
        }

        #region Properties

        public IConnectionManagement Management
        {
            get { return m_FuseServer; }
        }

        public IDtlProductPresence ProductPresence
        {
            get { return m_FuseServer; }
        }

        public IDtlProductIdentification ProductIdentification
        {
            get { return m_FuseServer; }
        }

        /// <summary>
        /// The connections in Fuse's order.
        /// </summary>
        public ReadOnlyCollection<Connection> Connections
        {
            get
            {
                lock (m_Lock)
                {
                    // Returns a copy taken under the lock, so callers can enumerate it while
                    // server events change the live list.
                    return new List<Connection>(m_Connections).AsReadOnly();
                }
            }
        }

        /// <summary>
        /// The errors met while the connections were read from Fuse.
        /// </summary>
        public ReadOnlyCollection<Exception> ExceptionsDuringStartup
        {
            // Snapshot of the errors from the latest Connect; a reconnect replaces the list.
            get { return m_ExceptionsDuringStartup.AsReadOnly(); }
        }

        /// <summary>
        /// Whether the next ConnectionModified event of Fuse replaces the connection's configuration;
        /// cleared by FuseController.ModifyConnection since ModifiableConnection.CommitChanges updates it itself.
        /// </summary>
        public bool ModifyConnection { get; set; }

        #endregion

        #region Methods

        public ReadOnlyCollection<IDCMInfo> GetMediaConfigurations()
        {
            return m_MediaConfigurations;
        }

        public Connection GetConnection(IDtlConnectionIdentifier dtlConnectionIdentifier)
        {
            lock (m_Lock)
            {
                // Lookup is by Guid, so a different identifier object for the same connection
                // still finds it.
                Connection connection = Find(dtlConnectionIdentifier.Guid);
                if (connection == null)
                {
                    // An unknown connection throws instead of returning null, so callers never get
                    // a missing connection silently.
                    throw new ArgumentException("Connection " + dtlConnectionIdentifier.Guid + " was not found.");
                }
                return connection;
            }
        }

        public ModifiableConnection GetModifiableConnection(IDtlConnectionIdentifier dtlConnectionIdentifier)
        {
            // Wraps the same InternalConnection the list holds.
            return new ModifiableConnection(GetConnection(dtlConnectionIdentifier).InternalConnection);
        }

        public void MoveConnectionBefore(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertBefore)
        {
            // Offset 0 inserts the moved connection right before the target.
            Move(movedConnection, insertBefore, 0);
        }

        /// <summary>
        /// Offset 1 inserts the moved connection right after the target.
        /// </summary>
        public void MoveConnectionAfter(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertAfter)
        {
            Move(movedConnection, insertAfter, 1);
        }

        /// <summary>
        /// The connection the service adapter is paired with, or null.
        /// </summary>
        public IDtlConnectionIdentifier GetServiceAdapterPairedConnection()
        {
            lock (m_Lock)
            {
                // The server is asked only when the cache is stale; later calls return the cached
                // value until an add, remove, modify or Connect sets the flag again.
                if (serviceAdapterPairedConnectionsNeedsUpdating)
                {
                    m_ServiceAdapterPairedConnection = m_FuseServer.GetServiceAdapterPairedConnection();
                    serviceAdapterPairedConnectionsNeedsUpdating = false;
                }
                return m_ServiceAdapterPairedConnection;
            }
        }

        public bool IsCu4Connected()
        {
            // True only when the server reports a product available on the service adapter's own
            // connection; any other state gives false.
            return m_FuseServer.ReadProductPresence(m_FuseServer.GetServiceAdapterConnection()) == EnumDtlProductPresenceState.ProductPresenceStateProductAvailable;
        }

        public void ChangeFuseServer(string fuseServerUrl)
        {
            lock (m_Lock)
            {
                // Old server events are unsubscribed before the new server is opened, so no
                // handler runs against a half-replaced state.
                Disconnect();
                Connect(fuseServerUrl);
            }
        }

        public void SendConnectionOrderChangedEvent()
        {
            // Lets callers raise the order-changed event themselves, with the same protection
            // Raise gives each subscriber.
            Raise(ConnectionOrderChanged, EventArgs.Empty);
        }

        public void Dispose()
        {
            lock (m_Lock)
            {
                // Disconnect sets the server to null, so a second Dispose does nothing.
                Disconnect();
            }
        }

        #endregion

        #region Private methods

        private void Connect(string fuseServerUrl)
        {
            m_FuseServer = new FuseServer(fuseServerUrl);
            // Media types are read before any connection, since CreateConnection needs them to
            // parse configurations.
            m_MediaConfigurations = Array.AsReadOnly(m_FuseServer.GetMediaTypes());
            m_Connections = new List<Connection>();
            m_ExceptionsDuringStartup = new List<Exception>();
            serviceAdapterPairedConnectionsNeedsUpdating = true;

            // Each connection is read on its own, so one that fails is recorded and the rest are
            // still loaded.
            foreach (DtlConnectionIdentifier dtlConnectionIdentifier in m_FuseServer.GetConnections())
            {
                try
                {
                    m_Connections.Add(CreateConnection(dtlConnectionIdentifier));
                }
                catch (Exception ex)
                {
                    m_ExceptionsDuringStartup.Add(new Exception("Connection " + dtlConnectionIdentifier.FriendlyName + " could not be read from Fuse.", ex));
                }
            }

            // Presence events for the service adapter itself; OnFuseProductPresenceChanged treats
            // that connection apart.
            m_FuseServer.RegisterProductPresenceEvents(m_FuseServer.GetServiceAdapterConnection());
            // Handlers are attached after the initial read, so the list is complete before any
            // server event changes it.
            m_FuseServer.ConnectionAdded += OnFuseConnectionAdded;
            m_FuseServer.ConnectionRemoved += OnFuseConnectionRemoved;
            m_FuseServer.ConnectionModified += OnFuseConnectionModified;
            m_FuseServer.ConnectionOrderChanged += OnFuseConnectionOrderChanged;
            m_FuseServer.ProductPresenceChanged += OnFuseProductPresenceChanged;
            m_FuseServer.ProductIdentified += OnFuseProductIdentified;
        }

        private void Disconnect()
        {
            if (m_FuseServer != null)
            {
                // Handlers come off before Dispose so the old server cannot call into this object
                // afterwards.
                m_FuseServer.ConnectionAdded -= OnFuseConnectionAdded;
                m_FuseServer.ConnectionRemoved -= OnFuseConnectionRemoved;
                m_FuseServer.ConnectionModified -= OnFuseConnectionModified;
                m_FuseServer.ConnectionOrderChanged -= OnFuseConnectionOrderChanged;
                m_FuseServer.ProductPresenceChanged -= OnFuseProductPresenceChanged;
                m_FuseServer.ProductIdentified -= OnFuseProductIdentified;
                m_FuseServer.Dispose();
                m_FuseServer = null;
            }
        }

        /// <summary>
        /// Builds the Connection of a Fuse connection from its configuration string and registers
        /// for its product events.
        /// </summary>
        private Connection CreateConnection(DtlConnectionIdentifier dtlConnectionIdentifier)
        {
            InternalConnection internalConnection = new InternalConnection(dtlConnectionIdentifier);
            // The connection's configuration string from the server is parsed against the media
            // types read in Connect.
            internalConnection.SetConfiguration(new ConnectionConfiguration(m_FuseServer.GetConnectionConfiguration(dtlConnectionIdentifier), m_MediaConfigurations));
            Connection connection = new Connection(internalConnection);

            // Events are registered before the first read, so a change right after that read still
            // raises an event.
            m_FuseServer.RegisterProductPresenceEvents(dtlConnectionIdentifier);
            m_FuseServer.RegisterProductIdentificationEvents(dtlConnectionIdentifier);
            ReadPresenceAndIdentity(internalConnection);
            return connection;
        }

        /// <summary>
        /// Reads whether a product is on the connection and, when one is, its sales type and the
        /// flash adapter id (CUSTOM1) of a device in flashing mode.
        /// </summary>
        private void ReadPresenceAndIdentity(InternalConnection internalConnection)
        {
            // Both values are cleared first, so an absent product or a failed read leaves them
            // empty rather than stale.
            internalConnection.ProductIdentity = string.Empty;
            internalConnection.Id = string.Empty;
            try
            {
                internalConnection.IsProductConnected = m_FuseServer.ReadProductPresence(internalConnection.DtlConnectionIdentifier) == EnumDtlProductPresenceState.ProductPresenceStateProductAvailable;
                if (internalConnection.IsProductConnected)
                {
                    // The two read types are combined with a bitwise OR so one call asks for both
                    // the device and the flash adapter identity.
                    ProductIdentity productIdentity = m_FuseServer.ReadProductIdentity(internalConnection.DtlConnectionIdentifier,
                        (uint)(EnumDtlConnectionIDReadType.ConnectionIDReadTypeDevice | EnumDtlConnectionIDReadType.ConnectionIDReadTypeFlashAdapter));
                    SetIdentity(internalConnection, productIdentity);
                }
            }
            catch (COMException ex)
            {
                // Only COM errors are caught here; the connection is then shown as having no
                // product, and the error is traced.
                internalConnection.IsProductConnected = false;
                Trace.WriteLine("Reading the product on " + internalConnection + " failed: " + ex.Message);
            }
        }

        private static void SetIdentity(InternalConnection internalConnection, ProductIdentity productIdentity)
        {
            internalConnection.ProductIdentity = productIdentity.GetIdentityValue(EnumProductIdentification.ProductIdentificationSalesType);
            internalConnection.Id = productIdentity.GetIdentityValue(EnumProductIdentification.Dtl_PRODUCT_IDENTIFICATION_KEY_PARAMETER_CUSTOM1);
        }

        private Connection Find(string guid)
        {
            // Returns null when no connection has that Guid; callers check for that.
            return m_Connections.Find(c => c.Guid == guid);
        }

        private void Move(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier targetConnection, int offset)
        {
            lock (m_Lock)
            {
                Connection moved = Find(((IDtlConnectionIdentifier)movedConnection).Guid);
                Connection target = Find(((IDtlConnectionIdentifier)targetConnection).Guid);
                // Nothing happens if either connection is unknown or both are the same.
                if (moved != null && target != null && moved != target)
                {
                    m_Connections.Remove(moved);
                    // The target index is taken after removal: in [A, B, C], moving A after C
                    // removes A to give [B, C], C is at 1, and A goes in at 2, giving [B, C, A].
                    m_Connections.Insert(m_Connections.IndexOf(target) + offset, moved);
                }
            }
        }

        /// <summary>
        /// Calls each subscriber on its own, so that one failing subscriber does not keep the event from the others.
        /// </summary>
        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler == null)
            {
                return;
            }
            // Each subscriber is called one by one, so an exception is traced and the remaining
            // subscribers still run.
            foreach (EventHandler<T> subscriber in handler.GetInvocationList())
            {
                try
                {
                    subscriber(this, args);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("A FuseServices event subscriber failed: " + ex);
                }
            }
        }

        #endregion

        #region Fuse event handlers

        private void OnFuseConnectionAdded(DtlConnectionIdentifier dtlConnectionIdentifier, int errorCode)
        {
            lock (m_Lock)
            {
                // A connection already in the list is ignored and no ConnectionAdded event is
                // raised.
                if (Find(dtlConnectionIdentifier.Guid) != null)
                {
                    return;
                }
                m_Connections.Add(CreateConnection(dtlConnectionIdentifier));
                // Add appends at the end, so the list is re-sorted to match the server's order.
                SortByFuseOrder();
                serviceAdapterPairedConnectionsNeedsUpdating = true;
            }
            // Raised after the lock is released, so subscribers run without holding m_Lock.
            Raise(ConnectionAdded, new ConnectionIdentifierEventArgs(dtlConnectionIdentifier, errorCode));
        }

        private void OnFuseConnectionRemoved(DtlConnectionIdentifier dtlConnectionIdentifier, int errorCode)
        {
            lock (m_Lock)
            {
                // An unknown Guid makes Find return null, and removing null from the list changes
                // nothing; the event is still raised.
                m_Connections.Remove(Find(dtlConnectionIdentifier.Guid));
                serviceAdapterPairedConnectionsNeedsUpdating = true;
            }
            Raise(ConnectionRemoved, new ConnectionIdentifierEventArgs(dtlConnectionIdentifier, errorCode));
        }

        private void OnFuseConnectionModified(DtlConnectionIdentifier dtlConnectionIdentifier, int errorCode)
        {
            lock (m_Lock)
            {
                Connection connection = Find(dtlConnectionIdentifier.Guid);
                if (connection == null)
                {
                    return;
                }
                // Name and IP are always taken from the event's identifier; the configuration is
                // reloaded only when ModifyConnection allows it.
                connection.InternalConnection.FriendlyName = dtlConnectionIdentifier.FriendlyName;
                connection.InternalConnection.IpInformation = dtlConnectionIdentifier.IpInformation;
                if (ModifyConnection)
                {
                    connection.InternalConnection.SetConfiguration(new ConnectionConfiguration(m_FuseServer.GetConnectionConfiguration(dtlConnectionIdentifier), m_MediaConfigurations));
                }
                ModifyConnection = true;
                // Presence and identity are read again as well, since the changed configuration
                // may point to a different device.
                ReadPresenceAndIdentity(connection.InternalConnection);
                serviceAdapterPairedConnectionsNeedsUpdating = true;
            }
            Raise(ConnectionModified, new ConnectionIdentifierEventArgs(dtlConnectionIdentifier, errorCode));
        }

        private void OnFuseConnectionOrderChanged()
        {
            lock (m_Lock)
            {
                SortByFuseOrder();
            }
            Raise(ConnectionOrderChanged, EventArgs.Empty);
        }

        private void SortByFuseOrder()
        {
            List<string> order = new List<string>();
            foreach (DtlConnectionIdentifier dtlConnectionIdentifier in m_FuseServer.GetConnections())
            {
                order.Add(dtlConnectionIdentifier.Guid);
            }
            // A connection the server no longer lists gets index -1 and sorts before all listed
            // ones.
            m_Connections.Sort((a, b) => order.IndexOf(a.Guid).CompareTo(order.IndexOf(b.Guid)));
        }

        /// <summary>
        /// A product came or went. The service adapter is its own device: it is reported under its own
        /// connection, which the views take for its paired connection's row.
        /// </summary>
        private void OnFuseProductPresenceChanged(DtlConnectionIdentifier dtlConnectionIdentifier, EnumDtlProductPresenceState state)
        {
            // Events for the service adapter's own connection skip the list update but are still
            // raised below under its own identifier.
            if (dtlConnectionIdentifier.Guid != m_FuseServer.GetServiceAdapterConnection().Guid)
            {
                lock (m_Lock)
                {
                    Connection connection = Find(dtlConnectionIdentifier.Guid);
                    if (connection == null)
                    {
                        // An event for a connection not in the list is dropped without raising
                        // anything.
                        return;
                    }
                    ReadPresenceAndIdentity(connection.InternalConnection);
                }
            }

            // Any state other than product available is reported as DeviceDisconnected; the error
            // code is always 0.
            Raise(state == EnumDtlProductPresenceState.ProductPresenceStateProductAvailable ? DeviceConnected : DeviceDisconnected,
                new ConnectionIdentifierEventArgs(dtlConnectionIdentifier, 0));
        }

        private void OnFuseProductIdentified(DtlConnectionIdentifier dtlConnectionIdentifier, ProductIdentity productIdentity)
        {
            lock (m_Lock)
            {
                Connection connection = Find(dtlConnectionIdentifier.Guid);
                if (connection == null)
                {
                    return;
                }
                // The identity comes with the event, so nothing is read from the server here.
                SetIdentity(connection.InternalConnection, productIdentity);
            }
            // The event carries only the sales type; the CUSTOM1 value is kept on the connection.
            Raise(DeviceIdentified, new MobileDeviceEventArgs(dtlConnectionIdentifier, productIdentity.GetIdentityValue(EnumProductIdentification.ProductIdentificationSalesType)));
        }

        #endregion
    }
}
