using System.Windows.Forms;

namespace NetStorm
{
    /// <summary>
    /// An MDI child that shows a query's table in its grid, dataGDVGeneric.
    /// </summary>
    public class frmGenericDataTable : Form
    {
        public frmGenericDataTable()
        {
            DataGridView dataGDVGeneric = new DataGridView();
            dataGDVGeneric.Name = "dataGDVGeneric";
            dataGDVGeneric.Dock = DockStyle.Fill;
            dataGDVGeneric.ReadOnly = true;
            Controls.Add(dataGDVGeneric);
            Size = new System.Drawing.Size(700, 450);
        }
    }
}
