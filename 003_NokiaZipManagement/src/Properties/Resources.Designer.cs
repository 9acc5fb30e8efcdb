namespace Nokia.ZipManagement.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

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
                        "Nokia.ZipManagement.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to The file '{0}' was not found in the zip archive '{1}'..
        /// </summary>
        internal static string FileNotFoundException_Message
        {
            get { return ResourceManager.GetString("FileNotFoundException_Message", Culture); }
        }
    }
}
