/*
 * Declares the dual COM interface for the application identity, user credentials and server
 * configuration that IFirmwareRepositoryCOM.get_AccessProperties and set_AccessProperties
 * exchange, read and written through paired get_ and set_ methods.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;

    [Guid("86AB2421-8799-4f9e-B4D9-F97DCEA1DDBD")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IServerAccessPropertiesCOM
    {
        void get_ApplicationName(out string appName);

        void set_ApplicationName(string appName);

        void get_ApplicationVendor(out string appVendor);

        void set_ApplicationVendor(string appVendor);

        void get_ApplicationVersion(out string appVersion);

        void set_ApplicationVersion(string appVersion);

        void get_Password(out string password);

        void set_Password(string password);

        /// <summary>
        /// ServerAccessPropertiesCOM returns a fresh copy here, so editing it changes nothing until
        /// it is passed to set_ServerConfiguration.
        /// </summary>
        void get_ServerConfiguration(out IServerConfigurationCOM pServerConfigurationCOM);

        void set_ServerConfiguration(IServerConfigurationCOM pServerConfigurationCOM);

        void get_UserName(out string userName);

        void set_UserName(string userName);
    }
}
