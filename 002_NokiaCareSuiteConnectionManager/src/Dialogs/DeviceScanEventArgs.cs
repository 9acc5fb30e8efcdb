/*
 * Carries the result of a device scan to event handlers: an error text plus three untyped payloads
 * for parameter names, friendly names and values. The constructor sets every value once, and the
 * class offers only getters.
 */
using System;
namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    [CLSCompliant (false)]
    public class DeviceScanEventArgs : EventArgs
    {
        string strScanError;
        object objNames;
        object objFriendlyNames;
        object objValues;

        /// <summary>
        /// The payloads are typed object, so handlers must cast them to whatever type the raiser
        /// stored.
        /// </summary>
        public DeviceScanEventArgs (string strScanError, object objNames, object objFriendlyNames, object objValues)
        {
            this.strScanError = strScanError;
            this.objNames = objNames;
            this.objFriendlyNames = objFriendlyNames;
            this.objValues = objValues;
        }

        public string ScanError
        {
            get { return this.strScanError; }
        }
        public object ParameterNames
        {
            get { return this.objNames; }
        }

        public object ParameterFriendlyNames
        {
            get { return this.objFriendlyNames; }
        }

        public object ParameterValues
        {
            get { return this.objValues; }
        }
    }
}
