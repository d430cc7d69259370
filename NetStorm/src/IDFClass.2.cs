/*
 * Reads a grid of depths in inches, indexed by duration in minutes and return period in months,
 * from a SQL Server table, and answers the return period for a given depth over a given duration.
 * The constructor loads every row once into IDFArray and closes the connection, so
 * ReturnPeriodInMonths works only on that in-memory grid. It interpolates months within each of
 * the two duration rows that bracket the request, then interpolates between those two rows by
 * duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace NetStorm
{
    class IDFClass
    {
        public IDFClass(string sServer, string sDatabase, string sTable)
        {
            string sConn = "Data Source=" + sServer + ";";
            sConn = sConn + "Initial Catalog=" + sDatabase + ";";
            sConn = sConn + "Connection Timeout=120;";
            sConn = sConn + "Integrated Security=SSPI";
            SqlConnection conn = new SqlConnection(sConn);
            conn.Open();
            string sQ = "Select [Duration_Minutes], [Duration_Name], [ReturnPeriod_Months], [ReturnPeriod_Name], [Inches] ";
            // Only the table name enters the SQL text, and closing brackets in it are doubled so
            // it stays one bracketed identifier. The sort puts each duration's rows together in
            // return-period order, and the positional reads below rely on that order.
            sQ = sQ + " from [" + (sTable ?? "").Replace("]", "]]") + "] order by [Duration_Minutes], [ReturnPeriod_Months]";
            SqlDataAdapter da = new SqlDataAdapter(sQ, conn);
            da.SelectCommand.CommandTimeout = 180;
            DataSet ds = new DataSet();
            da.Fill(ds);
            //
            // Get Duration Count and ReturnPeriod count
            //
            List<string> Durations = new List<string>();
            List<string> ReturnPeriods = new List<string>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Durations.IndexOf(dr.ItemArray[0].ToString()) < 0)
                {
                    Durations.Add(dr.ItemArray[0].ToString());
                }
                if (ReturnPeriods.IndexOf(dr.ItemArray[2].ToString()) < 0)
                {
                    ReturnPeriods.Add(dr.ItemArray[2].ToString());
                }
            }
            conn.Close();
            // Rows are read by position: ix = i * ReturnPeriods.Count assumes each duration has
            // exactly one row per return period. With 3 return periods, duration 1 uses rows 3, 4
            // and 5, so a missing or duplicate row shifts every later duration.
            IDFArray = new Idfarray[Durations.Count];
            IDFArray.Initialize();
            for (int i = 0; i < Durations.Count; i++)
            {
                int ix = i * ReturnPeriods.Count;
                IDFArray[i] = new Idfarray();
                IDFArray[i].Duration = ds.Tables[0].Rows[ix].ItemArray[1].ToString();
                IDFArray[i].Minutes = Convert.ToInt32(Durations[i]);
                IDFArray[i].IDFItem = new Idfitem[ReturnPeriods.Count];
                IDFArray[i].IDFItem.Initialize();
                for (int j = 0; j < ReturnPeriods.Count; j++)
                {
                    IDFArray[i].IDFItem[j] = new Idfitem();
                    IDFArray[i].IDFItem[j].Frequency = ds.Tables[0].Rows[ix].ItemArray[3].ToString();
                    IDFArray[i].IDFItem[j].Months = Convert.ToInt32(ReturnPeriods[j]);
                    IDFArray[i].IDFItem[j].Inches = (float)Convert.ToDouble(ds.Tables[0].Rows[ix].ItemArray[4].ToString());
                    ix++;
                }
            }
        }

        /// <summary>
        /// Returns the number of months required to exceed a given depth in a provided duration
        /// </summary>
        public double ReturnPeriodInMonths(double DurationInMinutes, double DepthInInches)
        {
            // First lets find the duration in IDF curves right above and below need
            double dbReturn = 0.0;
            // iRow1 ends on the last row shorter than the requested duration, and iRow2 on the
            // first row at least as long. With rows of 5, 10 and 15 minutes and 12 requested, they
            // are 1 and 2. At or below 5, both are 0; above 15, both are 2. An empty grid throws
            // at the indexing below.
            int iRow1 = 0;
            int iRow2 = 0;
            int durbelow5min = 0;
            bool bNotFound = false;
            for (int e = 0; e < IDFArray.Length; e++)
            {
                iRow2 = e;
                durbelow5min = IDFArray[e].Minutes;
                if (durbelow5min < DurationInMinutes)
                {
                    iRow1 = iRow2;
                }
                else
                {
                    bNotFound = true;
                    break;
                }
            }

            // Before going any further, first lets calculate the X1 (left side of return period) : 
            // position in cumu. prob. between the 2 duration curves with as
            int iDur = IDFArray[iRow2].Minutes - IDFArray[iRow1].Minutes;
            double dbX1 = 0.0;
            // Fraction of the way from iRow1 to iRow2, which is (12 - 10) / 5 = 0.4 in the example
            // above; when both are the same row it stays 0.
            if (iDur > 0) dbX1 = (DurationInMinutes - (float)IDFArray[iRow1].Minutes) / ((float)iDur);

            // Get the column for value either equal or right above
            int whichcol = 0;
            double above = 0.0;
            double below = 0.0;
            bNotFound = false;
            // Finds the first cell whose depth reaches the request and interpolates months from
            // the previous cell, or from 0 in at 0 months if there is none. Cells of 1.0 in at 12
            // months and 1.5 in at 24 months give, for 1.2 in, 12 + 0.4 * 12 = 16.8 months.
            for (int i = 0; i < IDFArray[iRow1].IDFItem.Length; i++)
            {
                Idfitem inch = IDFArray[iRow1].IDFItem[i];
                int months = inch.Months;
                double imperialdepth = inch.Inches;
                if (imperialdepth < DepthInInches)
                {
                    below = imperialdepth;
                    whichcol = months;
                }
                else
                {
                    double dbCumuProb1 = (DepthInInches - below) / (imperialdepth - below);
                    above = whichcol + dbCumuProb1 * ((float)(months - whichcol));
                    bNotFound = true;
                    break;
                }
            }
            // and for RB2
            whichcol = 0;
            below = 0.0;
            double aboveB = 0.0;
            double belowB = 0.0;
            bool bFoundRow1 = bNotFound;
            bNotFound = false;
            for (int i = 0; i < IDFArray[iRow2].IDFItem.Length; i++)
            {
                Idfitem inch = IDFArray[iRow2].IDFItem[i];
                int months = inch.Months;
                double imperialdepth = inch.Inches;
                if (imperialdepth < DepthInInches)
                {
                    belowB = imperialdepth;
                    whichcol = months;
                }
                else
                {
                    double dbCumuProb2 = (DepthInInches - belowB) / (imperialdepth - belowB);
                    aboveB = whichcol + dbCumuProb2 * ((float)(months - whichcol));
                    bNotFound = true;
                    break;
                }
            }


            // Both rows' searches decide this, the first one only while it carries weight. When
            // the depth exceeds every value in a row used, the result is the negative of the
            // largest return period.
            if (!bNotFound || (!bFoundRow1 && dbX1 < 1))
            {
                dbReturn = -IDFArray[iRow2].IDFItem[IDFArray[iRow2].IDFItem.Length-1].Months;
            }
            else
            {
                // interpolate
                dbReturn = above - dbX1 * ((above - aboveB));
            }
            // The interpolated result moves from above toward aboveB by dbX1: with 16.8, 20 and
            // 0.4 it gives 16.8 - 0.4 * (16.8 - 20) = 18.08 months.
            return dbReturn;
        }
        public class Idfarray
        {
            public string Duration { get; set; }
            public int Minutes { get; set; }
            public Idfitem[] IDFItem { get; set; }
        }
        public class Idfitem
        {
            public string Frequency { get; set; }
            public int Months { get; set; }
            public float Inches { get; set; }
        }
        /// <summary>
        /// Holds one entry per distinct duration in ascending order, each with its cells in
        /// ascending return-period order, which the searches in ReturnPeriodInMonths depend on.
        /// </summary>
        public IDFClass.Idfarray[] IDFArray {  get; set; }
    }
}
