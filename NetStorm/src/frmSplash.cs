using System.Drawing;
using System.Windows.Forms;

namespace NetStorm
{
    /// <summary>
    /// The splash screen shown while the program starts: the program's name on a plain panel.
    /// </summary>
    public class frmSplash : Form
    {
        public frmSplash()
        {
            Label lblTitle = new Label();
            lblTitle.Text = "NetSTORM";
            lblTitle.Font = new Font(FontFamily.GenericSansSerif, 28, FontStyle.Bold);
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblTitle.Dock = DockStyle.Fill;
            Controls.Add(lblTitle);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 220);
            BackColor = Color.White;
            ShowInTaskbar = false;
        }
    }
}
