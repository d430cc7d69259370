/*
 * Checks how the loader's switch reader turns an elements file into element lists, event periods
 * and option flags. Each test writes its lines to a temporary file, builds the internal switches
 * type on that path by reflection and deletes the file before any assertion. The tests then read
 * public fields, or call GetEventDates by name. Because the file is gone before the checks, they
 * depend on the constructor having read everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace NetStorm.Tests
{
    public class DataLoaderSwitchesTests
    {
        // The class is internal to NetStorm.exe, so it is reached by reflection.
        static readonly Type Switches = typeof(SWMM5iFaceClass).Assembly.GetType("NetStorm.DataAccessLayer.DataLoaderSwitches", true);

        /// <summary>
        /// Builds a switches object from the given lines. Activator picks the constructor that
        /// takes the one path argument.
        /// </summary>
        static object Read(params string[] lines)
        {
            // GetTempFileName creates an empty file, which WriteAllLines then overwrites.
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            object switches = Activator.CreateInstance(Switches, path);
            File.Delete(path);
            return switches;
        }

        static T Get<T>(object switches, string field)
        {
            // GetField looks only at public fields and returns null for an unknown name, so a
            // renamed field fails here with a NullReferenceException rather than a failed
            // assertion.
            return (T)Switches.GetField(field).GetValue(switches);
        }

        static DateTime[] EventDates(object switches, int i)
        {
            // Calls GetEventDates with an event index; the checks below expect a start and end
            // pair.
            return (DateTime[])Switches.GetMethod("GetEventDates").Invoke(switches, new object[] { i });
        }

        [Fact]
        public void ElementsFileGivesTheElementListsEventsAndSwitches()
        {
            // Names are split by spaces, a comma, a tab and '|'. A '!' ends the useful part of a
            // line, ';' marks a remark line, and [NODE_W] and [LINK_Q] stand for junctions and
            // links.
            object se = Read(
                "Header TRUE",
                "[NODE_W]",
                "J1 J2, J3  ! the trunk",
                "",
                "J2 none",
                "[LINK_Q]",
                "; the outfall pipe",
                "C1\tC2|C3",
                "[Catchments | 1 Catchments]",
                "S1",
                "[Gates]",
                "G1 G1",
                "[Events]",
                "2004-11-24 11:00:00  2004-11-26 20:00:00",
                "[Options]",
                "Volumes Yes",
                "IgnoreQuality FALSE",
                "QOnly");

            // The "J2 none" line adds nothing, yet the gates keep a repeated G1, so lists are not
            // made unique.
            Assert.Equal(new[] { "J1", "J2", "J3" }, Get<List<string>>(se, "lstJunctions"));
            Assert.Equal(new[] { "C1", "C2", "C3" }, Get<List<string>>(se, "lstLinks"));
            Assert.Equal(new[] { "S1" }, Get<List<string>>(se, "lstCatchments"));
            Assert.Equal(new[] { "G1", "G1" }, Get<List<string>>(se, "lstGates"));
            // Naming elements in a section turns off the import-all flag for that kind.
            Assert.False(Get<bool>(se, "boImportAllJunctions") || Get<bool>(se, "boImportAllLinks") || Get<bool>(se, "boImportAllCatchments"));

            // An [Events] section turns off whole-series import; the first event comes from the
            // line with dashed dates and 24-hour times.
            Assert.False(Get<bool>(se, "boImportEntireTimeSeries"));
            Assert.Equal(new[] { new DateTime(2004, 11, 24, 11, 0, 0), new DateTime(2004, 11, 26, 20, 0, 0) }, EventDates(se, 0));
            // An index past the last event gives a pair of DateTime.MinValue, not an exception.
            Assert.Equal(new[] { DateTime.MinValue, DateTime.MinValue }, EventDates(se, 1));
            // The documented 12-hour form, with AM/PM markers.
            Assert.Equal(new[] { new DateTime(2004, 11, 24, 11, 0, 0), new DateTime(2004, 11, 26, 20, 0, 0) },
                EventDates(Read("[Events]", "11/24/2004 11:00:00 AM  11/26/2004 8:00:00 PM"), 0));

            // "TRUE" and "Yes" both read as true, "FALSE" as false, and QOnly with no value stays
            // false.
            Assert.True(Get<bool>(se, "boHeader"));
            Assert.True(Get<bool>(se, "boVolumes"));
            Assert.False(Get<bool>(se, "boIgnoreQuality"));
            Assert.False(Get<bool>(se, "boQOnly"));
        }

        [Fact]
        public void AllAloneImportsEveryElementAndOtherSectionsAreSkipped()
        {
            // "all" alone sets import-all in any case, but "ALL S1" with a name after it does not.
            // Lines under [OutFiles] and [Results] are not read, so Header TRUE there leaves
            // boHeader false.
            object se = Read(
                "[Junctions]", "all",
                "[Links]", "ALL",
                "[Catchments]", "ALL S1",
                "[OutFiles | 1 OutFiles]", "model.out",
                "[Results]", "Header TRUE");

            Assert.True(Get<bool>(se, "boImportAllJunctions"));
            Assert.True(Get<bool>(se, "boImportAllLinks"));
            Assert.False(Get<bool>(se, "boImportAllCatchments"));
            // With no [Events] section the whole series is imported.
            Assert.True(Get<bool>(se, "boImportEntireTimeSeries"));
            Assert.Empty(Get<List<string>>(se, "lstOutFiles"));
            Assert.False(Get<bool>(se, "boHeader"));

            // The loader hands over its files as a '|' list.
            Switches.GetProperty("InFiles").SetValue(se, "a.out|b.out|");
            // The trailing '|' leaves an empty last piece, which is dropped.
            Assert.Equal(new[] { "a.out", "b.out" }, Get<List<string>>(se, "lstOutFiles"));
        }

        [Fact]
        public void WithoutAnElementsFileEverythingIsImported()
        {
            // A fresh GUID name in the temp folder names a file that does not exist, so every kind
            // and the whole series are imported.
            object se = Activator.CreateInstance(Switches, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat"));

            Assert.True(Get<bool>(se, "boImportAllJunctions") && Get<bool>(se, "boImportAllLinks") && Get<bool>(se, "boImportAllCatchments"));
            Assert.True(Get<bool>(se, "boImportEntireTimeSeries"));
        }
    }
}
