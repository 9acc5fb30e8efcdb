/*
 * Holds editable copies of an existing connection's friendly name, configuration and DTL
 * identifier, leaving the original InternalConnection untouched until CommitChanges. The Guid is
 * always read from the original, so it cannot change through this object.
 */
using FuseLib;

namespace Nokia.CareSuite.ConnectionManager
{
    public class ModifiableConnection
    {
        InternalConnection originalConnection;
        string friendlyName;
        ConnectionConfiguration connectionConfiguration;
        DtlConnectionIdentifier dtlConnectionIdentifier;

        internal ModifiableConnection(InternalConnection connection)
        {
            originalConnection = connection;
            friendlyName = originalConnection.FriendlyName;
            // The copy constructor fills its parameter list with clones and does not copy the
            // cached configuration strings, so CurrentConfiguration is rebuilt from the copied
            // parameters.
            connectionConfiguration = new ConnectionConfiguration(originalConnection.Configuration);
            dtlConnectionIdentifier = originalConnection.DtlConnectionIdentifier;
            
        }

        public string Guid
        {
            get { return originalConnection.Guid; }
        }

        public string FriendlyName
        {
            get
            {
                return friendlyName;
            }
            set
            {
                friendlyName = value;
            }
        }

        public ConnectionConfiguration Configuration
        {
            get
                {
                    return connectionConfiguration;
                }
        }

        [System.CLSCompliant(false)]
        public DtlConnectionIdentifier DtlConnectionIdentifier
        {
            get
            {
                return dtlConnectionIdentifier;
            }
            set
            {
                dtlConnectionIdentifier = value;
            }
        }

        [System.CLSCompliant(false)]
        public void CommitChanges(FuseController fuseController)
        {
            // The controller gets this object first; if ModifyConnection throws, Modify is never
            // reached and the original connection keeps its old name and configuration.
            fuseController.ModifyConnection(this);
            originalConnection.Modify(friendlyName, connectionConfiguration);
        }
        
    }
}
