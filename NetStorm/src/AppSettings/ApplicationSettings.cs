/*
 * Holds process-wide settings in one shared instance, created when the class is first used and
 * handed out by getSingleObject. Its properties only store values, so callers must set
 * AppSettingsChanged themselves when they change a setting.
 */
namespace NetStorm.AppSettings
{
    public class ApplicationSettings
    {
        private static ApplicationSettings objAppSetting = new ApplicationSettings();
        private bool appSettingsChanged;
        public bool AppSettingsChanged
        {
            get
            {
                return appSettingsChanged;
            }
            set
            {
                appSettingsChanged = value;
            }
        }

        private string scratchDirectory;
        public string ScratchDirectory
        {
            get
            {
                return scratchDirectory;
            }
            set
            {
                scratchDirectory = value;
            }
        }

        

        /// <summary>
        /// No constructor is declared, so other instances can still be made; only the one returned
        /// here is shared.
        /// </summary>
        public static ApplicationSettings getSingleObject()
        {
            return (objAppSetting);
        }
    }
}
