using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using FuseLib;
using Nokia.CareSuite.ConnectionManager;

namespace Nokia.CareSuite.ConnectionManager
{
    /// <summary>
    /// This class is a "read only" class after initialization
    /// </summary>
    public class ConnectionConfiguration
    {
        /// <summary>
        /// Values follow the COM VARENUM codes reported by the DCM validate objects. VT_VECTOR and
        /// VT_ARRAY are flag bits combined with an element type, so 0x2003 means an array of VT_I4.
        /// </summary>
        private enum VARENUM
        {
            VT_I4 = 3,
            VT_BSTR = 8,
            VT_VECTOR = 0x1000,
            VT_ARRAY = 0x2000
        }

        public enum DcmInfoType
        {
            DefaultDcmInfo = 0,
            CurrentDcmInfo = 1
        }

        private string name;
        private string friendlyName;
        private string description;
        private Array mediaDependentInformation;
        private string defaultConfiguration;
        private List<DcmParameter> parameters = new List<DcmParameter>();
        private string currentConfiguration;
        private string parameterConfiguration;

        #region Constructors

        /// <summary>
        /// Use this constructor to initialize ConnectionConfiguration with a configuration string (e.g. read from somewhere).
        /// Forms the configuration string by actually querying the DCM for the possible values to validate the configuration string.
        /// </summary>
        /// <param name="configuration">
        /// Example: BUS_NAME:FBUS PORT_NAME:COM3 BIT_RATE:9600 PARITY:NONE DATA_BITS:8 STOP_BITS:ONE_STOP_BIT
        /// </param>
        /// <param name="dcmInfos"></param>
        internal ConnectionConfiguration(string configuration, ReadOnlyCollection<IDCMInfo> dcmInfos)
        {
            bool errorOccured = false;
            IDCMInfo dcm = null;

            // The string must begin with BUS_NAME at index 0. Anything else, including an empty
            // string, ends in the ArgumentException below.
            int split = configuration.IndexOf("BUS_NAME");
            if (split == 0)
            {
                bool lastToken = false;
                while (!lastToken)
                {
                    // Each token is KEY:VALUE, ended by a space or by the end of the string. For
                    // "BUS_NAME:FBUS PORT_NAME:COM3", the colon is at 8 and the space at 13,
                    // giving key "BUS_NAME" and value "FBUS". The next colon is at 23, giving
                    // "PORT_NAME" and "COM3".
                    int end = configuration.IndexOf(':', split) + 1;
                    // No colon after split means there are no more tokens, so parsing stops with
                    // what has been read.
                    if (end <= 0) break;
                    int nextSplit = configuration.IndexOf(" ", split);
                    if (nextSplit == -1)
                    {
                        nextSplit = configuration.Length;
                        lastToken = true;
                    }
                    string key = configuration.Substring(split, end - split - 1); //key string between split and end
                    string value = configuration.Substring(end, nextSplit - end); //value string between end and "whitespace"

                    // Only the first token has split 0, so every later token is a parameter.
                    // HandleParameters adds it only if the DCM reports a parameter of the same
                    // name. Unknown keys are dropped silently, and parameters the string leaves
                    // out are not added.
                    if (split > 0)
                    { 
                        DcmParameter p = new DcmParameter();
                        p.Name = key;
                        p.CurrentValue = value;
                        HandleParameters(dcm, p, null);
                    }
                    else //the beginning of the string
                    {
                        // The bus name must match a DCM in dcmInfos, because that dcm is needed to
                        // validate every following parameter.
                        name = value; //At index split, the keyword is found. This keyword is BUS_NAME.
                        foreach (IDCMInfo dcmInfo in dcmInfos)
                        {
                            if (dcmInfo.GetName() == name) //The name has to be received in the first place.
                            {
                                dcm = dcmInfo;
                                friendlyName = dcm.GetFriendlyName();
                                description = dcm.GetDescription();
                                break;
                            }
                        }

                        if (dcm == null) //No match in the parameter configuration.
                        {
                            errorOccured = true;
                            break;
                        }
                    }
                    // Steps past the space so the next key starts at its first character.
                    split = nextSplit + 1;
                }
            }
            else //Configuration string didn't start with BUS_NAME: 
            {
                errorOccured = true;
            }

            if (errorOccured)
                throw new ArgumentException("Configuration string format is invalid");
        }

