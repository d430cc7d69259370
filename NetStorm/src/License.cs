using System;
using System.ComponentModel;
using System.Windows.Forms;
using NetStorm.FacadeObjects;

namespace NetStorm
{
    /// <summary>
    /// Registration check. A response code is kept in the registry under Options, and the
    /// registration number the user enters must equal the one GetRegNum derives from it.
    /// </summary>
    public static class License
    {
        /// <summary>
        /// The number is the product of the square roots of each character's code, minus 140000,
        /// rounded by Convert.ToInt32 (halves go to the even neighbour). An empty code gives 1 -
        /// 140000 = -139999. A result outside the int range throws OverflowException, and a null
        /// regcode throws before the loop.
        /// </summary>
        public static string GetRegNum( string regcode)
        {
            regcode.ToCharArray();
            double tNum = 1;
            int regnum;

            foreach(char c in regcode)
            {
                tNum *= Math.Pow((int) c, .5);
            }

            regnum = Convert.ToInt32(tNum - 140000);

            return (regnum.ToString());
        }   //  getRegNum

        /// <summary>
        /// Random.Next excludes its upper bound, so letters run 'A'..'Y' and digits '0'..'8'. The
        /// code is always six characters: three letters, a space and two digits, e.g. "KQD 47".
        /// </summary>
        public static string GenerateRegCode()
        {
            string strLicCode = "";
            Random objRand = new Random();

            // Get letter portion
            for (int i = 1; i <= 3; i++)
            {
                strLicCode = strLicCode + Convert.ToChar(Convert.ToInt32
                        (objRand.Next(65, 90))).ToString();
            }

            // Get numbers portion
            strLicCode = strLicCode + " " + Convert.ToChar(objRand.Next(48, 57)).ToString()
                                        + Convert.ToChar(objRand.Next(48, 57)).ToString();
            return strLicCode;
        }   //  Generate_RegCode

        /// <summary>
        /// IsLicensed is most commonly called for the time series import (to see if the user is licensed
        /// to view large sets of data).  It may also be called for Analysis and for SWMM writing of
        /// simulation results.  If the registration number (as saved in the Registry under Options) matches
        /// the response code provided, then IsLicensed returns true.  Otherwise, the user is asked to enter 
        /// the registration number and the registration number in the Registry is set.  If the registration
        /// matches the response code, then IsLicensed is true, otherwise, the user is notified that the
        /// size of their import/analysis is larger than allowed by their registration number.
        /// </summary>
        public static bool IsLicensed(String AnalysisType)
        {
            string strResponseCode = string.Empty;
            string strRegistrationNum = string.Empty;
            string genResponseCode = "";
            DialogResult iReturn;

            bool bReturn = true;

            // A fresh code is generated on every call. It is only used as the default when no
            // ResponseCode is stored yet.
            genResponseCode = GenerateRegCode();

            strResponseCode = RegistryHelper.GetSetting("Options", "ResponseCode", genResponseCode);
            string strRegNum = GetRegNum(strResponseCode);

            strRegistrationNum = RegistryHelper.GetSetting("Options", "RegistrationNumber", "0");
            // Compared as strings, so a number typed with spaces or leading zeros does not match.
            if (strRegNum != strRegistrationNum)
            { 
                // Saved before prompting so the same response code is shown next time, and a
                // number obtained for it stays valid.
                RegistryHelper.SaveSetting("Options", "ResponseCode", strResponseCode);

                // strRegistrationNum is passed by ref. On return it holds what the user typed,
                // which is what the check below compares.
                iReturn = NetStorm.FacadeObjects.DisplayData.InputBox("NetSTORM", AnalysisType + " of large files is for authorized users only. "
                                        + "Obtain a registration number for response code " + strResponseCode + " and enter here", ref strRegistrationNum);

                if (iReturn == DialogResult.OK)
                {
                    if (strRegNum == strRegistrationNum)
                    {
                        //Store the regno
                        RegistryHelper.SaveSetting("Options", "RegistrationNumber", strRegistrationNum);
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                        MessageBox.Show("Invalid registration code. Obtain valid code " + "or run with smaller dataset\n" + strResponseCode, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else if (iReturn == System.Windows.Forms.DialogResult.Cancel)
                {
                    bReturn = false;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Variant keyed on a serial from RandomSNKGenerator. The stored registration number must
        /// equal the response code exactly, with no derivation step, and the user is never
        /// prompted.
        /// </summary>
        public static bool IsLicensedSNK(String AnalysisType)
        {
            bool bRet = true;

            string strResponseCode = string.Empty;
            string strRegistrationNum = string.Empty;

            strResponseCode = RegistryHelper.GetSetting("Options", "ResponseCode", RandomSNKGenerator.GetSerialKeyAlphaNumaric(SNKeyLength.SN16));
            strRegistrationNum = RegistryHelper.GetSetting("Options", "RegistrationNumber", "0");

            if (strResponseCode != strRegistrationNum)
            {
                // Saved so the same serial is shown on later runs.
                RegistryHelper.SaveSetting("Options", "ResponseCode", strResponseCode);

                if (strResponseCode == strRegistrationNum)
                {
                    //Store the regno
                    RegistryHelper.SaveSetting("Options", "RegistrationNumber", strRegistrationNum);
                }
                else
                {
                    bRet = false;
                    MessageBox.Show("Invalid registration code. Obtain valid code " + "or run with smaller dataset\n" + strResponseCode, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            return bRet;
        }
    }
}
