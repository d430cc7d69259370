using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;

namespace NetStorm
{
    /// <summary>
    /// A time series observation has a value and a quality code. 
    /// </summary>
    public struct TimeSeriesObservation
    {
        /// <summary>
        /// Value NaN means no reading; Quality '\0' means no quality code.
        /// </summary>
        public float Value;
        public char Quality;


        /// <summary>
        /// A default-constructed observation has Value 0, not NaN, so any observation not passed
        /// through Initialize holds zero.
        /// </summary>
        public void Initialize()
        {
            Value = float.NaN;
            Quality = '\0';
        }

        public string sValue
        {
            get
            {
                // NaN is written as "0", so a missing reading reaches output lines as zero
                // rainfall. Text that will not convert sets NaN.
                string s = Value.ToString();
                if (s == "NaN") { s = "0"; }
                return s;
            }
            set
            {
                try
                {
                    Value = Convert.ToSingle(value);
                }
                catch { Value = float.NaN; }
            }
        }

        /// <summary>
        /// Output string value
        /// </summary>
        public string sQuality
        {
            // '\0' is written as "null".
            get
            {
                string s = Quality.ToString();
                if (Quality == '\0') { s = "null"; }
                else { s = Quality.ToString(); }
                return s;
            }
            // An empty string, or any string not exactly one character long (Convert.ToChar
            // throws), maps to '\0'. So "null" written by the getter reads back as '\0'.
            set
            {
                try
                {
                    if (value.Length < 1) { Quality = '\0'; }
                    else { Quality = Convert.ToChar(value); }
                }
                catch
                {
                    Quality = '\0';
                }
            }
        }

        public double dValue
        {
            get
            {
                return Value;
            }
            set
            {
                try
                {
                    Value = (float)value;
                }
                catch
                {
                    Value = float.NaN;
                }
            }
        }
    }

    /// <summary>
    /// A DateTime and array of time series observations.
    /// </summary>
    public class TimeSeriesRecord
    {
        /// <summary>
        /// Whole minutes since DateTime.MinValue. An int of minutes spans about 4,083 years. The
        /// DateTime rebuilt from it always has Kind Unspecified.
        /// </summary>
        private int Minutes;

        public TimeSeriesObservation[] Observations;

        /// <summary>
        /// A DateTime written to the nearest minute
        /// </summary>
        public DateTime DayTime
        {
            get
            {
                // 600,000,000 ticks is one minute (10,000,000 ticks per second times 60).
                DateTime dt = new DateTime((long)Minutes * 600000000);
                return dt;
            }
            set
            {
                if (value.Ticks % 600000000 == 0) { Minutes = (int)(value.Ticks / 600000000); }
                else
                {
                    // Seconds round to the nearest minute, with Math.Round's default to-even rule
                    // at exactly half. For example, 12:00:40 becomes 12:01.
                    double dMin = (double)value.Ticks / 600000000;
                    Minutes = (int)Math.Round(dMin);
                }
            }
        }