        /// <summary>
        /// Use this constructor to retrieve configuration from dcm.
        /// </summary>
        /// <param name="dcmInfo"></param>
        /// <param name="dtlDeviceScan"></param>
        internal ConnectionConfiguration(IDCMInfo dcmInfo, IDtlDeviceScan dtlDeviceScan)
        {
            // Every parameter the DCM reports is added with its default value.
            name = dcmInfo.GetName();
            friendlyName = dcmInfo.GetFriendlyName();
            description = dcmInfo.GetDescription();
            HandleParameters(dcmInfo, null, dtlDeviceScan);            
        }
        #endregion

        /// <summary>
        /// Copy constructor
        /// </summary>        
        internal ConnectionConfiguration(ConnectionConfiguration copyOf)
        {
            name = copyOf.name;
            friendlyName = copyOf.friendlyName;
            description = copyOf.description;
            // The array is shared with the source, not copied.
            mediaDependentInformation = copyOf.mediaDependentInformation;
            defaultConfiguration = copyOf.defaultConfiguration;
            // Parameters are cloned so that editing the copy leaves the source unchanged. The
            // cached configuration strings are not copied; they are rebuilt from the cloned
            // parameters on first read.
            parameters = new List<DcmParameter>();
            foreach (DcmParameter p in copyOf.parameters)
            {
                parameters.Add(p.Clone());
            }
        }
       
        public string Name
        {
            get { return name; }
            internal set { name = value; }
        }
        public string FriendlyName
        {
            get { return friendlyName; }
            internal set { friendlyName = value; }
        }
        public string Description
        {
            get { return description; }
            internal set { description = value; }
        }
        public Array MediaDependentInformation
        {
            get { return mediaDependentInformation; }
            internal set { mediaDependentInformation = value; }
        }
        public ReadOnlyCollection<DcmParameter> Parameters
        {
            // This is a read-only wrapper over the live list. Later AddParameter calls show
            // through it, and the DcmParameter objects themselves can still be changed.
            get { return parameters.AsReadOnly(); }
        }
        public string GetParameterValue(string parameterName)
        {
            // Names are compared exactly and case-sensitively, and the first match wins. A missing
            // name throws rather than returning null.
            foreach (DcmParameter p in parameters)
            {
                if (p.Name == parameterName)
                {
                    return p.CurrentValue;
                }
            }
            throw new ArgumentException("Parameter " + parameterName + " was not found from the given configuration");
        }
        /// <summary>
        /// This method sets the DcmParameter's CurrentValue. Note that the value is not validated whether
        /// it conforms to the C_dcmParameters properties. Use this method after the instance of ConnectionConfiguration
        /// has been created.
        /// </summary>
        /// <param name="parameterName">Name of the Dcm parameter</param>
        /// <param name="newValue">
        /// The new value to the parameter
        /// </param>
        public void SetParameterValue(string parameterName, string newValue)
        {
            foreach (DcmParameter p in parameters)
            {
                if (p.Name == parameterName)
                {
                    p.CurrentValue = newValue;
                    // Clearing both caches makes the next read rebuild the strings with the new
                    // value.
                    currentConfiguration = null;
                    parameterConfiguration = null;
                    return;
                }
            }
            throw new ArgumentException("Parameter " + parameterName + " was not found from the given configuration");
        }
        /// <summary>
        /// Format: NAME:BUS_NAME PORT_NAME:COM1 BIT_RATE:9600 ...
        /// </summary>
        public string DefaultConfiguration
        {
            get //This property has to be get first before the MediaDependengInformation is set.
            {
                return defaultConfiguration;
            }
            internal set
            {
                defaultConfiguration = value;
            }
        }

        /// <summary>
        /// Format: NAME:BUS_NAME PORT_NAME:COM1 BIT_RATE:9600 ...
        /// </summary>
        public string CurrentConfiguration //The value for this string is generated based on the CurrentValues in the DcmParameters.
        {
            get
            {
                // A cached string, including one assigned through the setter, is returned until a
                // parameter change clears it.
                if (currentConfiguration == null)
                {
                    currentConfiguration = "BUS_NAME:" + Name;
                    // ParameterConfiguration is null for an empty list, so the space is added only
                    // when there are parameters. Name "FBUS" with PORT_NAME = COM3 gives
                    // "BUS_NAME:FBUS PORT_NAME:COM3".
                    if (parameters.Count > 0)
                    {
                        currentConfiguration += " " + ParameterConfiguration;
                    }
                }
                return currentConfiguration;
            }
            internal set
            {
                currentConfiguration = value;
            }
        }

