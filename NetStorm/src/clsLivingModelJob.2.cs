/*
 * Stores settings read from "key value" lines in shared static fields for a server, a database and
 * an import path. Lines with fewer than two tokens, and unknown keys, change nothing; a repeated
 * key overwrites the earlier value.
 */
using System;
using System.Runtime;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.IO.Compression;

namespace NetStorm
{
    public static class clsLivingModelJob
    {
        public static string sServer;
        public static string sDatabase;
        public static string sSWMM5OUT;

        public static void ParseLine(string sLine)
        {        
            // A token is a run of characters other than whitespace and quotes, or a double- or
            // single-quoted string; the stored match keeps its quotes, so Server "my host" saves
            // "my host" quote marks included.
            string strValues_Char = "[^\\s\"\']+|\"([^\"]*)\"|'([^']*)'";

            MatchCollection colMatch;
            colMatch = Regex.Matches(sLine, strValues_Char);
            if (colMatch.Count > 1 )
            {
                // Keys match case-insensitively, and tokens after the second are ignored.
                switch (colMatch[0].ToString().ToUpper() )
                {                   
                    case "SERVER":
                        sServer = colMatch[1].ToString();
                        break;

                    case "DATABASE":
                        sDatabase = colMatch[1].ToString();
                        break;

                    case "IMPORTSWMM5OUT":
                        sSWMM5OUT = colMatch[1].ToString();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
