/*
 * Turns a chosen ICM CSV export into three tab-separated text files (Junction.txt, Conduit.txt,
 * Catchment.txt) and then runs the "ChangeLink" macro. On load, the form fills the database box
 * from the registry. Choosing an export file calls FilePathsParse, which derives the run id and
 * sibling file paths from the file name and the database folder and keeps them in FilePaths. "Load
 * data" reads FilePaths, writes the three files into the database folder, reads the database path
 * from the registry again, and only then runs the macro. So the export file must be chosen before
 * loading.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NetStorm;

namespace NetStorm
{
    public class frmCSPlotterReadICM2 : Form
    {
        /// <summary>
        /// Set by button3_Click_1 from FilePathsParse. It stays null until a name parses, and a
        /// later name that fails to parse resets it to null.
        /// </summary>
        private string[] FilePaths;
        /// <summary>
        /// Filled from the registry in button1_Click_1. An empty value stops the macro from
        /// running.
        /// </summary>
        private string db;
        /// <summary>
        /// Holds the boolean from RunMacro and is reset to false before each attempt.
        /// </summary>
        private bool blnMacroRun;
        private Button button1;
        private GroupBox groupBox1;
        private TextBox textBoxDatabase;
        private Button button2;
        private GroupBox groupBox2;
        private TextBox textBoxCsv;
        private Button button3;
        private TextBox textBox1;
        private Label lblNoticeForInv;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These three boxes show FilePaths[3] to [5]: the downstream flow, velocity and depth link
        /// files.
        /// </summary>
        private TextBox txtCsvFile4;
        private TextBox txtCsvFile3;
        private TextBox txtCsvFile2;

        public frmCSPlotterReadICM2()
        {
            InitializeComponent();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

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

        /// <summary>
        /// Derives the run id and input paths from the chosen export file. It returns [0] run id,
        /// [1] database folder, [2] node depth file, and [3]..[5] the downstream flow, velocity and
        /// depth link files.
        /// </summary>
        public string[] FilePathsParse()
        {
            // The three arrays are parallel by index. Entry 6 pairs the "Node_" prefix with
            // "_depnod", and entries 0 to 5 are link files.
            string[] groupByTextFile = new string[7] { "Link_", "Link_", "Link_", "Link_", "Link_", "Link_", "Node_" };
            string[] splitsT = new string[7] { "_ds_flow", "_ds_vel", "_ds_depth", "_us_flow", "_us_vel", "_us_depth", "_depnod" };
            string[] parameterT = new string[7] { "Flowrate", "Velocity", "Depth", "Flowrate", "Velocity", "Depth", "JDepth" };
            // Drops the five-character "Link_" or "Node_" prefix; a shorter name leaves nothing.
            string csvFilename = Path.GetFileName(textBoxCsv.Text).PadRight(5).Substring(5);
            Int32 numberofChar = -1;

            // A suffix that is not found adds IndexOf -1 + 1 = 0, so when exactly one suffix is
            // present the total ends at its position. Example: "Link_R1_ds_vel.csv" becomes
            // "R1_ds_vel.csv", "_ds_vel" is at 2, the total is -1 + 3 = 2, and the id is "R1".
            // With no suffix the total stays -1: the file is no ICM export and gives no paths.
            foreach (string item in splitsT)
            {
                numberofChar = numberofChar + csvFilename.IndexOf(item) + 1;
            }
            if (numberofChar < 0)
                return null;
            string id = csvFilename.Substring(0, numberofChar);

            // The folder of the database path becomes FilePaths[1], and the three output text
            // files are written there.
            string db_SWMMReport = Path.GetDirectoryName(textBoxDatabase.Text);

            RegistryHelper.SaveSetting(db_SWMMReport, "SWMMDB", null);

            // The node file sits beside the chosen export. For id "R1" its name is
            // "Node_R1_depnod.csv".
            string csvFilenameNodeDepth = Path.GetDirectoryName(textBoxCsv.Text) + @"\" + groupByTextFile[6] + id + splitsT[6] + ".csv";

            // Only the three downstream link files are built.
            string[] Filenames = new string[] { Path.GetDirectoryName(textBoxCsv.Text) + @"\" + groupByTextFile[0] + id + splitsT[0] + ".csv", Path.GetDirectoryName(textBoxCsv.Text) + @"\" + groupByTextFile[1] + id + splitsT[1] + ".csv", Path.GetDirectoryName(textBoxCsv.Text) + @"\" + groupByTextFile[2] + id + splitsT[2] + ".csv" };

            // Six entries come back. For id "R1" in the chosen folder, [3] ends in
            // "Link_R1_ds_flow.csv", [4] in "Link_R1_ds_vel.csv" and [5] in
            // "Link_R1_ds_depth.csv".
            string[] paths = new string[6] { id, db_SWMMReport, csvFilenameNodeDepth, Filenames[0].ToString(), Filenames[1].ToString(), Filenames[2].ToString() };

            return paths;
        }

        /// <summary>
        /// FilePaths is set only when an export file is chosen, so this needs that step first.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (FilePaths == null)
            {
                System.Windows.Forms.MessageBox.Show("Select an ICM export file", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string runId = FilePaths[0];
            string myPath = FilePaths[1];
            string myCsvNodes = FilePaths[2];
            string[] myCsv2 = new string[3] { FilePaths[3], FilePaths[4], FilePaths[5] };

            // The three text files go into the database folder before the import macro is started.
            Icm2MdbJunction(myPath, myCsvNodes, runId);
            Icm2MdbConduit(myPath, myCsv2, runId);
            Icm2MdbCatchment(myPath, myCsvNodes, runId);

            // The database path is read from the registry, with Global.DB_SWMMReport as the
            // fallback. If it is empty, a warning is shown and the macro is skipped, although the
            // text files are already written.
            Db = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", Global.DB_SWMMReport);
            if (String.IsNullOrEmpty(Db))
            {
                System.Windows.Forms.MessageBox.Show("Select CS Reporter Database", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Cleared first so that a macro call that throws leaves it false.
                BlnMacroRun = false;

                if (!string.IsNullOrEmpty(Db))
                {
                    try
                    {
                        // If the macro throws, its message is shown and the handler returns before
                        // "Done".
                        BlnMacroRun = frmNewPlotter.RunMacro("ChangeLink");
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    string message = string.Format("SWMM Database NOT selected");
                    System.Windows.Forms.MessageBox.Show(message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                }

                // "Done" is shown whatever boolean the macro returned.
                System.Windows.Forms.MessageBox.Show("Done");
            }
        }

        /// <summary>
        /// Writes one fixed placeholder catchment row for the run.
        /// </summary>
        public void Icm2MdbCatchment(string myPath, string myCsv, string RunID)
        {
            // FileMode.Create replaces any file left by an earlier run.
            FileStream fileStream = new FileStream(string.Format(myPath + "\\Catchment.txt"), FileMode.Create);
            StreamWriter streamWriter = new StreamWriter(fileStream);

            // Six tab-separated fields with the run id last, in the same final position as in
            // Junction.txt.
            streamWriter.WriteLine(string.Join("\t", new string[] { "id", "dummy", "0", "0", "id", RunID }));

            streamWriter.Close();
        }

        /// <summary>
        /// Writes one line per node per row: node id, first column of the row, 0, 0, depth, run id.
        /// </summary>
        public void Icm2MdbJunction(string myPath, string myCsv, string RunID)
        {
            // Reads the node depth file as comma-delimited. The header row lists the node ids from
            // the third column onward.
            TextFieldParser textFieldParser = new TextFieldParser(myCsv);
            textFieldParser.TextFieldType = FieldType.Delimited;
            textFieldParser.SetDelimiters(",");

            // read header field
            string[] theFields = textFieldParser.ReadFields();

            // The first two columns are not nodes. With 5 header fields this is 3, and i runs from
            // 2 to 4.
            int numberOfFields = theFields.Length - 2;

            FileStream fileStream = new FileStream(string.Format(myPath + "\\Junction.txt"), FileMode.Create);
            StreamWriter streamWriter = new StreamWriter(fileStream);

            SWMMReporterQuery swmmReporterQuery = new SWMMReporterQuery();
            Double inv = 0;
            Double dep = 0;

            // The invert table is loaded once and then queried for every cell, so a whole file
            // costs one query.
            DataTable dataTable = swmmReporterQuery.GetModJunInvert();

            while (!textFieldParser.EndOfData)
            {
                // Each data row gives one output line per node column. A file with N nodes and R
                // rows yields N × R lines.
                string[] row = textFieldParser.ReadFields();

                for (int i = 2; i <= numberOfFields + 1; i++)
                {
                    // Single quotes are doubled so ids with quotes stay valid in the
                    // DataTable.Select filter.
                    string exp = "Junction='" + theFields[i].Replace("'", "''") + "'";
                    // Only the first matching row is used, and its second column is taken as the
                    // invert. Example: a level of 12.5 with an invert of 10 writes a depth of 2.5.
                    var dataRows = dataTable.Select(exp);

                    // With no stored invert the depth equals the raw level.
                    if (dataRows.Length != 0)
                        inv = Convert.ToDouble(dataRows[0][1]);
                    else
                        inv = 0;

                    // Parsed with the current culture, and an empty cell throws FormatException.
                    dep = Convert.ToDouble(row[i]) - inv;
                    // The node id comes from the header, the row's first column is copied through,
                    // and the depth is formatted with the current culture.
                    streamWriter.WriteLine(string.Join("\t", new string[] { theFields[i], row[0], "0", "0", dep.ToString(), RunID }));
                }
            }

            streamWriter.Close();
        }

        /// <summary>
        /// Each output line pairs the same column from the flow, velocity and depth files: link id,
        /// first column, flow, velocity, depth, empty field, run id.
        /// </summary>
        public void Icm2MdbConduit(string myPath, string[] myCsv, string RunID)
        {
            // The parsers follow the myCsv order: flow, velocity, depth. That order sets the
            // third, fourth and fifth output fields.
            TextFieldParser textFieldParser1 = new TextFieldParser(myCsv[0]);
            textFieldParser1.TextFieldType = FieldType.Delimited;
            textFieldParser1.SetDelimiters(",");

            TextFieldParser textFieldParser2 = new TextFieldParser(myCsv[1]);
            textFieldParser2.TextFieldType = FieldType.Delimited;
            textFieldParser2.SetDelimiters(",");

            TextFieldParser textFieldParser3 = new TextFieldParser(myCsv[2]);
            textFieldParser3.TextFieldType = FieldType.Delimited;
            textFieldParser3.SetDelimiters(",");

            // read header field
            string[] theFields1 = textFieldParser1.ReadFields();
            // Moves each parser past its header. Only the last header is kept, so all three files
            // must list the links in the same column order.
            theFields1 = textFieldParser2.ReadFields();
            theFields1 = textFieldParser3.ReadFields();

            // Computed from the depth file's header, which gives the same count as the other files
            // when they share the same column layout.
            int numberOfFields = theFields1.Length - 2;

            FileStream f = new FileStream(string.Format(myPath + "\\Conduit.txt"), FileMode.Create);
            StreamWriter s = new StreamWriter(f);

            // The loop is driven by the first file, so the other two need at least as many rows.
            while (!textFieldParser1.EndOfData)
            {
                string[] row1 = textFieldParser1.ReadFields();
                string[] row2 = textFieldParser2.ReadFields();
                string[] row3 = textFieldParser3.ReadFields();

                for (int i = 2; i <= numberOfFields + 1; i++)
                {
                    // Example: with header "a,b,L1" and rows "t1,x,5" / "t1,x,0.8" / "t1,x,1.2"
                    // across the three files, the line is L1, t1, 5, 0.8, 1.2, an empty field and
                    // the run id.
                    s.WriteLine(string.Join("\t", new string[] { theFields1[i], row1[0], row1[i], row2[i], row3[i], "", RunID }));
                }
            }

            s.Close();
        }

        /// <summary>
        /// This button is hidden at design time. The dialog result is not checked, so a cancel puts
        /// an empty string in the database box.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Access database|*.accdb|All files|*.*",
                Title = "Select database"
            };

            string strBrowse = openFileDialog.ShowDialog().ToString();
            textBoxDatabase.Text = openFileDialog.FileName;
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "Comma-separated values|*.csv|All files|*.*",
                Title = "Select an ICM export file"
            };
            // A cancel leaves FileName empty, so the handler returns before the parse.
            string strBrowse = openFileDialog.ShowDialog().ToString();
            if (strBrowse != DialogResult.OK.ToString())
                return;
            // FilePathsParse reads textBoxCsv.Text, so the box must be set before the call.
            textBoxCsv.Text = openFileDialog.FileName;
            FilePaths = FilePathsParse();
            if (FilePaths == null)
                return;
            // The boxes are filled only after a successful parse, so a failed parse leaves the
            // earlier paths on show.
            txtCsvFile2.Text = FilePaths[3];
            txtCsvFile3.Text = FilePaths[4];
            txtCsvFile4.Text = FilePaths[5];

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void lblNoticeForInv_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. It wires button1 to loading, button3 to choosing the
        /// export file and the form's Load to the registry read. button2 is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            button1 = new Button();
            groupBox1 = new GroupBox();
            button2 = new Button();
            textBoxDatabase = new TextBox();
            groupBox2 = new GroupBox();
            txtCsvFile4 = new TextBox();
            txtCsvFile3 = new TextBox();
            txtCsvFile2 = new TextBox();
            button3 = new Button();
            textBoxCsv = new TextBox();
            textBox1 = new TextBox();
            lblNoticeForInv = new Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(753, 311);
            button1.Margin = new Padding(4);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(108, 30);
            button1.TabIndex = 0;
            button1.Text = "Load data";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click_1);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(button2);
            groupBox1.Controls.Add(textBoxDatabase);
            groupBox1.Location = new System.Drawing.Point(13, 53);
            groupBox1.Margin = new Padding(4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(4);
            groupBox1.Size = new System.Drawing.Size(848, 64);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Selected database";
            // 
            // button2
            // 
            button2.Location = new System.Drawing.Point(808, 29);
            button2.Margin = new Padding(4);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(40, 27);
            button2.TabIndex = 4;
            button2.Text = "…";
            button2.UseVisualStyleBackColor = true;
            button2.Visible = false;
            button2.Click += new EventHandler(button2_Click);
            // 
            // textBoxDatabase
            // 
            textBoxDatabase.BackColor = System.Drawing.SystemColors.ControlLight;
            textBoxDatabase.Location = new System.Drawing.Point(11, 34);
            textBoxDatabase.Margin = new Padding(4);
            textBoxDatabase.Name = "textBoxDatabase";
            textBoxDatabase.Size = new System.Drawing.Size(789, 22);
            textBoxDatabase.TabIndex = 2;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(txtCsvFile4);
            groupBox2.Controls.Add(txtCsvFile3);
            groupBox2.Controls.Add(txtCsvFile2);
            groupBox2.Controls.Add(button3);
            groupBox2.Controls.Add(textBoxCsv);
            groupBox2.Location = new System.Drawing.Point(13, 144);
            groupBox2.Margin = new Padding(4);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new Padding(4);
            groupBox2.Size = new System.Drawing.Size(848, 159);
            groupBox2.TabIndex = 3;
            groupBox2.TabStop = false;
            groupBox2.Text = "Select ICM .csv";
            // 
            // txtCsvFile4
            // 
            txtCsvFile4.BackColor = System.Drawing.SystemColors.ControlLight;
            txtCsvFile4.Location = new System.Drawing.Point(8, 122);
            txtCsvFile4.Margin = new Padding(4);
            txtCsvFile4.Name = "txtCsvFile4";
            txtCsvFile4.Size = new System.Drawing.Size(789, 22);
            txtCsvFile4.TabIndex = 7;
            // 
            // txtCsvFile3
            // 
            txtCsvFile3.BackColor = System.Drawing.SystemColors.ControlLight;
            txtCsvFile3.Location = new System.Drawing.Point(8, 92);
            txtCsvFile3.Margin = new Padding(4);
            txtCsvFile3.Name = "txtCsvFile3";
            txtCsvFile3.Size = new System.Drawing.Size(789, 22);
            txtCsvFile3.TabIndex = 6;
            // 
            // txtCsvFile2
            // 
            txtCsvFile2.BackColor = System.Drawing.SystemColors.ControlLight;
            txtCsvFile2.Location = new System.Drawing.Point(8, 62);
            txtCsvFile2.Margin = new Padding(4);
            txtCsvFile2.Name = "txtCsvFile2";
            txtCsvFile2.Size = new System.Drawing.Size(789, 22);
            txtCsvFile2.TabIndex = 5;
            // 
            // button3
            // 
            button3.Location = new System.Drawing.Point(808, 28);
            button3.Margin = new Padding(4);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(40, 27);
            button3.TabIndex = 4;
            button3.Text = "…";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(button3_Click_1);
            // 
            // textBoxCsv
            // 
            textBoxCsv.Location = new System.Drawing.Point(8, 32);
            textBoxCsv.Margin = new Padding(4);
            textBoxCsv.Name = "textBoxCsv";
            textBoxCsv.Size = new System.Drawing.Size(789, 22);
            textBoxCsv.TabIndex = 2;
            // 
            // textBox1
            // 
            textBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            textBox1.BorderStyle = BorderStyle.None;
            textBox1.Location = new System.Drawing.Point(13, 394);
            textBox1.Margin = new Padding(4);
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(600, 15);
            textBox1.TabIndex = 4;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            // 
            // lblNoticeForInv
            // 
            lblNoticeForInv.AutoSize = true;
            lblNoticeForInv.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            lblNoticeForInv.ForeColor = System.Drawing.Color.Red;
            lblNoticeForInv.Location = new System.Drawing.Point(20, 9);
            lblNoticeForInv.Name = "lblNoticeForInv";
            lblNoticeForInv.Size = new System.Drawing.Size(737, 40);
            lblNoticeForInv.TabIndex = 5;
            lblNoticeForInv.Text = "Pre-requisite: The CS Reporter Gages table should be populated with  Junction inverts to convert \r\nICM Node elevations to depth.";
            lblNoticeForInv.Click += new EventHandler(lblNoticeForInv_Click);
            // 
            // frmCSPlotterReadICM2
            // 
            AllowDrop = true;
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            BackColor = System.Drawing.SystemColors.ControlLight;
            ClientSize = new System.Drawing.Size(872, 347);
            Controls.Add(lblNoticeForInv);
            Controls.Add(textBox1);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Controls.Add(button1);
            Margin = new Padding(4);
            MaximizeBox = false;
            Name = "frmCSPlotterReadICM2";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Transfer ICM results to database";
            Load += new EventHandler(frmCSPlotterReadICM2_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        private void frmCSPlotterReadICM2_Load(object sender, EventArgs e)
        {
            textBoxDatabase.Text = String.Empty;
            // A null from the registry leaves the box empty, because a TextBox shows null text as
            // an empty string.
            textBoxDatabase.Text = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
        }
    }
}
