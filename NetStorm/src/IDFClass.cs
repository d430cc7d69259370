/*
 * Loads depths in inches, keyed by duration in minutes and return period in months, from a SQL
 * Server table into a nested array, then answers the reverse lookup: given a duration and a depth,
 * estimate the return period. The constructor fills IDFArray once, ordered by minutes and then
 * months. ReturnPeriodInMonths reads only that array, interpolating across return periods within
 * the two durations that bracket the query, then between those two durations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace NetStorm
{
    class IDFClass
    {
        /// <summary>
        /// One duration row of the table; IDFItem holds its depths in ascending order of months.
        /// </summary>
        public class Idfarray
        {
            public string Duration { get; set; }
            public int Minutes { get; set; }
            public Idfitem[] IDFItem { get; set; }
        }

        /// <summary>
        /// One cell of the table: the depth reached at one return period for the enclosing
        /// duration.
        /// </summary>
        public class Idfitem
        {
            public string Frequency { get; set; }
            public int Months { get; set; }
            public float Inches { get; set; }
        }


        public IDFClass(string sServer, string sDatabase, string sTable)
        {
            string sConnectionString = ("Data Source=" + sServer + ";"
                        + "Initial Catalog=" + sDatabase + ";"
                        + "Connection Timeout=120;"
                        + "Integrated Security=SSPI");

            SqlConnection connection = new SqlConnection(sConnectionString);
            connection.Open();


            // Doubling any "]" keeps the table name inside its brackets. The ORDER BY groups rows
            // by duration with months ascending, which the grid indexing below relies on.
            SqlDataAdapter da = new SqlDataAdapter("Select [Duration_Minutes], [Duration_Name], [ReturnPeriod_Months], [ReturnPeriod_Name], [Inches] "
                                                    + " from [" + (sTable ?? "").Replace("]", "]]") + "] order by [Duration_Minutes], [ReturnPeriod_Months]", connection);
            da.SelectCommand.CommandTimeout = 180;
            DataSet ds = new DataSet();
            da.Fill(ds);

            List<string> ldurmin = new List<string>();
            List<string> lreturnmonth = new List<string>();

            // Distinct values are kept in first-seen order, which is ascending because the rows
            // arrive sorted.
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                if (ldurmin.IndexOf(dr.ItemArray[0].ToString()) < 0)
                {
                    ldurmin.Add(dr.ItemArray[0].ToString());
                }
                if (lreturnmonth.IndexOf(dr.ItemArray[2].ToString()) < 0)
                {
                    lreturnmonth.Add(dr.ItemArray[2].ToString());
                }
            }

            connection.Close();

            IDFArray = new Idfarray[ldurmin.Count];
            IDFArray.Initialize();
            for (int i = 0; i < ldurmin.Count; i++)
            {
                // Row i * count + k is read as duration i, period k, so every duration must have
                // exactly one row per return period.
                int j = i * lreturnmonth.Count;
                IDFArray[i] = new Idfarray();
                IDFArray[i].Duration = ds.Tables[0].Rows[j].ItemArray[1].ToString();
                IDFArray[i].Minutes = Convert.ToInt32(ldurmin[i]);
                IDFArray[i].IDFItem = new Idfitem[lreturnmonth.Count];
                IDFArray[i].IDFItem.Initialize();
                for (int k = 0; k < lreturnmonth.Count; k++)
                {
                    IDFArray[i].IDFItem[k] = new Idfitem();
                    IDFArray[i].IDFItem[k].Frequency = ds.Tables[0].Rows[j].ItemArray[3].ToString();
                    IDFArray[i].IDFItem[k].Months = Convert.ToInt32(lreturnmonth[k]);
                    // The depth goes through its string form and is parsed under the current
                    // culture.
                    IDFArray[i].IDFItem[k].Inches = (float)Convert.ToDouble(ds.Tables[0].Rows[j].ItemArray[4].ToString());
                    j++;
                }
            }
        }

        public double ReturnPeriodInMonths(double DurationInMinutes, double DepthInInches)
        {
            double rPiMn = 0;       // return period in months
            int iDIxP = 0;           // near duration index to Ptype
            int iDIxN = 0;
            bool bFoundDur = false;
            int mDiff;
            double wDur;
            int lastMonth;
            double lastVal;
            double MonCalc1x, MonCalc1y;


            // Afterwards iDIxP is the last row with fewer minutes than the query and iDIxN is the
            // first row with at least as many. A query below the first row's minutes or above the
            // last row's leaves both indexes on the same row.
            for (int i = 0; i < IDFArray.Length; i++)
            {
                iDIxN = i;
                if (IDFArray[i].Minutes < DurationInMinutes)
                {
                    iDIxP = iDIxN;
                }
                else
                {
                    bFoundDur = true;
                    break;
                }
            }

            mDiff = (IDFArray[iDIxN].Minutes - IDFArray[iDIxP].Minutes);
            wDur = 0;
            // With rows at 60 and 120 minutes and a query of 90, wDur is 30 / 60 = 0.5. When both
            // indexes match, mDiff is 0 and wDur stays 0.
            if (mDiff > 0) { wDur = (DurationInMinutes - IDFArray[iDIxP].Minutes) / (float)mDiff; }
            lastMonth = 0;
            lastVal = 0;
            MonCalc1x = 0;
            bFoundDur = false;

            // The depth is interpolated linearly between the last smaller depth and the first
            // depth at or above it, starting from (0 months, 0 inches). For 12 months at 1.0 inch,
            // 24 months at 1.5 inches and a depth of 1.25, wMonth is 0.5 and MonCalc1x is 18.
            for (int i = 0; i < IDFArray[iDIxP].IDFItem.Length; i++)
            {
                IDFClass.Idfitem dPD = IDFArray[iDIxP].IDFItem[i];

                int m = dPD.Months;
                double v = dPD.Inches;
                if (v < DepthInInches)
                {
                    lastVal = v;
                    lastMonth = m;
                }
                else
                {
                    double wMonth;
                    wMonth = (DepthInInches - lastVal) / (v - lastVal);
                    MonCalc1x = lastMonth + wMonth * (m - lastMonth);

                    bFoundDur = true;
                    break;
                }
            }

            lastMonth = 0;
            lastVal = 0;
            MonCalc1y = 0;
            // bFoundDur is reused for the second search, so the result of the first search is kept
            // here.
            bool bFoundX = bFoundDur;
            bFoundDur = false;
            for (int i = 0; i < IDFArray[iDIxN].IDFItem.Length; i++)
            {
                IDFClass.Idfitem dPD = IDFArray[iDIxN].IDFItem[i];

                int m = dPD.Months;
                double v = dPD.Inches;
                if (v < DepthInInches)
                {
                    lastVal = v;
                    lastMonth = m;
                }
                else
                {
                    double wMonth;
                    wMonth = (DepthInInches - lastVal) / (v - lastVal);
                    MonCalc1y = lastMonth + wMonth * (m - lastMonth);

                    bFoundDur = true;
                    break;
                }
            }

            // Both searches decide the result here, the shorter one only while it carries weight. A
            // depth above every value in a row used returns the negated largest return period, so
            // callers can tell it apart from an interpolated result.
            if (!bFoundDur || (!bFoundX && wDur < 1)) { rPiMn = -IDFArray[iDIxN].IDFItem[IDFArray[iDIxN].IDFItem.Length - 1].Months; }
            else { rPiMn = MonCalc1x - wDur * (MonCalc1x - MonCalc1y); }

            return rPiMn;
        }

        /// <summary>
        /// Filled by the constructor; the lookup assumes it holds at least one row and that every
        /// row has at least one item.
        /// </summary>
        public Idfarray[] IDFArray { get; set; }
    }
}
