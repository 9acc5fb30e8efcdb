using System;
using Nokia.CareSuite.CableMediaProvider.ConnectionManager;

namespace Nokia.CareSuite.ConnectionManager
{
    /// <summary>
    /// Defines the event arguments for events that pass along <see cref="FuseConnection"/> instances.
    /// </summary>
    public class FuseConnectionEventArgs : EventArgs
    {
        private FuseConnection fuseConnection;
        private ConnectionManagerReturnValues errorCode;

        /// <summary>
        /// Constructor for the <see cref="FuseConnectionEventArgs"/> class.
        /// </summary>
        public FuseConnectionEventArgs(FuseConnection fuseConnection, int errorCode)
        {
            this.fuseConnection = fuseConnection;
            this.errorCode = (ConnectionManagerReturnValues)errorCode;
        }

        /// <summary>
        /// Gets the <see cref="FuseConnection"/> the event is about.
        /// </summary>
        public FuseConnection FuseConnection
        {
            get { return fuseConnection; }
        }

        /// <summary>
        /// Gets the result of the operation that raised the event.
        /// </summary>
        public ConnectionManagerReturnValues ErrorCode
        {
            get { return errorCode; }
        }
    }
}
