/*
 * Checks connection wizard input before a connection is saved. The base validator warns about a
 * name already used by another connection and rejects any parameter value containing a space or
 * colon. The derived validator replaces that with a check that no comparable connection already
 * uses the same port number. Both walk FuseServices.Connections and, when editing, skip the
 * connection whose Guid equals the stored id so it is not compared with itself. Every failure is
 * shown to the user in a modal dialog, except the derived catch, so callers only get a bool.
 */
using System;
using System.Collections.ObjectModel;
using Nokia.CareSuite.WinForms.Forms;

namespace Nokia.CareSuite.ConnectionManager.Wizard
{
    class ConnectionParameterValidator
    {
        private string _connectionName;
        private string _connectionId;
        private ConnectionConfiguration _configuration;
        private FuseServices _fuseServices;   

        protected string ConnectionName
        {
            get { return _connectionName; }
        }

        protected string ConnectionId
        {
            get { return _connectionId; }
        }

        public ConnectionConfiguration Configuration
        {
            get { return _configuration; }
        }

        protected FuseServices FuseServices
        {
            get { return _fuseServices; }
        }   

        /// <summary>
        /// The name is used only by the base name check, and the id only to skip the connection
        /// being edited.
        /// </summary>
        internal ConnectionParameterValidator(string connectionName, string connectionId, 
        ConnectionConfiguration configuration, FuseServices services)
        {
            _connectionName = connectionName;
            _connectionId = connectionId;
            _configuration = configuration;
            _fuseServices = services;
        }

        /// <summary>
        /// Runs the name check before the parameter check and returns false at the first that
        /// fails; a name warning answered with Yes still lets the parameter check run.
        /// </summary>
        internal virtual bool Validate(ParameterValidationReason reason)
        {
            if(!ValidatConnectionName(reason))
            {
                return false;
            }

            if(!ValidateConnectionConfiguration())
            {
                return false;
            }

            return true;
        }


        private bool ValidateConnectionConfiguration()
        {
            // Each parameter's CurrentValue is scanned, and the first containing a space or colon
            // (for example "COM 1") shows an error and stops the scan.
            foreach (DcmParameter parameter in _configuration.Parameters)
            {
                if (parameter.CurrentValue.IndexOfAny(new char[] { ' ', ':' }) >= 0)
                {
                    ErrorDialog validationErrorMessageBox = new ErrorDialog(ConnectionManagerResources.AddConnectionWizard_WindowTitle, ConnectionManagerResources.ErrorMessage_InvalidParameterValue);
                    validationErrorMessageBox.ShowDialog();
                    return false;
                }
            }

            return true;
        }