       /// <summary>
       /// Format: PORT_NAME:COM1 BIT_RATE:9600 ...
       /// </summary>
        public string ParameterConfiguration
        {
            get
            {
                if (parameterConfiguration == null)
                {
                    foreach (DcmParameter p in parameters)
                    {
                        // Concatenation starts from null, which C# treats as empty. With no
                        // parameters the field stays null, and null is returned.
                        parameterConfiguration += p.Name + ":" + p.CurrentValue;
                        // A space goes between pairs but not after the last one, e.g.
                        // "PORT_NAME:COM3 BIT_RATE:9600".
                        if (parameters.IndexOf(p) < parameters.Count - 1)
                        {
                            parameterConfiguration += " ";
                        }
                    }
                }
                return parameterConfiguration;
            }
            internal set
            {
                parameterConfiguration = value;
            }
        }

        /// <summary>
        /// Figures out the parameter configuration supported by the DCM and stores the formed configuration string
        /// to the internal variable. This method should only be called *after* the currentConfiguration string
        /// has been formed. The method should also be called *before* the mediaDependentInformation has been stored
        /// inside the object.
        /// </summary>
        internal void HandleParameters(IDCMInfo dcmInfo, DcmParameter targetDcmParameter, IDtlDeviceScan dtlDeviceScan)
        {
            IDCMEnumInitParameters initParametersEnum = null;
            IDCMInitParameters dcmIP;
            // A device scan, when given, supplies the parameter list. Otherwise dcmInfo must also
            // implement IDCMInitParameters, or the cast throws InvalidCastException.
            if (dtlDeviceScan == null)
            {
                dcmIP = (IDCMInitParameters)dcmInfo;
                initParametersEnum = dcmIP.GetInitParametersEnum();
            }
            else
            {
                initParametersEnum = dtlDeviceScan.GetScanInitParametersEnum();
            }

            uint pcElementsFetched = 1;
            // One element is fetched per call, and the loop ends when a call yields none.
            while (pcElementsFetched == 1)
            {
                DCMInitParameter dcmInitParameter = null;

                try
                {
                    initParametersEnum.Next(1, out dcmInitParameter, ref pcElementsFetched);
                }
                catch (Exception)
                {
                    // A failing Next is treated as the end of the enumeration rather than passed
                    // on.
                    pcElementsFetched = 0;
                }

                if (pcElementsFetched == 1)
                {
                    DcmParameter newDcmParameter = null;
                    // With a target, only the enumerated parameter of the same name is used. The
                    // target object itself is filled in and added, so it keeps its parsed
                    // CurrentValue. Non-matching elements are released before moving on.
                    if (targetDcmParameter != null)
                    {
                        if (targetDcmParameter.Name != dcmInitParameter.GetName())
                        {
                            ReleaseObject(dcmInitParameter);
                            continue; //the while loop to next dcminitparameter
                        }
                        newDcmParameter = targetDcmParameter;
                    }
                    else if (targetDcmParameter == null)
                    {
                        // Without a target, every enumerated parameter becomes a new entry holding
                        // the DCM default value.
                        newDcmParameter = new DcmParameter();
                        //In this case the objects CurrentValue and FriendlyName should be filled
                        //since they are not part of string configuration. These are intentionally here since they
                        //would not change when new configuration string would be read from db
                        newDcmParameter.Name = dcmInitParameter.GetName();
                        newDcmParameter.CurrentValue = dcmInitParameter.GetDefaultValue();
                    }
                    //DCM parameter's name property is suited to the configuration string
                    //Mapping of the parameter's name to the actual parameter definition
                    //is not performed when configuration creation works correctly.
                    //E.g. PORT_NAME -> COM1-COM16 would not work so it has to be handled in GUI somehow.
                    newDcmParameter.FriendlyName = dcmInitParameter.GetFriendlyName();
                    newDcmParameter.Description = dcmInitParameter.GetDescription();
                    newDcmParameter.StrType = dcmInitParameter.GetType();
                    DCMValidate validateObject = dcmInitParameter.GetValidateObject();
                    ushort v = validateObject.GetType();
                    string limitStr = "";
                    ValueLimits valueLimits = new ValueLimits();
                    valueLimits.enumType = EnumType.Unknown;
                    // Unknown types keep EnumType.Unknown and an empty Limits string.
                    switch ((VARENUM)v)
                    {
                        case VARENUM.VT_I4:
                            valueLimits.enumType = EnumType.Integer;

                            //Default values formed based on the validateobject's type                          
                            IDCMLongType longType = (IDCMLongType)validateObject;
                            longType.GetMinMax(out valueLimits.minValue, out valueLimits.maxValue);
                            // For example, min 1 and max 16 give "1...16".
                            limitStr += Convert.ToString(valueLimits.minValue) + "..." + Convert.ToString(valueLimits.maxValue);
                            break;
                        case VARENUM.VT_BSTR:
                            valueLimits.enumType = EnumType.String;

                            IDCMStringType stringType = (IDCMStringType)validateObject;
                            valueLimits.strMaxLength = (int)stringType.GetStringMaxLength();

                            limitStr = "String max length is " + Convert.ToString(valueLimits.strMaxLength);
                            break;
                        // XOR of disjoint flag bits equals OR, so these cases match arrays or
                        // vectors of the element type.
                        case VARENUM.VT_VECTOR ^ VARENUM.VT_I4:
                        case VARENUM.VT_ARRAY ^ VARENUM.VT_I4:
                        case VARENUM.VT_ARRAY ^ VARENUM.VT_BSTR:
                            valueLimits.enumType = EnumType.Array;

                            IDCMSetType setType = (IDCMSetType)validateObject;
                            IntPtr safeArray = setType.GetValidValues();
                            UInt32 bound = 0;
                            // This reads the upper bound of dimension 1. Indexing starts at 0, so
                            // bound + 1 elements are read.
                            Oleaut32Wrap.SafeArrayGetUBound(safeArray, 1, ref bound);

                            valueLimits.strValues = new string[bound + 1];
                            IntPtr element = IntPtr.Zero;
                            for (UInt32 i = 0; i < bound + 1; i++) //fill the string values into value array
                            {
                                Oleaut32Wrap.SafeArrayGetElement(safeArray, ref i, ref element);
                                // Masking with 0xFFF removes the array or vector flag, e.g. 0x2003
                                // & 0xFFF = 3, which is VT_I4.
                                string tem = (VARENUM)(v & 0xFFF) == VARENUM.VT_I4
                                    ? Convert.ToString((int)element.ToInt64()) //integer elements are copied as values, not as string pointers
                                    : Marshal.PtrToStringAuto(element);

                                valueLimits.strValues.SetValue(tem, i);
                                // Values are joined with "/", so three values a, b and c give
                                // "a/b/c".
                                limitStr += tem;
                                if(i < bound)
                                    limitStr += "/";
                            }
                            break;
                        default:
                            break;
                    }
                    // This is released only after all limits have been read. The wrapper must not
                    // be used afterwards.
                    ReleaseObject(validateObject);
                    newDcmParameter.Limits = limitStr;
                    newDcmParameter.Limits2 = valueLimits;

                    //At this point we should have punched our all the information for the new dcm param object,
                    //and it should be only added to the list
                    parameters.Add(newDcmParameter);

                }
                // Non-matching elements were already released before continue, so each element is
                // released exactly once.
                ReleaseObject(dcmInitParameter); //we have made shallow copy so we don't need to destroy the values.
            }
            initParametersEnum.Reset();
            ReleaseObject(initParametersEnum);
        }

        /// <summary>
        /// This method is used to add dcm parameters to the Configuration object.
        /// </summary>
        /// <param name="parameter"></param>
        internal void AddParameter(DcmParameter parameter)
        {
            parameters.Add(parameter);
            // Clearing the caches makes the new parameter appear in the generated strings.
            currentConfiguration = null;
            parameterConfiguration = null;
        }

        /// <summary>
        /// Returns 1 for null or non-COM objects, otherwise the count from FinalReleaseComObject.
        /// Once released, the COM wrapper can no longer be used, so callers must be finished with
        /// obj.
        /// </summary>
        internal int ReleaseObject(object obj)
        {
            int i = 1;
            if (obj != null && Marshal.IsComObject(obj))
            {
                i = Marshal.FinalReleaseComObject(obj);
                obj = null;
            }
            return i;
        }
    }
}
