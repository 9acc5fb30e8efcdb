/*
 * Wraps a repository-library ServerConfiguration for COM. The get_ and set_ pairs pass single
 * values through, and LoadConfigurationFromXmlFile fills the configuration from an XML document.
 * The internal Configuration property and CopyNotificationUrlAndProperties let
 * ServerAccessPropertiesCOM carry the service break notification URL and the properties whenever
 * it converts a configuration, because the COM interface has no members for them.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Nokia.Enterprise.Repository;
    using System.Diagnostics;
    using System.Xml;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("BFCD76CF-4F6A-4647-921D-4356E822A260")]
    [ProgId("ecl_phoenix_wrapper.ServerConfigurationCOM")]
    public class ServerConfigurationCOM : IServerConfigurationCOM
    {
        /// <summary>
        /// Assigned only in the constructor, so Configuration always returns the object that this
        /// wrapper's setters edit.
        /// </summary>
        private ServerConfiguration serverConfiguration;


        public ServerConfigurationCOM()
        {
            this.serverConfiguration = new ServerConfiguration();
        }

        public void get_AuthenticationMethod(out AuthenticationMethod authenticationMethod)
        {
            authenticationMethod = (AuthenticationMethod)this.serverConfiguration.AuthenticationMethod;
        }

        public void set_AuthenticationMethod(AuthenticationMethod authenticationMethod)
        {
            this.serverConfiguration.AuthenticationMethod = (Nokia.Enterprise.Repository.AuthenticationMethod)authenticationMethod;
        }

        public void get_AuthenticationRequired(out bool authenticationRequired)
        {
            authenticationRequired = this.serverConfiguration.AuthenticationRequired;
        }

        public void set_AuthenticationRequired(bool authenticationRequired)
        {
            this.serverConfiguration.AuthenticationRequired = authenticationRequired;
        }

        public void get_AuthenticationUrl(out string authenticationUrl)
        {
            authenticationUrl = this.serverConfiguration.AuthenticationUrl;
        }

        public void set_AuthenticationUrl(string authenticationUrl)
        {
           this.serverConfiguration.AuthenticationUrl = authenticationUrl;
        }

        public void get_Name(out string name)
        {
            name = this.serverConfiguration.Name;
        }

        public void set_Name(string name)
        {
            this.serverConfiguration.Name = name;
        }

        public void get_RepositoryUrl(out string repositoryUrl)
        {
            repositoryUrl = this.serverConfiguration.RepositoryUrl;
        }

        public void set_RepositoryUrl(string repositoryUrl)
        {
            this.serverConfiguration.RepositoryUrl = repositoryUrl;
        }
        
        /// <summary>
        /// Reads each setting from a same-named child element of the root; a missing element
        /// becomes an empty string and still overwrites the current value. Properties entries are
        /// added to those already held, and nothing is cleared first.
        /// </summary>
        public void LoadConfigurationFromXmlFile(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // during Load.
            doc.XmlResolver = null;
            // Load throws on an unreadable file or malformed XML before any field is assigned, so
            // such a failure leaves the configuration unchanged.
            doc.Load(fileName);

            System.Diagnostics.Trace.WriteLine("[ecl_com_wrapper] LoadConfigurationFromXmlFile: " + fileName);
            System.Diagnostics.Trace.WriteLine(fileName);
            XmlNode xmlServerConfigurationNode = doc.DocumentElement; // Get node in XML
            this.serverConfiguration.Name = GetTagValue(xmlServerConfigurationNode, "Name");
            this.serverConfiguration.AuthenticationUrl = GetTagValue(xmlServerConfigurationNode, "AuthenticationUrl");
            this.serverConfiguration.RepositoryUrl = GetTagValue(xmlServerConfigurationNode, "RepositoryUrl");
            this.serverConfiguration.ServiceBreakNotificationUrl = GetTagValue(xmlServerConfigurationNode, "ServiceBreakNotificationUrl");

            string AuthenticationRequired = GetTagValue(xmlServerConfigurationNode, "AuthenticationRequired");

            // Only the exact text "1" enables authentication; "true", " 1", an empty element or a
            // missing one all give false.
            this.serverConfiguration.AuthenticationRequired = !string.IsNullOrEmpty(AuthenticationRequired) && "1" == AuthenticationRequired;

            string AuthenticationMethod = GetTagValue(xmlServerConfigurationNode, "AuthenticationMethod");

            // Only "0" and "1" are mapped; any other text, a missing element included, leaves
            // AuthenticationMethod as it was, so the wrapper's Nol value (2) is never set from
            // XML.
            switch (AuthenticationMethod)
            {
                case "0":
                    this.serverConfiguration.AuthenticationMethod = Nokia.Enterprise.Repository.AuthenticationMethod.None;
                    break;
                case "1":
                    this.serverConfiguration.AuthenticationMethod = Nokia.Enterprise.Repository.AuthenticationMethod.WebSso;
                    break;
            }
            
            // Each child of an optional Properties element under the root becomes one entry named
            // after the child, with its inner text as the value; for example
            // <Properties><Proxy>host</Proxy></Properties> adds Proxy with host. ChildNodes also
            // yields comment nodes, which are added under the name #comment.
            XmlNode xmlPropertiesNode = xmlServerConfigurationNode.SelectSingleNode("Properties");

            if (xmlPropertiesNode != null)
            {
                foreach (XmlNode n in xmlPropertiesNode.ChildNodes)
                {
                    this.serverConfiguration.Properties.Add(n.Name, n.InnerText);
                }
            }
        }

        /// <summary>
        /// Gets the configuration, which also holds the service break notification URL and the properties
        /// that the COM interface doesn't carry.
        /// </summary>
        internal ServerConfiguration Configuration
        {
            get { return this.serverConfiguration; }
        }

        /// <summary>
        /// Copies the service break notification URL and the properties from one configuration to another.
        /// </summary>
        /// <param name="source">configuration to copy from</param>
        /// <param name="target">configuration to copy to</param>
        internal static void CopyNotificationUrlAndProperties(ServerConfiguration source, ServerConfiguration target)
        {
            // Overwrites the target's URL but merges properties: shared keys take the source value
            // and keys found only in the target stay. For example, source {A=1} into target {A=0,
            // B=2} leaves the target with {A=1, B=2}.
            target.ServiceBreakNotificationUrl = source.ServiceBreakNotificationUrl;
            foreach (KeyValuePair<string, string> property in source.Properties)
            {
                target.Properties[property.Key] = property.Value;
            }
        }

        /// <summary>
        /// Get tag string 
        /// </summary>
        /// <param name="parentXmlNode">node to get tags</param>
        /// <param name="tagName">name of tag</param>
        /// <returns>tag value</returns>
        private string GetTagValue(XmlNode parentXmlNode, string tagName)
        {
            // tagName is evaluated as an XPath relative to the parent, so only a direct child
            // element matches, and the first one wins when several share the name.
            XmlNode tagNode = parentXmlNode.SelectSingleNode(tagName);
            if (tagNode != null)
                return tagNode.InnerText;
            return "";
        }        
    }
}