        private bool ValidatConnectionName(ParameterValidationReason reason)
        {
            ReadOnlyCollection<Connection> connections = _fuseServices.Connections;

            foreach (Connection connection in connections)
            {
                // Only in edit mode is the connection being edited skipped; when adding, every
                // existing connection is compared.
                if (reason == ParameterValidationReason.EditConnection && connection.Guid.Equals(_connectionId))
                {
                    //this is the current connection, dont need to check it's name
                    continue;
                }

                // Returns at the first connection whose FriendlyName equals the new name, so later
                // connections are not checked.
                if (connection.FriendlyName.Equals(_connectionName))
                {
                    WarningDialog warn = new WarningDialog(ConnectionManagerResources.AddConnectionWizard_Same_Name_WindowTitle, String.Format(ConnectionManagerResources.AddConnectionWizard_ConnectionParametersStep_WarningMessage_DuplicateConnectionName,_connectionName), WarningDialog.WarningDialogButtons.YesNo);

                    // The user decides: No rejects the duplicate name, while any other result
                    // accepts it.
                    if (warn.ShowDialog() == System.Windows.Forms.DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return true;
        }
    }


    /// <summary>
    /// Overrides Validate without calling the base, so the name and character checks do not run
    /// through this type; the name is passed as string.Empty.
    /// </summary>
    class PortNumberParameterValidator : ConnectionParameterValidator
    {
        ConnectionConfiguration _connectionConfiguration;

        
        internal PortNumberParameterValidator(string connectionId, ConnectionConfiguration connectionConfiguration, FuseServices services)
            : base(string.Empty, connectionId, connectionConfiguration, services)
        {
            _connectionConfiguration = connectionConfiguration;
        }

        /// <summary>
        /// A connection is rejected only when it has a compared configuration and the same
        /// PORT_NUM, and either the same NET_SERV_NAME or no NET_SERV_NAME parameter at all.
        /// </summary>
        internal override bool Validate(ParameterValidationReason reason)
        {
            bool duplicatePortNumber;

            try
            {
                // Check for duplicate port number.
                ReadOnlyCollection<Connection> existingConnections = FuseServices.Connections;

                foreach (Connection connection in existingConnections)
                {
                    if (reason == ParameterValidationReason.EditConnection && connection.Guid.Equals(this.ConnectionId))
                    {
                        //this is the current connection, dont need to check it's port number and network address
                        continue;
                    }

                    //only need to check port number and net work address if
                    //1) current configuration name is the same as the new connection's
                    //2) current is fbus, new is DKU-5_FBUS (for fbus special case)

                    bool checkPortNumberAndNetworkAddress = false;

                    // Configurations are compared by Name; FBUS and DKU-5_FBUS count as the same
                    // in both directions, so either one conflicts with the other.
                    if(connection.Configuration.Name.Equals(_connectionConfiguration.Name))
                    {
                        checkPortNumberAndNetworkAddress = true;
                    }
                    else
                    {
                        if(_connectionConfiguration.Name == "FBUS" && connection.Configuration.Name.Equals("DKU-5_FBUS"))
                        {
                            checkPortNumberAndNetworkAddress = true;
                        }

                        if(_connectionConfiguration.Name == "DKU-5_FBUS" && connection.Configuration.Name.Equals("FBUS"))
                        {
                            checkPortNumberAndNetworkAddress = true;
                        }
                    }

                    if(checkPortNumberAndNetworkAddress)
                    {
                        foreach (DcmParameter parameter in connection.Configuration.Parameters)
                        {
                            // Compares this existing PORT_NUM value with the new configuration's
                            // PORT_NUM value.
                            if (parameter.Name == "PORT_NUM" && parameter.CurrentValue.Equals(_connectionConfiguration.GetParameterValue("PORT_NUM")))
                            {
                                //found duplicate port number, now we need to find whether the network name is duplicate
                                duplicatePortNumber = false;
                                // Only the first NET_SERV_NAME parameter is looked at, because of
                                // the break or return below.
                                foreach (DcmParameter addressParam in connection.Configuration.Parameters)
                                {
                                    if (addressParam.Name == "NET_SERV_NAME")
                                    {
                                        if (addressParam.CurrentValue.Equals(_connectionConfiguration.GetParameterValue("NET_SERV_NAME")))
                                        {
                                            //The net name is duplicated too, so it's really a duplicate port
                                            ErrorDialog validationErrorMessageBox = new ErrorDialog(ConnectionManagerResources.AddConnectionWizard_WindowTitle, ConnectionManagerResources.ErrorMessage_DuplicateAddressAndPort);
                                            validationErrorMessageBox.ShowDialog();
                                            return false;
                                        }
                                        else
                                        {
                                            // Here the port matches but the address differs, which
                                            // is allowed. For example, existing port 15000 on host
                                            // A and new port 15000 on host B pass, while the same
                                            // host fails above.
                                            duplicatePortNumber = true;
                                            break;
                                        }
                                    }
                                }
                                // Still false only when the existing connection had no
                                // NET_SERV_NAME parameter, so a bare port match is treated as a
                                // duplicate.
                                if (!duplicatePortNumber)
                                {
                                    ErrorDialog validationErrorMessageBox = new ErrorDialog(ConnectionManagerResources.AddConnectionWizard_WindowTitle, ConnectionManagerResources.ErrorMessage_DuplicatePort);
                                    validationErrorMessageBox.ShowDialog();
                                    return false;
                                }
                            }
                        }
                    }
                }
                // Reached only when no compared connection conflicted.
                return true;
            }
            catch
            {
                // Any exception, such as a null CurrentValue, rejects the input silently, with no
                // dialog.
                return false;
            }

        }
    }
}
