/*
 * Splits one script line into a keyword and a value and stores the value in one of three shared
 * static fields. Only the keywords SERVER, DATABASE and IMPORTSWMM5OUT are kept, and each field
 * holds the last value seen for it across calls.
 */
using Microsoft.Win32;
using ADODB;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.Remoting.Messaging;
using Microsoft.VisualBasic;

namespace NetStorm
{
    public static class clsLivingModelJob
    {
        public static string sServer;
        public static string sDatabase;
        public static string sSWMM5OUT;

        public static void ParseLine(string sLine)
        {

            // A token is either a run without whitespace or quotes, or a whole double- or
            // single-quoted span, and the stored value keeps its quotes.
            string sPattern = @"[^\s""']+|""([^""]*)""|'([^']*)'";
            MatchCollection matches = Regex.Matches(sLine, sPattern);
            // Lines with fewer than two tokens, unknown keywords and any tokens after the second
            // change nothing.
            if(matches.Count > 1)
            {
                // Upper-casing makes the keyword case-insensitive, so "server x" sets sServer.
                string sOption = matches[0].ToString().ToUpper();

                switch (sOption)
                {
                    case "SERVER":
                        sServer = matches[1].ToString();
                        break;

                    case "DATABASE":
                        sDatabase = matches[1].ToString();
                        break;

                    case "IMPORTSWMM5OUT":
                        sSWMM5OUT = matches[1].ToString();
                        break;
                }

            }


        }
    }
}
