using System;

namespace Nokia.CareSuite.ConnectionManager
{
    /// <summary>
    /// Defines the event arguments for an identified device: its connection and its identity.
    /// </summary>
    [CLSCompliant(false)]
    public class MobileDeviceEventArgs : EventArgs
    {
        private FuseLib.IDtlConnectionIdentifier dtlConnectionIdentifier;
        private string identityValue;

        /// <summary>
        /// Constructor for the <see cref="MobileDeviceEventArgs"/> class.
        /// </summary>
        public MobileDeviceEventArgs(FuseLib.IDtlConnectionIdentifier dtlConnectionIdentifier, string identityValue)
        {
            this.dtlConnectionIdentifier = dtlConnectionIdentifier;
            this.identityValue = identityValue;
        }

        /// <summary>
        /// Gets the connection of the identified device.
        /// </summary>
        public FuseLib.IDtlConnectionIdentifier DtlConnectionIdentifier
        {
            get { return dtlConnectionIdentifier; }
        }

        /// <summary>
        /// Gets the identity (the sales type) of the device.
        /// </summary>
        public string IdentityValue
        {
            get { return identityValue; }
        }
    }
}
