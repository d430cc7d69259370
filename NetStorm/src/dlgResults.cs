/*
 * Fills a 640 by 480 window with one monospaced, read-only text box that has both scroll bars and
 * no word wrap. Columns line up and long lines scroll sideways. Callers set textBox1.Text and the
 * title.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NetStorm
{
    /// <summary>
    /// Shows a loader's log or settings as read-only text.
    /// </summary>
    public class dlgResults : Form
    {
        public TextBox textBox1;

        public dlgResults()
        {
            textBox1 = new TextBox();
            textBox1.Multiline = true;
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = ScrollBars.Both;
            textBox1.WordWrap = false;
            textBox1.Font = new Font(FontFamily.GenericMonospace, 9);
            textBox1.Dock = DockStyle.Fill;
            Controls.Add(textBox1);
            Text = "Results";
            Size = new Size(640, 480);
        }
    }
}
