using System;
using System.Linq;

namespace Nokia.CareSuite.ConnectionManager
{
    /// <summary>
    /// Defines the event arguments for events that pass along <see cref="FuseLib.IDtlConnectionIdentifier"/> instances.
    /// </summary>
    [System.CLSCompliant(false)]
    public class ConnectionIdentifierEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are fixed at construction and exposed read-only, so one handler cannot
        /// change what later handlers of the same event see. The constructor stores them as given,
        /// without checking either.
        /// </summary>
        private FuseLib.IDtlConnectionIdentifier dtlConnectionIdentifier;
        private int errorCode;

        /// <summary>
        /// Constructor for the <see cref="ConnectionIdentifierEventArgs"/> class.
        /// </summary>
        public ConnectionIdentifierEventArgs(FuseLib.IDtlConnectionIdentifier dtlConnectionIdentifier, int errorCode)
        {
            this.dtlConnectionIdentifier = dtlConnectionIdentifier;
            this.errorCode = errorCode;

        }

        /// <summary>
        /// Gets the <see cref="FuseLib.IDtlConnectionIdentifier"/> object passed with the event.
        /// </summary>
        public FuseLib.IDtlConnectionIdentifier DtlConnectionIdentifier
        {
            get { return dtlConnectionIdentifier; }
        }

        /// <summary>
        /// Gets the ERROR_SUCCESS or ERROR_INVALID_,  from the generation of the <see cref="FuseLib.IDtlConnectionIdentifier"/> object.
        /// </summary>
        public int ErrorCode
        {
            get { return errorCode; }
        }
    }
}
