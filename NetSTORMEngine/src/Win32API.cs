/*
 * Declares the entry points of the native NSCore.dll library, grouped by tool into regions. Every
 * import uses the C calling convention and the Fortran argument layout: numeric scalars are passed
 * by reference, and each string gets a trailing by-value int giving its length. These lengths come
 * after all other arguments, in the same order as the strings. The native side matches arguments
 * only by position and width, so each declaration must mirror its routine exactly. Most routines
 * return nothing; READSWMM5 and CSINTERFACER return a 64-bit integer. PRECIPDAT and READSWMM5 also
 * take a callback delegate.
 */
using System;
using System.Runtime.InteropServices;

namespace NetSTORMEngine
{
    public class Win32API
    {
        #region All variables and file parameters to Fortran calls should only be in terms of string, int, float

        #region GENERIC TOOLS
        /// <summary>
        /// StartYear and EndYear go by ref because Fortran receives scalars by address. lenFilePath
        /// and lenUsafWbanId are the character lengths of the two strings, in that order. For
        /// example, a 20-character path is paired with 20.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GLOBALHOURLY(string strOFilePath, string UsafWbanId, ref int StartYear, ref int EndYear, int lenFilePath, int lenUsafWbanId);

        /// <summary>
        /// dgateInt is marshalled as an unmanaged function pointer, which is only guaranteed valid
        /// while this call runs. The concrete delegate's signature must match what the native
        /// routine calls.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PRECIPDAT(string strDataFilePath, string strOutputFilePath, string strFlagFile, Delegate dgateInt, int lenDataFilePath, int lenOutputFilePath, int lenFlagFile);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FSOD(string strTxtFilePath, string strTxtOFilePath, string strSODParam, int lenTxtFilePath, int lenTxtOFilePath, int lenSODParam);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void TMPRDAT(string strTxtMinFile, string strTxtMaxFile, string strFlagFile, string strOFile, int lenTxtMinFile, int lenTxtMaxFile, int lenFlagFile, int lenOFile);

        /// <summary>
        /// stationID sits between the strings and their lengths, yet both lengths still go at the
        /// very end, after every non-character argument.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void UCARTD14(string strTxtFile, string strTxtOFile, ref int stationID, int lenTxtFile, int lenTxtOFile);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void UCARTD3280(string strTxtFile, string strTxtOFile, string strNCDCSODParam, ref int stationID, int lenTxtFile, int lenTxtOFile, int lenNCDCSODParam);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void HCNDAILY(string strTxtDatFile, string strOutFolder, int lenTxtDatFile, int lenOFolder);

        /// <summary>
        /// Four strings take four trailing lengths in the same order. lenFraDatTyp belongs to
        /// strFraDatTypeTag, and lenOFolder belongs to strOutFolder.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void HCNMONTHLY(string strTxtDatFile, string strTxtState, string strFraDatTypeTag, string strOutFolder, int lenTxtDatFile, int lenTxtState, int lenFraDatTyp, int lenOFolder);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SPLITNSFILE(string strTxtDatFile, string strOutputDir, int lenTxtDatFile, int lenOutputDir);

        #endregion

        #region RAIN
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RAINCROSSTAB(string strTxtDatFile, string strTxtOFile, int lenTxtDatFile, int lenTxtOFile);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RAINUNCROSSTAB(string strTxtDatFile, string strTxtOFile, ref int KeepZeros, int lenTxtDatFile, int lenTxtOFile);

        /// <summary>
        /// The length names differ from the string names, but position decides the pairing:
        /// lenTxtIFile goes with strTxtFile and lenTxtMFile with strTxtMonthFile.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RAINTOT(string strTxtFile, string strTxtOFile, string strTxtMonthFile, int lenTxtIFile, int lenTxtOFile, int lenTxtMFile); 

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FILTRAIN(string strTxtFile, string strTxtOFile, ref int FiltMin, int lenTxtIFile, int lenTxtOFile);

        /// <summary>
        /// fltScaleFactor is a ref float, so the native code reads a 4-byte real. The ints that
        /// follow are 4-byte integers passed by address, in this exact order.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DISAGG(string strTxtIFile, string strTxtOFile, ref int DisAggType, ref int TimeRes, ref int RainResType, ref int SourceRes, ref float fltScaleFactor, ref int Format, int lenIFile, int lenOFile);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PADZEROES(string strTxtFile, string strTxtOFile, ref int TimeStep, int LenTxtfile, int LenTxtOFile);

