/*
 * Reads a sectioned text settings file into option switches and element-name lists that control
 * what a data load imports, and formats them back as text. The file constructor passes each line
 * to ParseLine. ParseLine strips comments, records section headers in sCurrentSection, and routes
 * each other line to a switch or list by the first four characters of the current section. After
 * the read, a lone ALL entry turns on the matching import-all flag, and any event line turns off
 * whole-series import. GetEventDates later turns a stored event line into a start and end time,
 * and three small EventArgs classes carry counts, text and timestamps to event handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace NetStorm.DataAccessLayer
{
	class DataLoaderSwitches
	{
		/// <summary>
		/// Starts as [Options], so lines before any section header are read as option switches.
		/// ParseLine replaces it with each header line, and every comparison uppercases it, so
		/// headers match in any case.
		/// </summary>
		private string sCurrentSection = "[Options]";
		
		public bool boHeader = false;
		public bool boSystem = false;
		/// <summary>
		/// Defaults to true, unlike the other switches, and ParseLine also passes true as its
		/// fallback, so an "I" line with no recognizable value leaves it true.
		/// </summary>
		public bool boIgnoreQuality = true;
		public bool boQOnly = false;
		public bool boVolumes = false;
		public bool boXTab = false;

		public List<string> lstJunctions = new List<string>();
		public List<string> lstLinks = new List<string>();
		public List<string> lstCatchments = new List<string>();
		/// <summary>
		/// Holds whole event lines as read, not tokens; GetEventDates splits them when asked.
		/// </summary>
		public List<string> lstEvents = new List<string>();
		public List<string> lstOutFiles = new List<string>();
		public List<string> lstRptFiles = new List<string>();
		public List<string> lstModelNames = new List<string>();
		public List<string> lstGates = new List<string>();

		public bool boImportAllLinks = false;
		public bool boImportAllJunctions = false;
		public bool boImportAllCatchments = false;
		public bool boImportEntireTimeSeries = true;
		public bool boOverwrite = true;

		/// <summary>
		/// The setter splits on '|' and drops empty pieces, but the getter joins with CRLF, so
		/// setting "a.out|b.out" reads back as two lines, not the piped text.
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
				string[] split = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string file in split)
				{
					lstOutFiles.Add(file);
				}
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
				// A null value leaves the list cleared.
				if (value != null)
				{
					string[] split = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string filename in split)
					{
						lstRptFiles.Add(filename);
					}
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
					string[] split = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string modname in split)
					{
						lstModelNames.Add(modname);
					}
				}
			}
		}

		private void ParseLine(string s)
		{
			s = StripComment(s);
			if (s.Length > 0)
			{
				if (s.StartsWith("["))
				{
					sCurrentSection = s;
				}
				else if (sCurrentSection.ToUpper().Substring(0,4) == "[OPT")
				{
					// Matching is on the exact first character, so option names must start
					// uppercase: "Header True" sets boHeader, but "header True" is ignored.
					switch (s[0])
					{
						case 'H':
							boHeader = GetSwitchValue(s, false);
							break;
						case 'I':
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
						default:
							break;
					}
				}
				else if (sCurrentSection.ToUpper().Substring(0, 4) == "[JUN" || sCurrentSection.ToUpper().Substring(0, 4) == "[NOD")
				{
					// Items may be separated by tabs, spaces, pipes or commas. NONE in any case is
					// dropped and repeats are kept once, so "J1, J2 J1" yields J1 and J2.
					string[] split = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string item in split)
					{
						if (item.ToUpper() != "NONE")
							if (!lstJunctions.Contains(item)) lstJunctions.Add(item);
					}
				}
				else if (sCurrentSection.ToUpper().Substring(0, 4) == "[CON" || sCurrentSection.ToUpper().Substring(0, 4) == "[LIN")
				{
					string[] split = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string item in split)
					{
						if (item.ToUpper() != "NONE")
							if (!lstLinks.Contains(item)) lstLinks.Add(item);
					}
				}
				else if (sCurrentSection.ToUpper().Substring(0, 4) == "[CAT" || sCurrentSection.ToUpper().Substring(0, 4) == "[SUB")
				{
					string[] split = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string item in split)
					{
						if (item.ToUpper() != "NONE")
							if (!lstCatchments.Contains(item)) lstCatchments.Add(item);
					}
				}
				else if (sCurrentSection.ToUpper().Substring(0, 4) == "[STO" || sCurrentSection.ToUpper().Substring(0, 4) == "[EVE")
				{
					// Event lines are neither tokenized nor deduplicated; the trimmed line is kept
					// for GetEventDates.
					lstEvents.Add(s);
				}
				else if (sCurrentSection.ToUpper().Substring(0, 4) == "[GAT")
				{
					string[] split = s.Split(new char[] { '\t', '|', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string item in split)
					{
						// Unlike the other element lists, gate names are added without the
						// duplicate check, so repeats are kept.
						if (item.ToUpper() != "NONE")
							lstGates.Add(item);
					}
				}
			}
		}
		private bool GetSwitchValue(string s, bool boDefault)
		{
			bool b = boDefault;
			// The value is the second token split on tabs or spaces. Separators in a row count as
			// one.
			string[] split = s.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length > 1)
			{
				string ss = split[1].ToUpper();
				// Only the first letter counts: "Yes", "TRUE" and "y" give true, and "No" and
				// "false" give false. Anything else, such as "1", keeps boDefault, as does a line
				// with only the option name.
				switch (ss[0])
				{
					case 'T':
					case 'Y':
						b = true;
						break;
					case 'F':
					case 'N':
						b = false;
						break;
				}
			}
			return b;
		}
		/// <summary>
		/// Sets every import-all flag, so all elements and the full time series are imported.
		/// </summary>
		public DataLoaderSwitches()//Default to all elements
		{
			boImportAllLinks = true;
			boImportAllJunctions = true;
			boImportAllCatchments = true;
			boImportEntireTimeSeries = true;
		}
		/// <summary>
		/// Import-all flags start false and are set only by a lone ALL entry, while a missing file
		/// switches everything to import-all instead.
		/// </summary>
		public DataLoaderSwitches(string sElementsFilename)
		{
			// Set Defaults
			boImportAllLinks = false;
			boImportAllJunctions = false;
			boImportAllCatchments = false;
			boImportEntireTimeSeries = true;

			// Read Element List
			if (File.Exists(sElementsFilename))
			{ 
				// Read settings file
				StreamReader r = new StreamReader(sElementsFilename);
				try
				{
					while (!r.EndOfStream)
					{
						string s = r.ReadLine();
						ParseLine(s);
					}
				}
				finally
				{
					r.Close();
					r = null;
				}

				// ALL must be the only item: "ALL J5" leaves the flag false with both tokens in
				// the list. When the flag is set, ALL stays in the list, so GetAllSettings reports
				// "ALL (1)".
				if (lstLinks.Count == 1 && lstLinks[0].ToUpper() == "ALL")
				{
					boImportAllLinks = true;
				}

				if (lstJunctions.Count == 1 && lstJunctions[0].ToUpper() == "ALL")
				{
					boImportAllJunctions = true;
				}

				if (lstCatchments.Count == 1 && lstCatchments[0].ToUpper() == "ALL")
				{
					boImportAllCatchments = true;
				}

				// Any line under a section starting [STO or [EVE limits the import to event
				// windows.
				if (lstEvents.Count > 0)
				{
					boImportEntireTimeSeries = false;
				}
			}
			else
			{
				boImportAllLinks = true;
				boImportAllJunctions = true;
				boImportAllCatchments = true;
				boImportEntireTimeSeries = true;
			}
		}

		public DateTime[] GetEventDates(int i)
		{
			// Both dates stay DateTime.MinValue when i is past the last event, marking that no
			// such event exists.
			DateTime[] d = new DateTime[2];
			d[0] = DateTime.MinValue;
			d[1] = DateTime.MinValue;
			if (i < lstEvents.Count)
			{
				string s = (string)lstEvents[i];
				// Each event line needs at least four tokens: start date, start time, end date,
				// end time. For example, "2001-05-01 00:00 2001-05-02 06:00". With six tokens
				// (AM/PM markers), tokens 0 to 2 form the start and tokens 3 to 5 the end. Dates
				// are parsed with the current culture.
				string[] split = s.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (split.Length >= 6)
				{
					d[0] = Convert.ToDateTime(split[0] + " " + split[1] + " " + split[2]);
					d[1] = Convert.ToDateTime(split[3] + " " + split[4] + " " + split[5]);
				}
				else
				{
					d[0] = Convert.ToDateTime(split[0] + " " + split[1]);
					d[1] = Convert.ToDateTime(split[2] + " " + split[3]);
				}
			}
			return d;
		}
		private string StripComment(string s)
		{
			string ret = s;

			int i = -1;
			// The comment starts at the earlier of '!' and ';'. When only one appears, Math.Max
			// picks it because the other is -1. For example, "Header True ; note ! x" becomes
			// "Header True".
			int i1 = ret.IndexOf("!");
			int i2 = ret.IndexOf(";");
			if (i1 > -1 && i2 > -1) i = Math.Min(i1, i2);
			else i = Math.Max(i1, i2);
			if (i >= 0) ret = ret.Substring(0, i);

			ret = ret.Trim();
			return ret;
		}

		public void ShowSwitches()
		{
			// Shows the GetAllSettings report in a dlgResults window titled DataLoaderSwitches.
			dlgResults dlg = new dlgResults();
			dlg.Text = "DataLoaderSwitches";
			dlg.textBox1.Text = GetAllSettings();
			dlg.Show();
		}

		public string GetAllSettings()
		{
			string sAll = "";

			sAll = "\r\n[Options]\r\n";
			sAll += "Header " + boHeader.ToString() + "\r\n";
			sAll += "System " + boSystem.ToString() + "\r\n";
			sAll += "IgnoreQuality " + boIgnoreQuality.ToString() + "\r\n";
			sAll += "QOnly " + boQOnly.ToString() + "\r\n";
			sAll += "Volumes " + boVolumes.ToString() + "\r\n";
			sAll += "XTab " + boXTab.ToString() + "\r\n";

			sAll += "\r\n[Junctions]\r\n";
			// With import-all on, the report shows ALL and the list size instead of names;
			// otherwise names go space-separated on one line, and the next header's leading CRLF
			// ends it.
			if (boImportAllJunctions)
			{
				sAll += "ALL (" + lstJunctions.Count.ToString() + ")\r\n";
			}
			else
			{
				foreach (string s in lstJunctions) sAll += s + " ";
			}

			sAll += "\r\n[Links]\r\n";
			if (boImportAllLinks)
			{
				sAll += "ALL (" + lstLinks.Count.ToString() + ")\r\n";
			}
			else
			{
				foreach (string s in lstLinks) sAll += s + " ";
			}

			sAll += "\r\n[Catchments]\r\n";
			if (boImportAllCatchments)
			{
				sAll += "ALL (" + lstCatchments.Count.ToString() + ")\r\n";
			}
			else
			{
				foreach (string s in lstCatchments) sAll += s + " ";
			}

			sAll += "\r\n[Events]\r\n";
			// The Events section is left empty whenever whole-series import is on.
			if (boImportEntireTimeSeries)
			{
			}
			else
			{
				foreach (string s in lstEvents) sAll += s + "\r\n";
			}

			sAll += "\r\n[OUTFiles]\r\n";
			foreach (string s in lstOutFiles) sAll += s + "\r\n";

			sAll += "\r\n[Gates]\r\n";
			foreach (string s in lstGates) sAll += s + "\r\n";

			// boOverwrite is reported here but never set by parsing, so it shows its initial value
			// of true unless a caller changed it.
			sAll += "\r\n[Overwrite existing results]\r\n";
			sAll += boOverwrite.ToString() + "\r\n";
			return sAll + "\r\n";
		}
	}

	/// <summary>
	/// Carries a record count, text and a timestamp to event handlers; like the two classes below
	/// it, it holds data only.
	/// </summary>
	public class BufferFlushedEventArgs : EventArgs
	{
		public int NumRecs { get; set; }
		public string Text { get; set; }
		public DateTime DayTime { get; set; }
	}
	public class ProgressMadeEventArgs : EventArgs
	{
		public int TotalRecs { get; set; }
		public int CurrentRecno { get; set; }
		public string Text { get; set; }
		public DateTime DayTime { get; set; }
	}
	public class DoneEventArgs : EventArgs
	{
		public int TotalRecs { get; set; }
		public string Text { get; set; }
		public DateTime DayTime { get; set; }
	}
}
