// Stand-in for FuseLib, the COM type library of Nokia's Fuse connectivity service, which
// cannot be had here. It holds only the types and members the Connection Manager uses;
// FuseServer.cs does the service's work on a folder of this machine.

namespace Nokia.CareSuite.CableMediaProvider.ConnectionManager
{
    /// <summary>
    /// Return values of the connection manager of the cable media provider.
    /// </summary>
    public enum ConnectionManagerReturnValues
    {
        Success = 0,
        ErrorConnectionReserved = unchecked((int)0x8400F014),
        ErrorConnectionInUse = unchecked((int)0x8400F015)
    }
}

namespace FuseLib
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    #region Connections

    /// <summary>
    /// Identifies a connection of the Fuse service.
    /// </summary>
    public interface IDtlConnectionIdentifier
    {
        string Guid { get; }
        string FriendlyName { get; }
        string IpInformation { get; }
    }

    /// <summary>
    /// A connection identifier as the Fuse service hands it out.
    /// </summary>
    public class DtlConnectionIdentifier : IDtlConnectionIdentifier
    {
        public string Guid { get; set; }
        public string FriendlyName { get; set; }
        public string IpInformation { get; set; }
    }

    public delegate void DtlConnectionEventHandler(DtlConnectionIdentifier connection, int errorCode);
    public delegate void DtlConnectionOrderChangedEventHandler();
    public delegate void DtlProductPresenceEventHandler(DtlConnectionIdentifier connection, EnumDtlProductPresenceState state);
    public delegate void DtlProductIdentifiedEventHandler(DtlConnectionIdentifier connection, ProductIdentity identity);
    public delegate void DtlDeviceFoundEventHandler(string scanError, object names, object friendlyNames, object values);

    /// <summary>
    /// Manages the connections of the Fuse service. Events come on a thread of the service.
    /// </summary>
    public interface IConnectionManagement
    {
        DtlConnectionIdentifier AddConnection(string friendlyName, string configuration);
        IDtlConnectionIdentifier ModifyConnection(DtlConnectionIdentifier connection, string friendlyName, string configuration);
        void RemoveConnection(DtlConnectionIdentifier connection);
        void RefreshConnection(DtlConnectionIdentifier connection);
        void MoveConnectionBefore(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertBefore);
        void MoveConnectionAfter(DtlConnectionIdentifier movedConnection, DtlConnectionIdentifier insertAfter);
        void PairServiceAdapterWithConnection(DtlConnectionIdentifier connection);
        void UnpairServiceAdapter();
        DtlConnectionIdentifier GetServiceAdapterPairedConnection();
        DtlConnectionIdentifier GetServiceAdapterConnection();
        DtlConnectionIdentifier[] GetConnections();
        string GetConnectionConfiguration(DtlConnectionIdentifier connection);
        IDCMInfo[] GetMediaTypes();
        IDtlDeviceScan DeviceScan { get; }

        event DtlConnectionEventHandler ConnectionAdded;
        event DtlConnectionEventHandler ConnectionRemoved;
        event DtlConnectionEventHandler ConnectionModified;
        event DtlConnectionOrderChangedEventHandler ConnectionOrderChanged;
    }

    /// <summary>
    /// Scans a media type for attached devices.
    /// </summary>
    public interface IDtlDeviceScan
    {
        void Initialize(IDCMInfo mediaType);
        IDCMEnumInitParameters GetScanInitParametersEnum();

        /// <summary>
        /// Raises DeviceFound for each attached device that fits the media type and the scan
        /// configuration ("BUS_NAME:X NAME:VALUE ..."), or once with an error when none does.
        /// The names and values hold the device's parameters and last PRODUCT_TYPE.
        /// </summary>
        void Scan(string scanConfiguration);

        event DtlDeviceFoundEventHandler DeviceFound;
    }

    #endregion

    #region Products

    public enum EnumDtlProductPresenceState
    {
        ProductPresenceStateProductNotAvailable = 0,
        ProductPresenceStateProductAvailable = 1
    }

    public enum EnumProductIdentification
    {
        Dtl_PRODUCT_IDENTIFICATION_KEY_PARAMETER_IMEI = 1,
        ProductIdentificationSalesType = 2,
        Dtl_PRODUCT_IDENTIFICATION_KEY_PARAMETER_CUSTOM1 = 8
    }

    /// <summary>
    /// What ReadProductIdentity reads: the device's identity (IMEI, sales type) or
    /// the flash adapter's identity (CUSTOM1).
    /// </summary>
    public enum EnumDtlConnectionIDReadType
    {
        ConnectionIDReadTypeDevice = 1,
        ConnectionIDReadTypeFlashAdapter = 8
    }

    /// <summary>
    /// The identity values read from a product.
    /// </summary>
    public class ProductIdentity
    {
        private readonly Dictionary<EnumProductIdentification, string> m_Values = new Dictionary<EnumProductIdentification, string>();

        internal void Add(EnumProductIdentification key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                m_Values[key] = value;
            }
        }

        /// <summary>
        /// The EnumProductIdentification flags of the values that were read.
        /// </summary>
        public uint AvailableIdentificationValues
        {
            get
            {
                uint available = 0;
                foreach (EnumProductIdentification key in m_Values.Keys)
                {
                    available |= (uint)key;
                }
                return available;
            }
        }

        public string GetIdentityValue(EnumProductIdentification key)
        {
            string value;
            return m_Values.TryGetValue(key, out value) ? value : string.Empty;
        }
    }

    public interface IDtlProductPresence
    {
        EnumDtlProductPresenceState ReadProductPresence(DtlConnectionIdentifier connection);
        void RegisterProductPresenceEvents(DtlConnectionIdentifier connection);
        void UnregisterProductPresenceEvents(DtlConnectionIdentifier connection);
        event DtlProductPresenceEventHandler ProductPresenceChanged;
    }

    public interface IDtlProductIdentification
    {
        ProductIdentity ReadProductIdentity(DtlConnectionIdentifier connection, uint readType);
        void RegisterProductIdentificationEvents(DtlConnectionIdentifier connection);
        void UnregisterProductIdentificationEvents(DtlConnectionIdentifier connection);
        event DtlProductIdentifiedEventHandler ProductIdentified;
    }

    #endregion

    #region Media types (DCM)

    public interface IDCMInfo
    {
        string GetName();
        string GetFriendlyName();
        string GetDescription();
    }

    public interface IDCMInitParameters
    {
        IDCMEnumInitParameters GetInitParametersEnum();
    }

    public interface IDCMEnumInitParameters
    {
        void Next(uint celt, out DCMInitParameter parameter, ref uint pceltFetched);
        void Reset();
    }

    public interface DCMInitParameter
    {
        string GetName();
        string GetFriendlyName();
        string GetDescription();
        /// <summary>BASIC or ADVANCED.</summary>
        string GetType();
        string GetDefaultValue();
        DCMValidate GetValidateObject();
    }

    public interface DCMValidate
    {
        /// <summary>The VARTYPE of the values: VT_I4, VT_BSTR or VT_ARRAY | VT_BSTR.</summary>
        ushort GetType();
    }

    public interface IDCMLongType
    {
        void GetMinMax(out int min, out int max);
    }

    public interface IDCMStringType
    {
        uint GetStringMaxLength();
    }

    public interface IDCMSetType
    {
        /// <summary>A one-dimensional SAFEARRAY of the valid strings, owned by the set.</summary>
        IntPtr GetValidValues();
    }

    /// <summary>
    /// A media type with its connection parameters.
    /// </summary>
    internal class DcmInfo : IDCMInfo, IDCMInitParameters
    {
        internal readonly string Name, FriendlyName, Description;
        internal readonly DcmParameter[] Parameters;

        internal DcmInfo(string name, string friendlyName, string description, params DcmParameter[] parameters)
        {
            Name = name;
            FriendlyName = friendlyName;
            Description = description;
            Parameters = parameters;
        }

        public string GetName() { return Name; }
        public string GetFriendlyName() { return FriendlyName; }
        public string GetDescription() { return Description; }
        public IDCMEnumInitParameters GetInitParametersEnum() { return new ParameterEnum(Parameters); }

        /// <summary>
        /// The media types the service knows.
        /// </summary>
        internal static readonly DcmInfo[] All =
        {
            new DcmInfo("USB", "USB", "Phone on a USB cable.",
                new DcmParameter("PORT_ID", "Port id", "USB port id of the phone", false, false, "", new StringType(255))),
            new DcmInfo("FBUS", "FBUS", "Phone on a serial FBUS cable.",
                new DcmParameter("PORT_NUM", "Port number", "Number of the serial port", false, false, "1", new LongType(1, 255)),
                new DcmParameter("BIT_RATE", "Bit rate", "Bit rate of the port", false, true, "115200", new LongType(9600, 115200)),
                new DcmParameter("PARITY", "Parity", "Parity of the port", true, false, "NONE", new SetType("NONE", "EVEN", "ODD"))),
            new DcmInfo("DKU-5_FBUS", "DKU-5 FBUS", "Phone on a DKU-5 FBUS cable.",
                new DcmParameter("PORT_NUM", "Port number", "Number of the serial port", false, false, "1", new LongType(1, 255))),
            new DcmInfo("TCPIP", "Network", "Phone reached over TCP/IP.",
                new DcmParameter("NET_SERV_NAME", "Network address", "Host name or address", false, true, "localhost", new StringType(255)),
                new DcmParameter("PORT_NUM", "Port number", "TCP port number", false, false, "15000", new LongType(1, 65535)))
        };
    }

    /// <summary>
    /// A connection parameter of a media type.
    /// </summary>
    internal class DcmParameter : DCMInitParameter
    {
        internal readonly string Name, FriendlyName, Description, DefaultValue;
        internal readonly bool Advanced, Scan;
        internal readonly DCMValidate Validate;

        internal DcmParameter(string name, string friendlyName, string description, bool advanced, bool scan, string defaultValue, DCMValidate validate)
        {
            Name = name;
            FriendlyName = friendlyName;
            Description = description;
            Advanced = advanced;
            Scan = scan;
            DefaultValue = defaultValue;
            Validate = validate;
        }

        public string GetName() { return Name; }
        public string GetFriendlyName() { return FriendlyName; }
        public string GetDescription() { return Description; }
        string DCMInitParameter.GetType() { return Advanced ? "ADVANCED" : "BASIC"; }
        public string GetDefaultValue() { return DefaultValue; }
        public DCMValidate GetValidateObject() { return Validate; }
    }

    internal class ParameterEnum : IDCMEnumInitParameters
    {
        private readonly DcmParameter[] m_Parameters;
        private int m_Index;

        internal ParameterEnum(DcmParameter[] parameters) { m_Parameters = parameters; }

        public void Next(uint celt, out DCMInitParameter parameter, ref uint pceltFetched)
        {
            parameter = m_Index < m_Parameters.Length ? m_Parameters[m_Index++] : null;
            pceltFetched = parameter == null ? 0u : 1u;
        }

        public void Reset() { m_Index = 0; }
    }

    internal class LongType : DCMValidate, IDCMLongType
    {
        private readonly int m_Min, m_Max;
        internal LongType(int min, int max) { m_Min = min; m_Max = max; }
        ushort DCMValidate.GetType() { return (ushort)VarEnum.VT_I4; }
        public void GetMinMax(out int min, out int max) { min = m_Min; max = m_Max; }
    }

    internal class StringType : DCMValidate, IDCMStringType
    {
        private readonly uint m_MaxLength;
        internal StringType(uint maxLength) { m_MaxLength = maxLength; }
        ushort DCMValidate.GetType() { return (ushort)VarEnum.VT_BSTR; }
        public uint GetStringMaxLength() { return m_MaxLength; }
    }

    internal class SetType : DCMValidate, IDCMSetType
    {
        private readonly string[] m_Values;
        private IntPtr m_SafeArray;

        internal SetType(params string[] values) { m_Values = values; }
        ushort DCMValidate.GetType() { return (ushort)(VarEnum.VT_ARRAY | VarEnum.VT_BSTR); }

        /// <summary>
        /// Lays the values out as oleaut32 does: SAFEARRAY { cDims, fFeatures, cbElements, cLocks,
        /// pvData, rgsabound { cElements, lLbound } } with pvData holding one string pointer per value.
        /// </summary>
        public IntPtr GetValidValues()
        {
            lock (this)
            {
                if (m_SafeArray == IntPtr.Zero)
                {
                    int size = IntPtr.Size, dataOffset = size == 8 ? 16 : 12;
                    IntPtr data = Marshal.AllocHGlobal(size * m_Values.Length);
                    for (int i = 0; i < m_Values.Length; i++)
                    {
                        // Each element here is a plain null-terminated string from
                        // Marshal.StringToHGlobalAuto, unlike a VT_BSTR SAFEARRAY built by
                        // oleaut32, whose elements are BSTRs from SysAllocString that carry a
                        // length prefix in front of the text.
                        Marshal.WriteIntPtr(data, i * size, Marshal.StringToHGlobalAuto(m_Values[i]));
                    }
                    IntPtr safeArray = Marshal.AllocHGlobal(dataOffset + size + 8);
                    Marshal.WriteInt16(safeArray, 0, 1);
                    Marshal.WriteInt16(safeArray, 2, 0x100);
                    Marshal.WriteInt32(safeArray, 4, size);
                    Marshal.WriteInt32(safeArray, 8, 0);
                    Marshal.WriteIntPtr(safeArray, dataOffset, data);
                    Marshal.WriteInt32(safeArray, dataOffset + size, m_Values.Length);
                    Marshal.WriteInt32(safeArray, dataOffset + size + 4, 0);
                    m_SafeArray = safeArray;
                }
                return m_SafeArray;
            }
        }
    }

    #endregion
}
