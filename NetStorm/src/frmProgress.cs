using System;
using System.Drawing;
using System.Windows.Forms;

namespace NetStorm
{
    /// <summary>
    /// Progress of a background job: a description, a bar from 0 to 100, and a Cancel button that
    /// sets Cancel for the job to read.
    /// </summary>
    public class frmProgress : Form
    {
        public Label lblDescription;
        public ProgressBar progressBar1;
        public bool Cancel;

        public frmProgress()
        {
            lblDescription = new Label { Location = new Point(12, 12), Size = new Size(360, 20) };
            progressBar1 = new ProgressBar { Location = new Point(12, 40), Size = new Size(360, 23) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(297, 75) };
            btnCancel.Click += (sender, e) => Cancel = true;
            Controls.AddRange(new Control[] { lblDescription, progressBar1, btnCancel });
            Text = "NetSTORM";
            ClientSize = new Size(384, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
