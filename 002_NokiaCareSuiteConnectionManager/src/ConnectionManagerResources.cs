namespace Nokia.CareSuite.ConnectionManager
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class for the strings and images of the Connection Manager.
    /// The strings come from ConnectionManagerResources.resx; the images are blank placeholders.
    /// </summary>
    internal class ConnectionManagerResources
    {
        private static ResourceManager resourceMan;
        private static readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager(
                        "Nokia.CareSuite.ConnectionManager.ConnectionManagerResources", typeof(ConnectionManagerResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        #region Images

        /// <summary>Gets the splash screen's background image.</summary>
        internal static Bitmap SplashScreenBackgroundImage
        {
            get { return new Bitmap(480, 300); }
        }

        internal static Bitmap DeviceConnectedIcon { get { return GetImage("DeviceConnectedIcon"); } }
        internal static Bitmap ServiceAdapterConnected { get { return GetImage("ServiceAdapterConnected"); } }
        internal static Bitmap ServiceAdapterNotConnected { get { return GetImage("ServiceAdapterNotConnected"); } }
        internal static Bitmap MoveUpArrow { get { return GetImage("MoveUpArrow"); } }
        internal static Bitmap MoveUpArrowDisabled { get { return GetImage("MoveUpArrowDisabled"); } }
        internal static Bitmap MoveUpArrowPressed { get { return GetImage("MoveUpArrowPressed"); } }
        internal static Bitmap MoveDownArrow { get { return GetImage("MoveDownArrow"); } }
        internal static Bitmap MoveDownArrowDisabled { get { return GetImage("MoveDownArrowDisabled"); } }
        internal static Bitmap MoveDownArrowPressed { get { return GetImage("MoveDownArrowPressed"); } }

        /// <summary>
        /// Gets the named 16x16 icon, one instance per name.
        /// </summary>
        private static Bitmap GetImage(string name)
        {
            lock (images)
            {
                Bitmap image;
                if (!images.TryGetValue(name, out image))
                {
                    image = new Bitmap(16, 16);
                    images[name] = image;
                }
                return image;
            }
        }

        #endregion

        #region Strings

        /// <summary>Looks up a localized string similar to Add connection</summary>
        internal static string AddConnectionInfoDialog_Title
        {
            get { return ResourceManager.GetString("AddConnectionInfoDialog_Title", Culture); }
        }

        /// <summary>Looks up a localized string similar to The connection was added, but Fuse reported a problem with it. Check the connection's settings.</summary>
        internal static string AddConnectionInfoDialog_Message
        {
            get { return ResourceManager.GetString("AddConnectionInfoDialog_Message", Culture); }
        }

        /// <summary>Looks up a localized string similar to Enter a name for the connection.</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_ErrorMessage_MissingName
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_ErrorMessage_MissingName", Culture); }
        }

        /// <summary>Looks up a localized string similar to The parameters of the selected connection type could not be read.</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_ErrorMessage_StepStart
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_ErrorMessage_StepStart", Culture); }
        }

        /// <summary>Looks up a localized string similar to Show advanced parameters</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_ShowAdvancedParametersCheckBox
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_ShowAdvancedParametersCheckBox", Culture); }
        }

        /// <summary>Looks up a localized string similar to Set the name and the parameters.</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_StepHeader
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_StepHeader", Culture); }
        }

        /// <summary>Looks up a localized string similar to Connection parameters</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_StepHeaderLabel
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_StepHeaderLabel", Culture); }
        }

        /// <summary>Looks up a localized string similar to Name the connection. It has no parameters.</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_StepHeader_2
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_StepHeader_2", Culture); }
        }

        /// <summary>Looks up a localized string similar to Parameters</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_StepProgressLabel
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_StepProgressLabel", Culture); }
        }

        /// <summary>Looks up a localized string similar to A connection named '{0}' already exists. Do you want to use the same name?</summary>
        internal static string AddConnectionWizard_ConnectionParametersStep_WarningMessage_DuplicateConnectionName
        {
            get { return ResourceManager.GetString("AddConnectionWizard_ConnectionParametersStep_WarningMessage_DuplicateConnectionName", Culture); }
        }

        /// <summary>Looks up a localized string similar to Duplicate connection name</summary>
        internal static string AddConnectionWizard_Same_Name_WindowTitle
        {
            get { return ResourceManager.GetString("AddConnectionWizard_Same_Name_WindowTitle", Culture); }
        }

        /// <summary>Looks up a localized string similar to Add Connection</summary>
        internal static string AddConnectionWizard_WindowTitle
        {
            get { return ResourceManager.GetString("AddConnectionWizard_WindowTitle", Culture); }
        }

        /// <summary>Looks up a localized string similar to Connections</summary>
        internal static string AdvancedConfiguration_Header
        {
            get { return ResourceManager.GetString("AdvancedConfiguration_Header", Culture); }
        }

        /// <summary>Looks up a localized string similar to {0} connections</summary>
        internal static string AdvancedConfiguration_StatusBar_ActiveConnectionsCount
        {
            get { return ResourceManager.GetString("AdvancedConfiguration_StatusBar_ActiveConnectionsCount", Culture); }
        }

        /// <summary>Looks up a localized string similar to {0} connection</summary>
        internal static string AdvancedConfiguration_StatusBar_ActiveConnectionsCountOneConnection
        {
            get { return ResourceManager.GetString("AdvancedConfiguration_StatusBar_ActiveConnectionsCountOneConnection", Culture); }
        }

        /// <summary>Looks up a localized string similar to Add...</summary>
        internal static string ButtonAdd
        {
            get { return ResourceManager.GetString("ButtonAdd", Culture); }
        }

        /// <summary>Looks up a localized string similar to Add a new connection</summary>
        internal static string ButtonAddToolTip
        {
            get { return ResourceManager.GetString("ButtonAddToolTip", Culture); }
        }

        /// <summary>Looks up a localized string similar to Move the selected connection down</summary>
        internal static string ButtonDownToolTip
        {
            get { return ResourceManager.GetString("ButtonDownToolTip", Culture); }
        }

        /// <summary>Looks up a localized string similar to Edit...</summary>
        internal static string ButtonModify
        {
            get { return ResourceManager.GetString("ButtonModify", Culture); }
        }

        /// <summary>Looks up a localized string similar to Edit the selected connection</summary>
        internal static string ButtonModifyToolTip
        {
            get { return ResourceManager.GetString("ButtonModifyToolTip", Culture); }
        }

        /// <summary>Looks up a localized string similar to Read the selected connection's device again</summary>
        internal static string ButtonRefreshToolTip
        {
            get { return ResourceManager.GetString("ButtonRefreshToolTip", Culture); }
        }

        /// <summary>Looks up a localized string similar to Remove</summary>
        internal static string ButtonRemove
        {
            get { return ResourceManager.GetString("ButtonRemove", Culture); }
        }

        /// <summary>Looks up a localized string similar to Remove the selected connection</summary>
        internal static string ButtonRemoveToolTip
        {
            get { return ResourceManager.GetString("ButtonRemoveToolTip", Culture); }
        }

        /// <summary>Looks up a localized string similar to Move the selected connection up</summary>
        internal static string ButtonUpToolTip
        {
            get { return ResourceManager.GetString("ButtonUpToolTip", Culture); }
        }

        /// <summary>Looks up a localized string similar to All connections known to Fuse, in the order in which they are used. Select a connection to edit, remove, refresh or move it.</summary>
        internal static string ConnectionManagerOverviewArea
        {
            get { return ResourceManager.GetString("ConnectionManagerOverviewArea", Culture); }
        }

        /// <summary>Looks up a localized string similar to The connections in use and the devices on them. USB connections are shown while a device is attached.</summary>
        internal static string DevicesManagerOverviewArea
        {
            get { return ResourceManager.GetString("DevicesManagerOverviewArea", Culture); }
        }

        /// <summary>Looks up a localized string similar to Active connections</summary>
        internal static string DevicesView_Header
        {
            get { return ResourceManager.GetString("DevicesView_Header", Culture); }
        }

        /// <summary>Looks up a localized string similar to A connection with the same address and port already exists.</summary>
        internal static string ErrorMessage_DuplicateAddressAndPort
        {
            get { return ResourceManager.GetString("ErrorMessage_DuplicateAddressAndPort", Culture); }
        }

        /// <summary>Looks up a localized string similar to A connection with the same port already exists.</summary>
        internal static string ErrorMessage_DuplicatePort
        {
            get { return ResourceManager.GetString("ErrorMessage_DuplicatePort", Culture); }
        }

        /// <summary>Looks up a localized string similar to A parameter value must not contain a space or a colon.</summary>
        internal static string ErrorMessage_InvalidParameterValue
        {
            get { return ResourceManager.GetString("ErrorMessage_InvalidParameterValue", Culture); }
        }

        /// <summary>Looks up a localized string similar to Initializing the user interface...</summary>
        internal static string InitializingMessage_InitializingUserInterface
        {
            get { return ResourceManager.GetString("InitializingMessage_InitializingUserInterface", Culture); }
        }

        /// <summary>Looks up a localized string similar to Edit connection</summary>
        internal static string ModifyConnectionInfoDialog_Title
        {
            get { return ResourceManager.GetString("ModifyConnectionInfoDialog_Title", Culture); }
        }

        /// <summary>Looks up a localized string similar to The connection was changed, but Fuse reported a problem with it. Check the connection's settings.</summary>
        internal static string ModifyConnectionInfoDialog_Message
        {
            get { return ResourceManager.GetString("ModifyConnectionInfoDialog_Message", Culture); }
        }

        /// <summary>Looks up a localized string similar to Remove connection</summary>
        internal static string RemoveConnectionDialog_Title
        {
            get { return ResourceManager.GetString("RemoveConnectionDialog_Title", Culture); }
        }

        /// <summary>Looks up a localized string similar to Do you want to remove the selected connection?</summary>
        internal static string RemoveConnectionDialog_Message
        {
            get { return ResourceManager.GetString("RemoveConnectionDialog_Message", Culture); }
        }

        /// <summary>Looks up a localized string similar to Free</summary>
        internal static string UserFriendlyConnectionState_Free
        {
            get { return ResourceManager.GetString("UserFriendlyConnectionState_Free", Culture); }
        }

        #endregion
    }
}
