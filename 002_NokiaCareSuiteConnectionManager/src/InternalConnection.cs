/*
 * Holds one connection's identity (GUID, friendly name, IP information), its configuration and
 * whether a product is attached. It is built either from a GUID and name or from a FuseLib
 * DtlConnectionIdentifier, whose values are copied into the fields. Modify renames the connection
 * and copies changed parameter values across by index.
 */
using System;
using System.Windows.Forms;
using FuseLib;

namespace Nokia.CareSuite.ConnectionManager
{
    public class InternalConnection
    {
        string guid;
        string friendlyName;
        string ipInformation;

        ConnectionConfiguration connectionConfiguration;

        FuseLib.DtlConnectionIdentifier dtlConnectionIdentifier;

        bool isProductConnected;
        string productIdentity;

        public string Guid { get { return guid; } set { guid = value; } }
        public string FriendlyName { get { return friendlyName; } set { friendlyName = value; } }
        public string IpInformation { get { return ipInformation; } set { ipInformation = value; } }

        public override string ToString()
        {
            return "Connection: Name=" + FriendlyName + " GUID=" + Guid;
        }

        public ConnectionConfiguration Configuration { get { return connectionConfiguration; } }
        public bool IsProductConnected { get { return isProductConnected; } internal set { isProductConnected = value; } }
        public string ProductIdentity { get { return productIdentity; } internal set { productIdentity = value; } }

        internal InternalConnection(string guid, string friendlyName)
        {
            this.guid = guid;
            this.friendlyName = friendlyName;
        }

        /// <summary>
        /// Only this constructor stores the identifier; the GUID-and-name constructor leaves
        /// DtlConnectionIdentifier and IpInformation null.
        /// </summary>
        internal InternalConnection(FuseLib.DtlConnectionIdentifier dtlConnectionIdentifier)
        {
            this.dtlConnectionIdentifier = dtlConnectionIdentifier;

            guid = dtlConnectionIdentifier.Guid;
            friendlyName = dtlConnectionIdentifier.FriendlyName;
            ipInformation = dtlConnectionIdentifier.IpInformation;
        }

        internal void SetConfiguration(ConnectionConfiguration connectionConfiguration)
        {
            this.connectionConfiguration = connectionConfiguration;
        }

        internal void SetConfiguration(string strConfiguration)
        {
        }

        /// <summary>
        /// SetConfiguration must be called first, because the stored configuration is dereferenced.
        /// The incoming configuration needs at least as many Parameters as the stored one, since
        /// they are matched by position.
        /// </summary>
        internal void Modify(string name, ConnectionConfiguration configuration)
        {
            FriendlyName = name;

            for (int i = 0; i < connectionConfiguration.Parameters.Count; i++)
            {
                // Only parameters whose values differ are touched, so unchanged ones keep their
                // current state.
                if (connectionConfiguration.Parameters[i].CurrentValue != configuration.Parameters[i].CurrentValue)
                {
                    // The read-only flag is lifted just for this assignment and set again after
                    // it, so each changed parameter ends read-only.
                    connectionConfiguration.Parameters[i].SetReadonly(false);
                    connectionConfiguration.Parameters[i].CurrentValue = configuration.Parameters[i].CurrentValue;
                    connectionConfiguration.Parameters[i].SetReadonly(true);
                }
            }
        }

        internal DtlConnectionIdentifier DtlConnectionIdentifier { get { return dtlConnectionIdentifier; } }
        /// <summary>
        /// Neither constructor sets Id, and it is kept separately from Guid.
        /// </summary>
        public string Id { get; set; }
    }
}
