using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows.Forms;

namespace NetStorm
{
    /// <summary>
    ///     Saving and Retrieving Settings from Registry
    /// </summary>
    public class RegistryHelper
    {
       

        /// <summary>
        ///     Based on the Section, returns it in the Correct format
        /// </summary>
        /// <param name="sSect" >Section to Return</param>
        /// <returns> Section name based on Registry key</returns>
        private static string FormRegKey(string sSect)
        {
            return sSect; // return in same format as VB6
        }

        /// <summary>
        ///     Holds the version independent Key
        /// </summary>
        private static RegistryKey VersionIndependentRegKey
        {
            // Each access opens a new key handle; callers here read it repeatedly and never close
            // it.
            get
            {
                // UserAppDataRegistry returns:
                // HKEY_CURRENT_USER\Software\CompanyName\ProductName\ProductVersion
                // Need to convert this to:
                // HKEY_CURRENT_USER\Software\CompanyName\ProductName
                string strRegistryKey = Application.UserAppDataRegistry.Name;
                string strIndependantRegistryKey = strRegistryKey.Substring(0,
                    strRegistryKey.LastIndexOf(@"\"));
                // The name starts with "HKEY_CURRENT_USER\", which is removed because OpenSubKey
                // on CurrentUser expects a relative path. Opened writable so sections can be
                // created and deleted.
                return Registry.CurrentUser.OpenSubKey(strIndependantRegistryKey.Substring(
                    strIndependantRegistryKey.IndexOf(@"\") + 1), true);
            }
        }

        /// <summary>
        ///     Deletes the entire Settings Section
        /// </summary>
        /// <param name="Sections">Sections to delete</param>
        /// <returns>true</returns>
        public static bool DeleteSetting(string[] Sections)
        {
            // Handle all subkeys of VersionIndependentRegKey
            string[] sKeyNames = VersionIndependentRegKey.GetSubKeyNames();

            // Sections that do not exist are skipped, so DeleteSubKey never throws for a missing
            // section; a section that still has subkeys of its own makes it throw.
            for (int iLoop = 0; iLoop < Sections.Count(); iLoop++)
            {
                string sSect = FormRegKey(Sections[iLoop]);

                if (sKeyNames.Contains(sSect))
                {
                    VersionIndependentRegKey.DeleteSubKey(sSect);
                }
            }

            // Always true; failures surface as exceptions rather than a false result.
            return true; // no errors occured
        }

        /// <summary>
        ///     Saves or creates a Setting.  The Section and then The Key pair
        /// </summary>
        /// <param name="Section">String</param>
        /// <param name="Key">String</param>
        /// <param name="Setting">Setting to Save</param>
        /// <remarks>There is no Return Value</remarks>
        public static void SaveSetting(string Section, string Key, string Setting)
        {
            string sSect = FormRegKey(Section);
            RegistryKey regkey;

            // Creates the section if missing, or opens it for writing if it exists.
            regkey = VersionIndependentRegKey.CreateSubKey(sSect);

            if (regkey == null)
            {
                return;
            }

            try
            {
                // A null setting leaves any stored value unchanged rather than erasing it.
                if (Setting != null)
                {
                    regkey.SetValue(Key, Setting);
                }
            }
            catch
            {
                // Write errors are swallowed; the finally block still closes the key.
                return;
            }
            finally
            {
                // force close, even if error occurs.
                regkey.Close();
            }
        } // SaveSetting ()

        /// <summary>
        ///     Returns a Setting as a String
        /// </summary>
        /// <param name="Section">String</param>
        /// <param name="Key">String</param>
        /// <param name="Default">Value returned if the setting is not found</param>
        public static string GetSetting(string Section, string Key, string Default)
        {
            string Retval = string.Empty;

            // Null becomes "" so the method never returns null.
            if (Default == null) Default = ""; // Fix for Null Default value to ""

            // form the subkeystring
            string sSect = FormRegKey(Section);

            // open subkey
            RegistryKey regkey = VersionIndependentRegKey.OpenSubKey(sSect);
            if (regkey != null)
            {
                // Default also covers a missing value, but a present non-string value still
                // reaches the checks below.
                object regkeyobject = regkey.GetValue(Key, Default);
                regkey.Close();

                if (regkeyobject != null)
                {
                    // Non-string values such as DWORD or binary are treated as empty and so fall
                    // back to Default.
                    if (regkeyobject is string)
                    {
                        Retval = (string)regkeyobject;
                    }
                    else
                    {
                        Retval = "";
                    }
                }
                else
                {
                    Retval = "";
                }
            }

            // If the value is not found, return the default.
            if (Retval == "")
            {
                // An empty stored string cannot be read back; it always yields Default.
                Retval = Default;
            }

            return Retval;
        }
    }
}
