/*
 * Builds the main window, where each menu item creates a new screen when clicked and opens it
 * inside this window. Many screens are handed the shared status label, and the SWMM binary reader
 * also gets the progress bar, so they can report progress here. A second constructor runs a script
 * instead: it parses every line first, then points the global SQL Server settings at the parsed
 * server and database. If an OUT file was parsed, it imports the files listed in it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NetStorm.DataAccessLayer;

namespace NetStorm
{
    /// <summary>
    /// The main window: its menus open each screen as an MDI child, and its status strip holds the
    /// label that every screen writes its progress to.
    /// </summary>
    public class MDINetSTORM : Form
    {
        private MenuStrip menuStrip;
        private ToolStripMenuItem mnuRead;
        private ToolStripMenuItem mnuTransform;
        private ToolStripMenuItem mnuAnalyze;
        private ToolStripMenuItem mnuSWMMReporter;
        private StatusStrip statusStrip;
        public ToolStripStatusLabel toolStripStatusLabel;
        public ToolStripProgressBar toolStripProgressBar;

        public MDINetSTORM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Script mode: reads SERVER, DATABASE and IMPORTSWMM5OUT lines, then imports the SWMM5 OUT
        /// files that the named elements file lists into that SQL Server database, or into the one
        /// that the elements file's connection names.
        /// </summary>
        public MDINetSTORM(string scriptFile) : this()
        {
            // All lines must be parsed before the fields below are read, because the server,
            // database and OUT path come from clsLivingModelJob afterwards.
            foreach (string line in File.ReadAllLines(scriptFile))
            {
                clsLivingModelJob.ParseLine(line);
            }
            Global.UsingSQLServer = true;
            Global.SQLServerDataSource = clsLivingModelJob.sServer;
            Global.SQLServerDataBase = clsLivingModelJob.sDatabase;
            // With no OUT path parsed, only the global settings change and the window opens
            // without importing anything.
            if (clsLivingModelJob.sSWMM5OUT == null)
            {
                return;
            }
            SQLServerHydrographDataLoader loader = new SQLServerHydrographDataLoader();
            loader.sServer = clsLivingModelJob.sServer;
            loader.sDatabase = clsLivingModelJob.sDatabase;
            // Quotes are trimmed from both ends so that a quoted path in the script still names
            // the file.
            loader.ImportSWMM5OUTfromElementsDATFile(clsLivingModelJob.sSWMM5OUT.Trim('"', '\''));
        }

        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            statusStrip = new StatusStrip();
            toolStripStatusLabel = new ToolStripStatusLabel(Global.MDIDefaultStatus);
            toolStripProgressBar = new ToolStripProgressBar();
            toolStripProgressBar.Visible = false;
            statusStrip.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel, toolStripProgressBar });

            // The captions are the screens' own titles.
            mnuRead = new ToolStripMenuItem("&Read");
            AddItem(mnuRead, "Time Series Import", () => new frmReadImport { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuRead, "Data Conversion", () => new frmReadFSOD { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuRead, "Read NCEI Temperature Data", () => new frmReadTempr { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuRead, "Read GHCN data", () => new frmReadUSHCN { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuRead, "Surface Airway Hourly Observations", () => new frmReadNCDCSOD { toolStripLbl = toolStripStatusLabel });

            mnuTransform = new ToolStripMenuItem("&Transform");
            AddItem(mnuTransform, "Data Conversion", () => new frmTransformRnScale { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuTransform, "2-60 minute precipitation disaggregation", () => new frmTransformDisAgg { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuTransform, "Data Aggregation", () => new frmTransformAggregate { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuTransform, "Censor Precipitation by Temperature", () => new frmTransformTempCensor { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuTransform, "Compute Snowmelt", () => new frmTransformSnowMelt { toolStripLbl = toolStripStatusLabel });

            mnuAnalyze = new ToolStripMenuItem("&Analyze");
            AddItem(mnuAnalyze, "GEV Analysis", () => new frmAnalyzeGEV { toolStripLbl = toolStripStatusLabel });
            AddItem(mnuAnalyze, "STORM", () => new frmAnalyzeSTORMOptiTreat { toolStripLbl = toolStripStatusLabel });
            mnuAnalyze.DropDownItems.Add("IDF statistics graph", null, mnuGraphIDF_Click);

            mnuSWMMReporter = new ToolStripMenuItem("&SWMM Reporter");
            mnuSWMMReporter.DropDownItems.Add("Select CS Reporter Database", null, mnuSelectDB_Click);
            mnuSWMMReporter.DropDownItems.Add("Define Units", null, (sender, e) => new frmDefineUnits().ShowDialog(this));
            AddItem(mnuSWMMReporter, "Read SWMM Binary Output", () => new frmCSPlotterReadSWMMOUT { toolStripLbl = toolStripStatusLabel, toolStripProgressBar = toolStripProgressBar });
            AddItem(mnuSWMMReporter, "Read ICM .CSV output", () => new frmCSPlotterReadICM2());
            mnuSWMMReporter.DropDownItems.Add("SWMM5 report / SWMM4 B9 / MOUSE file", null, (sender, e) => new SWMMResults { toolStripLbl = toolStripStatusLabel }.GetSWMMData(""));
            AddItem(mnuSWMMReporter, "SWMM5 OUT Statistics", () => new frmSWMM5OUTStats());
            mnuSWMMReporter.DropDownItems.Add("Read Raingage Data", null, (sender, e) => new frmReadGageData { Mode_Type = "Rain" }.ShowDialog(this));
            mnuSWMMReporter.DropDownItems.Add("Read Gage Data", null, (sender, e) => new frmReadGageData { Mode_Type = "Flow" }.ShowDialog(this));
            mnuSWMMReporter.DropDownItems.Add("Compile gage statistics", null, (sender, e) => ShowTables(new CalibrationEventsSummary { ToolStripLbl = toolStripStatusLabel }.GageStats(true, false)));
            AddItem(mnuSWMMReporter, "Plotter", () => new frmNewPlotter { toolStripLbl = toolStripStatusLabel });

            ToolStripMenuItem mnuOptions = new ToolStripMenuItem("&Options", null, (sender, e) => new frmOptions().ShowDialog(this));

            menuStrip.Items.AddRange(new ToolStripItem[] { mnuRead, mnuTransform, mnuAnalyze, mnuSWMMReporter, mnuOptions });
            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            IsMdiContainer = true;
            Text = "NetSTORM";
            Size = new System.Drawing.Size(1100, 760);
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The factory runs on each click, so every click creates a new instance of the form
        /// instead of reusing an open one.
        /// </summary>
        private void AddItem(ToolStripMenuItem menu, string caption, Func<Form> newForm)
        {
            menu.DropDownItems.Add(caption, null, (sender, e) => ShowChild(newForm()));
        }

        /// <summary>
        /// The IDF graph asks for the statistics file first and reads it as it opens.
        /// </summary>
        private void mnuGraphIDF_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Global.IDFOutFileType;
                dlg.Title = Global.TitleDialogSelect;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    ShowChild(new frmGraphIDF(dlg.FileName));
                }
            }
        }

        /// <summary>
        /// The CS Reporter database that the SWMM Reporter screens read and write.
        /// </summary>
        private void mnuSelectDB_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Global.SWMMRepFileExtension;
                dlg.Title = Global.TitleDialogSelectDB;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The path is kept through RegistryHelper and also set in Global, which the
                    // current session reads.
                    RegistryHelper.SaveSetting(Global.SectionSWMMRep, Global.SWMMDB, dlg.FileName);
                    Global.DB_SWMMReport = dlg.FileName;
                }
            }
        }

        /// <summary>
        /// Shows each table of a query's result in its own window.
        /// </summary>
        private void ShowTables(System.Data.DataSet tables)
        {
            foreach (System.Data.DataTable table in tables.Tables)
            {
                frmGenericDataTable frm = new frmGenericDataTable();
                ((DataGridView)frm.Controls["dataGDVGeneric"]).DataSource = table;
                frm.Text = table.TableName;
                ShowChild(frm);
            }
        }

        /// <summary>
        /// Brings the form that owns the window handle to the front.
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            // A handle that belongs to no control in this process gives null, and the method then
            // returns false.
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return false;
            }
            control.FindForm().Activate();
            return true;
        }

        private void ShowChild(Form frm)
        {
            // MdiParent is set before Show so the form opens inside this window.
            frm.MdiParent = this;
            frm.Show();
        }
    }
}