        /// <summary>
        /// Formats the DateTime value based on the specified format expression or pattern.
        /// </summary>
        /// <param name="sFormat">Specified format expression or pattern</param>
        /// <returns>A String derived from applying formatting information to the DayTime value</returns>
        public string DayTimeString(string sFormat)
        {
            return DayTime.ToString(sFormat);
        }
        /// <summary>
        /// Formats the DayTime value using a default "MM/dd/yyyy HH:mm" format expression or pattern.
        /// </summary>
        /// <returns>A String in the following format:  MM/dd/yyyy HH:mm</returns>
        public string DayTimeString()
        {
            // The invariant culture keeps "/" and ":" as written, whatever the current culture.
            return DayTime.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets a formatted string for an observation variable in this record for appending to a SWMM5 rain filestring output.
        /// </summary>
        /// <param name="obsindex">The index of the observation variable to use in the SWMM5 rain filestring output</param>
        /// <returns>A string formatted for appending to a SWMM5 rain filestring output</returns>
        public string SWMM5RainDateString(int obsindex)
        {
            // Fields are tab-separated: year, month, day, hour, minute, value. obsindex must lie
            // within Observations.
            string s = "";
            DateTime dt = this.DayTime;
            s += dt.ToString("yyyy") + "\t";
            s += dt.ToString("MM") + "\t";
            s += dt.ToString("dd") + "\t";
            s += dt.ToString("HH") + "\t";
            s += dt.ToString("mm") + "\t";
            s += Observations[obsindex].sValue;
            return s;
        }

        /// <summary>
        /// Gets a formatted string for an the first observation variable in this record for appending to a SWMM5 rain filestring output.
        /// </summary>
        /// <returns>A string formatted for appending to a SWMM5 rain filestring output</returns>
        public string SWMM5RainDateString()
        {
            return SWMM5RainDateString(0);
        }

        /// <summary>
        /// Gets a formatted string of an observation variable in this record for writing to a SWMM5 rain filestring output.
        /// </summary>
        /// <param name="RainSeriesName">The Rain Series name to use in the SWMM5 rain filestring output</param>
        /// <param name="obsindex">The index of the observation variable to use in the SWMM5 rain filestring output</param>
        /// <returns>A string formatted for writing to a SWMM5 rain filestring output</returns>
        public string SWMM5RainString(string RainSeriesName, int obsindex)
        {
            string s = RainSeriesName + "\t" + this.SWMM5RainDateString(obsindex);
            return s;
        }

        /// <summary>
        /// Gets a formatted string of the first observation variable in this record for writing to a SWMM5 rain filestring output.
        /// </summary>
        /// <param name="RainSeriesName">The Rain Series name to use in the SWMM5 rain filestring output</param>
        /// <returns>A string formatted for writing to a SWMM5 rain filestring output</returns>
        public string SWMM5RainString(string RainSeriesName)
        {
            return this.SWMM5RainString(RainSeriesName, 0);
        }

        /// <summary>
        /// Gets a formatted string for an observation variable in this record for appending to a SWMM5 timeseries filestring output.
        /// </summary>
        /// <param name="obsindex">The index of the observation variable to use in the SWMM5 timeseries filestring output</param>
        /// <returns>A string formatted for appending to a SWMM5 timeseries filestring output</returns>
        public string SWMM5TimeSeriesDateString(int obsindex)
        {
            string s = this.DayTimeString() + "\t";
            s += Observations[obsindex].sValue;
            return s;
        }

        /// <summary>
        /// Gets a formatted string for an the first observation variable in this record for appending to a SWMM5 timeseries filestring output.
        /// </summary>
        /// <returns>A string formatted for appending to a SWMM5 timeseries filestring output</returns>
        public string SWMM5TimeSeriesDateString()
        {
            return SWMM5TimeSeriesDateString(0);
        }

        /// <summary>
        /// Gets a formatted string of an observation variable in this record for writing to a SWMM5 timeseries filestring output.
        /// </summary>
        /// <param name="SeriesName">The series name to use in the SWMM5 timeseries file</param>
        /// <param name="obsindex">The index of the observation variable to use in the SWMM5 timeseries file</param>
        /// <returns>A string formatted for writing to a SWMM5 timeseries filestring output</returns>
        public string SWMM5TimeSeriesString(string SeriesName, int obsindex)
        {
            string s = SeriesName + "\t" + this.SWMM5TimeSeriesDateString(obsindex);
            return s;
        }

        /// <summary>
        /// Gets a string of the first observation variable in this record for writing to a SWMM5 timeseries filestring output.
        /// </summary>
        /// <param name="SeriesName">The series name to use in the SWMM5 timeseries file</param>
        /// <returns>A string formatted for writing to a SWMM5 timeseries file</returns>
        public string SWMM5TimeSeriesString(string SeriesName)
        {
            return this.SWMM5TimeSeriesString(SeriesName, 0);
        }

        /// <summary>
        /// Swaps the values of the time series observations of this record with those of the time series record supplied.
        /// </summary>
        /// <param name="tsr">The time series record with which to swap the time series observations of this record.</param>
        public void SwapObservations(TimeSeriesRecord tsr)
        {
            // Only array references change hands; the observation arrays are not copied. The
            // temporary record holds this record's own array, because the array constructor keeps
            // the array it is given.
            TimeSeriesRecord tsr1 = new TimeSeriesRecord(this.DayTime, this.Observations);
            this.Observations = tsr.Observations;
            tsr.Observations = tsr1.Observations;
            tsr1 = null;
        }

        /// <summary>
        /// Swaps the DateTime and values of the time series observations of this record with those of the time series record supplied.
        /// </summary>
        /// <param name="tsr">The time series record with which to swap this record</param>
        public void Swap(TimeSeriesRecord tsr)
        {
            TimeSeriesRecord tsr1 = new TimeSeriesRecord(this.DayTime, this.Observations);
            // DayTime already holds whole minutes, so passing it through the setter again does not
            // change it.
            this.DayTime = tsr.DayTime;
            this.Observations = tsr.Observations;
            tsr.DayTime = tsr1.DayTime;
            tsr.Observations = tsr1.Observations;
            tsr1 = null;
        }

        /// <summary>
        /// Gets the value of an observation variable in this time series record.
        /// </summary>
        /// <param name="idx">The index of the observation variable</param>
        /// <returns>A double value for the specified index</returns>
        public double Val(int idx)
        {
            // An index past the end gives NaN; a negative index throws.
            double d = double.NaN;
            if (idx < Observations.Length)
            {
                d = Observations[idx].Value;
            }
            return d;
        }
        /// <summary>
        /// Gets the quality code of an observation variable in this time series record.
        /// </summary>
        /// <param name="idx">The index of the observation variable</param>
        /// <returns>A string value for the specified index</returns>
        public string Qual(int idx)
        {
            // "" means the index is past the end. "null" means the observation exists but has no
            // quality code.
            string s = "";
            if (idx < Observations.Length)
            {
                s = Observations[idx].sQuality;
            }
            return s;
        }

        /// <summary>
        /// Gets the value of the first observation variable in this time series record.
        /// </summary>
        /// <returns>A double value for the first index</returns>
        public double Val()
        {
            return this.Val(0);
        }
        /// <summary>
        /// Gets the quality code of the first observation variable in this time series record
        /// </summary>
        /// <returns>A string value for the first index</returns>
        public string Qual()
        {
            return this.Qual(0);
        }

        /// <summary>
        /// Gets the observation for an observation variable in this time series record.
        /// </summary>
        /// <param name="idx">The index of the observation variable</param>
        /// <returns>An observation for the specified index</returns>
        public TimeSeriesObservation Observation(int idx)
        {
            // An index past the end returns a default observation with Value 0 and Quality '\0',
            // not an initialized NaN.
            if (idx < Observations.Length)
            {
                return Observations[idx];
            }
            else
            {
                return new TimeSeriesObservation();
            }
        }

        /// <summary>
        /// Initializes the DateTime and observations of this time series record
        /// </summary>
        /// <param name="dt">The DateTime of this time series record</param>
        /// <param name="FieldCount">The number of observations to allow in this time series record</param>
        public TimeSeriesRecord(DateTime dt, int FieldCount)
        {
            DayTime = dt;
            Observations = new TimeSeriesObservation[FieldCount];
            for (int i = 0; i < Observations.Length; i++)
            {
                Observations[i].Initialize();
            }
        }

        /// <summary>
        /// Initializes the DateTime and set first time series observation of this time series record with the observation supplied
        /// </summary>
        /// <param name="dt">The DateTime of this time series record</param>
        /// <param name="tso">An observation for the first time series observation record for this time series record.</param>
        public TimeSeriesRecord(DateTime dt, TimeSeriesObservation tso)
        {
            DayTime = dt;
            Observations = new TimeSeriesObservation[1];
            Observations[0].Initialize();
            Observations[0] = tso;
        }

        /// <summary>
        /// Initializes the DateTime and set time series observations of this time series record with the observations supplied
        /// </summary>
        /// <param name="dt">The DateTime of this time series record</param>
        /// <param name="tso">An array of observations for the time series record.</param>
        public TimeSeriesRecord(System.DateTime dt, TimeSeriesObservation[] tso)
        {
            DayTime = dt;
            Observations = new TimeSeriesObservation[tso.Length];
            for (int i = 0; i < Observations.Length; i++)
            {
                Observations[i].Initialize();
            }
            // The record keeps the caller's array itself, so changes made through either reference
            // are seen by both. tso must not be null.
            Observations = tso;
        }

        /// <summary>
        /// Initializes the DateTime and set first time series observation value and quality code of this time series record with the values and quality code supplied.
        /// </summary>
        /// <param name="dt">The DateTime of this time series record</param>
        /// <param name="val">A double value for the first time series observation record for this time series record.</param>
        /// <param name="qual">A string value of the quality code for the first time series observation record for this time series record</param>
        public TimeSeriesRecord(DateTime dt, double val, string qual)
        {
            DayTime = dt;
            Observations = new TimeSeriesObservation[1];
            Observations[0].Initialize();
            Observations[0].dValue = val;
            Observations[0].sQuality = qual;
        }

        /// <summary>
        /// Initializes the DateTime and multiple time series observation values and quality codes of this time series record with the values and quality code supplied.
        /// </summary>
        /// <param name="dt">The DateTime of this time series record</param>
        /// <param name="val">A array of double values for the time series observations for this time series record.</param>
        /// <param name="qual">A array of string values for the quality codes for the time series observations for this time series record</param>
        public TimeSeriesRecord(DateTime dt, double[] val, string[] qual)
        {
            DayTime = dt;
            // qual needs at least as many entries as val, or the loop throws.
            Observations = new TimeSeriesObservation[val.Length];
            for (int i=0;i<Observations.Length;i++)
            {
                Observations[i].Initialize();
                Observations[i].dValue = val[i];
                Observations[i].sQuality = qual[i];
            }
        }

        /// <summary>
        /// Time series record instance destructor
        /// </summary>
        ~TimeSeriesRecord()
        {
            Observations = null;
        }
    }

