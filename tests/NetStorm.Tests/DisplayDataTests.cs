/*
 * Tests static helpers of DisplayData: the file existence and lock checks, the search for an input
 * path among output paths, and the splitting of time-series lines into fields.
 */
using System.Collections;
using System.Linq;
using System.IO;
using NetStorm.FacadeObjects;
using Xunit;

namespace NetStorm.Tests
{
    public class DisplayDataTests
    {
        [Fact]
        public void FileChecksPassExistingFilesAndSeeLockedOnes()
        {
            string path = Path.GetTempFileName();
            Assert.True(DisplayData.FileExists(path));
            Assert.True(DisplayData.FileExist(path));
            Assert.False(DisplayData.IsFileLocked(path));
            // FileShare.None makes every other open fail until this handle is disposed, and that
            // failure is what IsFileLocked must report.
            using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(DisplayData.IsFileLocked(path));
            }
            File.Delete(path);
        }

        [Fact]
        public void CompareFindsAnInputAmongTheOutputsWhateverItsCaseOrForm()
        {
            string dir = Path.GetTempPath();
            string input = Path.Combine(dir, "rain.dat");
            // With the numbers 1 and 1, only the entry after the input is compared.
            Assert.False(DisplayData.Compare_OP_IP_FileNames(new ArrayList { input, Path.Combine(dir, "out.dat") }, 1, 1));
            // The match ignores case and resolves "..", so two spellings of one path count as
            // equal.
            Assert.True(DisplayData.Compare_OP_IP_FileNames(new ArrayList { input, Path.Combine(dir, "sub", "..", "RAIN.DAT") }, 1, 1));
            // The second of two outputs counts too, but nothing past them.
            Assert.True(DisplayData.Compare_OP_IP_FileNames(new ArrayList { input, Path.Combine(dir, "out.dat"), input }, 1, 2));
            Assert.False(DisplayData.Compare_OP_IP_FileNames(new ArrayList { input, Path.Combine(dir, "out.dat"), input }, 1, 1));
        }

        [Fact]
        public void TimeSeriesLinesSplitIntoFieldsWithJunkValuesMarked()
        {
            // The spaced form keeps its field order. In the slash form, month, day and year come
            // first in the order written, then hour, minute and value, then the number after the
            // comma.
            Assert.Equal(new[] { "123", "1990", "01", "15", "13", "45", "0.300" }, DisplayData.GetTimeSeriesArray("123  1990  01  15  13  45  0.300").Take(7));
            Assert.Equal(new[] { "01", "15", "1990", "13", "45", "0.25", "123" }, DisplayData.GetTimeSeriesArray("01/15/1990 13:45 0.25,123").Take(7));
            // A value that is not a number becomes "junk" at its place: index 6 in the spaced
            // form, index 5 in the slash form.
            Assert.Equal("junk", DisplayData.GetTimeSeriesArray("123 1990 01 15 13 45 M")[6]);
            Assert.Equal("junk", DisplayData.GetTimeSeriesArray("01/15/1990 13:45 M")[5]);
            // Too few fields, or a null line, give an array whose first entry is null rather than
            // an exception.
            Assert.Null(DisplayData.GetTimeSeriesArray("123 1990 01")[0]);
            Assert.Null(DisplayData.GetTimeSeriesArray(null)[0]);
        }
    }
}
