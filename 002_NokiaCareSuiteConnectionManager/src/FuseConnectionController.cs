/*
 * Groups the connections reported by a FuseController into FuseConnection entries and re-raises
 * the FuseServices events in terms of those groups. Activate builds the group list with
 * ReloadConnections and then subscribes the handlers, and GetConnections throws until that has
 * happened. A USB connection with a product attached joins any group whose PORT_ID matches, so
 * several connections can appear as one virtual entry. The group list and each group's inner list
 * are read and changed under syncRoot, and the public events are raised after that lock is
 * released. Deactivate removes the same seven handlers.
 */
namespace Nokia.CareSuite.ConnectionManager
{
    using System;
    using System.Linq;
    using Nokia.CareSuite.WinForms;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using System.Threading;
    using FuseLib;

    public class FuseConnectionController
    {
        /// <summary>
        /// Guards the connections list and the inner list of every InternalFuseConnection, so
        /// handlers and public methods never see a list halfway through a change.
        /// </summary>
        readonly object syncRoot = new object();
        readonly FuseController fuseController;
        /// <summary>
        /// Null until Activate runs. ReloadConnections assigns a fresh list instead of clearing the
        /// old one, and volatile lets the null check in GetConnections, which runs outside the
        /// lock, see that assignment.
        /// </summary>
        volatile List<InternalFuseConnection> connections;

        #region Events

        /// <summary>
        /// Each event is raised outside syncRoot and carries the grouped FuseConnection.
        /// DeviceConnected and DeviceDisconnected carry null when the device's Guid is not among
        /// the controller's connections.
        /// </summary>
        public event EventHandler<FuseConnectionEventArgs> ConnectionAdded;
        public event EventHandler<FuseConnectionEventArgs> ConnectionRemoved;
        public event EventHandler<FuseConnectionEventArgs> ConnectionModified;
        public event EventHandler<FuseConnectionEventArgs> DeviceConnected;
        public event EventHandler<FuseConnectionEventArgs> DeviceIdentified;
        public event EventHandler<FuseConnectionEventArgs> DeviceDisconnected;
        public event EventHandler<EventArgs> ConnectionOrderChanged;

        #endregion

        /// <summary>
        /// Only stores the controller; nothing is loaded or subscribed until Activate.
        /// </summary>
        public FuseConnectionController(FuseController fuseController)
        {
            this.fuseController = fuseController;
        }

        /// <summary>
        /// The list is loaded before any handler is attached, so no handler can run while
        /// connections is still null.
        /// </summary>
        public void Activate()
        {
            ReloadConnections();

            fuseController.FuseServices.ConnectionAdded += HandleConnectionAdded;
            fuseController.FuseServices.ConnectionRemoved += HandleConnectionRemoved;
            fuseController.FuseServices.ConnectionModified += HandleConnectionModified;
            fuseController.FuseServices.DeviceConnected += HandleDeviceConnected;
            fuseController.FuseServices.DeviceIdentified += HandleDeviceIdentified;
            fuseController.FuseServices.DeviceDisconnected += HandleDeviceDisconnected;
            fuseController.FuseServices.ConnectionOrderChanged += HandleConnectionOrderChanged;
        }

        /// <summary>
        /// The group list is kept, so GetConnections still returns the last known state after this.
        /// </summary>
        public void Deactivate()
        {
            fuseController.FuseServices.ConnectionAdded -= HandleConnectionAdded;
            fuseController.FuseServices.ConnectionRemoved -= HandleConnectionRemoved;
            fuseController.FuseServices.ConnectionModified -= HandleConnectionModified;
            fuseController.FuseServices.DeviceConnected -= HandleDeviceConnected;
            fuseController.FuseServices.DeviceIdentified -= HandleDeviceIdentified;
            fuseController.FuseServices.DeviceDisconnected -= HandleDeviceDisconnected;
            fuseController.FuseServices.ConnectionOrderChanged -= HandleConnectionOrderChanged;
        }

        public FuseServices GetFuseServices()
        {
            return fuseController.FuseServices;
        }