        /// <summary>
        /// Here the scalars come before the strings, but the three lengths still close the list, in
        /// string order.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RAINTOSNOW(ref float meltCoeff, ref int iBaseTemp, ref int defTemp, string strPrecipFile, string strTempFile, string strOPFolder, int lenPrecipFile, int lenTempFile, int lenOFolder);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CENSORBYTEMP(string strTempFile, string strPrecipFile, string strOPFile, ref int tempParam, ref int threshTemp, int lenTempFile, int lenPrecipFile, int lenOPFile);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PAIREDDAILYDISAGG(string strtxtHFile, string strtxtFile, string strtxtOFile, string strFactorFile, int lenHFile, int lenFile, int lenOFile, int lenFactorFile);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GETGEV(string strDatFile, string strOFile, int lenDatFile, int lenOPFile);

        #endregion

        #region STORMRANKS
        /// <summary>
        /// iHeaders and iTotals are declared as short, so the native routine gets 2-byte integers
        /// there. Widening them to int would shift what the native side reads. All four lengths
        /// follow the four strings.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RAINRANK(string RainFiles, string intervals, string HistBins, string Constraints, ref float MIT, ref float minDepth, ref float MinGap, ref int numEvents, ref short iHeaders, ref short iTotals, ref float CutOff, ref int startYear, ref int endYear, int lenRainFiles, int lenIntervals, int lenhistBins, int lenConstraints);
        #endregion

        #region STORMWISE
        /// <summary>
        /// length and length2 are the lengths of my_file and my_OFile. The thirteen float and int
        /// scalars are read by position, so their order must not change.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void STOREFRONT(string my_file, string my_OFile, ref float Acres, ref float Ds, ref float vap, ref float Gap, ref float Coeff, ref float Treat, ref float Bypass, ref float DWF, ref float Storage, ref float FFint, ref float Toc, ref float KSat, ref int Metric, int length, int length2);

        /// <summary>
        /// The scalar order differs from STOREFRONT: Coeff and Treat come before Ds, and
        /// TargetValue, ChangeParam and _TargetCondition sit before KSat. Callers must follow this
        /// list and not reuse another routine's order.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void OPTITREAT(string my_file, string my_OFile, ref float Acres, ref float Coeff, ref float Treat, ref float DWF, ref float Storage, ref float Ds, ref float Evap, ref float Gap, ref float _FFint, ref float Toc, ref float TargetValue, ref int ChangeParam, ref int _TargetCondition, ref float KSat, ref int Metric, int length, int length2);

        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CURVEGEN(string my_file, string my_OFile, ref float Acres, ref float Coeff, ref float Treat, ref float DWF, ref float Storage, ref float Ds, ref float Evap, ref float Gap, ref float FFint, ref float Toc, ref int ItMax, ref float TEMax, ref float TFactor, ref float SFactor, ref float KSat, ref int Metric, int length, int length2);
        #endregion

        #region MINISTORM
        /// <summary>
        /// Four strings give four trailing lengths, length to length4, paired in order with
        /// InputFile, RainFile, HydroFile and ODir.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void MINISTORM(string InputFile, string RainFile, string HydroFile, string ODir, int length, int length2, int length3, int length4);
        #endregion

        #region READSWMM5
        /// <summary>
        /// The Int64 return must match the native routine's 8-byte integer result. dgateInt follows
        /// the same callback rules as in PRECIPDAT. Overwrite is passed by address like the other
        /// scalars.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int64 READSWMM5(string strFileList, string strSWMMOutFiles, string strOFolder, ref int Overwrite, Delegate dgateInt, int lenFileList, int lenSWMMOutFiles, int lenOFolder);
        #endregion READSWMM5

        #region CSInterfacer
        /// <summary>
        /// Only strings are passed here, three of them, each followed in order by its length. The
        /// 64-bit result comes back as the return value.
        /// </summary>
        [DllImport("NSCore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int64 CSINTERFACER(string strFileType, string strInputFile, string strOutputFile, int leninType, int leninFile, int lenOutFile);
        #endregion CSInterfacer

        #endregion
    }

}
