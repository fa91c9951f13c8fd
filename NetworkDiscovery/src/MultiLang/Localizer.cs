using System.Text;
using System.Threading;
using System.Reflection;
using System.Globalization;

namespace MultiLang
{
    /// <summary>
    /// Embedded language support: returns localized strings from the resource file.
    /// </summary>
    
    class Localizer
    {
        /// <summary>
        /// Resources are read from NetworkDiscovery.MultiLang in this assembly; renaming the root
        /// namespace breaks every lookup.
        /// </summary>
        private static string RootNamespace = "NetworkDiscovery";

        /// <summary>
        /// These are the cultures the UI offers. ml_UseCulture does not check that a culture is in
        /// this list.
        /// </summary>
        public static string[] SupportedCultures = new string[] { "en", "fi-FI", "es-ES", "pt-PT", "sv-SE", "fr-FR", "it-IT", 
           "de-DE", "nl-NL", "da-DK", "et-EE", "lv-LV", "lt-LT", "pl-PL", "sk-SK", "hu-HU", "ro-RO", "ru-RU", "hr-HR", "zh-CN", "cs-CZ" };

        private static System.Resources.ResourceManager ResMgr;

        static Localizer()
        {
            if (RootNamespace.Length > 0)
                ResMgr = new System.Resources.ResourceManager(RootNamespace + ".MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
            else
                ResMgr = new System.Resources.ResourceManager("MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Sets the culture on the calling thread and as the default for other threads, so
        /// devices built on the receive thread get the same labels.
        /// </summary>
        public static void ml_UseCulture(CultureInfo ci)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
        }

        /// <summary>
        /// Return localized string using its StringID.
        /// </summary>
        /// <param name="StringID">StringID of string resource</param>
        /// <param name="Text">Text of the string in the default language.</param>
        /// <returns>Localized string</returns>
        public static string ml_string(int StringID, string Text)
        {
            return ml_resource(StringID);
        }

        /// <summary>
        /// Return localized string (non-formatted) using its StringID.
        /// </summary>
        /// <param name="StringID">StringID of string resource</param>
        /// <returns>Localized string</returns>
        public static string ml_resource(int StringID)
        {
            // Resource keys are the ID with an underscore prefix, for example 34 becomes "_34".
            return ResMgr.GetString("_" + StringID.ToString());
        }
    }
}
