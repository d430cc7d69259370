/*
 * Drives the SWMM Reporter menu screens through the main window with the Screens helper: it fills
 * their file dialogs or sets their controls, presses their buttons, then reads back controls,
 * settings and the tab-separated files they write beside the database path. Screens, Setting and
 * KeepDatabasePath are disposables, so each test scopes the registry settings and the shared
 * Global.DB_SWMMReport it changes to its using block. Rule tests reach private readers and fields
 * by reflection and pass the same arguments the screens pass. Where a screen reaches the database
 * host it throws, and the test checks what was written before that point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NetStorm.Tests
{
    /// <summary>
    /// The SWMM Reporter screens up to the database (MS Access / SQL Server, absent here), and the
    /// rules their readers rest on. The gage data reader is modal in the program, so it is made and
    /// shown as its menu handler makes it, but non-modal; its file list comes from an open-file
    /// dialog, so a preview is run as Browse runs it once the dialog has given the file. The ICM
    /// screen's file sets come from a dialog too, and are made as its pick makes them.
    /// </summary>
    public class SWMMReporterScreenTests
    {
        // ---------------------------------------------------------------- screens

        [Fact]
        public void SelectCSReporterDatabaseSavesThePickedFileForTheScreensThatReadIt()
        {
            // The saved database setting starts empty for this block, and KeepDatabasePath puts
            // Global.DB_SWMMReport back afterwards, because the pick below changes both.
            using (Screens screens = new Screens())
            using (Screens.Setting("CS Reporter", "SWMMDB", ""))
            using (KeepDatabasePath())
            {
                // An empty file gives the dialog a real path to accept.
                string db = screens.File("Trial.accdb", "");
                // Mono's open-file dialog is a form: its file name box is the editable combo box.
                Form dialog = Screens.Modal(() => screens.Click("SWMM Reporter", "Select CS Reporter Database"), f => f.Text == Global.TitleDialogSelectDB, f =>
                {
                    // Single throws unless exactly one editable combo box exists, so a changed
                    // dialog layout fails here rather than typing into the wrong box.
                    f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = db;
                    // Pressing Open ends the modal dialog with the typed name, which returns
                    // control to the menu handler.
                    f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });

                // Modal hands back the form it matched by title, so this shows that the menu item
                // really opened the select-database dialog.
                Assert.NotNull(dialog);
                // The pick is stored in the registry and in the shared global, and the two must
                // agree.
                Assert.Equal(db, RegistryHelper.GetSetting("CS Reporter", "SWMMDB"));
                Assert.Equal(db, Global.DB_SWMMReport);
                // The CSV export screen reads the saved path when it opens, which shows that the
                // pick reaches the other screens.
                frmCSPlotterReadICM2 frm = screens.Open<frmCSPlotterReadICM2>("SWMM Reporter", "Read ICM .CSV output");
                Assert.Equal(db, Screens.Find<TextBox>(frm, "textBoxDatabase").Text);
            }
        }

        [Fact]
        public void RaingageReaderPreviewsARainFileAndFindsItsColumns()
        {
            // Rain mode is set before the form is shown, so the rain titles and defaults below
            // come from Load.
            using (Screens screens = new Screens())
            using (frmReadGageData frm = OpenGageReader(screens, "Rain"))
            {
                // Each row is split on spaces into G1, year, month, day, hour, minute and value,
                // so the date spans fields 2 to 6.
                Preview(frm, screens.File("rain.txt",
                    "G1 2020 01 02 10 00 0.12",
                    "G1 2020 01 02 10 15 0.05"));

                Assert.Equal("Read Raingage Data", frm.Text);
                Assert.Equal("Rain Gages and Hydrographs in same file", Screens.Find<RadioButton>(frm, "radioButtonData").Text);
                // In Rain mode the data option is checked from the start, whereas in Flow mode the
                // header option is.
                Assert.True(Screens.Find<RadioButton>(frm, "radioButtonData").Checked);
                Assert.Equal(new[] { "RainGageName", "DateTime", "Inches" }, Columns(frm));
                // The year-first date fields are joined as year/month/day hour:minute into one
                // DateTime cell, and the station is moved to the first column.
                Assert.Equal(new[]
                {
                    new[] { "G1", "2020/01/02 10:00", "0.12" },
                    new[] { "G1", "2020/01/02 10:15", "0.05" },
                }, Rows(frm));
                Assert.True(Screens.Find<Panel>(frm, "panelColumns").Visible);
                // Worked from the first row: G1 is field 1, the year starts the date at field 2,
                // and 0.12 is field 7.
                Assert.Equal(new[] { 1, 2, 7 }, DetectedColumns(frm));
                // The count covers preview rows only; comment lines are not counted.
                Assert.Equal("Read 2 rows.", Screens.Find<Label>(frm, "labelStatus").Text);
            }
        }

        [Fact]
        public void GageDataReaderPreviewsAFlowFileUnderTheStationOfItsComment()
        {
            using (Screens screens = new Screens())
            using (frmReadGageData frm = OpenGageReader(screens, "Flow"))
            {
                // Flow mode opens on the header option, so it is switched to data before the
                // preview to make Preview pass DataText.
                Assert.True(Screens.Find<RadioButton>(frm, "radioButtonHeader").Checked);
                Screens.Find<RadioButton>(frm, "radioButtonData").Checked = true; // "Gage Hydrographs"
                // The rows carry no station, so the comment line's word after Station, F7, is the
                // only name available; the text after the following space is dropped.
                Preview(frm, screens.File("flow.txt",
                    "; Flow meter at Station F7 & upstream",
                    "01/02/2020 10:00 3.5",
                    "01/02/2020 10:15 4.25"));

                Assert.Equal("Read Gage Data", frm.Text);
                Assert.Equal(new[] { "GageName", "DateTime", "Value" }, Columns(frm));
                // Here the date keeps the form it is written in, unlike the year-first fields of
                // the rain test.
                Assert.Equal(new[]
                {
                    new[] { "F7", "01/02/2020 10:00", "3.5" },
                    new[] { "F7", "01/02/2020 10:15", "4.25" },
                }, Rows(frm));
                // The station comes from a comment, so the ID box is shown with it for the user to
                // check or change.
                Assert.True(Screens.Find<TextBox>(frm, "textBoxID").Visible);
                Assert.Equal("F7", Screens.Find<TextBox>(frm, "textBoxID").Text);
                // No column numbers are offered when the station does not come from a data column.
                Assert.False(Screens.Find<Panel>(frm, "panelColumns").Visible);
                Assert.Equal("Read 2 rows.", Screens.Find<Label>(frm, "labelStatus").Text);
            }
        }

        [Fact]
        public void ReadSWMMBinaryOutputRunsTheEngineOnTwoOutFilesBesideTheDatabase()
        {
            // The database path points into a db subfolder, which is where the engine is told to
            // write. The element-list folder settings are emptied for this block.
            using (Screens screens = new Screens())
            using (Screens.Setting("CS Reporter", "SWMMDB", Path.Combine(screens.Dir, "db", "CSReporter.accdb")))
            using (Screens.Setting("ReadSWMMOUTElementList", "ReadSWMMOUTElementListFolder", ""))
            using (Screens.Setting("ReadSWMMOUTOverWrite", "ReadSWMMOUTElementListFolder", ""))
            {
                // The folder must exist before the run, but the database file itself is never
                // created.
                string db = Directory.CreateDirectory(Path.Combine(screens.Dir, "db")).FullName;
                frmCSPlotterReadSWMMOUT frm = screens.Open<frmCSPlotterReadSWMMOUT>("SWMM Reporter", "Read SWMM Binary Output");
                ListBox files = Screens.Find<ListBox>(frm, "lstInputFiles");
                // The input files are added straight to the list, in place of the screen's own
                // file dialog.
                string a = screens.File("a.out", "a"), b = screens.File("b.out", "b");
                files.Items.AddRange(new object[] { a, b });
                // The element list names sections in brackets, each followed by its element IDs.
                frm.txtElemList.Text = screens.File("elements.dat", "[NODE_W]", "J1", "[LINK_Q]", "C1");
                // Checking overwrite is what makes the call below carry Overwrite=1.
                Screens.Find<CheckBox>(frm, "chkOverwrite").Checked = true;
                // btnRead starts a background worker, so the test polls for its output rather than
                // reading it at once.
                Screens.Press(frm, "btnRead");
                // The engine runs on a background worker; its completion writes Catchment.txt.
                WaitFor(() => File.Exists(Path.Combine(db, "Catchment.txt")));

                // The line records the engine call's arguments: the element-list path, each input
                // file followed by a bar (the last one as well), the database folder as outdir,
                // and the overwrite flag.
                string note = "NSCore stand-in: READSWMM5(list=" + frm.txtElemList.Text + ", files=" + a + "|" + b + "|, outdir=" + db + ", Overwrite=1)";
                Assert.Equal(new[] { note }, File.ReadAllLines(Path.Combine(db, "Junction.txt")));
                Assert.Equal(new[] { note }, File.ReadAllLines(Path.Combine(db, "Conduit.txt")));
                // ReadAllLines giving one empty string means the file holds just a line break, not
                // nothing; this is the completion's mark that the test waits for.
                Assert.Equal(new[] { "" }, File.ReadAllLines(Path.Combine(db, "Catchment.txt")));
                // The engine's progress callback; the completion stops at the Access macro before
                // it would say whether the results loaded.
                Assert.Equal("NSCore stand-in: READSWMM5", screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void ReadICMCsvOutputWritesCatchmentAndConduitRowsBesideTheDatabaseAndStopsAtTheJunctionInverts()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("CS Reporter", "SWMMDB", Path.Combine(screens.Dir, "db", "CSReporter.accdb")))
            using (KeepDatabasePath())
            {
                // The CSV rows are written into this folder, beside the configured database path.
                string db = Directory.CreateDirectory(Path.Combine(screens.Dir, "db")).FullName;
                // Only the depnod file is picked; the link files of the run are found from its
                // name.
                string depnod = WriteIcmRun(screens);
                frmCSPlotterReadICM2 frm = screens.Open<frmCSPlotterReadICM2>("SWMM Reporter", "Read ICM .CSV output");
                // The database box is filled from the setting when the screen opens.
                Assert.Equal(Path.Combine(db, "CSReporter.accdb"), Screens.Find<TextBox>(frm, "textBoxDatabase").Text);
                // The pick stores the parsed file set in the screen's private list, which the run
                // then reads.
                Pick(frm, depnod);

                // The run throws at the OleDb step. The checks that follow show what was written
                // before it.
                NotImplementedException e = Assert.Throws<NotImplementedException>(() => Screens.Press(frm, "buttonRun"));

                Assert.Contains("OleDb", e.Message);
                // The run leaves the saved setting and the shared global path as they were.
                Assert.Equal(Path.Combine(db, "CSReporter.accdb"), RegistryHelper.GetSetting("CS Reporter", "SWMMDB"));
                Assert.Equal(Path.Combine(db, "CSReporter.accdb"), Global.DB_SWMMReport);
                // The catchment file gets a single placeholder row, tagged with run name Run1
                // taken from the file names.
                Assert.Equal(new[] { "id\tdummy\t0\t0\tid\tRun1" }, File.ReadAllLines(Path.Combine(db, "Catchment.txt")));
                // Each CSV time row is spread into one row per link column: link, time, flow,
                // velocity, depth, an empty field and the run. The Seconds column is dropped, and
                // with the default unit the flow keeps its written value, so 1.5 stays 1.5.
                Assert.Equal(new[]
                {
                    "C1\t01/02/2020 10:00\t1.5\t0.5\t0.1\t\tRun1",
                    "C2\t01/02/2020 10:00\t2.5\t0.6\t0.2\t\tRun1",
                    "C1\t01/02/2020 10:05\t3\t0.7\t0.3\t\tRun1",
                    "C2\t01/02/2020 10:05\t4\t0.8\t0.4\t\tRun1",
                }, File.ReadAllLines(Path.Combine(db, "Conduit.txt")));
            }
        }

        [Fact]
        public void SWMM5ReportIsWrittenBesideTheDatabaseInCfsAndStopsAtTheAccessMacro()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("CS Reporter", "SWMMDB", Path.Combine(screens.Dir, "db", "CSReporter.accdb")))
            {
                // The report's tables are written into this folder, beside the database path.
                string db = Directory.CreateDirectory(Path.Combine(screens.Dir, "db")).FullName;
                // The four heading lines are repeated under each element block, as a SWMM5 report
                // has them.
                string[] table = { "  ----------", "                            Flow     Depth  Velocity", "  Date        Time", "  ----------" };
                // The report declares CMS flow and holds one table row for link C1 and one for
                // node J1; each block ends with a blank line.
                string rpt = screens.File("run.rpt", new[] { "  EPA STORM WATER MANAGEMENT MODEL", "  Flow Units ............... CMS", "", "  <<< Link C1 >>>" }
                    .Concat(table).Concat(new[] { "  01/02/2020  10:00:00      2.000     0.250       0.500", "", "  <<< Node J1 >>>" })
                    .Concat(table).Concat(new[] { "  01/02/2020  10:00:00      1.000     0.000       0.750", "" }).ToArray());

                // The menu's multi-select dialog is Mono's file dialog form; the Access macro at the
                // end cannot be started here.
                Assert.Throws<PlatformNotSupportedException>(() => Screens.Modal(() => screens.Click("SWMM Reporter", "SWMM5 report / SWMM4 B9 / MOUSE file"), f => f.Text == "Read CS Output", f =>
                {
                    // The same editable combo box and Open button as the database dialog, but in
                    // the multi-select dialog titled Read CS Output.
                    f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = rpt;
                    f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                }));

                // 1 m3/s is 35.31 ft3/s.
                string[] link = File.ReadAllLines(Path.Combine(db, "Conduit.txt")).Single().Split('\t');
                // The flow field (index 2) is left out here and checked on its own below. Depth
                // and velocity are copied as written, followed by a 0 field and the report's file
                // name.
                Assert.Equal(new[] { "C1", "01/02/2020 10:00:00", "0.250", "0.500", "0", "run.rpt" }, link.Where((f, i) => i != 2).Select(f => f.Trim()));
                // Worked: 2.000 m3/s times about 35.31 gives 70.63 to two places.
                Assert.Equal(70.63, double.Parse(link[2]), 2);
                string[] node = File.ReadAllLines(Path.Combine(db, "Junction.txt")).Single().Split('\t');
                Assert.Equal("J1", node[0]);
                // The node's first value, 1.000, becomes 35.31 in the same way.
                Assert.Equal(35.31, double.Parse(node[2]), 2);
                // As with the binary reader, Catchment.txt holds only a line break.
                Assert.Equal(new[] { "" }, File.ReadAllLines(Path.Combine(db, "Catchment.txt")));
            }
        }

        [Fact]
        public void SWMM5OutStatisticsOpensForDailyStatisticsOfConduitsAndJunctions()
        {
            using (Screens screens = new Screens())
            {
                // The screen opens as a child of the main window, with its options at their
                // opening values.
                frmSWMM5OUTStats frm = screens.Open<frmSWMM5OUTStats>("SWMM Reporter", "SWMM5 OUT Statistics");

                Assert.Same(screens.Mdi, frm.MdiParent);
                Assert.True(Screens.Find<RadioButton>(frm, "radioButtonDaily").Checked);
                Assert.True(Screens.Find<CheckBox>(frm, "checkBoxConduits").Checked);
                Assert.True(Screens.Find<CheckBox>(frm, "checkBoxJunctions").Checked);
                // Overwrite and split-by-filename stay disabled until a choice that needs them is
                // made.
                Assert.False(Screens.Find<CheckBox>(frm, "checkBoxOverwrite").Enabled);
                Assert.False(Screens.Find<CheckBox>(frm, "checkBoxSplitbyFilename").Enabled);
            }
        }

        [Fact]
        public void PlotterOpensTitledWithTheDatabaseAndStopsAtTheOleDbHost()
        {
            // Application.ThreadException is static, so this handler catches the exception that
            // the Plotter's Load raises through the message loop.
            Exception reported = null;
            ThreadExceptionEventHandler report = (sender, e) => reported = e.Exception;
            // The handler has to be in place before the screen opens, because Load runs while Open
            // is executing.
            Application.ThreadException += report;
            try
            {
                using (Screens screens = new Screens())
                using (Screens.Setting("CS Reporter", "SWMMDB", Path.Combine(screens.Dir, "CSReporter.accdb")))
                using (Screens.Setting("Options", "ScratchDir", screens.Dir))
                using (KeepDatabasePath())
                {
                    frmNewPlotter frm = screens.Open<frmNewPlotter>("SWMM Reporter", "Plotter");

                    // Under Mono the Load's exception goes to the message loop's handler, where
                    // the program (clsMain) reports it.
                    Assert.IsType<NotImplementedException>(reported);
                    // The failure is at the OleDb host, which the database path cannot reach here.
                    Assert.Contains("OleDb", reported.Message);
                    // Even though Load failed, the title is already the database path and the
                    // output folder comes from the ScratchDir setting.
                    Assert.Equal(Path.Combine(screens.Dir, "CSReporter.accdb"), frm.Text);
                    Assert.Equal(screens.Dir, Screens.Find<TextBox>(frm, "txtOFolder").Text);
                }
            }
            finally
            {
                // The handler is removed in finally so that later tests' exceptions are not
                // captured by this closure.
                Application.ThreadException -= report;
            }
        }

        // ---------------------------------------------------------------- gage data reader rules

        [Theory]
        [InlineData("; Station: G12 & rain", "G12")]
        [InlineData(";\tRain at STATION\tR5", "R5")]
        [InlineData("; Station 7&8", "7")]
        [InlineData("; Exported 2020-01-02", "")]
        public void StationIsTheWordAfterStationInACommentLine(string line, string station)
        {
            // The station is the word after Station in any case, past a colon, space or tab, and
            // it ends at whitespace or an ampersand: Station 7&8 gives 7. A line without Station
            // gives an empty string.
            Assert.Equal(station, frmReadGageData.GetStationNameFromCommentLine(line));
        }

        [Fact]
        public void RainPreviewFindsADateFirstRowsColumnsWithTheStationAfterTheValue()
        {
            using (Screens screens = new Screens())
            using (frmReadGageData frm = OpenGageReader(screens, "Rain"))
            {
                // The date and time take fields 1 and 2, the value field 3 and the station field
                // 4. The row is still shown with the station first.
                Preview(frm, screens.File("rain.txt", "01/02/2020 10:00 0.12 G1"));

                Assert.Equal(new[] { new[] { "G1", "01/02/2020 10:00", "0.12" } }, Rows(frm));
                Assert.Equal(new[] { 4, 1, 3 }, DetectedColumns(frm));
                // The station comes from each row, so no ID box is offered.
                Assert.False(Screens.Find<TextBox>(frm, "textBoxID").Visible);
            }
        }

        [Fact]
        public void RainPreviewFindsTheDateAndTimeAfterALeadingStation()
        {
            using (Screens screens = new Screens())
            using (frmReadGageData frm = OpenGageReader(screens, "Rain"))
            {
                Preview(frm, screens.File("rain.txt", "G1 01/02/2020 10:00 0.12"));

                Assert.Equal(new[] { new[] { "G1", "01/02/2020 10:00", "0.12" } }, Rows(frm));
                // With the station first, the date and time take fields 2 and 3, which pushes the
                // value to field 4.
                Assert.Equal(new[] { 1, 2, 4 }, DetectedColumns(frm));
            }
        }

        [Fact]
        public void RainPreviewGivesRowsWithoutAStationTheStationOfTheCommentAboveThem()
        {
            using (Screens screens = new Screens())
            using (frmReadGageData frm = OpenGageReader(screens, "Rain"))
            {
                // Each comment sets the station for the rows below it until the next comment
                // changes it.
                Preview(frm, screens.File("rain.txt",
                    "; Rain at Station G1",
                    "01/02/2020 10:00 0.12",
                    "01/02/2020 10:15 0.05",
                    "; Station G2",
                    "01/02/2020 10:00 0.30"));

                Assert.Equal(new[] { "G1", "G1", "G2" }, Rows(frm).Select(r => r[0]));
                // ID column 0 means no row column holds the station; the date is field 1 and the
                // value field 3.
                Assert.Equal(new[] { 0, 1, 3 }, DetectedColumns(frm));
                Assert.True(Screens.Find<TextBox>(frm, "textBoxID").Visible);
                // The box shows the last station met, G2, not the first.
                Assert.Equal("G2", Screens.Find<TextBox>(frm, "textBoxID").Text);
                // Two comment lines are skipped, so five lines give three rows.
                Assert.Equal("Read 3 rows.", Screens.Find<Label>(frm, "labelStatus").Text);
            }
        }

        [Fact]
        public void CsvPreviewShowsTheFirstThousandRowsUnderTheHeaderLineWithoutQuotes()
        {
            using (Screens screens = new Screens())
            using (frmReadGageData frm = OpenGageReader(screens, "Rain"))
            {
                // 1001 rows with values 0.000 to 1.000; D3 keeps three digits, so row 0 is 0.000.
                string[] rows = Enumerable.Range(0, 1001).Select(i => "\"G1\",01/02/2020 10:00,0." + i.ToString("D3")).ToArray();
                // The comment line comes before the header, and the header's quotes must be
                // stripped.
                Preview(frm, screens.File("rain.csv", new[] { "; exported", "\"Gage\",\"DateTime\",Inches" }.Concat(rows).ToArray()));

                Assert.Equal(new[] { "Gage", "DateTime", "Inches" }, Columns(frm));
                // The 1000 limit that Preview passes drops the last of the 1001 rows.
                Assert.Equal(1000, Rows(frm).Length);
                Assert.Equal(new[] { "G1", "01/02/2020 10:00", "0.000" }, Rows(frm)[0]);
                // When a header line names the columns, no column numbers are offered.
                Assert.False(Screens.Find<Panel>(frm, "panelColumns").Visible);
                // The status says the limit was hit, rather than giving a row count.
                Assert.Equal("Only read the first 1000 rows.", Screens.Find<Label>(frm, "labelStatus").Text);
            }
        }

        // ---------------------------------------------------------------- ICM CSV rules

        [Fact]
        public void PickingAnyExportOfAnIcmRunNamesItsDepnodAndDownstreamLinkFiles()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("CS Reporter", "SWMMDB", Path.Combine(screens.Dir, "db", "CSReporter.accdb")))
            {
                frmCSPlotterReadICM2 frm = screens.Open<frmCSPlotterReadICM2>("SWMM Reporter", "Read ICM .CSV output");
                // Any export of the run will do, here an upstream-depth link file that need not
                // exist; only its name is parsed.
                Screens.Set(frm, "textBoxCsv", Path.Combine(screens.Dir, "Link_2yr_24h_us_depth.csv"));

                // The screen joins folder and name with a backslash, so the expected paths are
                // built the same way and not with Path.Combine.
                string dir = screens.Dir + "\\";
                // Worked: Link_2yr_24h_us_depth.csv loses the five-character prefix and its
                // suffix, leaving run 2yr_24h. The set is the run, the database folder, the depnod
                // file, then the flow, velocity and depth downstream link files.
                Assert.Equal(new[]
                {
                    "2yr_24h",
                    Path.Combine(screens.Dir, "db"),
                    dir + "Node_2yr_24h_depnod.csv",
                    dir + "Link_2yr_24h_ds_flow.csv",
                    dir + "Link_2yr_24h_ds_vel.csv",
                    dir + "Link_2yr_24h_ds_depth.csv",
                }, frm.FilePathsParse());
            }
        }

        [Fact]
        public void PickingAFileWithoutAnIcmSuffixGivesNoFileSet()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("CS Reporter", "SWMMDB", Path.Combine(screens.Dir, "db", "CSReporter.accdb")))
            {
                // The file exists, but its name carries no export suffix.
                string notes = screens.File("notes.csv", "Run1");
                frmCSPlotterReadICM2 frm = screens.Open<frmCSPlotterReadICM2>("SWMM Reporter", "Read ICM .CSV output");

                // button3 opens the screen's own multi-select dialog, which is matched by its
                // title.
                Screens.Modal(() => Screens.Press(frm, "button3"), f => f.Text == "Select ICM export files", f =>
                {
                    f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = notes;
                    f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });

                // The pick is still shown in the text box even though it gives no file set.
                Assert.Equal(notes, Screens.Find<TextBox>(frm, "textBoxCsv").Text);
                // FilePathsList is private, so it is read by reflection; no set was added for the
                // pick.
                Assert.Empty((List<string[]>)typeof(frmCSPlotterReadICM2).GetField("FilePathsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm));
                // A name shorter than the five-character prefix gives none either.
                Screens.Set(frm, "textBoxCsv", Path.Combine(screens.Dir, "run"));
                // A null from FilePathsParse is what makes the pick skip a file.
                Assert.Null(frm.FilePathsParse());
            }
        }

        [Theory]
        [InlineData("radmgd", 1.5472286522633745)]
        [InlineData("radgpm", 231 / (1728 * 60.0))]
        public void ConduitFlowIsConvertedFromTheChosenCsvUnitToCfs(string unit, double factor)
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("CS Reporter", "SWMMDB", Path.Combine(screens.Dir, "CSReporter.accdb")))
            {
                // Only the three link files are read below; the depnod file is not used.
                WriteIcmRun(screens);
                frmCSPlotterReadICM2 frm = screens.Open<frmCSPlotterReadICM2>("SWMM Reporter", "Read ICM .CSV output");
                // Each unit's radio button is named after the unit, so the theory data picks the
                // control directly.
                Screens.Find<RadioButton>(frm, unit).Checked = true;
                // The paths go in flow, velocity, depth order, and Create makes a new Conduit.txt
                // in the given folder.
                frm.Icm2MdbConduit(screens.Dir, new[] { "ds_flow", "ds_vel", "ds_depth" }.Select(s => Path.Combine(screens.Dir, "Link_Run1_" + s + ".csv")).ToArray(),
                    "Run1", FileMode.Create);

                string[][] rows = File.ReadAllLines(Path.Combine(screens.Dir, "Conduit.txt")).Select(l => l.Split('\t')).ToArray();
                // Flow is multiplied by the unit's factor and written with default formatting. For
                // gpm the factor is 231 cubic inches a gallon over 1728 a cubic foot and 60
                // seconds, so 1.5 becomes about 0.00334.
                Assert.Equal(new[] { 1.5, 2.5, 3, 4 }.Select(v => (v * factor).ToString()), rows.Select(r => r[2]));
                // Velocity and depth are written as they are in the file, whatever the flow unit.
                Assert.Equal(new[] { "0.5", "0.6", "0.7", "0.8" }, rows.Select(r => r[3]));
                Assert.Equal(new[] { "0.1", "0.2", "0.3", "0.4" }, rows.Select(r => r[4]));
            }
        }

        // ---------------------------------------------------------------- plotter rules

        [Fact]
        public void DailyPeakHourRainOfFiveMinuteRainSumsTwelveReadings()
        {
            DateTime start = new DateTime(2020, 1, 2, 10, 0, 0);
            // Thirteen readings, five minutes apart, all on one day from 10:00 to 11:00.
            double[] dates = Enumerable.Range(0, 13).Select(i => start.AddMinutes(5 * i).ToOADate()).ToArray();
            double[] rain = Enumerable.Repeat(0.25, 13).ToArray();

            // The parameter types select the overload that takes dates and rain arrays.
            double[] peak = (double[])typeof(SWMMPlotter).GetMethod("GetDailyPkHrRainData", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(double[]), typeof(double[]) }, null)
                .Invoke(new SWMMPlotter(), new object[] { dates, rain });

            // Any twelve consecutive readings sum to 12 times 0.25, which is 3.
            Assert.All(peak, p => Assert.Equal(3, p));
            // The rain array is rewritten in place with the day's total, 13 times 0.25, which is
            // 3.25.
            Assert.All(rain, r => Assert.Equal(3.25, r));
        }

        // ---------------------------------------------------------------- helpers

        /// <summary>
        /// Makes the reader as the menu handler does, shown non-modal over the main window.
        /// </summary>
        private static frmReadGageData OpenGageReader(Screens screens, string mode)
        {
            // Mode_Type is set in the initializer so that Load, raised by Show, already sees it.
            frmReadGageData frm = new frmReadGageData { Mode_Type = mode };
            // Shown without a modal loop, so the test keeps control and can drive the form.
            frm.Show(screens.Mdi);
            // Lets Load and the layout run before the test reads any controls.
            Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// What Browse does with the file that its dialog gives: the mode follows the data option,
        /// and the preview loads at most 1000 rows.
        /// </summary>
        private static void Preview(frmReadGageData frm, string file)
        {
            frm.txtDataFile.Text = file;
            // The mode follows the data option, as Browse picks it.
            frm.Mode = Screens.Find<RadioButton>(frm, "radioButtonData").Checked ? "DataText" : "HeaderText";
            // The arguments are the file, the list view, the mode, the mode type and the 1000-row
            // preview limit.
            typeof(frmReadGageData).GetMethod("LoadTextIntoListView", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frm, new object[] { file, Screens.Find<ListView>(frm, "listView1"), frm.Mode, frm.Mode_Type, 1000 });
            // Lets the list view update from the rows it was given before they are read back.
            Application.DoEvents();
        }

        private static string[] Columns(frmReadGageData frm)
        {
            return Screens.Find<ListView>(frm, "listView1").Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray();
        }

        private static string[][] Rows(frmReadGageData frm)
        {
            // Each row's sub-items include the first column, so a row's cells come out in display
            // order.
            return Screens.Find<ListView>(frm, "listView1").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        /// <summary>
        /// The ID, date and value column numbers (1-based; 0 for none) that the import will use.
        /// </summary>
        private static int[] DetectedColumns(frmReadGageData frm)
        {
            // NumericUpDown.Value is a decimal, and the cast keeps whole column numbers.
            return new[] { "numericUpDownID", "numericUpDownDate", "numericUpDownValue" }
                .Select(n => (int)Screens.Find<NumericUpDown>(frm, n).Value).ToArray();
        }

        /// <summary>
        /// An ICM export of run Run1: junction levels and the three downstream link files.
        /// </summary>
        private static string WriteIcmRun(Screens screens)
        {
            // Each export has Time and Seconds columns, then one column per element, with two
            // steps 300 s apart.
            screens.File("Link_Run1_ds_flow.csv", "Time,Seconds,C1,C2", "01/02/2020 10:00,0,1.5,2.5", "01/02/2020 10:05,300,3,4");
            screens.File("Link_Run1_ds_vel.csv", "Time,Seconds,C1,C2", "01/02/2020 10:00,0,0.5,0.6", "01/02/2020 10:05,300,0.7,0.8");
            screens.File("Link_Run1_ds_depth.csv", "Time,Seconds,C1,C2", "01/02/2020 10:00,0,0.1,0.2", "01/02/2020 10:05,300,0.3,0.4");
            // The depnod path is returned because a pick anchored on it finds the three link files
            // of the same run.
            return screens.File("Node_Run1_depnod.csv", "Time,Seconds,J1", "01/02/2020 10:00,0,105.2", "01/02/2020 10:05,300,105.4");
        }

        /// <summary>
        /// What the ICM screen's pick does with the files its dialog gives.
        /// </summary>
        private static void Pick(frmCSPlotterReadICM2 frm, params string[] files)
        {
            // The list is the screen's own private instance, which the run reads, so it is changed
            // in place rather than replaced.
            List<string[]> sets = (List<string[]>)typeof(frmCSPlotterReadICM2).GetField("FilePathsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm);
            // Clearing first makes each call a fresh pick, as a new dialog choice does.
            sets.Clear();
            foreach (string file in files)
            {
                Screens.Set(frm, "textBoxCsv", file);
                // Each file is parsed through the text box, as the screen does, and null results
                // are skipped.
                string[] set = frm.FilePathsParse();
                if (set != null) sets.Add(set);
            }
        }

        private static void WaitFor(Func<bool> done)
        {
            // Bounded at 20 seconds so a worker that never finishes fails the test instead of
            // hanging it.
            DateTime end = DateTime.Now.AddSeconds(20);
            // Pumping messages lets the worker's completion, raised on this thread, run while the
            // test waits.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One more pump runs any handler queued just as the condition became true.
            Application.DoEvents();
            // Fails the test if the wait ran out before the condition held.
            Assert.True(done());
        }

        /// <summary>
        /// The screens set the shared database path as they read the setting; it is put back.
        /// </summary>
        private static IDisposable KeepDatabasePath()
        {
            // Captured now and written back when the returned object is disposed.
            string old = Global.DB_SWMMReport;
            return new Screens.Restore(() => Global.DB_SWMMReport = old);
        }
    }
}