        public FuseController GetBaseController()
        {
            return fuseController;
        }

        /// <summary>
        /// The copy is made under the lock, so later adds and removes do not change the returned
        /// collection. The groups inside are the live objects, so their properties can still
        /// change.
        /// </summary>
        public ReadOnlyCollection<FuseConnection> GetConnections()
        {
            if (connections == null)
            {
                throw new InvalidOperationException("Call Activate first.");
            }

            InternalFuseConnection[] currentConnections;

            lock (syncRoot)
            {
                currentConnections = new InternalFuseConnection[connections.Count];
                connections.CopyTo(currentConnections);
            }

            return Array.AsReadOnly(currentConnections.Cast<FuseConnection>().ToArray());
        }

        /// <summary>
        /// The group's inner connections are copied under the lock, and the controller is then
        /// asked to remove each one outside it. This method leaves the group list alone; dropping
        /// the group is left to HandleConnectionRemoved. The cast throws InvalidCastException for a
        /// FuseConnection that was not created by this class.
        /// </summary>
        public void RemoveConnection(FuseConnection fuseConnection)
        {
            ReadOnlyCollection<Connection> connections;

            lock (syncRoot)
            {
                connections = ((InternalFuseConnection)fuseConnection).GetInternalConnections();
            }

            foreach (var connection in connections)
            {
                fuseController.RemoveConnection(connection);
            }
        }

        /// <summary>
        /// Uses the same snapshot-then-call pattern as RemoveConnection, refreshing each inner
        /// connection in turn.
        /// </summary>
        public void RefreshConnection(FuseConnection fuseConnection)
        {
            ReadOnlyCollection<Connection> connections;

            lock (syncRoot)
            {
                connections = ((InternalFuseConnection)fuseConnection).GetInternalConnections();
            }

            foreach (var connection in connections)
            {
                fuseController.RefreshConnection(connection);
            }
        }

        /// <summary>
        /// FindConnection with c != null returns the group's first member. For an empty group, null
        /// is passed to the controller.
        /// </summary>
        public ModifiableConnection GetModifiableConnection(FuseConnection fuseConnection)
        {
            var internalFuseConnection = (InternalFuseConnection)fuseConnection;

            Connection connection;
            lock (syncRoot)
            {
                connection = internalFuseConnection.FindConnection(c => c != null);
            }

            return fuseController.GetModifiableConnection(connection);
        }

        /// <summary>
        /// Re-reads product presence and identity for each inner connection while holding the lock
        /// and sleeps 200 ms before each one, so a two-member group blocks every other locked
        /// caller for at least 400 ms.
        /// </summary>
        public void UpdateConnection(FuseConnection fuseConnection)
        {
            ReadOnlyCollection<Connection> connections;

            lock (syncRoot)
            {
                connections = ((InternalFuseConnection)fuseConnection).GetInternalConnections();
                // After each connection's try/catch, UpdateWith writes that connection back into
                // the group, which recomputes the group's FriendlyName, IsProductConnected and
                // ProductIdentity.
                foreach (var connection in connections)
                {
                    try
                    {
                        Thread.Sleep(200);
                        // The flag is cleared before the presence read, so a read that fails
                        // leaves it false.
                        connection.InternalConnection.IsProductConnected = false;
                        EnumDtlProductPresenceState productPresent = fuseController.FuseServices.ProductPresence.ReadProductPresence(connection.InternalConnection.DtlConnectionIdentifier);
                        if (productPresent == EnumDtlProductPresenceState.ProductPresenceStateProductAvailable)
                        {
                            connection.InternalConnection.IsProductConnected = true;
                            // The IMEI value becomes ProductIdentity. Id is reset to empty, and
                            // only the USB branch below can set it again.
                            ProductIdentity productIdentity = fuseController.FuseServices.ProductIdentification.ReadProductIdentity(connection.DtlConnectionIdentifier, (uint)EnumDtlConnectionIDReadType.ConnectionIDReadTypeDevice);
                            connection.InternalConnection.ProductIdentity = productIdentity.GetIdentityValue(EnumProductIdentification.Dtl_PRODUCT_IDENTIFICATION_KEY_PARAMETER_IMEI);
                            connection.InternalConnection.Id = string.Empty;
                            //If a flashing device is connected to USB adjust id(only for flash adapter flashing)
                            if (connection.Configuration.FriendlyName == "USB")
                            {
                                // Id stays empty unless 8 is set in AvailableIdentificationValues.
                                // An empty Id makes GetFuseConnectionWithMatchingPortId return
                                // null, so such a connection can never be merged by port.
                                ProductIdentity secondaryIdentity = fuseController.FuseServices.ProductIdentification.ReadProductIdentity(connection.DtlConnectionIdentifier, 8);
                                if ((secondaryIdentity.AvailableIdentificationValues & 8) > 0) //Device is in flashing mode
                                    connection.InternalConnection.Id = secondaryIdentity.GetIdentityValue(EnumProductIdentification.Dtl_PRODUCT_IDENTIFICATION_KEY_PARAMETER_CUSTOM1);
                            }
                        }
                        else
                        {
                            // With no product present, both strings are cleared so no identity is
                            // left over from an earlier read.
                            connection.InternalConnection.ProductIdentity = string.Empty;
                            connection.InternalConnection.Id = string.Empty;
                        }
                    }
                    catch (COMException)
                    {
                        // A COM failure from any read is absorbed here, so one failing connection
                        // does not stop the rest of the group from being updated.
                        connection.InternalConnection.ProductIdentity = string.Empty;
                        connection.InternalConnection.Id = string.Empty;
                    }

                    ((InternalFuseConnection)fuseConnection).UpdateWith(connection);
                }
            }
        }

