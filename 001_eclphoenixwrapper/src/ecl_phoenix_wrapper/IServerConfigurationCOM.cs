/*
 * Declares the dual COM interface for a repository server's name, URLs and authentication
 * settings, editable one value at a time through get_ and set_ pairs or all at once from an XML
 * file.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;

    [Guid("579087F9-F44C-4b58-B59E-6716D8F4930A")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IServerConfigurationCOM
    {
        void get_AuthenticationMethod(out AuthenticationMethod authenticationMethod);

        void set_AuthenticationMethod(AuthenticationMethod authenticationMethod);

        void get_AuthenticationRequired(out bool authenticationRequired);

        void set_AuthenticationRequired(bool authenticationRequired);

        void get_AuthenticationUrl(out string authenticationUrl);

        void set_AuthenticationUrl(string authenticationUrl);

        void get_Name(out string name);

        void set_Name(string name);

        void get_RepositoryUrl(out string repositoryUrl);

        void set_RepositoryUrl(string repositoryUrl);

        /// <summary>
        /// In ServerConfigurationCOM this also reads the notification URL and extra properties,
        /// which no getter here exposes.
        /// </summary>
        void LoadConfigurationFromXmlFile(string fileName);
    }
}
