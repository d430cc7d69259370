/*
 * Holds a shared settings instance, created once by a static initializer and returned by
 * getSingleObject, exposing a changed flag and a scratch directory path that callers read and
 * write.
 */
namespace NetStorm.AppSettings
{
    public class ApplicationSettings
    {
        private bool appSettingsChanged;
        private string scratchDirectory;

        public bool AppSettingsChanged
        {
            get { return appSettingsChanged; }
            set { appSettingsChanged = value; }
        }

        public string ScratchDirectory 
        { 
            get {return scratchDirectory;}
            set { scratchDirectory = value; }

        }

        public static ApplicationSettings getSingleObject()
        {
            return objAppSetting;
        }

        private static ApplicationSettings objAppSetting = new ApplicationSettings();
    }

}
