/*
 * Turns ICM CSV exports into three tab-separated text files, Catchment.txt, Conduit.txt and
 * Junction.txt, in the folder of a database path. The browse button picks depnod.csv files. For
 * each one, FilePathsParse derives a run name and the paths of the sibling link files, and the
 * result goes into FilePathsList. The Run button then walks that list and calls the three writers
 * for each file set. Flows are converted to cfs from the unit chosen in fraUnits, whose Tag holds
 * the choice. Junction values have each junction's invert subtracted. The database path
 * round-trips through the "CS Reporter"/"SWMMDB" registry value: it is loaded into textBoxDatabase
 * on form load, saved back on every parse and read again on Run.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NetStorm
{
    public partial class frmCSPlotterReadICM2 : Form
    {
        // Declare Variables
        private string db;
        /// <summary>
        /// Holds the result of the "ChangeLink" macro call made in the Run handler; it stays false
        /// if that call throws.
        /// </summary>
        private bool blnMacroRun;
        /// <summary>
        /// Each entry is the six-element array from FilePathsParse. The browse button rebuilds the
        /// list and the Run button consumes it.
        /// </summary>
        private List<string[]> FilePathsList = new List<string[]>(); // Variable to store items in

        // Form Constructor
        public frmCSPlotterReadICM2()
        {
            InitializeComponent();

        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }
        #region Public Properties

        public string Db
        {
            get
            {
                return db;
            }
            set
            {
                db = value;
            }
        }
        public bool BlnMacroRun
        {
            get
            {
                return blnMacroRun;
            }
            set
            {
                blnMacroRun = value;
            }
        }
        #endregion

        // File paths parse
        public string[] FilePathsParse()
        {
            // Parse Variables
            string[] FTypeArr = { "Link_", "Link_", "Link_", "Link_", "Link_", "Link_", "Node_" };
            string[] FSuffixArr = { "_ds_flow", "_ds_vel", "_ds_depth", "_us_flow", "_us_vel", "_us_depth", "_depnod" };
            string[] PTypeArr = { "Flowrate", "Velocity", "Depth", "Flowrate", "Velocity", "Depth", "JDepth" };
            // Drops the five-character Node_ or Link_ prefix; shorter names leave nothing.
            string sTemp = Path.GetFileName(textBoxCsv.Text).PadRight(5).Substring(5);
            // A missing suffix adds IndexOf's -1 + 1 = 0, so iPos ends at the found suffix's
            // index. Example: Node_Run1_depnod.csv gives Run1_depnod.csv, index 4, run name Run1.
            // No match leaves -1: the name is no ICM export and gives no file set.
            int iPos = -1;
            foreach (string sVal in FSuffixArr)
            {
                iPos = iPos + sTemp.IndexOf(sVal) + 1;
            }
            if (iPos < 0) return null;
            string sRun = sTemp.Substring(0, iPos); // Get the file name part that's shared across files

            // Output goes beside the database, not beside the CSV: a database at Data\Model.mdb
            // sends the text files to Data.
            string DB = Path.GetDirectoryName(textBoxDatabase.Text);

            // Update CS-Reporter SWMM database variable
            RegistryHelper.SaveSetting("CS Reporter", "SWMMDB", textBoxDatabase.Text);

            // Special case for Junction
            string MyPathJunction = Path.GetDirectoryName(textBoxCsv.Text) + @"\" + FTypeArr[6] + sRun
                + FSuffixArr[6] + ".csv";

            // Checking for other file types
            string[] FTypeArr2 = { "Link_", "Link_", "Link_" };
            // Prefixes above and suffixes here give e.g. Link_Run1_ds_flow.csv beside the depnod
            // file.
            string[] FSuffixArr2 = { "_ds_flow", "_ds_vel", "_ds_depth" };
            // Callers rely on the order of the returned array: [0] run name, [1] output folder,
            // [2] depnod path, then [3] to [5] the flow, velocity and depth link files.
            // Icm2MdbConduit depends on that flow, velocity, depth order.
            string[] ReturnArr = new string[]{
                Path.GetDirectoryName(textBoxCsv.Text) + @"\" + FTypeArr2[0] + sRun + FSuffixArr2[0] + ".csv",
                Path.GetDirectoryName(textBoxCsv.Text) + @"\" + FTypeArr2[1] + sRun + FSuffixArr2[1] + ".csv",
                Path.GetDirectoryName(textBoxCsv.Text) + @"\" + FTypeArr2[2] + sRun + FSuffixArr2[2] + ".csv"
            };

            // Create the return string
            return new string[] { sRun, DB, MyPathJunction, ReturnArr[0], ReturnArr[1], ReturnArr[2] };
        }

        /// <summary>
        /// Checks that file sets exist and that a registry database path is set, chooses the file
        /// mode, tries the macro, then writes the three output files for each file set.
        /// </summary>
        private void buttonRun_Click_1(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Every early return resets the cursor first; otherwise the wait cursor would stay
            // after the warning.
            if (FilePathsList.Count == 0)
            {
                MessageBox.Show("No files selected", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Cursor = Cursors.Default;
                return;
            }

            // Grab Global variable
            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
            // Checks the registry copy rather than the text box. GetSetting returns an empty
            // string when the value is missing, so both a missing value and a blank value stop
            // here.
            if (string.IsNullOrEmpty(Global.DB_SWMMReport))
            {
                MessageBox.Show("Select CS Reporter Database", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Cursor = Cursors.Default;
                return;
            }
            FileMode FM = FileMode.Append;

            // Create truncates the output files; Append adds to whatever earlier runs left there.
            if (chkOverwrite.Checked)
            {
                FM = FileMode.Create;
            }
            BlnMacroRun = false;
            if (!string.IsNullOrEmpty(Global.DB_SWMMReport))
            {
                try
                {
                    // Any exception from the macro is swallowed, so processing continues and
                    // BlnMacroRun keeps its false value.
                    BlnMacroRun = frmNewPlotter.RunMacro("ChangeLink");
                }
                catch
                {
                }
            }
            // FM drops back to Append after each set, so only the first set can truncate. With
            // overwrite on and three sets, the first set empties the files and the other two
            // append to them.
            foreach (string[] xFilePath in FilePathsList)
            {
                string RunID = xFilePath[0];
                // With this box checked, every set is written under the same run name instead of
                // the name taken from its file.
                if (chkUseGenericName.Checked)
                {
                    RunID = "Simulated";
                }
                string myDB = xFilePath[1];
                string myJdepnod = xFilePath[2];
                // The order flow, velocity, depth must match the indices Icm2MdbConduit reads.
                string[] myConduit = { xFilePath[3], xFilePath[4], xFilePath[5] };
                // Catchments
                Icm2MdbCatchment(myDB, myJdepnod, RunID, FM);

                // Conduits
                Icm2MdbConduit(myDB, myConduit, RunID, FM);

                // Junction
                Icm2MdbJunction(myDB, myJdepnod, RunID, FM);

                // Set to Append
                FM = FileMode.Append;
            }
            MessageBox.Show(string.Format("Done processing {0} file sets", FilePathsList.Count));
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes one fixed tab-separated line per file set, in which RunID is the only varying
        /// field.
        /// </summary>
        public void Icm2MdbCatchment(string myPath, string myCsv, string RunID, FileMode FM)
        {
            StreamWriter myReport = new StreamWriter(new FileStream(string.Format(myPath + @"\Catchment.txt"), FM));
            myReport.WriteLine(String.Join("\t", new string[] { "id", "dummy", "0", "0", "id", RunID }));
            myReport.Close();
        }

        /// <summary>
        /// Reads the flow, velocity and depth link files side by side. For each data row and each
        /// column from the third on, it writes one line to Conduit.txt.
        /// </summary>
        public void Icm2MdbConduit(string myPath, string[] myCsv, string RunID, FileMode FM)
        {
            // Grab column titles from the Link_ds_flow file
            TextFieldParser myParserFlow = new TextFieldParser(myCsv[0]);
            myParserFlow.TextFieldType = FieldType.Delimited;
            myParserFlow.SetDelimiters(",");
            TextFieldParser myParserVel = new TextFieldParser(myCsv[1]);
            myParserVel.TextFieldType = FieldType.Delimited;
            myParserVel.SetDelimiters(",");
            TextFieldParser myParserDep = new TextFieldParser(myCsv[2]);
            myParserDep.TextFieldType = FieldType.Delimited;
            myParserDep.SetDelimiters(",");
            // Each parser's header row must be consumed so that the data reads below stay aligned.
            // Only the depth file's header is kept for column names, which assumes all three files
            // share one column layout.
            string[] header = myParserFlow.ReadFields();
            header = myParserVel.ReadFields();
            header = myParserDep.ReadFields();

            // Length of the reading, ignore the first two columns.
            int iLen = header.Length - 2;

            // Create Conduit.txt file
            StreamWriter myReport = new StreamWriter(new FileStream(string.Format(myPath + @"\Conduit.txt"), FM));
            // Reads the unit from fraUnits.Tag, which radcfs_CheckedChanged keeps current.
            // ConvertUnit then returns the factor that multiplies each flow value to give cfs.
            CSUnitDefinition.IpUnit = fraUnits.Tag.ToString();
            CSUnitDefinition.OpUnit = "cfs";
            CSUnitDefinition.PlotType = "Flowrate";
            // First, get the unit conversion
            double dRate = CSUnitDefinition.ConvertUnit();


            // Then, actually read and write conduit
            while (!myParserFlow.EndOfData)
            {
                // One row is read from each file per pass, and the loop stops when the flow file
                // ends. The velocity and depth files must therefore have at least as many rows as
                // the flow file.
                string[] valueFlow = myParserFlow.ReadFields();
                string[] valueVel = myParserVel.ReadFields();
                string[] valueDep = myParserDep.ReadFields();
                // The loop runs from 2 to header.Length - 1. For a header "T,X,C1,C2", iLen is 2,
                // so iCtr takes the values 2 and 3 and each row gives two lines.
                for (int iCtr = 2; iCtr <= iLen + 1; iCtr++)
                {
                    // Unit conversion
                    double dRateConvert = Convert.ToDouble(valueFlow[iCtr]) * dRate;
                    myReport.WriteLine(String.Join("\t", new[] { header[iCtr], valueFlow[0], dRateConvert.ToString(), 
                        valueVel[iCtr], valueDep[iCtr], "", RunID }));
                }
            }

            // Close the report
            myReport.Close();
        }
        /// <summary>
        /// Writes one Junction.txt line for each cell of the depnod file, holding the cell value
        /// minus that junction's invert.
        /// </summary>
        public void Icm2MdbJunction(string myPath, string myCsv, string RunID, FileMode FM)
        {
            TextFieldParser myParser = new TextFieldParser(myCsv);
            myParser.TextFieldType = FieldType.Delimited;
            myParser.SetDelimiters(",");
            string[] header = myParser.ReadFields();

            // Length of the reading, ignore the first two columns.
            int iLen = header.Length - 2;

            // Create Junction.txt
            StreamWriter myReport = new StreamWriter(new FileStream(string.Format(myPath + @"\Junction.txt"), FM));

            // writing to report
            SWMMReporterQuery sr = new SWMMReporterQuery();
            double dblInvert;
            // Loads the invert table once, and it is filtered for every cell below. The code
            // expects a Junction column plus the invert in column index 1.
            DataTable tb = sr.GetModJunInvert();
            while (!myParser.EndOfData)
            {
                string[] value = myParser.ReadFields();
                for (int iCtr = 2; iCtr <= iLen + 1; iCtr++)
                {
                    // Single quotes are doubled for the DataTable filter syntax, so a junction
                    // named A'1 gives Junction='A''1'.
                    string strDef = "Junction='" + header[iCtr].Replace("'", "''") + "'";
                    DataRow[] rwInvert = tb.Select(strDef);
                    if (rwInvert.Length != 0)
                    {
                        // Only the first matching row is used; further rows with the same junction
                        // are ignored.
                        dblInvert = Convert.ToDouble(rwInvert[0][1]);
                    }
                    else
                    {
                        // A junction missing from the table gets an invert of 0, so its raw CSV
                        // value is written unchanged.
                        dblInvert = 0;
                    }
                    // For example, a value of 105.2 with an invert of 100.0 gives 5.2, subject to
                    // floating-point rounding.
                    double dblDepth = Convert.ToDouble(value[iCtr]) - dblInvert;
                    myReport.WriteLine(String.Join("\t", new string[] { header[iCtr], value[0], "0", "0", dblDepth.ToString(), RunID }));
                }
            }
            // Close the report
            myReport.Close();

        }
        #region Control Events

        /// <summary>
        /// Rebuilds FilePathsList from the chosen files. Cancelling leaves the previous list as it
        /// was.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            // Set File dialog box properties
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = "Comma-separated values|*depnod.csv|All files|*.*";
            dialog.Title = "Select ICM export files";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Iterate through and update the filepaths as list
                FilePathsList.Clear();
                foreach (string xCsv in dialog.FileNames)
                {
                    // FilePathsParse reads textBoxCsv, so the box must be set before each call.
                    // When the loop ends, the box shows the last selected file.
                    textBoxCsv.Text = xCsv;
                    string[] sArr = FilePathsParse();
                    // Names that match no suffix return null and are dropped without any message.
                    if (sArr != null) FilePathsList.Add(sArr);
                }
                // For display purposes
                if (FilePathsList.Count > 0)
                {
                    // These boxes are hidden by the designer; they hold the first set's three link
                    // paths.
                    txtCsvFile2.Text = FilePathsList[0][3];
                    txtCsvFile3.Text = FilePathsList[0][4];
                    txtCsvFile4.Text = FilePathsList[0][5];
                }
            }
        }


        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only radcfs raises this event. Choosing gpm or mgd unchecks cfs, which fires it, and the
        /// other buttons' state then decides the Tag. For example, picking mgd sets the Tag to
        /// "mgd".
        /// </summary>
        private void radcfs_CheckedChanged(object sender, EventArgs e)
        {
            if (radgpm.Checked == true)
            {
                fraUnits.Tag = "gpm";
            }
            else if (radmgd.Checked == true)
            {
                fraUnits.Tag = "mgd";
            }
            else
            {
                fraUnits.Tag = "cfs";
            }
        }
        
        #endregion

        private void textBoxDatabase_TextChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkOverwrite_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void frmCSPlotterReadICM2_Load(object sender, EventArgs e)
        {
            textBoxDatabase.Text = string.Empty;
            // A missing registry value comes back as an empty string.
            textBoxDatabase.Text = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
        }

    }
}
