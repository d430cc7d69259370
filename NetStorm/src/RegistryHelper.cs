using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace NetStorm
{
    /// <summary>
    /// Settings live under the parent of the per-user application key, so all versions share them.
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// Returns the registry section name
        /// </summary>
        private static string FormRegKey(string sSect)
        {
            return sSect;
        }

        /// <summary>
        /// Return the current user's registry key for the application, independent of version
        /// </summary>
        private static RegistryKey VersionIndependentRegKey
        {
            get
            {
                // Example: HKEY_CURRENT_USER\Software\A\B\1.0 becomes Software\A\B; the hive is
                // dropped because OpenSubKey is relative to CurrentUser. Each access opens a new
                // writable key.
                string path = Application.UserAppDataRegistry.Name;
                path = path.Substring(0, path.LastIndexOf("\\"));
                return Registry.CurrentUser.OpenSubKey(path.Substring(path.IndexOf("\\") + 1), true);
            }
        }

        /// <summary>
        ///  Parallels the DeleteSetting VB built-in function.
        /// </summary>
        public static bool DeleteSetting(string[] Sections)
        {
            string[] rkeys = VersionIndependentRegKey.GetSubKeyNames();

            var count = Sections.Count();
            for (int i = 0; i < count; i++)
            {
                //That's a key
                string sSect = FormRegKey(Sections[i]);
                // Only existing subkeys are deleted; DeleteSubKey throws if one has children.
                // Always returns true.
                if (rkeys.Contains(sSect))
                {
                    //If it's present, delete it
                    VersionIndependentRegKey.DeleteSubKey(sSect);
                }
            }
            //No errors
            return true;
        }

        /// <summary>
        /// Parallels the SaveSetting built-in VB function.
        /// </summary>
        public static void SaveSetting(string Section, string Key, string Setting)
        {
            // Concatenate main section name to specific section name
            string sSect = FormRegKey(Section);
            // Now create or open section
            RegistryKey sKey = VersionIndependentRegKey.CreateSubKey(sSect);
            if (sKey == null)
            {
                //VB would raise an error here
                return;
            }
            try
            {
                //Write setting
                if (Setting != null)
                {
                    // A null setting still creates the section key but writes nothing.
                    sKey.SetValue(Key, Setting);
                }

                //Return from function
                return;

            }
            catch
            {
                //VB would raise an error here
                return;
            }
            //Close registry
            finally
            {
                // Runs on every path, including after a swallowed SetValue error.
                sKey.Close();
            }
        }

        /// <summary>
        /// Parallels the GetSetting built-in VB function, with added Default return parameter.
        /// </summary>
        public static string GetSetting(string Section, string Key, string Default = null)
        {
            // Set default return value, -- added a "return" variable in place of "Default" keyword here to work for C#
            string returnValue = string.Empty;
            if (Default == null)
                Default = "";

            // Concatenate main section name to specific section name
            string sSect = FormRegKey(Section);

            // Open Registry Section
            RegistryKey sKey = VersionIndependentRegKey.OpenSubKey(sSect);
            if (sKey != null)
            {
                object val = sKey.GetValue(Key, Default);
                sKey.Close();
                if (val != null) 
                { 
                    // Non-string values such as DWORD read as empty.
                    if (!(val is string))
                    {
                        returnValue = "";
                    }
                    else
                    {
                        returnValue = (string)val;
                    }
                }
                else
                {
                    returnValue = "";
                }
            }
            // A stored empty string cannot be told from a missing one; both return Default.
            if (returnValue == "")
            {
                returnValue = Default;
            }
            return returnValue;
        }
    }
}
