/*
 * Checks the script-driven start-up and the unit factors without opening any screen through the
 * menus. Script lines are parsed into static fields of clsLivingModelJob. Building MDINetSTORM
 * with a script path reads the script and turns on SQL Server mode in Global, and when an import
 * line is present it takes the connection from the elements file. The Screens.Setting scopes put
 * back each registry value these constructors change.
 */
using System.IO;
using Xunit;

namespace NetStorm.Tests
{
    public class ScriptAndUnitTests
    {
        [Fact]
        public void ScriptLinesSetTheJobWhateverTheKeywordsCase()
        {
            // Keywords match in any case. The value is the second token, but a quoted value stays
            // whole with its quotes and spaces, so the trailing extra on the import line is
            // dropped.
            clsLivingModelJob.ParseLine("server localhost");
            clsLivingModelJob.ParseLine("DataBase 'Model Results'");
            clsLivingModelJob.ParseLine("IMPORTSWMM5OUT \"/data/run 1/elements.dat\" extra");
            // A keyword alone, a blank line and an unknown keyword change nothing.
            clsLivingModelJob.ParseLine("SERVER");
            clsLivingModelJob.ParseLine("");
            clsLivingModelJob.ParseLine("PORT 1433");

            // These fields are static, so they carry over into this class's other tests. The
            // assembly turns off parallel tests, which keeps those tests from sharing the fields
            // at once.
            Assert.Equal("localhost", clsLivingModelJob.sServer);
            Assert.Equal("'Model Results'", clsLivingModelJob.sDatabase);
            Assert.Equal("\"/data/run 1/elements.dat\"", clsLivingModelJob.sSWMM5OUT);
        }

        [Fact]
        public void ScriptModeTurnsOnSQLServerAndWithoutAnImportLineLeavesTheWindowOpen()
        {
            using (Screens.Setting("SQLServer", "SQLServerFlag", "0"))
            using (Screens.Setting("SQLServer", "SQLServerDataSource", ""))
            using (Screens.Setting("SQLServer", "SQLServerDataBase", ""))
            {
                string script = Path.GetTempFileName();
                File.WriteAllLines(script, new[] { "SERVER localhost", "DATABASE Results" });
                // Clears any import path an earlier test left in the static field, so this script
                // has no import to run.
                clsLivingModelJob.sSWMM5OUT = null;

                using (MDINetSTORM mdi = new MDINetSTORM(script))
                {
                    mdi.Show();
                    Assert.True(mdi.Visible);
                }

                File.Delete(script);
                Assert.True(Global.UsingSQLServer);
                Assert.Equal("localhost", Global.SQLServerDataSource);
                Assert.Equal("Results", Global.SQLServerDataBase);
                // In SQL Server mode the table names come back bracketed, as this hydrograph table
                // shows.
                Assert.Equal("[Model_ConduitHydrographs]", Global.SWMMTableConduitHydrographs);
            }
        }

        [Fact]
        public void ScriptModeImportsIntoTheServerAndDatabaseThatTheElementsFileNames()
        {
            using (Screens.Setting("SQLServer", "SQLServerFlag", "0"))
            using (Screens.Setting("SQLServer", "SQLServerDataSource", ""))
            using (Screens.Setting("SQLServer", "SQLServerDataBase", ""))
            {
                string elements = Path.GetTempFileName();
                File.WriteAllLines(elements, new[] { "[CONNECTION]", "Data Source=np:ElementsServer;Initial Catalog=ElementsDb", "[OUT files]", "run1.out" });
                string script = Path.GetTempFileName();
                File.WriteAllLines(script, new[] { "SERVER np:ScriptServer", "DATABASE ScriptDb", "IMPORTSWMM5OUT " + elements });

                // The import stops at the connection, in the loader's own error handling. A
                // named-pipe server fails at once here, where a TCP one waits out the timeout.
                using (MDINetSTORM mdi = new MDINetSTORM(script))
                {
                }

                File.Delete(script);
                File.Delete(elements);
                // The elements file's connection replaces the script's SERVER and DATABASE lines,
                // even though the import itself then fails.
                Assert.Equal("np:ElementsServer", Global.SQLServerDataSource);
                Assert.Equal("ElementsDb", Global.SQLServerDataBase);
            }
        }

        [Theory]
        [InlineData("Flowrate", "MGD ", "cfs", 1.5472286522633745)]
        [InlineData(" Depth", "meter", "feet", 3.2808398950131235)]
        [InlineData("Velocity", "mps", "fps", 3.2808398950131235)]
        [InlineData("Velocity", "cfs", "mgd", 1.0)]
        public void UnitFactorsFollowThePlotTypeAndTheUnitPair(string plotType, string input, string output, double factor)
        {
            CSUnitDefinition.PlotType = plotType;
            CSUnitDefinition.IpUnit = input;
            CSUnitDefinition.OpUnit = output;
            // The plot type decides which conversion applies. MGD to cfs is about 1.547 and metres
            // to feet about 3.281, and the stray spaces in "MGD " and " Depth" still match. A pair
            // that doesn't fit the plot type, such as flow units under Velocity, gives 1. The last
            // argument compares to ten decimal places.
            Assert.Equal(factor, CSUnitDefinition.ConvertUnit(), 10);
        }
    }
}
