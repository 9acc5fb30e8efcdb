/*
 * Wraps a Connection so it can be passed as the payload of an event.
 */
using System;

namespace Nokia.CareSuite.ConnectionManager
{
    public class ConnectionEventArgs : EventArgs
    {
        Connection connection;

        public ConnectionEventArgs(Connection connection)
        {
            this.connection = connection;
        }

        public Connection Connection { get { return connection; } }
    }
}
