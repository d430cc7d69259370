/*
 * Returns a multiplier that converts flowrate, depth or velocity values between units, picked from
 * shared static state. Callers set IpUnit, OpUnit and PlotType first, then call ConvertUnit, which
 * reads all three. Unit names are stored and read lowercased and trimmed, so "MGD " matches "mgd".
 * Any plot type or unit pair not listed yields 1.0.
 */
using System;

namespace NetStorm
{
    public static class CSUnitDefinition
    {
        // Declaring variables
        static string ipUnit;
        static string opUnit;
        static string plotType;

        /// <summary>
        /// Both unit properties must be assigned before ConvertUnit runs, because the getter calls
        /// ToLower on the stored string and a null value would throw.
        /// </summary>
        public static string IpUnit
        { get { return ipUnit.ToLower().Trim(); } set { ipUnit = value.ToLower().Trim(); } }

        public static string OpUnit
        { get { return opUnit.ToLower().Trim(); } set { opUnit = value.ToLower().Trim(); } }

        /// <summary>
        /// The plot type is kept exactly as given, so the comparisons in ConvertUnit are
        /// case-sensitive and exact.
        /// </summary>
        public static string PlotType
        { get { return plotType; } set { plotType = value; } }

        /// <summary>
        /// This method defines the parameter based on the input and output unit
        /// You can easily add unit conversion based on the requirement using this method
        /// </summary>
        public static double ConvertUnit()
        {
            // Starting at 1.0 makes every unmatched plot type or unit pair multiply values by one.
            double convertValue = 1.0;
            if (PlotType == "Flowrate")
            {
                // The key joins input and output with "->". For example, gpm to cfs gives
                // "gpm->cfs", whose factor is 231 / (1728 * 60) = 231 / 103680, about 0.002228.
                switch (IpUnit.ToLower() + "->" + OpUnit.ToLower())
                {
                    case "mgd->cfs":
                        convertValue = 1.5472286522633745; //1 MGD = 1.5472286522633745 CFS
                        break;
                    case "gpm->cfs":
                        convertValue = 231 / (Math.Pow(12, 3) * 60); //1 gpm = 231 /((12)^3 * 60) cfs
                        break;
                    case "cms->cfs":
                        convertValue = Math.Pow(0.3048, -3); //1 cms = 1/0.3048^3 cfs
                        break;
                    case "lps->cfs":
                        convertValue = Math.Pow(0.3048, -3) / 1000; //1 lps = 1/1000 cms
                        break;
                    case "mld->cfs":
                        // Cubic metres to cubic feet, times 1000 cubic metres per day, over 86400
                        // seconds: 35.3147 * 1000 / 86400 ≈ 0.4087 cfs per MLD.
                        convertValue = Math.Pow(0.3048, -3) * 1000 / 86400; //1 MLD = 1000 m3 a day
                        break;
                    case "cfs->mgd":
                        convertValue = 0.6463168831168831; //1 CFS = 0.6463168831168831 MGD
                        break;
                    case "gpm->mgd":
                        convertValue = 0.00144; //1 GPM = 60 * 24 / 1000000 MGD
                        break;
                    case "cms->mgd":
                        convertValue = 22.8245; //1CMS = 22.8245 MGD
                        break;
                    case "cfs->gpm":
                        convertValue = Math.Pow(12, 3) / 231 * 60; // 1 CFS = 12^3 /231 * 60 GPM
                        break;
                    case "mgd->gpm":
                        convertValue = 1000000.0 / (24 * 60); // 1 MGD = 1000000/(24*60) GPM
                        break;
                    case "cms->gpm":
                        convertValue = 15850.32; //1 CMS = 15850.32 GPM
                        break;
                }
            }
            else if (PlotType == "Depth" || PlotType == " Depth")
            {
                // This branch is entered for "Depth" or " Depth" with a leading space; other
                // spellings fall through to 1.0.
                switch (IpUnit.ToLower() + "->" + OpUnit.ToLower())
                {
                    case "inch->feet":
                        convertValue = 1.0 / 12; //1 inch = 1/12 feet
                        break;
                    case "meter->feet":
                        convertValue = 3.2808398950131235; // 1 meter = 3.2808398950131235 feet
                        break;
                    case "psi->feet":
                        convertValue = 144 / (Math.Pow(30.48, 3) / 453.59); // 144/(30.48^3/453.59) feet
                        break;
                }
            }
            else if (PlotType == "Velocity")
            {
                // Velocity converts only metres per second to feet per second.
                switch (IpUnit.ToLower() + "->" + OpUnit.ToLower())
                {
                    case "mps->fps":
                        convertValue = 3.2808398950131235; //1mps = 3.28fps
                        break;
                }
            }
            return convertValue;
        }
    }
}
