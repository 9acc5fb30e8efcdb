/*
 * Exposes a repository-library ServerAccessProperties to COM: application name, vendor, version,
 * user name and password pass straight through to it, while the server configuration is converted
 * on each access. Reading builds a new ServerConfigurationCOM copy of the stored configuration,
 * and writing builds a new ServerConfiguration from the interface's getters and replaces the
 * stored one, so later edits on either side do not reach the other.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;
    using Nokia.Enterprise.Repository;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("3BAA6429-C014-4bb9-9F43-4691A2D93F79")]
    [ProgId("ecl_phoenix_wrapper.ServerAccessPropertiesCOM")]
    public class ServerAccessPropertiesCOM : IServerAccessPropertiesCOM
    {
        /// <summary>
        /// Created once in the constructor; every accessor reads or writes it, and only
        /// set_ServerConfiguration swaps its configuration.
        /// </summary>
        private ServerAccessProperties serverAccessProperties;

        public ServerAccessPropertiesCOM()
        {
            this.serverAccessProperties = new ServerAccessProperties();
        }

        public void get_ApplicationName(out string appName)
        {
            appName = this.serverAccessProperties.ApplicationName;
        }


        public void set_ApplicationName(string appName)
        {
            this.serverAccessProperties.ApplicationName = appName;
        }


        public void get_ApplicationVendor(out string appVendor)
        {
            appVendor = this.serverAccessProperties.ApplicationVendor;
        }


        public void set_ApplicationVendor(string appVendor)
        {
            this.serverAccessProperties.ApplicationVendor = appVendor;
        }


        public void get_ApplicationVersion(out string appVersion)
        {
            appVersion = this.serverAccessProperties.ApplicationVersion;
        }


        public void set_ApplicationVersion(string appVersion)
        {
            this.serverAccessProperties.ApplicationVersion = appVersion;
        }


        public void get_Password(out string password)
        {
            password = this.serverAccessProperties.Password;
        }


        public void set_Password(string password)
        {
            this.serverAccessProperties.Password = password;
        }


        /// <summary>
        /// Builds a fresh ServerConfigurationCOM on each call, so a client's changes to the result
        /// reach this object only when passed back through set_ServerConfiguration.
        /// </summary>
        public void get_ServerConfiguration(out IServerConfigurationCOM pServerConfigurationCOM)
        {
            ServerConfiguration serverConfig = this.serverAccessProperties.ServerConfiguration;

            IServerConfigurationCOM com = new ServerConfigurationCOM();
            // The cast is by numeric value, so the library enum and
            // ecl_phoenix_wrapper.AuthenticationMethod must keep the same numbers; an unmatched
            // library value comes through as an unnamed number.
            com.set_AuthenticationMethod((AuthenticationMethod)serverConfig.AuthenticationMethod);
            com.set_AuthenticationRequired(serverConfig.AuthenticationRequired);
            com.set_AuthenticationUrl(serverConfig.AuthenticationUrl);
            com.set_Name(serverConfig.Name);
            com.set_RepositoryUrl(serverConfig.RepositoryUrl);
            // The notification URL and properties have no COM setters, so they are copied straight
            // into the new wrapper's configuration.
            ServerConfigurationCOM.CopyNotificationUrlAndProperties(serverConfig, ((ServerConfigurationCOM)com).Configuration);

            pServerConfigurationCOM = com;
        }

        public void set_ServerConfiguration(IServerConfigurationCOM pServerConfigurationCOM)
        {
            string name;
            pServerConfigurationCOM.get_Name(out name);

            string authUrl;
            pServerConfigurationCOM.get_AuthenticationUrl(out authUrl);

            string repoUrl;
            pServerConfigurationCOM.get_RepositoryUrl(out repoUrl);

            bool bAuthRequired;
            pServerConfigurationCOM.get_AuthenticationRequired(out bAuthRequired);

            AuthenticationMethod authenticationMethod;
            pServerConfigurationCOM.get_AuthenticationMethod(out authenticationMethod);

            ServerConfiguration serverConfig = new ServerConfiguration(name, authUrl, repoUrl, bAuthRequired, (Nokia.Enterprise.Repository.AuthenticationMethod)authenticationMethod);
            // Only a ServerConfigurationCOM carries the notification URL and properties; for any
            // other implementation of the interface they stay as the ServerConfiguration
            // constructor set them, and those of the replaced configuration are not kept.
            ServerConfigurationCOM serverConfigurationCOM = pServerConfigurationCOM as ServerConfigurationCOM;
            if (serverConfigurationCOM != null)
            {
                ServerConfigurationCOM.CopyNotificationUrlAndProperties(serverConfigurationCOM.Configuration, serverConfig);
            }

            this.serverAccessProperties.ServerConfiguration = serverConfig;
        }


        public void get_UserName(out string userName)
        {
            userName = this.serverAccessProperties.UserName;
        }


        public void set_UserName(string userName)
        {
            this.serverAccessProperties.UserName = userName;
        }
    }
}
