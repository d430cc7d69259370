using System;
using System.IO;
using System.Linq;
using Xunit;

namespace NetStorm.Tests
{
    public class SWMM5iFaceTests : IDisposable
    {
        const int Magic = 516114522;
        static readonly DateTime Start = new DateTime(2020, 1, 1, 6, 0, 0);
        readonly string dir = Path.Combine(Path.GetTempPath(), "NetStormTests", Guid.NewGuid().ToString("N"));
        readonly SWMM5iFaceClass swmm = new SWMM5iFaceClass();

        public SWMM5iFaceTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The value stored for period p, element kind k (1 subcatchment, 2 node, 3 link, 4 system),
        /// element i and variable v, so that every value read back tells where it came from.
        /// </summary>
        static float Value(int p, int k, int i, int v)
        {
            return p * 1000 + k * 100 + i * 10 + v;
        }

        /// <summary>
        /// A SWMM 5 binary output file in CMS units with subcatchment S1, nodes J1 and J2, link C1,
        /// no pollutants, a 300 s report step and the given number of periods.
        /// </summary>
        string WriteOut(int periods = 3, int errorCode = 0, int endMagic = Magic)
        {
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".out");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // Magic number, version, flow units (3 = CMS), subcatchments, nodes, links, pollutants.
                foreach (int n in new[] { Magic, 51000, 3, 1, 2, 1, 0 }) w.Write(n);
                int idStart = (int)w.BaseStream.Position;
                foreach (string id in new[] { "S1", "J1", "J2", "C1" })
                {
                    w.Write(id.Length);
                    w.Write(id.ToCharArray());
                }
                // Properties: subcatchment area; node type, invert, max depth; link type, offsets, depth, length.
                int inputStart = (int)w.BaseStream.Position;
                foreach (int n in new[] { 1, 1 }) w.Write(n);
                w.Write(10f);
                foreach (int n in new[] { 3, 0, 2, 3 }) w.Write(n);
                for (int i = 0; i < 2; i++) { w.Write(0); w.Write(100f); w.Write(8f); }
                foreach (int n in new[] { 5, 0, 3, 3, 4, 5 }) w.Write(n);
                w.Write(1); w.Write(0f); w.Write(0f); w.Write(2f); w.Write(400f);
                // Reporting variables: a count and that many codes per kind, then the start and step.
                foreach (int count in new[] { 8, 6, 5, 15 })
                {
                    w.Write(count);
                    for (int c = 0; c < count; c++) w.Write(c);
                }
                w.Write(Start.ToOADate());
                w.Write(300);
                int outputStart = (int)w.BaseStream.Position;
                for (int p = 0; p < periods; p++)
                {
                    w.Write(Start.AddSeconds(300 * (p + 1)).ToOADate());
                    for (int v = 0; v < 8; v++) w.Write(Value(p, 1, 0, v));
                    for (int i = 0; i < 2; i++)
                        for (int v = 0; v < 6; v++) w.Write(Value(p, 2, i, v));
                    for (int v = 0; v < 5; v++) w.Write(Value(p, 3, 0, v));
                    for (int v = 0; v < 15; v++) w.Write(Value(p, 4, 0, v));
                }
                foreach (int n in new[] { idStart, inputStart, outputStart, periods, errorCode, endMagic }) w.Write(n);
            }
            return path;
        }

        [Fact]
        public void OpeningReadsTheCountsNamesUnitsAndTiming()
        {
            Assert.Equal(0, swmm.OpenSwmmOutFile(WriteOut()));

            Assert.Equal(new[] { 1, 2, 1, 3 }, new[] { swmm.NSubcatch, swmm.NNodes, swmm.NLinks, swmm.NPeriods });
            Assert.Equal("S1", swmm.SubcName(0));
            Assert.Equal(new[] { "J1", "J2" }, new[] { swmm.NodeName(0), swmm.NodeName(1) });
            Assert.Equal("C1", swmm.LinkName(0));
            Assert.Equal(1, swmm.NodesIndexOf("J2"));
            Assert.Equal(-1, swmm.LinksIndexOf("J2"));
            Assert.Equal(new[] { "CMS", "m", "mps" }, new[] { swmm.StrFlowUnits, swmm.StrDepthUnits, swmm.StrVelUnits });
            Assert.Equal(300, swmm.ReportStep);
            Assert.Equal(Start, swmm.StartDateTime);
            Assert.Equal(Start.AddSeconds(900), swmm.EndDateTime);
            Assert.Equal(Start.AddSeconds(600), swmm.GetSWMMDateTime(1));
            swmm.CloseSwmmOutFile();
        }

        [Fact]
        public void SequentialReadsFollowOneElementThroughEveryPeriodAsTheLoaderDoes()
        {
            swmm.OpenSwmmOutFile(WriteOut());

            // Link: flow, velocity, depth (the file holds flow, depth, velocity).
            swmm.ResetCurrentOffset();
            for (int p = 0; p < swmm.NPeriods; p++)
                Assert.Equal(new[] { Value(p, 3, 0, 0), Value(p, 3, 0, 2), Value(p, 3, 0, 1) }, swmm.GetSwmmQDV(0, p));
            // Node J2: total inflow, flooding, depth; or total inflow, volume, depth.
            swmm.ResetCurrentOffset();
            for (int p = 0; p < swmm.NPeriods; p++)
                Assert.Equal(new[] { Value(p, 2, 1, 4), Value(p, 2, 1, 5), Value(p, 2, 1, 0) }, swmm.GetSwmmDTF(1, p));
            swmm.ResetCurrentOffset();
            for (int p = 0; p < swmm.NPeriods; p++)
                Assert.Equal(new[] { Value(p, 2, 1, 4), Value(p, 2, 1, 2), Value(p, 2, 1, 0) }, swmm.GetSwmmDTV(1, p));
            // Subcatchment and system records whole, in file order.
            swmm.ResetCurrentOffset();
            for (int p = 0; p < swmm.NPeriods; p++)
                Assert.Equal(Enumerable.Range(0, 8).Select(v => Value(p, 1, 0, v)), swmm.GetSwmmSubcData(0, p));
            swmm.ResetCurrentOffset();
            for (int p = 0; p < swmm.NPeriods; p++)
                Assert.Equal(Enumerable.Range(0, 15).Select(v => Value(p, 4, 0, v)), swmm.GetSwmmSystemData(p));
            swmm.CloseSwmmOutFile();
        }

        [Fact]
        public void RandomReadsPickOneValueOfOneElementAtAPeriod()
        {
            swmm.OpenSwmmOutFile(WriteOut());

            Assert.Equal(new double[] { 1300, 1301, 1302, 1304 }, new[] { swmm.GetSwmmQ(0, 1), swmm.GetSwmmD(0, 1), swmm.GetSwmmV(0, 1), swmm.GetSwmmCap(0, 1) });
            Assert.Equal(new double[] { 2210, 2211 }, new[] { swmm.GetSwmmDepth(1, 2), swmm.GetSwmmHGL(1, 2) });
            // By type: 0 subcatchment, 1 node, 2 link (the gate read), 3 system.
            Assert.Equal(new double[] { 2103, 2213, 2304, 2414 },
                new[] { swmm.GetSwmmResult(0, 0, 3, 2), swmm.GetSwmmResult(1, 1, 3, 2), swmm.GetSwmmResult(2, 0, 4, 2), swmm.GetSwmmResult(3, 0, 14, 2) });
            Assert.Equal(-999.99, swmm.GetSwmmQ(-1, 1));
            swmm.CloseSwmmOutFile();
        }

        [Fact]
        public void FilesThatAreMissingShortOrUnfinishedGiveAnErrorCode()
        {
            Assert.Equal(3, swmm.OpenSwmmOutFile(Path.Combine(dir, "none.out")));
            string shortFile = Path.Combine(dir, "short.out");
            File.WriteAllBytes(shortFile, new byte[40]);
            Assert.Equal(2, swmm.OpenSwmmOutFile(shortFile));

            Assert.Equal(1, swmm.OpenSwmmOutFile(WriteOut(endMagic: 1234)));
            swmm.CloseSwmmOutFile();
            Assert.Equal(1, swmm.OpenSwmmOutFile(WriteOut(periods: 0)));
            swmm.CloseSwmmOutFile();
            Assert.Equal(1, swmm.OpenSwmmOutFile(WriteOut(errorCode: 5)));
            swmm.CloseSwmmOutFile();
            // A file cut short by a failed run ends in no closing records at all.
            string cut = WriteOut();
            byte[] bytes = File.ReadAllBytes(cut);
            File.WriteAllBytes(cut, bytes.Take(bytes.Length - 100).ToArray());
            Assert.Equal(1, swmm.OpenSwmmOutFile(cut));
        }
    }
}
