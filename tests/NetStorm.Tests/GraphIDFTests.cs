/*
 * Drives the IDF statistics screen through its grids, labels, station list and Graph It charts.
 * Each test opens the screen on a file, reads controls by name and presses Graph It to check the
 * chart of the window it opens. Most tests use the shared statistics file. The last two build
 * changed copies through screens.File: one without its final line, one with two lines added in
 * front. Each test runs inside a using block, so its Screens object is disposed at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace NetStorm.Tests
{
    /// <summary>
    /// The IDF statistics screen on a statistics file of two stations (Data/TwoStations.idf).
    /// The screen is internal, so it is reached as Form and its controls by name. The menu entry
    /// asks for the file in a dialog that tests cannot answer, so the screen is made as its
    /// handler makes it.
    /// </summary>
    public class GraphIDFTests
    {
        /// <summary>
        /// The file is found relative to the test assembly's base folder, so the Data folder has to
        /// be beside the built tests.
        /// </summary>
        static readonly string StatsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "TwoStations.idf");

        static Form Open(Screens screens, string file)
        {
            // Activator passes the file path to the form's constructor.
            Form frm = (Form)Activator.CreateInstance(typeof(MDINetSTORM).Assembly.GetType("NetStorm.frmGraphIDF", true), file);
            frm.MdiParent = screens.Mdi;
            frm.Show();
            // DoEvents lets Load and the first layout run before the caller reads any control.
            Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// Picks the tab, presses Graph It and gives the chart of the pop-up.
        /// </summary>
        static Chart GraphIt(Form frm, string tab)
        {
            TabControl tabs = Screens.Find<TabControl>(frm, "tabControl1");
            // Single fails the test if no tab, or more than one tab, has this text.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == tab);
            Application.DoEvents();
            // The press runs inside Screens.Modal with a check that accepts a form holding a
            // Chart, so the window returned is the one Graph It opened.
            Form popup = Screens.Modal(() => Screens.Press(frm, "btnGraphIt"), f => f.Controls.OfType<Chart>().Any());
            return popup.Controls.OfType<Chart>().Single();
        }

        static string Cell(Form frm, string grid, int row, int col)
        {
            // Convert.ToString gives an empty string for a null cell value, so an empty cell
            // compares as "".
            return Convert.ToString(Screens.Find<DataGridView>(frm, grid).Rows[row].Cells[col].Value);
        }

        static int Rows(DataGridView grid)
        {
            // The blank row a grid offers for new entries is not counted.
            return grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        }

        static List<DataGridView> DurationGrids(Form frm)
        {
            // The duration grids are all grids sharing a parent with dataGridViewHourDuration, so
            // the count includes that grid itself.
            return Screens.Find<DataGridView>(frm, "dataGridViewHourDuration").Parent.Controls.OfType<DataGridView>().ToList();
        }

        static double[] Ys(Series series)
        {
            // The first Y value of each point, in point order.
            return series.Points.Select(p => p.YValues[0]).ToArray();
        }

        [Fact]
        public void OpensTheStatisticsFileAndGraphsEachTab()
        {
            using (Screens screens = new Screens())
            {
                Form frm = Open(screens, StatsFile);

                // The title names the first station, which is the one shown when the screen opens.
                Assert.Equal("Statistics for station USW00014739", frm.Text);
                Assert.Equal(new[] { "Info", "Misc", "Annualized", "Notes", "Largest Events", "Largest x Hour Duration Totals", "Frequency Estimates", "Footer" },
                    Screens.Find<TabControl>(frm, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new object[] { "USW00014739", "USC00190120" }, Screens.Find<ComboBox>(frm, "comboBoxStation").Items.Cast<object>());
                // This label shows a path read from the file, unlike labelRainStatsFilename, which
                // shows the path opened.
                Assert.Equal(@"C:\NetSTORM\data\MA_hourly.1h", Screens.Find<Label>(frm, "labelInputFile").Text);
                Assert.Equal("BOSTON_LOGAN", Cell(frm, "dataGridViewMetaData", 4, 1));
                // The annual grid's 6 rows include the Mean row checked in the third test.
                Assert.Equal(24, Rows(Screens.Find<DataGridView>(frm, "dataGridViewHour")));
                Assert.Equal(7, Rows(Screens.Find<DataGridView>(frm, "dataGridViewWeekday")));
                Assert.Equal(12, Rows(Screens.Find<DataGridView>(frm, "dataGridViewMonth")));
                Assert.Equal(6, Rows(Screens.Find<DataGridView>(frm, "dataGridViewAnnual")));
                Assert.Equal("2004/02/04 15:00", Cell(frm, "dataGridViewLargestEvents", 0, 3));
                // Each duration grid carries its heading in Tag; the first station has three.
                Assert.Equal(new[] { "1 HOUR DURATION TOTALS", "6 HOUR DURATION TOTALS", "24 HOUR DURATION TOTALS" }, DurationGrids(frm).Select(g => (string)g.Tag));
                // Column 4 is headed "0.5", the first of the names the frequency chart gives its
                // series below.
                Assert.Equal("0.5", Screens.Find<DataGridView>(frm, "dataGridViewFreqAnal").Columns[4].HeaderText);

                Chart chart = GraphIt(frm, "Annualized");
                Assert.Equal("Annualized", chart.Titles.Single().Text);
                Series mean = chart.Series.Single();
                Assert.Equal("Mean", mean.Name);
                Assert.Equal(SeriesChartType.Column, mean.ChartType);
                Assert.Equal(new[] { 20.4, 15.8, 10.6, 3.6, 1.2, 1.0, 0.6 }, Ys(mean));

                chart = GraphIt(frm, "Largest Events");
                // The series is reached by name, so any other series on this chart does not affect
                // the check.
                Series events = chart.Series["Largest Events"];
                Assert.Equal(8, events.Points.Count);
                Assert.Equal(6.0, events.Points[0].XValue);
                Assert.Equal(3.6, events.Points[0].YValues[0]);

                chart = GraphIt(frm, "Largest x Hour Duration Totals");
                // There is one series per duration grid, named by the grids' Tag headings in the
                // same order.
                Assert.Equal(new[] { "1 HOUR DURATION TOTALS", "6 HOUR DURATION TOTALS", "24 HOUR DURATION TOTALS" }, chart.Series.Select(s => s.Name));
                Assert.Equal(new[] { 2.69, 2.47, 2.26, 2.04, 1.83, 1.61 }, Ys(chart.Series.FindByName("24 HOUR DURATION TOTALS")));

                chart = GraphIt(frm, "Frequency Estimates");
                // There is one series per recurrence interval, named like the frequency grid's
                // columns from column 4 on.
                Assert.Equal(new[] { "0.5", "1", "2", "5", "10", "25", "50", "100", "200" }, chart.Series.Select(s => s.Name));
                Series hundred = chart.Series["100"];
                Assert.Equal(new[] { 1.0, 2, 3, 6, 12, 24, 48 }, hundred.Points.Select(p => p.XValue));
                Assert.Equal(new[] { 1.93, 2.27, 2.52, 3.07, 3.82, 4.84, 6.25 }, Ys(hundred));
            }
        }

        [Fact]
        public void EachStationShowsOnlyItsOwnTables()
        {
            using (Screens screens = new Screens())
            {
                Form frm = Open(screens, StatsFile);
                ComboBox station = Screens.Find<ComboBox>(frm, "comboBoxStation");

                // The first load fills the grids twice; the extra duration grids are still there once.
                Assert.Equal(3, DurationGrids(frm).Count);

                // Setting SelectedIndex raises the change event, and DoEvents lets the screen
                // reload for the second station.
                station.SelectedIndex = 1;
                Application.DoEvents();
                Assert.Equal("Statistics for station USC00190120", frm.Text);
                Assert.Equal("AMHERST", Cell(frm, "dataGridViewMetaData", 4, 1));
                // The second station has no 6-hour table, so its grid is removed and the labels
                // beside the grids change to match.
                Assert.Equal(new[] { "1 HOUR DURATION TOTALS", "24 HOUR DURATION TOTALS" }, DurationGrids(frm).Select(g => (string)g.Tag));
                Assert.Equal(new[] { "1 HOUR DURATION TOTALS", "24 HOUR DURATION TOTALS" },
                    Screens.Find<DataGridView>(frm, "dataGridViewHourDuration").Parent.Controls.OfType<Label>().Select(l => l.Text).OrderBy(t => t));
                Chart chart = GraphIt(frm, "Largest x Hour Duration Totals");
                Assert.Equal(new[] { "1 HOUR DURATION TOTALS", "24 HOUR DURATION TOTALS" }, chart.Series.Select(s => s.Name));
                // The chart takes its points from the grids now shown, not from the first
                // station's.
                Assert.Equal(5.0, chart.Series[0].Points[0].XValue);
                Assert.Equal(0.88, chart.Series[0].Points[0].YValues[0]);

                station.SelectedIndex = 0;
                Application.DoEvents();
                Assert.Equal("BOSTON_LOGAN", Cell(frm, "dataGridViewMetaData", 4, 1));
                // Going back gives three duration grids again, so switching does not pile up
                // grids.
                Assert.Equal(3, DurationGrids(frm).Count);
            }
        }

        [Fact]
        public void BlocksEndAtABlankLineAndTheAnnualizedBlockAtMean()
        {
            using (Screens screens = new Screens())
            {
                Form frm = Open(screens, StatsFile);

                // NOTES: ends at its blank line; the footer block after it is read on its own.
                Assert.Equal("NOTES:\r\nRecurrence intervals are in years; depths are in inches.\r\nEvents are separated by at least the minimum inter-event time.\r\n",
                    Screens.Find<Label>(frm, "labelNotes").Text);
                // The footer block fills labelMetaData2, while the dry-preceding-days lines get a
                // label of their own.
                Assert.Equal("Empirical results use Weibull plotting positions.\r\nYears of record: 2001-2005\r\n", Screens.Find<Label>(frm, "labelMetaData2").Text);
                Assert.Equal("Dry preceding days, largest event: 4\r\nDry preceding days, mean over events: 3.2\r\n", Screens.Find<Label>(frm, "labelDryPreceding").Text);
                // The 8 event rows and the 6 rows of the second duration grid show that those
                // tables stopped at their blank lines.
                Assert.Equal(8, Rows(Screens.Find<DataGridView>(frm, "dataGridViewLargestEvents")));
                Assert.Equal(6, Rows(DurationGrids(frm)[1]));
                // The annualized block keeps its blank lines, which end its tables, and ends at Mean.
                Assert.Equal(24, Rows(Screens.Find<DataGridView>(frm, "dataGridViewHour")));
                Assert.Equal("Mean", Cell(frm, "dataGridViewAnnual", 5, 0));
                // Column 8 of the annual grid is headed with a range of values.
                Assert.Equal("0.10-0.25", Screens.Find<DataGridView>(frm, "dataGridViewAnnual").Columns[8].HeaderText);
            }
        }

        [Fact]
        public void TheLastBlockMayEndTheFileWithoutABlankLine()
        {
            using (Screens screens = new Screens())
            {
                // The copy drops the file's last line, so the final block runs to the end of the
                // file.
                string[] lines = File.ReadAllLines(StatsFile);
                Form frm = Open(screens, screens.File("noblank.idf", lines.Take(lines.Length - 1).ToArray()));
                // The second station's footer is the last block of the file, so it is the block
                // without a closing line.
                Screens.Find<ComboBox>(frm, "comboBoxStation").SelectedIndex = 1;
                Application.DoEvents();

                Assert.Equal("Empirical results use Weibull plotting positions.\r\nYears of record: 2003-2006\r\n", Screens.Find<Label>(frm, "labelMetaData2").Text);
            }
        }

        [Fact]
        public void LinesBeforeTheHeaderAreSkipped()
        {
            using (Screens screens = new Screens())
            {
                // Adds one text line and one blank line ahead of the statistics.
                string file = screens.File("preamble.idf", new[] { "Run 2024-05-01", "" }.Concat(File.ReadAllLines(StatsFile)).ToArray());
                Form frm = Open(screens, file);

                // Both stations are still found after the added lines.
                Assert.Equal(2, Screens.Find<ComboBox>(frm, "comboBoxStation").Items.Count);
                // The label shows the path that was opened, not one read from the file.
                Assert.Equal(file, Screens.Find<Label>(frm, "labelRainStatsFilename").Text);
            }
        }
    }
}
