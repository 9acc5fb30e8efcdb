// Stand-in for the Fuse connectivity service (see FuseLib.cs). The server URL names a folder
// of this machine. There connections.txt keeps the connections (GUID, name, configuration,
// order, service adapter pairing) and devices.txt, edited by a person, lists the attached
// devices (format in the README). Changes of devices.txt raise the events within a second.

namespace FuseLib
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Nokia.CareSuite.CableMediaProvider.ConnectionManager;

    /// <summary>
    /// The Fuse service at a folder: connection management, product presence and identification.
    /// </summary>
    public class FuseServer : IConnectionManagement, IDtlProductPresence, IDtlProductIdentification, IDisposable
    {
        private const int ErrorHostNotFound = unchecked((int)0x8400F00F);
        private const int ErrorNoProduct = unchecked((int)0x8400F010);
        private const int ErrorUnknownConnection = unchecked((int)0x8400F011);
        private const int ErrorInvalidConfiguration = unchecked((int)0x80070057);

        private class Device
        {
            internal string Place, SalesType, Imei, FlashId;
        }

        private readonly object m_Lock = new object();
        private readonly string m_ConnectionsFile, m_DevicesFile;
        private readonly List<DtlConnectionIdentifier> m_Connections = new List<DtlConnectionIdentifier>();
        private readonly Dictionary<string, string> m_Configurations = new Dictionary<string, string>();
        private readonly DtlConnectionIdentifier m_ServiceAdapter = new DtlConnectionIdentifier { Guid = "{00000000-0000-0000-0000-0000000000C4}", FriendlyName = "CU-4" };
        private string m_PairedGuid;

        private string m_DevicesText;
        private List<Device> m_Devices = new List<Device>();
        private bool m_Cu4;
        private HashSet<string> m_Reserved = new HashSet<string>(), m_InUse = new HashSet<string>();
        private readonly Dictionary<string, string> m_KnownProducts = new Dictionary<string, string>();
        private readonly HashSet<string> m_PresenceEvents = new HashSet<string>(), m_IdentificationEvents = new HashSet<string>();

        private readonly BlockingCollection<Action> m_Events = new BlockingCollection<Action>();
        private readonly ManualResetEvent m_Stop = new ManualResetEvent(false);

        public event DtlConnectionEventHandler ConnectionAdded;
        public event DtlConnectionEventHandler ConnectionRemoved;
        public event DtlConnectionEventHandler ConnectionModified;
        public event DtlConnectionOrderChangedEventHandler ConnectionOrderChanged;
        public event DtlProductPresenceEventHandler ProductPresenceChanged;
        public event DtlProductIdentifiedEventHandler ProductIdentified;

        /// <summary>
        /// Connects to the service at a folder (a path or file: URL); an empty URL names the default folder.
        /// </summary>
        public FuseServer(string serverUrl)
        {
            string folder;
            Uri uri;
            if (string.IsNullOrEmpty(serverUrl))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fuse");
                Directory.CreateDirectory(folder);
            }
            else
            {
                folder = Uri.TryCreate(serverUrl, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : serverUrl;
            }
            if (!Directory.Exists(folder))
            {
                throw new COMException("Fuse service host was not found at " + serverUrl, ErrorHostNotFound);
            }

            m_ConnectionsFile = Path.Combine(folder, "connections.txt");
            m_DevicesFile = Path.Combine(folder, "devices.txt");
            if (File.Exists(m_ConnectionsFile))
            {
                foreach (string line in File.ReadAllLines(m_ConnectionsFile))
                {
                    string[] fields = line.Split('\t');
                    if (fields.Length == 2 && fields[0] == "paired")
                    {
                        m_PairedGuid = fields[1];
                    }
                    else if (fields.Length == 3)
                    {
                        m_Connections.Add(new DtlConnectionIdentifier { Guid = fields[0] });
                        SetConnection(m_Connections[m_Connections.Count - 1], fields[1], fields[2]);
                    }
                }
            }
            Update(false);

            new Thread(RaiseEvents) { IsBackground = true, Name = "Fuse events" }.Start();
            new Thread(WatchDevices) { IsBackground = true, Name = "Fuse devices" }.Start();
        }

        #region IConnectionManagement

        public DtlConnectionIdentifier AddConnection(string friendlyName, string configuration)
        {
            lock (m_Lock)
            {
                CheckConfiguration(configuration);
                DtlConnectionIdentifier connection = new DtlConnectionIdentifier { Guid = System.Guid.NewGuid().ToString("B").ToUpperInvariant() };
                SetConnection(connection, friendlyName, configuration);
                m_Connections.Add(connection);
                Save();
                Raise(() => ConnectionAdded, connection);
                Update(false);
                return connection;
            }
        }

        public IDtlConnectionIdentifier ModifyConnection(DtlConnectionIdentifier connection, string friendlyName, string configuration)
        {
            lock (m_Lock)
            {
                CheckConfiguration(configuration);
                DtlConnectionIdentifier known = Find(connection);
                SetConnection(known, friendlyName, configuration);
                Save();
                Raise(() => ConnectionModified, known);
                Update(false);
                return known;
            }
        }

        public void RemoveConnection(DtlConnectionIdentifier connection)
        {
            lock (m_Lock)
            {
                DtlConnectionIdentifier known = Find(connection);
                Update(false);
                if (m_Reserved.Contains(known.FriendlyName))
                {
                    throw new COMException("The connection is reserved.", (int)ConnectionManagerReturnValues.ErrorConnectionReserved);
                }
                if (m_InUse.Contains(known.FriendlyName))
                {
                    throw new COMException("The connection is in use.", (int)ConnectionManagerReturnValues.ErrorConnectionInUse);
                }
                m_Connections.Remove(known);
                m_Configurations.Remove(known.Guid);
                m_KnownProducts.Remove(known.Guid);
                if (known.Guid == m_PairedGuid)
                {
                    m_PairedGuid = null;
                }
                Save();
                Raise(() => ConnectionRemoved, known);
            }
        }

        /// <summary>
        /// Reads the devices again and reports the product on the connection anew.
        /// </summary>
        public void RefreshConnection(DtlConnectionIdentifier connection)
        {
            lock (m_Lock)
            {
                DtlConnectionIdentifier known = Find(connection);
                m_KnownProducts.Remove(known.Guid);
                Update(true);
            }
        }

        public void MoveConnectionBefore(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertBefore)
        {
            Move(movedConnection, insertBefore, 0);
        }

        public void MoveConnectionAfter(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertAfter)
        {
            Move(movedConnection, insertAfter, 1);
        }

        public void PairServiceAdapterWithConnection(DtlConnectionIdentifier connection)
        {
            lock (m_Lock)
            {
                DtlConnectionIdentifier known = Find(connection);
                UnpairServiceAdapter();
                m_PairedGuid = known.Guid;
                Save();
                Raise(() => ConnectionModified, known);
            }
        }

        public void UnpairServiceAdapter()
        {
            lock (m_Lock)
            {
                DtlConnectionIdentifier paired = GetServiceAdapterPairedConnection();
                m_PairedGuid = null;
                Save();
                if (paired != null)
                {
                    Raise(() => ConnectionModified, paired);
                }
            }
        }

        public DtlConnectionIdentifier GetServiceAdapterPairedConnection()
        {
            lock (m_Lock)
            {
                return m_Connections.Find(c => c.Guid == m_PairedGuid);
            }
        }

        /// <summary>
        /// The service adapter's own link, whose product presence tells whether the CU-4 is attached.
        /// </summary>
        public DtlConnectionIdentifier GetServiceAdapterConnection()
        {
            return m_ServiceAdapter;
        }

        public DtlConnectionIdentifier[] GetConnections()
        {
            lock (m_Lock)
            {
                return m_Connections.ToArray();
            }
        }

        public string GetConnectionConfiguration(DtlConnectionIdentifier connection)
        {
            lock (m_Lock)
            {
                return m_Configurations[Find(connection).Guid];
            }
        }

        public IDCMInfo[] GetMediaTypes()
        {
            return DcmInfo.All.ToArray<IDCMInfo>();
        }

        public IDtlDeviceScan DeviceScan
        {
            get { return new DeviceScanner(this); }
        }

        #endregion

        #region Product presence and identification

        public EnumDtlProductPresenceState ReadProductPresence(DtlConnectionIdentifier connection)
        {
            lock (m_Lock)
            {
                return ProductOn(connection) != null ? EnumDtlProductPresenceState.ProductPresenceStateProductAvailable : EnumDtlProductPresenceState.ProductPresenceStateProductNotAvailable;
            }
        }

        public ProductIdentity ReadProductIdentity(DtlConnectionIdentifier connection, uint readType)
        {
            Device device;
            lock (m_Lock)
            {
                device = ProductOn(connection) as Device;
            }
            if (device == null)
            {
                throw new COMException("No product to identify on the connection.", ErrorNoProduct);
            }
            return Identity(device, readType);
        }

        public void RegisterProductPresenceEvents(DtlConnectionIdentifier connection)
        {
            lock (m_Lock) m_PresenceEvents.Add(GuidOf(connection));
        }

        public void UnregisterProductPresenceEvents(DtlConnectionIdentifier connection)
        {
            lock (m_Lock) m_PresenceEvents.Remove(GuidOf(connection));
        }

        public void RegisterProductIdentificationEvents(DtlConnectionIdentifier connection)
        {
            lock (m_Lock) m_IdentificationEvents.Add(GuidOf(connection));
        }

        public void UnregisterProductIdentificationEvents(DtlConnectionIdentifier connection)
        {
            lock (m_Lock) m_IdentificationEvents.Remove(GuidOf(connection));
        }

        #endregion

        public void Dispose()
        {
            m_Stop.Set();
            m_Events.CompleteAdding();
        }

        #region Helpers

        /// <summary>
        /// A connection given as Connection hides the base Guid, so it is read through the interface.
        /// </summary>
        private static string GuidOf(DtlConnectionIdentifier connection)
        {
            return ((IDtlConnectionIdentifier)connection).Guid;
        }

        private DtlConnectionIdentifier Find(DtlConnectionIdentifier connection)
        {
            string guid = GuidOf(connection);
            DtlConnectionIdentifier known = m_Connections.Find(c => c.Guid == guid);
            if (known == null)
            {
                throw new COMException("No connection " + guid + ".", ErrorUnknownConnection);
            }
            return known;
        }

        private static Dictionary<string, string> Parse(string configuration)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in configuration.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = pair.IndexOf(':');
                if (colon > 0)
                {
                    values[pair.Substring(0, colon)] = pair.Substring(colon + 1);
                }
            }
            return values;
        }

        private static void CheckConfiguration(string configuration)
        {
            string bus;
            if (configuration == null || !configuration.StartsWith("BUS_NAME:") || !Parse(configuration).TryGetValue("BUS_NAME", out bus) || !DcmInfo.All.Any(m => m.Name == bus))
            {
                throw new COMException("Invalid configuration: " + configuration, ErrorInvalidConfiguration);
            }
        }

        private void SetConnection(DtlConnectionIdentifier connection, string friendlyName, string configuration)
        {
            Dictionary<string, string> values = Parse(configuration);
            connection.FriendlyName = friendlyName;
            connection.IpInformation = values.ContainsKey("NET_SERV_NAME") ? values["NET_SERV_NAME"] + ":" + (values.ContainsKey("PORT_NUM") ? values["PORT_NUM"] : "") : "";
            m_Configurations[connection.Guid] = configuration;
        }

        private void Move(DtlConnectionIdentifier moved, DtlConnectionIdentifier target, int after)
        {
            lock (m_Lock)
            {
                DtlConnectionIdentifier known = Find(moved), place = Find(target);
                m_Connections.Remove(known);
                m_Connections.Insert(m_Connections.IndexOf(place) + after, known);
                Save();
                Post(() => { DtlConnectionOrderChangedEventHandler handler = ConnectionOrderChanged; if (handler != null) handler(); });
            }
        }

        private void Save()
        {
            List<string> lines = new List<string>();
            if (m_PairedGuid != null)
            {
                lines.Add("paired\t" + m_PairedGuid);
            }
            lines.AddRange(m_Connections.Select(c => c.Guid + "\t" + c.FriendlyName + "\t" + m_Configurations[c.Guid]));
            File.WriteAllLines(m_ConnectionsFile, lines);
        }

        private void Post(Action raise)
        {
            try
            {
                m_Events.Add(raise);
            }
            catch (InvalidOperationException)
            {
                // disposed
            }
        }

        private void RaiseEvents()
        {
            foreach (Action raise in m_Events.GetConsumingEnumerable())
            {
                try
                {
                    raise();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Fuse event handler failed: " + ex);
                }
            }
        }

        private void WatchDevices()
        {
            while (!m_Stop.WaitOne(500))
            {
                try
                {
                    Update(false);
                }
                catch (IOException)
                {
                    // the file is being written; read it next time
                }
            }
        }

        private void Raise(Func<DtlConnectionEventHandler> handlerOf, DtlConnectionIdentifier connection)
        {
            Post(() => { DtlConnectionEventHandler handler = handlerOf(); if (handler != null) handler(connection, 0); });
        }

        /// <summary>
        /// The product on a connection (a Device, or true for the service adapter), or null.
        /// </summary>
        private object ProductOn(DtlConnectionIdentifier connection)
        {
            string guid = GuidOf(connection);
            if (guid == m_ServiceAdapter.Guid)
            {
                return m_Cu4 ? (object)true : null;
            }
            DtlConnectionIdentifier known = m_Connections.Find(c => c.Guid == guid);
            return known == null ? null : m_Devices.Find(d => Fits(d, known));
        }

        /// <summary>
        /// A device is on a connection when its place is the connection's name, or a configuration
        /// whose every value the connection's configuration has.
        /// </summary>
        private bool Fits(Device device, DtlConnectionIdentifier connection)
        {
            if (!device.Place.StartsWith("BUS_NAME:"))
            {
                return device.Place == connection.FriendlyName;
            }
            Dictionary<string, string> values = Parse(m_Configurations[connection.Guid]);
            string value;
            return Parse(device.Place).All(p => values.TryGetValue(p.Key, out value) && value == p.Value);
        }

        private static ProductIdentity Identity(Device device, uint readType)
        {
            ProductIdentity identity = new ProductIdentity();
            if ((readType & (uint)EnumDtlConnectionIDReadType.ConnectionIDReadTypeDevice) != 0)
            {
                identity.Add(EnumProductIdentification.Dtl_PRODUCT_IDENTIFICATION_KEY_PARAMETER_IMEI, device.Imei);
                identity.Add(EnumProductIdentification.ProductIdentificationSalesType, device.SalesType);
            }
            if ((readType & (uint)EnumDtlConnectionIDReadType.ConnectionIDReadTypeFlashAdapter) != 0)
            {
                identity.Add(EnumProductIdentification.Dtl_PRODUCT_IDENTIFICATION_KEY_PARAMETER_CUSTOM1, device.FlashId);
            }
            return identity;
        }

        /// <summary>
        /// Reads devices.txt when it changed and raises the presence and identification events of
        /// the connections whose product came, went or changed (or was refreshed: force).
        /// </summary>
        private void Update(bool force)
        {
            lock (m_Lock)
            {
                string text = File.Exists(m_DevicesFile) ? File.ReadAllText(m_DevicesFile) : "";
                if (text != m_DevicesText)
                {
                    Read(text);
                }
                m_DevicesText = text;

                foreach (DtlConnectionIdentifier connection in m_Connections.Concat(new[] { m_ServiceAdapter }))
                {
                    object product = ProductOn(connection);
                    Device device = product as Device;
                    string now = product == null ? null : device == null ? "CU-4" : device.SalesType + "|" + device.Imei + "|" + device.FlashId;
                    string before;
                    m_KnownProducts.TryGetValue(connection.Guid, out before);
                    if (now == before && m_KnownProducts.ContainsKey(connection.Guid))
                    {
                        continue;
                    }
                    m_KnownProducts[connection.Guid] = now;
                    DtlConnectionIdentifier c = connection;
                    if ((now == null) != (before == null) || force)
                    {
                        bool presence = m_PresenceEvents.Contains(c.Guid);
                        EnumDtlProductPresenceState state = now != null ? EnumDtlProductPresenceState.ProductPresenceStateProductAvailable : EnumDtlProductPresenceState.ProductPresenceStateProductNotAvailable;
                        Post(() => { DtlProductPresenceEventHandler handler = ProductPresenceChanged; if (handler != null && presence) handler(c, state); });
                    }
                    if (device != null && m_IdentificationEvents.Contains(c.Guid))
                    {
                        ProductIdentity identity = Identity(device, (uint)(EnumDtlConnectionIDReadType.ConnectionIDReadTypeDevice | EnumDtlConnectionIDReadType.ConnectionIDReadTypeFlashAdapter));
                        Post(() => { DtlProductIdentifiedEventHandler handler = ProductIdentified; if (handler != null) handler(c, identity); });
                    }
                }
            }
        }

        /// <summary>
        /// Reads the devices and adds the USB connection of a phone on a USB port that has none.
        /// </summary>
        private void Read(string text)
        {
            m_Devices = new List<Device>();
            m_Cu4 = false;
            m_Reserved = new HashSet<string>();
            m_InUse = new HashSet<string>();
            foreach (string line in text.Split('\n'))
            {
                string[] f = line.Split('#')[0].Split('|').Select(s => s.Trim()).ToArray();
                string kind = f[0].ToLowerInvariant();
                if (kind == "phone" && f.Length >= 4)
                {
                    m_Devices.Add(new Device { Place = f[1], SalesType = f[2], Imei = f[3], FlashId = f.Length > 4 ? f[4] : "" });
                }
                else if (kind == "cu4")
                {
                    m_Cu4 = true;
                }
                else if (f.Length > 1)
                {
                    (kind == "reserved" ? m_Reserved : kind == "in-use" ? m_InUse : new HashSet<string>()).Add(f[1]);
                }
            }

            foreach (Device device in m_Devices.Where(d => d.Place.StartsWith("BUS_NAME:USB ") && !m_Connections.Any(c => Fits(d, c))))
            {
                int number = 1;
                while (m_Connections.Any(c => c.FriendlyName == "USB" + number)) number++;
                DtlConnectionIdentifier connection = new DtlConnectionIdentifier { Guid = System.Guid.NewGuid().ToString("B").ToUpperInvariant() };
                SetConnection(connection, "USB" + number, device.Place);
                m_Connections.Add(connection);
                Save();
                Raise(() => ConnectionAdded, connection);
            }
        }

        #endregion

        /// <summary>
        /// Scans a media type for the attached devices that fit it.
        /// </summary>
        private class DeviceScanner : IDtlDeviceScan
        {
            private readonly FuseServer m_Server;
            private DcmInfo m_MediaType;

            public event DtlDeviceFoundEventHandler DeviceFound;

            internal DeviceScanner(FuseServer server)
            {
                m_Server = server;
            }

            public void Initialize(IDCMInfo mediaType)
            {
                m_MediaType = DcmInfo.All.FirstOrDefault(m => m.Name == mediaType.GetName());
                if (m_MediaType == null)
                {
                    throw new COMException("The media type cannot be scanned.", ErrorInvalidConfiguration);
                }
            }

            public IDCMEnumInitParameters GetScanInitParametersEnum()
            {
                return new ParameterEnum(m_MediaType.Parameters.Where(p => p.Scan).ToArray());
            }

            public void Scan(string scanConfiguration)
            {
                Dictionary<string, string> scan = Parse(scanConfiguration ?? "");
                List<KeyValuePair<string, Dictionary<string, string>>> found = new List<KeyValuePair<string, Dictionary<string, string>>>();
                lock (m_Server.m_Lock)
                {
                    m_Server.Update(false);
                    foreach (Device device in m_Server.m_Devices)
                    {
                        DtlConnectionIdentifier named = m_Server.m_Connections.Find(c => c.FriendlyName == device.Place);
                        Dictionary<string, string> values = Parse(named != null ? m_Server.m_Configurations[named.Guid] : device.Place);
                        string value;
                        if (values.TryGetValue("BUS_NAME", out value) && value == m_MediaType.Name
                            && !scan.Any(s => s.Key != "BUS_NAME" && values.TryGetValue(s.Key, out value) && value != s.Value))
                        {
                            found.Add(new KeyValuePair<string, Dictionary<string, string>>(device.SalesType, values));
                        }
                    }
                }
                foreach (KeyValuePair<string, Dictionary<string, string>> device in found)
                {
                    DcmParameter[] parameters = m_MediaType.Parameters.Where(p => device.Value.ContainsKey(p.Name)).ToArray();
                    OnDeviceFound("", parameters.Select(p => p.Name).Concat(new[] { "PRODUCT_TYPE" }).ToArray(),
                        parameters.Select(p => p.FriendlyName).Concat(new[] { "Product type" }).ToArray(),
                        parameters.Select(p => device.Value[p.Name]).Concat(new[] { device.Key }).ToArray());
                }
                if (found.Count == 0)
                {
                    OnDeviceFound("No device was found on " + m_MediaType.FriendlyName + ".", null, null, null);
                }
            }

            private void OnDeviceFound(string scanError, object names, object friendlyNames, object values)
            {
                DtlDeviceFoundEventHandler handler = DeviceFound;
                if (handler != null)
                {
                    handler(scanError, names, friendlyNames, values);
                }
            }
        }
    }
}
