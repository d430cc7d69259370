using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
/// <summary>
/// Designed to read a Switch file for the StormData Loader.
/// It'll look something like this: 
/// 
/// [OutFiles | 3 OutFiles]
///     MyModelTotalLoad.out | TempModelTotalLoad.out | SWBModelTotalLoad.out
/// 
/// [RptFiles | 3 RptFiles]
///     MyModelTotalLoad.rpt | TempModelTotalLoad.rpt | SWBModelTotalLoad.rpt
/// 
/// [Models | 3 Models]
///     MyModel | TempModel | SWBModel
/// 
/// [Junctions | 29 Junctions]                                    <-Junctions you want to import
///     J2  J3  JP  Z10  Z11 P10 FS11 P12 P13 P14 J10 P15 J11 P16 P17 FS12 J12 P18 P19 AA12 P20 P21 P22 J13 P23 BB7 BB6 BB9 BB8 BB10
/// 
/// [Links | 26 Links]
///     L1  L10  L11  L12  L13  L14  L15  L16  L17  L18  L2  L19  L20  L21  L22  L23  L24  L25  L3  L4  L5  L6  L7  L8  L9  L26
/// 
/// [Catchments | 24 Catchments]
///     C2  C3  CP  Z71  Z72  Z9  Z7  P7  F9  P8  S1  P9  S2  F10  S3  P9A  F11  S4  P10  S5  P11  S6  P12  CC1  CC2  CC3  CC4
/// 
/// [Options]
///     Header TRUE                                               <-Write header info to the output files at the start of the run
///     IgnoreQuality TRUE
///     System FALSE
///     QOnly FALSE
///     Volumes FALSE
///     XTab FALSE
/// [Events]
///     11/24/2004 11:00:00 AM  11/26/2004 8:00:00 PM
/// 
/// </summary>
namespace NetStorm.DataAccessLayer
{
    /// <summary>
    /// Holds the switches read from a loader settings file. Defaults differ by constructor: without
    /// a file everything is imported; with a file, elements are imported only as listed.
    /// </summary>
    internal class DataLoaderSwitches
    {

        public bool boHeader = false; //Write header info to the output files at the start of the run

        public bool boIgnoreQuality = true;

        public bool boSystem = false;
        public bool boQOnly = false;
        public bool boVolumes = false;
        public bool boXTab = false;
        public bool boImportAllLinks = false;
        public bool boImportAllJunctions = false;
        public bool boImportAllCatchments = false;
        public bool boImportEntireTimeSeries = true;
        public List<string> lstJunctions = new List<string>();
        public List<string> lstLinks = new List<string>();
        public List<string> lstCatchments = new List<string>();
        public List<string> lstEvents = new List<string>();
        public List<string> lstOutFiles = new List<string>();
        public List<string> lstRptFiles = new List<string>();
        public List<string> lstModelNames = new List<string>();
        public List<string> lstGates = new List<string>();

        public bool boOverwrite = true;
        /// <summary>
        /// Lines before the first section header are read as options.
        /// </summary>
        private string sCurrentSection = "[Options]";

        public DataLoaderSwitches()
        {
            boImportAllLinks = true;
            boImportAllJunctions = true;
            boImportAllCatchments = true;
            boImportEntireTimeSeries = true;
        }

        public DataLoaderSwitches(string sElementsFilename)
        {
            boImportAllLinks = false;
            boImportAllJunctions = false;
            boImportAllCatchments = false;
            boImportEntireTimeSeries = true;

            if (File.Exists(sElementsFilename))
            {
                StreamReader sr = new StreamReader(sElementsFilename);
                // The reader is closed even if a line fails to parse.
                try
                {
                    while (sr.EndOfStream == false)
                        ParseLine(sr.ReadLine());
                }
                finally
                {
                    sr.Close();
                    sr = null;
                }
                // "ALL" (any case) counts only as the sole entry in a list. "ALL J2" gives two
                // entries and a selective import. The "ALL" entry stays in the list, so
                // GetAllSettings shows "ALL (1)".
                if (lstLinks.Count == 1 && lstLinks[0].ToUpper() == "ALL") boImportAllLinks = true;
                if (lstJunctions.Count == 1 && lstJunctions[0].ToUpper() == "ALL") boImportAllJunctions = true;
                if (lstCatchments.Count == 1 && lstCatchments[0].ToUpper() == "ALL") boImportAllCatchments = true;
                // A single event line is enough to switch off whole-series import.
                if (lstEvents.Count > 0) boImportEntireTimeSeries = false; else boImportEntireTimeSeries = true;
            }
            else
            {
                //Set all to TRUE
                boImportAllLinks = true;
                boImportAllJunctions = true;
                boImportAllCatchments = true;
                boImportEntireTimeSeries = true;
            }
        }

