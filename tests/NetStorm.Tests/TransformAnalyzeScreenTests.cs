/*
 * Drives the Transform and Analyze screens end to end through the Screens helper. Each test opens
 * a form from the main menu, fills its boxes, radio buttons and grid, and presses Run. It then
 * reads the newest result viewer and the main window's status label. For engine-backed runs the
 * viewer shows one line naming the routine and the arguments the form passed, so these assertions
 * pin down how each control maps onto an argument. Settings that a form must read as it opens are
 * saved before the Screens is built, and since nested usings dispose in reverse, they are restored
 * only after the window closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NetStorm.Tests
{
    /// <summary>
    /// The Transform and Analyze screens, run through the main window's menus. Most of these forms
    /// are internal, so they are reached as Form and their controls by name.
    /// </summary>
    public class TransformAnalyzeScreenTests
    {
        /// <summary>
        /// One record in the fixed-column y m d layout that Data Conversion also writes: gage 123,
        /// then year, month, day, hour and minute, then the value 0.500.
        /// </summary>
        private const string Rain = "123  1990  01  15  13  00  0.500";

        [Fact]
        public void DataConversionPadsZeroesThroughTheEngine()
        {
            using (Screens screens = new Screens())
            {
                // This form's fields are used directly, unlike the internal forms, which are found
                // by control name below.
                frmTransformRnScale frm = screens.Open<frmTransformRnScale>("Transform", "Data Conversion");
                frm.txtFile.Text = screens.File("rain.dat", Rain);
                frm.txtOFile.Text = screens.File("padded.dat");
                // Padding hands the input, the output and the time step to the engine instead of
                // writing the file in the form, so the check is on the viewer line and not on the
                // file's contents.
                frm.OptZeroesPad.Checked = true;
                frm.txtTimeStep.Text = "15";
                Screens.Press(frm, "btnRun");

                Assert.Equal("NSCore stand-in: PADZEROES(in=" + frm.txtFile.Text + ", out=" + frm.txtOFile.Text + ", TimeStep=15)",
                    screens.Viewer("Ouput Data").Trim());
                Assert.Equal("Results in " + frm.txtOFile.Text, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void DataConversionKeepsZeroesAndAppliesEachMonthsRule()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("Options", "ScratchDir", screens.Dir))
            {
                // January multiplies by 2, adds 0.25 and zeroes anything under 1.25: 0.25 becomes
                // 0.75 and is zeroed but kept, 0.5 becomes 1.25, and 1.5 becomes 3.25. February's
                // rule multiplies 0.5 by 10 to give 5. Every value is written with three decimals.
                string[] output = RunConversion(screens, false, grid =>
                {
                    Rule(grid, 1, 2, 0.25, 1.25);
                    Rule(grid, 2, 10, 0, 0);
                },
                    "123  1990  01  15  13  00  0.25",
                    "123  1990  01  15  14  00  0.5",
                    "123  1990  01  15  15  00  1.5",
                    "123  1990  02  01  00  15  0.5");

                Assert.Equal(new[]
                {
                    "123  1990  01  15  13  00  0.000", // 0.75 is below the cutoff
                    "123  1990  01  15  14  00  1.250", // equal to the cutoff is kept
                    "123  1990  01  15  15  00  3.250",
                    "123  1990  02  01  00  15  5.000", // February's own multiplier
                }, output);
            }
        }

        [Fact]
        public void OptionsSaveTheScratchFolderThatDataConversionWritesItsFlagsToAndTheRunoffCoefficientFormat()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("Options", "ScratchDir", ""))
            using (Screens.Setting("Options", "DCIAformat", "1"))
            using (Screens.Setting("SQLServer", "SQLServerFlag", "0"))
            using (Screens.Setting("SQLServer", "SQLServerDataSource", ""))
            using (Screens.Setting("SQLServer", "SQLServerDataBase", ""))
            {
                // A fresh folder inside the test folder, so Dispose removes it along with
                // everything else.
                string scratch = Directory.CreateDirectory(Path.Combine(screens.Dir, "scratch")).FullName;
                // Options is a top-level menu item with no drop-down, so it is clicked directly
                // rather than through Screens.Click. Its dialog blocks until the timer in Modal
                // fills it and presses OK.
                Form options = Screens.Modal(() => screens.Mdi.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&Options").PerformClick(),
                    f => f.Text == "Options", f =>
                    {
                        Screens.Set(f, "txtScratchDir", scratch);
                        // The percent option is what saves DCIAformat as 0.01, and the STORM grid
                        // later shows that as a percent label.
                        Screens.Find<RadioButton>(f, "optPercent").Checked = true;
                        Screens.Find<CheckBox>(f, "chkSQLServer").Checked = true;
                        Screens.Set(f, "txtServer", "localhost");
                        Screens.Set(f, "txtDatabase", "Results");
                        Screens.Press(f, "btnOK");
                    });

                // An OK result shows that the dialog closed through btnOK and not through Modal's
                // default close.
                Assert.Equal(DialogResult.OK, options.DialogResult);
                Assert.Equal(scratch, RegistryHelper.GetSetting("Options", "ScratchDir"));
                // The scratch folder is held in three places, the registry, Global and the
                // application settings object, and all three must agree.
                Assert.Equal(scratch, Global.PathScratchDir);
                Assert.Equal(scratch, AppSettings.ApplicationSettings.getSingleObject().ScratchDirectory);
                Assert.Equal("0.01", RegistryHelper.GetSetting("Options", "DCIAformat"));
                Assert.True(Global.UsingSQLServer);
                Assert.Equal("localhost", Global.SQLServerDataSource);
                Assert.Equal("Results", Global.SQLServerDataBase);
                // An identity rule, multiplier 1 with no addition or cutoff, is enough to make the
                // conversion write flags.dat into the new scratch folder.
                RunConversion(screens, false, grid => Rule(grid, 1, 1, 0, 0), Rain);
                Assert.True(File.Exists(Path.Combine(scratch, "flags.dat")));
                Form storm = screens.Open<Form>("Analyze", "STORM");
                Assert.Equal("Runoff Coefficient (%)", Screens.Find<DataGridView>(storm, "dataGridView1")[0, 1].Value);
            }
        }

        [Fact]
        public void DataConversionRemovesZeroResults()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("Options", "ScratchDir", screens.Dir))
            {
                // January keeps multiplier 1 and cuts below 0.5. The 0.0 line is already zero and
                // 0.25 falls under the cutoff, so Remove mode drops both lines and writes only
                // 0.75.
                string[] output = RunConversion(screens, true, grid => Rule(grid, 1, 1, 0, 0.5),
                    "123  1990  01  15  13  00  0.0",
                    "123  1990  01  15  14  00  0.25",
                    "123  1990  01  15  15  00  0.75");

                Assert.Equal(new[] { "123  1990  01  15  15  00  0.750" }, output);
            }
        }

        [Fact]
        public void DataConversionReordersMonthDayYearInput()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("Options", "ScratchDir", screens.Dir))
            {
                // The month (3, not the day 15) picks the rule, and the gage in the last field
                // becomes the site.
                string[] output = RunConversion(screens, false, grid => Rule(grid, 3, 2, 0, 0),
                    "03/15/1990 13:45 0.25 123");

                // March doubles 0.25 to 0.500. The month/day/year line, with its time 13:45, comes
                // out in the y m d layout with the site first.
                Assert.Equal(new[] { "123  1990  03  15  13  45  0.500" }, output);
            }
        }

        [Fact]
        public void DisaggregationRunsWithTheChosenStepAndScaleFactor()
        {
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Transform", "2-60 minute precipitation disaggregation");
                string input = screens.File("rain.dat", Rain);
                Screens.Set(frm, "txtFile", input);
                // Each radio becomes one argument: the 60-minute source gives SourceRes=60, the
                // 5-minute output TimeRes=5, stochastic DisAggType=2, the first pulse depth
                // RainResType=1 and y m d format=2.
                Check(frm, "optIP60", "optOP5", "optStochastic", "optPulseDepth1", "OptFormatYMD");
                Screens.Set(frm, "TxtSpikingFactor", "0.5");
                Screens.Press(frm, "btnRun");

                // No output box is filled in; the run names raindisagg.dat in the test folder,
                // where the input also lives.
                string output = Path.Combine(screens.Dir, "raindisagg.dat");
                Assert.Equal("NSCore stand-in: DISAGG(in=" + input + ", out=" + output + ", DisAggType=2, TimeRes=5, RainResType=1, "
                    + "SourceRes=60, ScaleFactor=0.5, format=2)", screens.Viewer("Output").Trim());
                Assert.Equal("Results in " + output, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void DisaggregationRunsWithTheSavedStepAndTheDefaultScaleFactor()
        {
            // These settings are saved before the Screens is built so the form reads them as it
            // opens. The scale factor is left empty for the form to supply its default.
            using (Screens.Setting("DisAgg", "TimeStep", "5"))
            using (Screens.Setting("DisAgg", "ScaleFactor", ""))
            using (Screens.Setting("DisAgg", "SourceStep", "60"))
            using (Screens.Setting("DisAgg", "Pulse", "0"))
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Transform", "2-60 minute precipitation disaggregation");
                Screens.Set(frm, "txtFile", screens.File("rain.dat", Rain));
                Screens.Press(frm, "btnRun");

                // The saved step 5 selects the 5-minute option, and the empty scale factor appears
                // as 0.3, which the run then passes on.
                Assert.True(Screens.Find<RadioButton>(frm, "optOP5").Checked);
                Assert.Equal("0.0008", Screens.Find<RadioButton>(frm, "optPulseDepth2").Text);
                Assert.Equal("0.3", Screens.Find<TextBox>(frm, "TxtSpikingFactor").Text);
                string note = screens.Viewer("Output");
                Assert.Contains("TimeRes=5,", note);
                Assert.Contains("ScaleFactor=0.3,", note);
            }
        }

        [Fact]
        public void AggregationRunsRainTotalsIntoDailyAndMonthlyFiles()
        {
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Transform", "Data Aggregation");
                string input = screens.File("rain.dat", Rain);
                // Empty files at the paths the run is expected to name; the daily and monthly
                // totals take the input's name with their own extensions.
                string daily = screens.File("rain.1d");
                string monthly = screens.File("rain.1mo");
                Screens.Set(frm, "txtFile", input);
                Check(frm, "optSMDailyMonth");
                Screens.Press(frm, "btnRun");

                Assert.Equal("NSCore stand-in: RAINTOT(in=" + input + ", out=" + daily + ", month=" + monthly + ")",
                    screens.Viewer("Output").Trim());
                Assert.Equal("Results in " + daily + " and " + monthly, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void CensorByTemperatureRunsWithTheParameterAndThreshold()
        {
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Transform", "Censor Precipitation by Temperature");
                string precip = screens.File("rain.dat", Rain);
                string temp = screens.File("temp.dat", "123  1990  01  15  13  00  30");
                string output = screens.File("censored.dat");
                Screens.Set(frm, "txtPrecipFile", precip);
                Screens.Set(frm, "TempFile", temp);
                Screens.Set(frm, "txtOFile", output);
                Check(frm, "optTempParamMax");
                // The threshold is set as the int 32. It shows up both as ThreshTemp and, together
                // with the maximum parameter, in the viewer's title.
                Screens.Find<ComboBox>(frm, "cmbTemp").SelectedItem = 32;
                Screens.Press(frm, "btnRun");

                Assert.Equal("NSCore stand-in: CENSORBYTEMP(temp=" + temp + ", precip=" + precip + ", out=" + output
                    + ", TempParam=2, ThreshTemp=32)", screens.Viewer("Censored Precipitation: Maximum<32").Trim());
                Assert.Equal("Results in " + output, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void SnowmeltWritesMeltAndPackFilesInTheScratchFolder()
        {
            using (Screens screens = new Screens())
            using (Screens.Setting("Options", "ScratchDir", screens.Dir))
            {
                Form frm = screens.Open<Form>("Transform", "Compute Snowmelt");
                string precip = screens.File("rain.dat", Rain);
                string temp = screens.File("temp.dat", "123  1990  01  15  13  00  30");
                Screens.Set(frm, "txtPrecipFile", precip);
                Screens.Set(frm, "txtTempFile", temp);
                Screens.Set(frm, "txtMeltCoeff", "0.01");
                Screens.Set(frm, "txtBaseTemp", "32");
                Screens.Press(frm, "btnRun");

                // The engine gets the scratch folder ending in a forward slash, while the status
                // label joins the snowpack and melt file names to it with a backslash. The test
                // never sets defTemp=50.
                Assert.Equal("NSCore stand-in: RAINTOSNOW(MeltCoeff=0.01, BaseTemp=32, defTemp=50, precip=" + precip + ", temp=" + temp
                    + ", outdir=" + screens.Dir + "/)", screens.Viewer("Melt File").Trim());
                Assert.Equal("Results in " + screens.Dir + "\\snowpack.dat and " + screens.Dir + "\\melt.dat",
                    screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void GevAnalysisRunsTheEngineOnTheDataFile()
        {
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Analyze", "GEV Analysis");
                string input = screens.File("annual.dat", "1990  2.5");
                string output = screens.File("gev.out");
                Screens.Set(frm, "txtFile", input);
                Screens.Set(frm, "txtOFile", output);
                Screens.Press(frm, "btnRun");

                Assert.Equal("NSCore stand-in: GETGEV(in=" + input + ", out=" + output + ")", screens.Viewer("Output").Trim());
                Assert.Equal("Results in " + output, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void StormSingleSimulationRunsStorefrontWithTheGridValues()
        {
            // DCIAformat 1 rather than the percent format 0.01, so the coefficient is entered as
            // 0.5.
            using (Screens.Setting("Options", "DCIAformat", "1"))
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Analyze", "STORM");
                string input = screens.File("rain.dat", Rain);
                string output = screens.File("storm.txt");
                Screens.Set(frm, "txtFile", input);
                Screens.Set(frm, "txtOFile", output);
                Check(frm, "optUnitsUS", "optRCSingleSimulation");
                DataGridView grid = Screens.Find<DataGridView>(frm, "dataGridView1");
                // Area, runoff coefficient, infiltration, DWF, treatment, storage, initial
                // abstraction, evaporation, interevent time, first flush, its duration, secondary
                // treatment.
                string[] values = { "10", "0.5", "0.2", "1", "5", "10", "0.1", "0.2", "6", "0.5", "1", "2" };
                // Rows are filled by position in column 1, while column 0 holds the labels, as the
                // other STORM tests read them.
                Assert.Equal(values.Length, grid.RowCount);
                for (int row = 0; row < values.Length; row++)
                {
                    grid[1, row].Value = values[row];
                }
                Screens.Press(frm, "btnRun");

                // The engine takes the values in its own order: for example, initial abstraction
                // 0.1 arrives as Ds, interevent time 6 as Gap, and secondary treatment 2 as
                // Bypass.
                Assert.Equal("NSCore stand-in: STOREFRONT(in=" + input + ", out=" + output + ", Acres=10, Ds=0.1, Evap=0.2, Gap=6, "
                    + "Coeff=0.5, Treat=5, Bypass=2, DWF=1, Storage=10, FFint=0.5, Toc=1, KSat=0.2, Metric=1)",
                    screens.Viewer("Output").Trim());
                Assert.Equal("Results in " + output, screens.Mdi.toolStripStatusLabel.Text);
            }
        }

        [Fact]
        public void StormKeepsTheChosenUnitsAndCoefficientFormatInItsLabels()
        {
            using (Screens.Setting("Options", "DCIAformat", "0.01"))
            using (Screens.Setting("OptiTreat", "Units", "0"))
            using (Screens.Setting("OptiTreat", "SimType", "1"))
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Analyze", "STORM");
                DataGridView grid = Screens.Find<DataGridView>(frm, "dataGridView1");
                // Saved units 0 give metric labels as soon as the form opens, and switching to
                // single simulation relabels the dry-weather flow row.
                Assert.Equal("Area (ha)", grid[0, 0].Value);
                Check(frm, "optRCSingleSimulation");
                Assert.Equal("DWF (MLD)", grid[0, 3].Value);
                // The coefficient label follows DCIAformat 0.01 and stays a percent after the
                // units option changes.
                Check(frm, "optUnitsAcreFt");
                Assert.Equal("Runoff Coefficient (%)", grid[0, 1].Value);
            }
        }

        [Fact]
        public void StormKeepsItsDrawdownTimeWhileTheTreatmentIsNotANumber()
        {
            using (Screens.Setting("OptiTreat", "Treatment", "5"))
            using (Screens screens = new Screens())
            {
                Form frm = screens.Open<Form>("Analyze", "STORM");
                DataGridView grid = Screens.Find<DataGridView>(frm, "dataGridView1");
                string drawdown = Screens.Find<Label>(frm, "lblDD1").Text;
                // A value that is not a number. Moving the current cell off the treatment row, as
                // a user would, must leave the drawdown label that came from the saved treatment 5
                // unchanged.
                grid[1, 4].Value = "5x";
                grid.CurrentCell = grid[1, 5];
                Assert.Equal(drawdown, Screens.Find<Label>(frm, "lblDD1").Text);
            }
        }

        /// <summary>
        /// Runs Data Conversion in Keep or Remove mode with y m d output and returns the output
        /// lines the form wrote.
        /// </summary>
        private static string[] RunConversion(Screens screens, bool remove, Action<DataGridView> rules, params string[] input)
        {
            // Each call opens a new Data Conversion form and works on it, because Open returns the
            // newest child of that type.
            frmTransformRnScale frm = screens.Open<frmTransformRnScale>("Transform", "Data Conversion");
            frm.txtFile.Text = screens.File("rain.dat", input);
            frm.txtOFile.Text = screens.File("scaled.dat");
            (remove ? frm.OptZeroesRemove : frm.OptZeroesKeep).Checked = true;
            frm.OptFormatYMD.Checked = true;
            // An empty gage box leaves the site to come from the input lines, as the
            // month/day/year test shows.
            frm.txtGage.Text = "";
            frm.txtTimeStep.Text = "60";
            rules(Screens.Find<DataGridView>(frm, "dataGridView1"));
            Screens.Press(frm, "btnRun");

            // The status label is checked before the file is read, so a failed run shows up here
            // rather than as a missing or stale file.
            Assert.Equal("Results in " + frm.txtOFile.Text, screens.Mdi.toolStripStatusLabel.Text);
            return File.ReadAllLines(frm.txtOFile.Text);
        }

        /// <summary>
        /// Multiplier, addition and cutoff of one month (1 = January) in the grid.
        /// </summary>
        private static void Rule(DataGridView grid, int month, double multiplier, double addition, double cutoff)
        {
            // Months are grid columns and the three rules are rows 0 to 2, so month 1 writes
            // column 0.
            grid[month - 1, 0].Value = multiplier;
            grid[month - 1, 1].Value = addition;
            grid[month - 1, 2].Value = cutoff;
        }

        private static void Check(Form frm, params string[] radios)
        {
            // Radio buttons in the same container clear each other when one is checked, so within
            // one group the later name in the list wins.
            foreach (string radio in radios)
            {
                Screens.Find<RadioButton>(frm, radio).Checked = true;
            }
        }
    }
}