    /// <summary>
    /// A time series record derived class initialized with the Minimum, maximum, average, and Standard Deviation of values in a TimeSeries object.
    /// </summary>
    public class TimeSeriesStats : TimeSeriesRecord
    {
        /// <summary>
        /// Observations 0 to 3 hold the minimum, maximum, mean and standard deviation of column
        /// ValueIndex. DayTime is DateTime.MinValue.
        /// </summary>
        public TimeSeriesStats(TimeSeries tsIn, int ValueIndex)
            : base(DateTime.MinValue, 4)
        {
            double dsum = 0;
            int icnt;
            double dsqrsum;

            for (int i = 0; i < Observations.Length; i++ )
            {
                Observations[i].Value = 0;
            }

            icnt = 0;

            for (int i = 0; i < tsIn.Records.Length; i++)
            {
                if (!float.IsNaN(tsIn.Records[i].Observations[ValueIndex].Value))
                {
                    icnt += 1;

                    double dtmpVal = tsIn.Records[i].Observations[ValueIndex].dValue;
                    dsum += dtmpVal;

                    Observations[0].dValue = icnt == 1 ? dtmpVal : Math.Min(Observations[0].dValue, dtmpVal);
                    Observations[1].dValue = icnt == 1 ? dtmpVal : Math.Max(Observations[1].dValue, dtmpVal);
                }
            }

            // With no records icnt is 0, and the mean comes out NaN (0/0 in double).
            Observations[2].dValue = dsum / icnt;

            dsqrsum = 0;
            for (int i = 0; i < tsIn.Records.Length; i++ )
            {
                if (!float.IsNaN(tsIn.Records[i].Observations[ValueIndex].Value))
                {
                    double dtmpAvgDiff = tsIn.Records[i].Observations[ValueIndex].dValue - Observations[2].dValue;
                    dsqrsum += dtmpAvgDiff * dtmpAvgDiff;
                }
            }
            // Population form: divides by the count, not count minus 1. Example: values 1 and 3
            // give mean 2 and deviation 1.
            Observations[3].dValue = Math.Sqrt(dsqrsum / icnt);
        }
    }

