/*
 * Runs each screen of the Read menu on tiny input files and checks the output path it fills in,
 * the viewer windows it opens and the status bar text. screens.Open reaches a screen by its menu
 * path, and screens.File gives a path in screens.Dir holding the given lines. Screens.Press clicks
 * a button by name. screens.Viewer is given a window title, and its result is checked as the text
 * that window shows. Each run hands its inputs to the engine, and the tests check which engine
 * routine the viewer text names.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace NetStorm.Tests
{
    public class ReadScreenTests
    {
        [Fact]
        public void DataConversionRunsTheEngineOnTheDailySummary()
        {
            using (Screens screens = new Screens())
            {
                frmReadFSOD frm = screens.Open<frmReadFSOD>("Read", "Data Conversion");
                frm.txtFile.Text = screens.File("USW00014739.dly", "USW00014739194801PRCP    0  ");
                Screens.Press(frm, "btnRun");

                // The output name comes from the input: the .dly file's base name plus All.dat, in
                // the same folder.
                Assert.Equal(Path.Combine(screens.Dir, "USW00014739All.dat"), frm.txtOFile.Text);
                // The viewer text begins with the name of the engine routine that ran, here FSOD.
                Assert.StartsWith("NSCore stand-in: FSOD(", screens.Viewer("FSOD Data"));
                // When the run ends, the status bar names the output file.
                Assert.Equal("Results in " + frm.txtOFile.Text, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void TimeSeriesImportShowsPrecipitationTemperatureAndCombinedFilesOfADailyFile()
        {
            using (Screens screens = new Screens())
            {
                frmReadImport frm = screens.Open<frmReadImport>("Read", "Time Series Import");
                frm.txtDataFile.Text = screens.File("USC00305801.dly", "USC00305801194801PRCP    0  ");
                frm.txtFileDir.Text = screens.Dir;
                Screens.Press(frm, "btnRun");

                // A .dly input gives three outputs, each the input's base name plus ALL.csv,
                // PRC.dat or TEM.dat. Titles sorts them, so the order of opening does not matter.
                Assert.Equal(new[] { "ALL.csv", "PRC.dat", "TEM.dat" }.Select(s => "NetSTORM-formatted precipitation - " + Path.Combine(screens.Dir, "USC00305801" + s)),
                    Titles(screens, "NetSTORM-formatted precipitation"));
                Assert.StartsWith("NSCore stand-in: PRECIPDAT(", screens.Viewer("NetSTORM-formatted precipitation"));
                // With several outputs, the status bar names the folder instead of a file.
                Assert.Equal("Results in " + screens.Dir, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void TimeSeriesImportShowsTheFlagsInsteadOfTemperatureForOtherFormats()
        {
            using (Screens screens = new Screens())
            {
                frmReadImport frm = screens.Open<frmReadImport>("Read", "Time Series Import");
                frm.txtDataFile.Text = screens.File("USC00305801.dat", "USC00305801 1948 01 01 0.00");
                frm.txtFileDir.Text = screens.Dir;
                Screens.Press(frm, "btnRun");

                // A .dat input gives only the PRC.dat output, and a window titled Data Flags takes
                // the place of the temperature one.
                Assert.Equal(new[] { "NetSTORM-formatted precipitation - " + Path.Combine(screens.Dir, "USC00305801PRC.dat") },
                    Titles(screens, "NetSTORM-formatted precipitation"));
                Assert.StartsWith("NSCore stand-in: PRECIPDAT(", screens.Viewer("Data Flags"));
            }
        }

        [Fact]
        public void SurfaceAirwayRunsTd3280WithTheChosenElementAndStation()
        {
            using (Screens screens = new Screens())
            {
                frmReadNCDCSOD frm = screens.Open<frmReadNCDCSOD>("Read", "Surface Airway Hourly Observations");
                frm.txtFile.Text = screens.File("td3280.dat", "32801473900TMPD19480101");
                frm.txtOFile.Text = screens.File("td3280out.dat");
                frm.txtStationID.Text = "14739";
                // TD3280 sends the chosen element on as TMPD, together with the station id.
                frm.optTD3280.Checked = true;
                frm.lstDataType.SelectedItem = "Dry bulb temperature";
                Screens.Press(frm, "btnRun");

                string text = screens.Viewer("NCDCSOD data");
                Assert.StartsWith("NSCore stand-in: UCARTD3280(", text);
                Assert.Contains("param=TMPD, station=14739)", text);
                Assert.Equal("Results in " + frm.txtOFile.Text, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void SurfaceAirwayRunsTd14WithoutAnElement()
        {
            using (Screens screens = new Screens())
            {
                frmReadNCDCSOD frm = screens.Open<frmReadNCDCSOD>("Read", "Surface Airway Hourly Observations");
                frm.txtFile.Text = screens.File("td14.dat", "1473919480101");
                frm.txtOFile.Text = screens.File("td14out.dat");
                frm.txtStationID.Text = "14739";
                // TD14 sends only the station, with no element.
                frm.optTD14.Checked = true;
                Screens.Press(frm, "btnRun");

                Assert.StartsWith("NSCore stand-in: UCARTD14(", screens.Viewer("NCDCSOD data"));
                Assert.Contains("station=14739)", screens.Viewer("NCDCSOD data"));
            }
        }

        [Fact]
        public void TemperatureReadWritesTheFlagsToTheScratchFolderAndShowsTheOutput()
        {
            using (Screens screens = new Screens())
            {
                // Points the ScratchDir option at the test folder for the code inside the using
                // block.
                using (Screens.Setting("Options", "ScratchDir", screens.Dir))
                {
                    frmReadTempr frm = screens.Open<frmReadTempr>("Read", "Read NCEI Temperature Data");
                    frm.txtminFile.Text = screens.File("st01.tmn", "st01 1948 01 01 -5");
                    frm.txtmaxFile.Text = screens.File("st01.tmx", "st01 1948 01 01 10");
                    Screens.Press(frm, "btnRun");

                    string text = screens.Viewer("Data Flags");
                    // The output name is the st01 base name that both inputs share, plus Tem.dat,
                    // in the test folder.
                    Assert.Equal(Path.Combine(screens.Dir, "st01Tem.dat"), frm.txtOFile.Text);
                    Assert.StartsWith("NSCore stand-in: TMPRDAT(", text);
                    // The flags path joins the scratch folder and flags.dat with '/'.
                    Assert.Contains("flags=" + screens.Dir + "/flags.dat, out=" + frm.txtOFile.Text + ")", text);
                    Assert.Equal("Results in " + frm.txtOFile.Text, screens.Mdi.toolStripStatusLabel.Text);
                }
            }
        }

        [Fact]
        public void GhcnReadShowsTheMonthlyAndAnnualFilesOfTheState()
        {
            using (Screens screens = new Screens())
            {
                frmReadUSHCN frm = screens.Open<frmReadUSHCN>("Read", "Read GHCN data");
                // These fields are set by control name through Screens.Set.
                Screens.Set(frm, "txtDatFile", screens.File("ushcn.txt", "USH00300042 1948 01 -5"));
                Screens.Set(frm, "txtState", "NY");
                Screens.Press(frm, "btnRun");

                Assert.StartsWith("NSCore stand-in: HCNMONTHLY(", screens.Viewer("NY - Monthly"));
                // One run gives two viewers titled with the state, one for monthly results and one
                // for annual results.
                Assert.Contains("state=NY, type=M", screens.Viewer("NY - Annual"));
                string dir = screens.Dir + "\\";
                // The status bar joins both outputs, each the state code plus monthly.txt or
                // annual.txt after a backslash.
                Assert.Equal("Results in " + dir + "NYmonthly.txt and " + dir + "NYannual.txt", screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void GhcnReadAsksForAStateBeforeRunning()
        {
            using (Screens screens = new Screens())
            {
                frmReadUSHCN frm = screens.Open<frmReadUSHCN>("Read", "Read GHCN data");
                Screens.Set(frm, "txtDatFile", screens.File("ushcn.txt", "USH00300042 1948 01 -5"));
                Screens.Set(frm, "txtState", "");
                Screens.Press(frm, "btnRun");

                // An empty state makes the status bar ask for one instead of running.
                Assert.Equal("Enter a state code", screens.Mdi.toolStripStatusLabel.Text);
                // No window title holds monthly.txt, so no output was shown.
                Assert.DoesNotContain(screens.Mdi.MdiChildren, f => f.Text.Contains("monthly.txt"));
            }
        }

        private static string[] Titles(Screens screens, string header)
        {
            // Gives the titles of MDI children that start with the header and " - ", sorted.
            return screens.Mdi.MdiChildren.Select(f => f.Text).Where(t => t.StartsWith(header + " - ")).OrderBy(t => t).ToArray();
        }
    }
}
