/*
 * Keeps fixed-interval series in memory as records, each pairing a timestamp stored as whole
 * minutes with an array of observations, and formats records as tab-separated lines. Missing
 * values are NaN. TimeSeriesStats and TimeSeriesPeakMovingAverage are records whose constructors
 * scan a whole TimeSeries. The first summarizes one value column and skips NaN; the second finds a
 * peak window sum for every column and counts NaN as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetStorm
{
    /// <summary>
    /// A missing observation is NaN with quality '\0', as set by Initialize. A struct that was not
    /// initialized has Value 0 instead, so each slot of a new array needs Initialize to read as
    /// missing.
    /// </summary>
    public struct TimeSeriesObservation
    {
        public float Value;
        public char Quality;
        public void Initialize()
        {
            this.Value = float.NaN;
            this.Quality = '\0';
        }

        public string sValue
        {
            get
            {
                // Values are written with the invariant culture but parsed by the setter under the
                // current culture. A missing value is written as "0", the same as a real zero, and
                // unparsable input becomes NaN.
                string sRetVal = this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (sRetVal == "NaN") sRetVal = "0";
                return sRetVal;
            }
            set
            {
                try
                {
                    this.Value = Convert.ToSingle(value);
                }
                catch
                {
                    this.Value = float.NaN;
                }
            }
        }
        public string sQuality
        {
            get
            {
                string sRetVal = this.Quality.ToString();
                if (this.Quality == '\0') sRetVal = "null"; else sRetVal = this.Quality.ToString();
                return sRetVal;
            }
            set
            {
                // Only one character is kept. Empty text clears the flag; longer or null text
                // makes Convert.ToChar or Length throw, which is caught and also clears it. A
                // cleared flag reads back as "null".
                try
                {
                    if (value.Length < 1) this.Quality = '\0'; else this.Quality = Convert.ToChar(value);
                }
                catch
                {
                    this.Quality = '\0';
                }
            }
        }

        public double dValue
        {
            get
            {
                return (double) this.Value;
            }
            set
            {
                try
                {
                    // Narrowing to float rounds to about seven significant digits, and values
                    // beyond float range become infinity.
                    this.Value = (float)value;
                }
                catch
                {
                    this.Value = float.NaN;
                }
            }
        }
    }
    public class TimeSeriesRecord
    {
        /// <summary>
        /// Stores whole minutes since DateTime ticks zero, dropping seconds and DateTimeKind, so
        /// DayTime comes back Unspecified. An int covers about 4,083 years of minutes.
        /// </summary>
        private int Minutes;
        public System.DateTime DayTime {
            get
            {
                return new DateTime(((long)this.Minutes) * TimeSpan.TicksPerMinute);
            }
            set
            {
                // Times that fall off a minute round to the nearest minute under Math.Round's
                // to-even rule. So 10:00:45 stores 10:01, and exactly 10:00:30 stores 10:00,
                // because every whole hour is an even minute count.
                if (value.Ticks % TimeSpan.TicksPerMinute == 0L)
                {
                    this.Minutes = ((int)(value.Ticks / TimeSpan.TicksPerMinute));
                }
                else
                {
                    double dMinutes = value.Ticks / (double)TimeSpan.TicksPerMinute;
                    this.Minutes = ((int) Math.Round(dMinutes));
                }
            }
        }

        public string DayTimeString(string sFormat)
        {
            return this.DayTime.ToString(sFormat);
        }
        public string DayTimeString()
        {
            return this.DayTime.ToString("MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Fields are year, month, day, hour, minute and value, separated by tabs, with the date
        /// parts formatted under the current culture. An obsindex past the array throws here,
        /// unlike Val and Qual.
        /// </summary>
        public string SWMM5RainDateString(int obsindex)
        {
            string sRetVal = "";
            DateTime dt = this.DayTime;
            sRetVal = sRetVal + dt.ToString("yyyy") + "\t";
            sRetVal = sRetVal + dt.ToString("MM") + "\t";
            sRetVal = sRetVal + dt.ToString("dd") + "\t";
            sRetVal = sRetVal + dt.ToString("HH") + "\t";
            sRetVal = sRetVal + dt.ToString("mm") + "\t";
            sRetVal = sRetVal + this.Observations[obsindex].sValue;
            return sRetVal;
        }
        public string SWMM5RainDateString()
        {
            return this.SWMM5RainDateString(0);
        }
        public string SWMM5RainString(string RainSeriesName, int obsindex) 
        {
            string sRetVal = RainSeriesName + "\t" + this.SWMM5RainDateString(obsindex);
            return sRetVal;
        }
        public string SWMM5RainString(string RainSeriesName)
        {
            return this.SWMM5RainString(RainSeriesName, 0);
        }

        public string SWMM5TimeSeriesDateString(int obsindex)
        {
            string sRetVal = this.DayTimeString() + "\t";
            sRetVal = sRetVal + this.Observations[obsindex].sValue;
            return sRetVal;
        }
        public string SWMM5TimeSeriesDateString()
        {
            return this.SWMM5TimeSeriesDateString(0);
        }
        public string SWMM5TimeSeriesString(string SeriesName, int obsindex) 
        {
            string sRetVal = SeriesName + "\t" + this.SWMM5TimeSeriesDateString(obsindex);
            return sRetVal;
        }
        public string SWMM5TimeSeriesString(string SeriesName)
        {
            return this.SWMM5TimeSeriesString(SeriesName, 0);
        }

        public TimeSeriesObservation[] Observations;
        /// <summary>
        /// Exchanges only array references, so each record then holds the other's former array
        /// rather than a copy; the temporary record just keeps this record's reference. Swap below
        /// does the same and also exchanges timestamps.
        /// </summary>
        public void SwapObservations(TimeSeriesRecord tsr)
        {
            TimeSeriesRecord tsrTemp = new TimeSeriesRecord(this.DayTime, this.Observations);
            this.Observations = tsr.Observations;
            tsr.Observations = tsrTemp.Observations;
            tsrTemp = null;
        }
        public void Swap(TimeSeriesRecord tsr)
        {
            TimeSeriesRecord tsrTemp = new TimeSeriesRecord(this.DayTime, this.Observations);
            this.DayTime = tsr.DayTime;
            this.Observations = tsr.Observations;
            tsr.DayTime = tsrTemp.DayTime;
            tsr.Observations = tsrTemp.Observations;
            tsrTemp = null;
        }
        /// <summary>
        /// An index at or past the end gives NaN, and Qual gives an empty string in that case; a
        /// negative index throws.
        /// </summary>
        public double Val(int idx)
        {
            double dReturn = double.NaN;
            if (idx < this.Observations.Length) dReturn = this.Observations[idx].Value;
            return dReturn;
        }
        public string Qual(int idx)
        {
            string sReturn = "";
            if (idx < this.Observations.Length)
                sReturn = this.Observations[idx].sQuality;
            return sReturn;
        }
        public double Val()
        {
            return this.Val(0);
        }
        public string Qual()
        {
            return this.Qual(0);
        }

        /// <summary>
        /// An out-of-range index returns a default observation whose Value is 0, not NaN.
        /// </summary>
        public TimeSeriesObservation Observation(int idx)
        {
            if (idx < this.Observations.Length)
                return this.Observations[idx];
            else
                return new TimeSeriesObservation();
        }

        public TimeSeriesRecord(System.DateTime dt, int FieldCount)
        {
            this.DayTime = dt;
            this.Observations = new TimeSeriesObservation[FieldCount];
            for (int i = 0; i < this.Observations.Length; i++)
            {
                this.Observations[i].Initialize();
            }
        }
        public TimeSeriesRecord(System.DateTime dt, TimeSeriesObservation tso)
        {
            this.DayTime = dt;
            this.Observations = new TimeSeriesObservation[1];
            this.Observations[0].Initialize();
            this.Observations[0] = tso;
        }
        /// <summary>
        /// The initialized array is replaced by tso itself, so the record shares the caller's array
        /// and a change made through either shows in both.
        /// </summary>
        public TimeSeriesRecord(System.DateTime dt, TimeSeriesObservation[] tso)
        {
            this.DayTime = dt;
            this.Observations = new TimeSeriesObservation[tso.Length];
            for (int i = 0; i < this.Observations.Length; i++)
            {
                this.Observations[i].Initialize();
            }
            this.Observations = tso;
        }
        public TimeSeriesRecord(System.DateTime dt, double val, string qual)
        {
            this.DayTime = dt;
            this.Observations = new TimeSeriesObservation[1];
            this.Observations[0].Initialize();
            this.Observations[0].dValue = val;
            this.Observations[0].sQuality = qual;
        }
        /// <summary>
        /// qual needs at least as many entries as val, or this throws partway through.
        /// </summary>
        public TimeSeriesRecord(System.DateTime dt, double[] val, string[] qual)
        {
            this.DayTime = dt;
            this.Observations = new TimeSeriesObservation[val.Length];
            for (int i = 0; i < this.Observations.Length; i++)
            {
                this.Observations[i].Initialize();
                this.Observations[i].dValue = val[i];
                this.Observations[i].sQuality = qual[i];
            }
        }
        ~TimeSeriesRecord()
        {
            this.Observations = null;
        }
    }
    /// <summary>
    /// Observations 0 to 3 hold the minimum, maximum, mean and population standard deviation
    /// (dividing by the count) of one column, stored as float. For 2, NaN, 4, 6 the count is 3,
    /// giving 2, 6, 4 and sqrt(8 / 3) ≈ 1.633. With no non-NaN values the mean and deviation are
    /// NaN, while min and max stay 0.
    /// </summary>
    public class TimeSeriesStats : TimeSeriesRecord
    {
        public TimeSeriesStats(TimeSeries tsIn, int ValueIndex) : base(System.DateTime.MinValue, 4)
        {
            // init to zero
            for (int i = 0; i < base.Observations.Length; i++)
                base.Observations[i].Value = 0.0F;
            // sum for mean 
            double SumV = 0.0;
            int cnt = 0;
            for (int i = 0; i < tsIn.Records.Length; i++)
            {
                // Missing (NaN) values are skipped and not counted.
                if (!float.IsNaN(tsIn.Records[i].Observations[ValueIndex].Value))
                {
                    cnt++;
                    // Seeding from the first real value stops the initial zeros from winning the
                    // min or max.
                    if (cnt == 1)
                    {
                        base.Observations[0].dValue = tsIn.Records[i].Observations[ValueIndex].dValue;
                        base.Observations[1].dValue = tsIn.Records[i].Observations[ValueIndex].dValue;
                    }
                    double curV = tsIn.Records[i].Observations[ValueIndex].dValue;
                    SumV = SumV + curV;
                    base.Observations[0].dValue = Math.Min(base.Observations[0].dValue, curV);
                    base.Observations[1].dValue = Math.Max(base.Observations[1].dValue, curV);
                }
            }
            base.Observations[2].dValue = SumV / (double)cnt;
            // variance and standard deviation
            double Var = 0.0;
            for (int i = 0; i < tsIn.Records.Length; i++)
            {
                if (!float.IsNaN(tsIn.Records[i].Observations[ValueIndex].Value))
                {
                    double curV = tsIn.Records[i].Observations[ValueIndex].dValue;
                    double x = curV - base.Observations[2].dValue;
                    Var = Var + (x * x);
                }
            }
            base.Observations[3].dValue = Math.Sqrt(Var/cnt);
        }
    }
    /// <summary>
    /// For each column, this holds the largest sum of up to WindowRecords consecutive records,
    /// stored at the same index; the sum is not divided by the window size.
    /// </summary>
    public class TimeSeriesPeakMovingAverage : TimeSeriesRecord
    {
        public int MovingAverageMinutes = 60;
        public TimeSeriesPeakMovingAverage(TimeSeries tsIn, int Minutes) : base(System.DateTime.MinValue, tsIn.NumVals)
        {
            MovingAverageMinutes = Minutes;
            if (MovingAverageMinutes % tsIn.Interval != 0)
            {
                // error - has to be muiltiple
            }
            // Integer division: 60 minutes at a 15-minute Interval gives 4 records, and 50 gives
            // 3. An Interval of 0 throws at the modulo above.
            int WindowRecords = MovingAverageMinutes / tsIn.Interval;
            // setup queues
            Queue<float>[] q = new Queue<float>[tsIn.NumVals];
            q.Initialize();
            for (int i = 0; i < q.Length; i++)
            {
                q[i] = new Queue<float>();
                // float.MinValue lets any window sum win; with no records it stays the result.
                this.Observations[i].Value = float.MinValue;
            }
            
            // loop
            for (int k = 0; k < tsIn.Records.Length; k++)
            {
                for (int i = 0; i < q.Length; i++)
                {
                    q[i].Enqueue(float.IsNaN(tsIn.Records[k].Observations[i].Value) ? 0f : tsIn.Records[k].Observations[i].Value);
                    // Leading windows shorter than WindowRecords count too: with a window of 2 and
                    // values 1, 3, 2 the sums are 1, 4 and 5, so the peak is 5. A window of 0
                    // empties the queue at once, so every sum is 0.
                    if (q[i].Count > WindowRecords)
                        q[i].Dequeue();

                    // Summing the whole queue each step costs time proportional to the window
                    // size. A missing (NaN) value counts as 0.
                    this.Observations[i].Value = Math.Max(this.Observations[i].Value, q[i].Sum());
                }
            }
        }
    }

    /// <summary>
    /// A series of records of NumVals observations each, Interval minutes apart.
    /// </summary>
    public class TimeSeries
    {
        /// <summary>
        /// Each record needs at least NumVals observations, since the derived constructors index
        /// them by column; Interval is the spacing in minutes that they divide by.
        /// </summary>
        public TimeSeriesRecord[] Records = new TimeSeriesRecord[0];
        public int NumVals;
        public int Interval;
    }
}