    /// <summary>
    /// A time series record derived class initialized with the peak moving average in a TimeSeries object...
    /// </summary>
    public class TimeSeriesPeakMovingAverage : TimeSeriesRecord
    {
        public int MovingAverageMinutes = 60;
        /// <summary>
        /// Each observation ends up holding the largest rolling sum of its value column over a
        /// window of consecutive readings.
        /// </summary>
        public TimeSeriesPeakMovingAverage(TimeSeries tsIn, int Minutes)
            : base(DateTime.MinValue, tsIn.NumVals)
        {
            MovingAverageMinutes = Minutes;
            // Integer division sets the window length in readings, e.g. 60 / 15 = 4, dropping any
            // remainder. tsIn.Interval must not be 0. A window shorter than one interval gives 0
            // readings, so every sum is 0.
            int iMaxObservations = MovingAverageMinutes / tsIn.Interval;

            Queue<float>[] vals = new Queue<float>[tsIn.NumVals];
            vals.Initialize();

            for (int num = 0; num < vals.Length; num++ )
            {
                vals[num] = new Queue<float>();
                // float.MinValue lets the first window sum replace the starting value.
                Observations[num].Value = float.MinValue;
            }

            for (int i = 0; i < tsIn.Records.Length; i++)
            {
                for (int j = 0; j < vals.Length; j++)
                {
                    // Until the window fills, the partial sums of the first readings also count
                    // toward the peak.
                    vals[j].Enqueue(float.IsNaN(tsIn.Records[i].Observations[j].Value) ? 0f : tsIn.Records[i].Observations[j].Value);
                    if (vals[j].Count > iMaxObservations)
                    {
                        vals[j].Dequeue();
                    }
                    // Sum() runs over the whole queue at every step, so the cost is window length
                    // times record count.
                    Observations[j].Value = Math.Max(Observations[j].Value, vals[j].Sum());
                }
            }


        }
    }
}