        /// <summary>
        /// Returns null when FuseServices reports no pairing. Otherwise it returns the first group
        /// with an inner connection whose Guid equals the paired identifier's Guid, or null if no
        /// group has one.
        /// </summary>
        public FuseConnection GetServiceAdapterPairedConnection()
        {
            IDtlConnectionIdentifier dtlConnectionIdentifier = fuseController.FuseServices.GetServiceAdapterPairedConnection();
            
            if (dtlConnectionIdentifier != null)
            {
                
                lock (syncRoot)
                {
                    // Each group is paired with a snapshot of its inner connections, then filtered
                    // by Guid; only the group itself is returned.
                    return connections.Select(internalFuseConnection => new { internalFuseConnection, internalConnections = internalFuseConnection.GetInternalConnections() }).Where(b => b.internalConnections.Any(connection => connection.Guid == dtlConnectionIdentifier.Guid)).Select( b => b.internalFuseConnection).FirstOrDefault();
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Passes straight through to FuseServices without touching the group list.
        /// </summary>
        public bool IsCu4Connected()
        {
            return fuseController.FuseServices.IsCu4Connected();
        }

        /// <summary>
        /// Same lookup as GetModifiableConnection: the group's first member, or null when the group
        /// is empty.
        /// </summary>
        internal Connection GetConnection(FuseConnection fuseConnection)
        {
            Connection connection;

            lock (syncRoot)
            {
                connection = ((InternalFuseConnection)fuseConnection).FindConnection(c => c != null);
            }

            return connection;
        }

        /// <summary>
        /// A non-USB connection always gets its own group. A USB connection without a product is
        /// skipped. A USB connection with a product joins the first group with a matching PORT_ID,
        /// or starts a new group. For example, two such USB connections whose PORT_IDs compare
        /// equal end up in one group with VirtualConnection true.
        /// </summary>
        void ReloadConnections()
        {
            lock (syncRoot)
            {
                connections = new List<InternalFuseConnection>();

                foreach (var connection in fuseController.GetConnections())
                {
                    if (IsUSBConnection(connection))
                    {
                        if (IsDeviceConnected(connection))
                        {
                            var existingFuseConnection = GetFuseConnectionWithMatchingPortId(connection);
                            if (existingFuseConnection != null)
                            {
                                existingFuseConnection.AddConnection(connection);
                            }
                            else
                            {
                                InternalFuseConnection fuseConnection = new InternalFuseConnection();
                                fuseConnection.AddConnection(connection);
                                AddConnectionInternal(fuseConnection);
                            }
                        }
                    }
                    else
                    {
                        InternalFuseConnection fuseConnection = new InternalFuseConnection();
                        fuseConnection.AddConnection(connection);
                        AddConnectionInternal(fuseConnection);
                    }
                }
            }
        }

        /// <summary>
        /// The connection is fetched outside the lock. A USB connection with no product creates no
        /// group, so fuseConnection stays null and ConnectionModified is raised with null.
        /// </summary>
        void HandleConnectionAdded(object sender, ConnectionIdentifierEventArgs e)
        {
            var connection = fuseController.GetConnection(e.DtlConnectionIdentifier);

            var isNewConnection = false;
            InternalFuseConnection fuseConnection = null;

            lock (syncRoot)
            {
                if (IsUSBConnection(connection) && IsDeviceConnected(connection))
                    fuseConnection = GetFuseConnectionWithMatchingPortId(connection);

                if (fuseConnection == null)
                {
                    if (!IsUSBConnection(connection) || IsDeviceConnected(connection))
                    {
                        // The lock is already held here. C# lock is reentrant, so this inner lock
                        // adds nothing and does not deadlock.
                        lock (syncRoot)
                        {
                            fuseConnection = new InternalFuseConnection();
                            fuseConnection.AddConnection(connection);
                            AddConnectionInternal(fuseConnection);

                            isNewConnection = true;
                        }
                    }
                }
                else
                {
                    // The group matched by port gets this connection appended, or replaced in
                    // place if its Guid is already a member, and ConnectionModified follows.
                    fuseConnection.UpdateWith(connection);
                }
            }

            if (isNewConnection)
            {
                OnConnectionAdded(fuseConnection, e.ErrorCode);
            }
            else
            {
                OnConnectionUpdated(fuseConnection, e.ErrorCode);
            }
        }

        /// <summary>
        /// An unknown Guid returns without raising anything. If removing the member empties the
        /// group, the group is dropped and ConnectionRemoved is raised; otherwise
        /// ConnectionModified reports the remaining group.
        /// </summary>
        void HandleConnectionRemoved(object sender, ConnectionIdentifierEventArgs e)
        {
            InternalFuseConnection fuseConnection = null;

            var connectionIsRemoved = false;

            lock (syncRoot)
            {
                fuseConnection = GetMatchingFuseConnection(e.DtlConnectionIdentifier.Guid);
                if (fuseConnection == null)
                {
                    return;
                }

                fuseConnection.RemoveConnection(e.DtlConnectionIdentifier.Guid);

                if (fuseConnection.FindConnection(c => c != null) == null)
                {
                    RemoveConnectionInternal(fuseConnection);
                    connectionIsRemoved = true;
                }
            }

            if (connectionIsRemoved)
            {
                OnConnectionRemoved(fuseConnection, e.ErrorCode);
            }
            else
            {
                OnConnectionUpdated(fuseConnection, e.ErrorCode);
            }
        }

        /// <summary>
        /// Modifications for connections that belong to no group, such as skipped USB connections,
        /// are ignored without raising an event.
        /// </summary>
        void HandleConnectionModified(object sender, ConnectionIdentifierEventArgs e)
        {
            var connection = fuseController.GetConnection(e.DtlConnectionIdentifier);

            InternalFuseConnection fuseConnection;

            lock (syncRoot)
            {
                fuseConnection = GetMatchingFuseConnection(connection);
                if (fuseConnection == null)
                {
                    return;
                }

                fuseConnection.UpdateWith(connection);
            }

            OnConnectionUpdated(fuseConnection, e.ErrorCode);
        }

        void HandleDeviceConnected(object sender, ConnectionIdentifierEventArgs e)
        {
            // The service adapter has no connection of its own: the views bring its paired connection's row up to date.
            if (!fuseController.GetConnections().Any(c => c.Guid == e.DtlConnectionIdentifier.Guid))
            {
                OnDeviceConnected(null, e.ErrorCode);
                return;
            }

            // Only one of these flags can be set, and DeviceConnected is raised in every case
            // after the matching Added or Modified event.
            var isNewConnection = false;
            var isNewPortConnection = false;

            Connection connection;
            InternalFuseConnection fuseConnection;
            InternalFuseConnection portConnection;
            lock (syncRoot)
            {
                connection = fuseController.GetConnection(e.DtlConnectionIdentifier);

                fuseConnection = GetMatchingFuseConnection(connection);
                portConnection = GetFuseConnectionWithMatchingPortId(connection);

                // The lock statement releases syncRoot while this exception propagates.
                if (fuseConnection != null && portConnection != null)
                {
                    throw new InvalidOperationException("Connection already exists.");
                }

                if (fuseConnection != null)
                {
                    fuseConnection.UpdateWith(connection);
                }
                else if (portConnection == null)
                {
                    fuseConnection = new InternalFuseConnection();
                    fuseConnection.AddConnection(connection);
                    AddConnectionInternal(fuseConnection);

                    isNewConnection = true;
                }
                else
                {
                    portConnection.AddConnection(connection);
                    isNewPortConnection = true;
                }
            }

            if (isNewConnection)
            {
                OnConnectionAdded(fuseConnection, e.ErrorCode);
            }
            
            if (isNewPortConnection)
            {
                OnConnectionUpdated(portConnection, e.ErrorCode);
            }

            OnDeviceConnected(fuseConnection, e.ErrorCode);
        }

        /// <summary>
        /// The group must already exist or this throws. The error code raised is always 0, because
        /// OnDeviceIdentified takes none.
        /// </summary>
        void HandleDeviceIdentified(object sender, MobileDeviceEventArgs e)
        {
            InternalFuseConnection fuseConnection;
            Connection connection;

            lock (syncRoot)
            {
                connection = fuseController.GetConnection(e.DtlConnectionIdentifier);
                fuseConnection = GetMatchingFuseConnection(connection);
                if (fuseConnection == null)
                {
                    throw new InvalidOperationException("Connection for identified device does not exist.");
                }

                fuseConnection.UpdateWith(connection);
            }
            
            OnDeviceIdentified(fuseConnection);
        }

        /// <summary>
        /// A non-USB connection stays in its group and only DeviceDisconnected is raised. A USB
        /// connection is removed from its group. If that empties the group, DeviceDisconnected and
        /// then ConnectionRemoved are raised; otherwise only ConnectionModified is raised.
        /// </summary>
        void HandleDeviceDisconnected(object sender, ConnectionIdentifierEventArgs e)
        {
            // The service adapter has no connection of its own: the views bring its paired connection's row up to date.
            if (!fuseController.GetConnections().Any(c => c.Guid == e.DtlConnectionIdentifier.Guid))
            {
                OnDeviceDisconnected(null, e.ErrorCode);
                return;
            }

            var connectionIsRemoved = false;

            var connection = fuseController.GetConnection(e.DtlConnectionIdentifier);
            InternalFuseConnection fuseConnection;

            lock (syncRoot)
            {
                // The lookup and the later change use separate lock blocks, so the group list can
                // change between them.
                fuseConnection = GetMatchingFuseConnection(connection);
            }

            if (fuseConnection == null)
            {
                throw new InvalidOperationException("Connection for disconnected device does not exist.");
            }

            if (!IsUSBConnection(connection))
            {
                lock (syncRoot) fuseConnection.UpdateWith(connection);
                OnDeviceDisconnected(fuseConnection, e.ErrorCode);
                return;
            }

            lock (syncRoot)
            {
                fuseConnection.RemoveConnection(e.DtlConnectionIdentifier.Guid);
                if (fuseConnection.FindConnection(c => c != null) == null)
                {
                    RemoveConnectionInternal(fuseConnection);

                    connectionIsRemoved = true;
                }
            }

            if (connectionIsRemoved)
            {
                OnDeviceDisconnected(fuseConnection, e.ErrorCode);
                OnConnectionRemoved(fuseConnection, e.ErrorCode);
            }
            else
            {
                OnConnectionUpdated(fuseConnection, e.ErrorCode);
            }
        }

        void HandleConnectionOrderChanged(object sender, EventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null to invoke. Every OnXXX method uses the same pattern.
            var connectionOrderChanged = ConnectionOrderChanged;
            if (connectionOrderChanged != null)
            {
                connectionOrderChanged(this, EventArgs.Empty);
            }
        }

        #region OnXXX

        void OnConnectionAdded(FuseConnection fuseConnection, int errorCode)
        {
            var connectionAdded = ConnectionAdded;
            if (connectionAdded != null)
            {
                connectionAdded(this, new FuseConnectionEventArgs(fuseConnection, errorCode));
            }
        }

        /// <summary>
        /// Raises ConnectionModified. The method name differs from the event's name.
        /// </summary>
        void OnConnectionUpdated(FuseConnection fuseConnection, int errorCode)
        {
            var connectionUpdated = ConnectionModified;
            if (connectionUpdated != null)
            {
                connectionUpdated(this, new FuseConnectionEventArgs(fuseConnection, errorCode));
            }
        }

        void OnConnectionRemoved(FuseConnection fuseConnection, int errorCode)
        {
            var connectionRemoved = ConnectionRemoved;
            if (connectionRemoved != null)
            {
                connectionRemoved(this, new FuseConnectionEventArgs(fuseConnection, errorCode));
            }
        }

        void OnDeviceConnected(FuseConnection fuseConnection, int errorCode)
        {
            var deviceConnected = DeviceConnected;
            if (deviceConnected != null)
            {
                deviceConnected(this, new FuseConnectionEventArgs(fuseConnection, errorCode));
            }
        }

        void OnDeviceIdentified(FuseConnection fuseConnection)
        {
            var deviceIdentified = DeviceIdentified;
            if (deviceIdentified != null)
            {
                // Always reports error code 0.
                deviceIdentified(this, new FuseConnectionEventArgs(fuseConnection, 0));
            }
        }

        void OnDeviceDisconnected(FuseConnection fuseConnection, int errorCode)
        {
            var deviceDisconnected = DeviceDisconnected;
            if (deviceDisconnected != null)
            {
                deviceDisconnected(this, new FuseConnectionEventArgs(fuseConnection, errorCode));
            }
        }

        #endregion

        /// <summary>
        /// Does no locking of its own; every caller already holds syncRoot.
        /// </summary>
        void AddConnectionInternal(InternalFuseConnection fuseConnection)
        {
            connections.Add(fuseConnection);
        }

        /// <summary>
        /// Removing a group that is not in the list does nothing.
        /// </summary>
        void RemoveConnectionInternal(InternalFuseConnection fuseConnection)
        {
            connections.Remove(fuseConnection);
        }

        /// <summary>
        /// Returns null when either the PORT_ID parameter or the connection's Id is empty. When an
        /// Id ends with "0660" or "0661", the PORT_ID is cut at its last '&amp;', so
        /// "X&amp;Y&amp;Z" becomes "X&amp;Y". Each side is trimmed by its own Id, so
        /// "X&amp;Y&amp;1" and "X&amp;Y&amp;2" match only when both Ids end that way.
        /// </summary>
        InternalFuseConnection GetFuseConnectionWithMatchingPortId(Connection connection)
        {
            string portId = connection.Configuration.Parameters.Where(p => p.Name == "PORT_ID").Select(p => p.CurrentValue).FirstOrDefault();
            if (String.IsNullOrEmpty(portId) || String.IsNullOrEmpty(connection.InternalConnection.Id))
                return null;

            if (connection.InternalConnection.Id.EndsWith("0660") || connection.InternalConnection.Id.EndsWith("0661"))
                portId = portId.Remove(portId.LastIndexOf("&", StringComparison.InvariantCulture));

            // A linear scan under the caller's lock. The first group with any qualifying member
            // whose trimmed PORT_ID is equal wins.
            foreach (InternalFuseConnection fuseConnection in connections)
            {
                foreach (Connection connToCheck in fuseConnection.GetInternalConnections())
                {
                    string checkPortId = connToCheck.Configuration.Parameters.Where(p => p.Name == "PORT_ID").Select(p => p.CurrentValue).FirstOrDefault();
                    if (!String.IsNullOrEmpty(checkPortId) && !String.IsNullOrEmpty(connToCheck.InternalConnection.Id))
                    {
                        if (connToCheck.InternalConnection.Id.EndsWith("0660") || connToCheck.InternalConnection.Id.EndsWith("0661"))
                            checkPortId = checkPortId.Remove(checkPortId.LastIndexOf("&", StringComparison.InvariantCulture));

                        if (portId == checkPortId)
                        {
                            return fuseConnection;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on Guid and returns the first group holding a member with the same Guid, or
        /// null.
        /// </summary>
        InternalFuseConnection GetMatchingFuseConnection(Connection connection)
        {
            return connections.Find(fc => fc.FindConnection(c => c.DtlConnectionIdentifier.Guid == connection.Guid) != null);
        }

        InternalFuseConnection GetMatchingFuseConnection(string guid)
        {
            return connections.Find(fc => fc.FindConnection(c => c.DtlConnectionIdentifier.Guid == guid) != null);
        }

        /// <summary>
        /// The comparison is exact and case-sensitive against the configuration's FriendlyName.
        /// </summary>
        bool IsUSBConnection(Connection connection)
        {
            return connection.Configuration.FriendlyName == "USB";
        }

        bool IsDeviceConnected(Connection connection)
        {
            return connection.IsProductConnected;
        }

        /// <summary>
        /// Holds the inner Connection list behind a FuseConnection and recomputes the exposed
        /// properties after every change. It has no locking of its own and relies on the outer
        /// class holding syncRoot.
        /// </summary>
        class InternalFuseConnection : FuseConnection
        {
            readonly List<Connection> internalConnections;

            public InternalFuseConnection()
            {
                internalConnections = new List<Connection>();
                // Becomes true only once the group has more than one member.
                VirtualConnection = false;
            }

            public void AddConnection(Connection connection)
            {
                internalConnections.Add(connection);
                UpdateInternal();
            }

            /// <summary>
            /// For an unknown Guid, Find returns null and Remove(null) removes nothing, but
            /// UpdateInternal still runs.
            /// </summary>
            public void RemoveConnection(string guid)
            {
                Connection connection = internalConnections.Find(conn => conn.DtlConnectionIdentifier.Guid == guid);
                internalConnections.Remove(connection);
                UpdateInternal();
            }

            public Connection FindConnection(Predicate<Connection> match)
            {
                return internalConnections.Find(match);
            }

            public void UpdateWith(Connection connection)
            {
                // Replacing in place keeps the member order, so which member counts as first
                // changes only when members are added or removed.
                var index = internalConnections.FindIndex(c => c.DtlConnectionIdentifier.Guid == connection.DtlConnectionIdentifier.Guid);

                if (index < 0)
                {
                    internalConnections.Add(connection);
                }
                else
                {
                    internalConnections[index] = connection;
                }

                UpdateInternal();
            }

            /// <summary>
            /// Returns an array copy so callers can iterate outside the lock while the group
            /// changes.
            /// </summary>
            public ReadOnlyCollection<Connection> GetInternalConnections()
            {
                Connection[] connections = new Connection[internalConnections.Count];
                internalConnections.CopyTo(connections);
                return Array.AsReadOnly(connections);
            }

            void UpdateInternal()
            {
                // With members "A" and "B", FriendlyName becomes "A B", VirtualConnection becomes
                // true, and the product fields come from "A". When the list is empty, only
                // VirtualConnection changes and the other properties keep their last values.
                VirtualConnection = internalConnections.Count > 1;

                if (internalConnections.Count > 0)
                {
                    FriendlyName = string.Join(" ", internalConnections.Select(c => c.FriendlyName));
                    IsProductConnected = internalConnections[0].IsProductConnected;
                    ProductIdentity = internalConnections[0].ProductIdentity;
                    TypeFriendlyName = internalConnections[0].Configuration.FriendlyName;
                }
            }
        }
    }
}
