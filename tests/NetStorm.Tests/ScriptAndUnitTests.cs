using Xunit;

namespace NetStorm.Tests
{
    public class ScriptAndUnitTests
    {
        [Fact]
        public void ScriptLinesSetTheJobWhateverTheKeywordsCase()
        {
            clsLivingModelJob.ParseLine("server localhost");
            clsLivingModelJob.ParseLine("DataBase 'Model Results'");
            clsLivingModelJob.ParseLine("IMPORTSWMM5OUT \"/data/run 1/elements.dat\" extra");
            // A keyword alone, a blank line and an unknown keyword change nothing.
            clsLivingModelJob.ParseLine("SERVER");
            clsLivingModelJob.ParseLine("");
            clsLivingModelJob.ParseLine("PORT 1433");

            Assert.Equal("localhost", clsLivingModelJob.sServer);
            Assert.Equal("'Model Results'", clsLivingModelJob.sDatabase);
            Assert.Equal("\"/data/run 1/elements.dat\"", clsLivingModelJob.sSWMM5OUT);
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
            Assert.Equal(factor, CSUnitDefinition.ConvertUnit(), 10);
        }
    }
}
