using System.Configuration;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// How the designer presents itself to its user.
    /// </summary>
    public static class Personalization
    {
        static readonly bool developermode = bool.TryParse(ConfigurationManager.AppSettings["DeveloperMode"], out bool value) && value;

        /// <summary>
        /// Developer mode shows internal names and the engine's settings; the application
        /// configuration turns it on with the appSettings key "DeveloperMode" set to true.
        /// </summary>
        public static bool DeveloperMode
        {
            get { return developermode; }
        }
    }
}
