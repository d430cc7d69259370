using System.IO;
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

                Assert.Equal(Path.Combine(screens.Dir, "USW00014739All.dat"), frm.txtOFile.Text);
                Assert.StartsWith("NSCore stand-in: FSOD(", screens.Viewer("FSOD Data"));
                Assert.Equal("Results in " + frm.txtOFile.Text, screens.Mdi.toolStripStatusLabel.Text);
            }
        }
    }
}