        /// <summary>
        /// Reads and writes lstOutFiles. The getter puts one name per line. The setter splits on
        /// '|' and drops empty pieces without trimming, so "A | B" gives "A " and " B".
        /// </summary>
        public string InFiles
        {
            get
            {
                string s = "";
                if (lstOutFiles.Count > 0)
                {
                    s = lstOutFiles[0];
                    for (int i = 1; i < lstOutFiles.Count; i++)
                        s += "\r\n" + lstOutFiles[i];
                }
                return s;
            }
            set
            {
                lstOutFiles.Clear();
                foreach (string s in value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    lstOutFiles.Add(s);
            }
        }
        public string RptFiles
        {
            get
            {
                string s = "";
                if (lstRptFiles.Count > 0)
                {
                    s = lstRptFiles[0];
                    for (int i = 1; i < lstRptFiles.Count; i++)
                        s += "\r\n" + lstRptFiles[i];
                }
                return s;
            }
            set
            {
                lstRptFiles.Clear();
                // A null value just leaves the list empty.
                if (value != null)
                {
                    foreach (string s in value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                        lstRptFiles.Add(s);
                }
            }
        }

        public string ModelNames
        {
            get
            {
                string s = "";
                if (lstModelNames.Count > 0)
                {
                    s = lstModelNames[0];
                    for (int i = 1; i < lstModelNames.Count; i++)
                        s += "\r\n" + lstModelNames[i];
                }
                return s;
            }
            set
            {
                lstModelNames.Clear();
                if (value != null)
                {
                    foreach (string s in value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                        lstModelNames.Add(s);
                }
            }
        }
        //[Junctions | 29 Junctions]
        //J2  J3  JP  Z10  Z11 P10 FS11 P12 P13 P14 J10 P15 J11 P16 P17 FS12 J12 P18 P19 AA12 P20 P21 P22 J13 P23 BB7 BB6 BB9 BB8 BB10
        //[Links | 26 Links]
        //L1  L10  L11  L12  L13  L14  L15  L16  L17  L18  L2  L19  L20  L21  L22  L23  L24  L25  L3  L4  L5  L6  L7  L8  L9  L26
        //[Catchments | 24 Catchments]
        //C2  C3  CP  Z71  Z72  Z9  Z7  P7  F9  P8  S1  P9  S2  F10  S3  P9A  F11  S4  P10  S5  P11  S6  P12  CC1  CC2  CC3  CC4
        private void ParseLine(string s)
        {
            // Blank and comment-only lines are skipped before the section check.
            s = StripComment(s);
            if (s.Length == 0) return;
            if (s.StartsWith("["))
            {
                // The whole header line is kept, but only its first four letters matter, so
                // "[Junctions | 29 Junctions]" selects "[JUN". Lines under any other section, such
                // as [OutFiles], [RptFiles] or [Models], are ignored here. Those lists are filled
                // only through the properties.
                sCurrentSection = s;
                return;
            }
            switch (sCurrentSection.ToUpper().Substring(0, 4))
            {
                case "[OPT":
                    // Options are chosen by their first character only, case-sensitive. "header
                    // TRUE" and options with other initials are ignored.
                    switch (s[0])
                    {
                        case 'H':
                            boHeader = GetSwitchValue(s, false);
                            break;
                        case 'I':
                            // This is the only option whose default is true. A bare
                            // "IgnoreQuality" line sets it on, while the other bare names set
                            // theirs off.
                            boIgnoreQuality = GetSwitchValue(s, true);
                            break;
                        case 'S':
                            boSystem = GetSwitchValue(s, false);
                            break;
                        case 'Q':
                            boQOnly = GetSwitchValue(s, false);
                            break;
                        case 'V':
                            boVolumes = GetSwitchValue(s, false);
                            break;

                        case 'X':
                            boXTab = GetSwitchValue(s, false);
                            break;
                    }
                    break;

                case "[JUN":  //[Junctions]
                case "[NOD":  //[Nodes]
                    string[] sb = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < sb.Length; i++)
                    {
                        string sNode = sb[i];
                        // Names are split on tabs, pipes, spaces and commas, and "NONE" in any
                        // case is skipped. Repeats are dropped by case-sensitive comparison, so
                        // "J2" and "j2" are both kept.
                        if (sNode.ToUpper() != "NONE" && (!lstJunctions.Contains(sNode)))
                            lstJunctions.Add(sNode);
                    }
                    break;

                case "[LIN":  //[Links]
                case "[CON":  //[Conduits]
                    string[] sl = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < sl.Length; i++)
                    {
                        string sLink = sl[i];
                        if (sLink.ToUpper() != "NONE" && (!lstLinks.Contains(sLink)))
                            lstLinks.Add(sLink);
                    }
                    break;

                case "[CAT":  //[Catchments]
                case "[SUB":  //[Subbasins]
                    string[] sc = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < sc.Length; i++)
                    {
                        string sCatch = sc[i];
                        if (sCatch.ToUpper() != "NONE" && (!lstCatchments.Contains(sCatch)))
                            lstCatchments.Add(sCatch);
                    }
                    break;

                case "[STO":  //[Storms]
                case "[EVE":  //[Events]
                    // Each event line is stored whole and is split only in GetEventDates.
                    lstEvents.Add(s);
                    break;
                case "[GAT":  //[Gates]
                    string[] sg = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < sg.Length; i++)
                    {
                        string sGate = sg[i];
                        // Gate names are kept in file order, repeats included.
                        if (sGate.ToUpper() != "NONE")
                            lstGates.Add(sGate);
                    }
                    break;
            }
        }
        /// <summary>
        /// Only the first letter of the second token counts: T or Y gives true, F or N gives false.
        /// Anything else, or a missing value, returns boDefault. This is why the "True"/"False"
        /// text written by GetAllSettings reads back correctly.
        /// </summary>
        private bool GetSwitchValue(string s, bool boDefault)
        {
            bool boValue = boDefault;
            string[] st = s.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (st.Length > 1)
            {
                switch (st[1].ToUpper()[0])
                {
                    case 'T':
                    case 'Y':
                        boValue = true;
                        break;
                    case 'F':
                    case 'N':
                        boValue = false;
                        break;
                }
            }
            return boValue;
        }
        /// <summary>
        /// Returns start and end for event i. An index past the list gives a pair of
        /// DateTime.MinValue. Tokens 0 and 1 form the start, and tokens 2 and 3 form the end; with
        /// six tokens (AM/PM markers), tokens 0 to 2 form the start and tokens 3 to 5 the end.
        /// Convert.ToDateTime parses them with the current culture.
        /// </summary>
        public DateTime[] GetEventDates(int i)
        {
            DateTime[] st = new DateTime[2];
            st[0] = DateTime.MinValue;
            st[1] = DateTime.MinValue;
            if (i < lstEvents.Count)
            {
                string[] stt = lstEvents[i].Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (stt.Length >= 6)
                {
                    st[0] = Convert.ToDateTime(stt[0] + " " + stt[1] + " " + stt[2]);
                    st[1] = Convert.ToDateTime(stt[3] + " " + stt[4] + " " + stt[5]);
                }
                else
                {
                    st[0] = Convert.ToDateTime(stt[0] + " " + stt[1]);
                    st[1] = Convert.ToDateTime(stt[2] + " " + stt[3]);
                }
            }
            return st;
        }
        /// <summary>
        /// '!' and ';' both start a comment, and the earlier one wins. "J2 J3 ; x ! y" becomes "J2
        /// J3". When only one is present, Max picks it over the -1 of the other.
        /// </summary>
        private string StripComment(string s)
        {
            string st = s;
            int i1 = -1;
            int i2 = st.IndexOf("!");
            int i3 = st.IndexOf(";");
            if (i2 > -1 && i3 > -1)
                i1 = Math.Min(i2, i3);
            else
                i1 = Math.Max(i2, i3);
            if (i1 >= 0) st = st.Substring(0, i1);
            st = st.Trim();
            return st;
        }
        public void ShowSwitches()
        {
            dlgResults dlg = new dlgResults();
            dlg.Text = "DataLoaderSwitches";
            // The dialog gets a snapshot of the text, so later changes to the switches do not show
            // in it.
            dlg.textBox1.Text = this.GetAllSettings();
            dlg.Show();
        }
        /// <summary>
        /// Builds a readable listing, not a file ParseLine reads back fully. Names are joined by
        /// spaces with no closing line break, RptFiles and model names are left out, and events are
        /// listed only when whole-series import is off.
        /// </summary>
        public string GetAllSettings()
        {
            string s = "";
            s = "\r\n[Options]\r\n";
            s += "Header " + boHeader.ToString() + "\r\n";
            s += "System " + boSystem.ToString() + "\r\n";
            s += "IgnoreQuality " + boIgnoreQuality.ToString() + "\r\n";
            s += "QOnly " + boQOnly.ToString() + "\r\n";
            s += "Volumes " + boVolumes.ToString() + "\r\n";
            s += "XTab " + boXTab.ToString() + "\r\n";
            s += "\r\n[Junctions]\r\n";
            if (boImportAllJunctions == false)
                foreach (string s1 in lstJunctions) s += s1 + " ";
            else
                s += "ALL (" + lstJunctions.Count + ")\r\n";
            s += "\r\n[Links]\r\n";
            if (boImportAllLinks == false)
                foreach (string s1 in lstLinks) s += s1 + " ";
            else
                s += "ALL (" + lstLinks.Count + ")\r\n";
            s += "\r\n[Catchments]\r\n";
            if (boImportAllCatchments == false)
                foreach (string s1 in lstCatchments) s += s1 + " ";
            else
                s += "ALL (" + lstCatchments.Count + ")\r\n";
            s += "\r\n[Events]\r\n";
            if (boImportEntireTimeSeries == false)
                foreach (string s1 in lstEvents) s += s1 + "\r\n";
            s += "\r\n[OUTFiles]\r\n";
            foreach (string s1 in lstOutFiles) s += s1 + "\r\n";
            s += "\r\n[Gates]\r\n";
            foreach (string s1 in lstGates) s += s1 + "\r\n";
            s += "\r\n[Overwrite existing results]\r\n";
            s += boOverwrite.ToString() + "\r\n";
            s += "\r\n";
            return s;
        }
    }
}
