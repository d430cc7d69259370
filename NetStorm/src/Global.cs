/*
 * Holds the application's shared configuration as static members: fixed strings for saved-setting
 * sections and keys, file-dialog filters, error codes, help topic IDs and database table names,
 * plus a few mutable paths and parameter lists. The database-related getters read the SQL Server
 * flag, server and database from the registry through RegistryHelper on every access. As a result,
 * table names and connection strings switch as soon as UsingSQLServer is saved, with no restart.
 * Path fields are fixed once when the type is first touched and change only through their setters.
 * The class has no instance state: every member is static or const, and nothing here is locked.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace NetStorm
{
    public class Global
    {
        #region "Members"

        /// <summary>
        /// Captured once, when the type initializer runs. Later changes go only through
        /// PathScratchDir, and getPathScratchDir returns this same field.
        /// </summary>
        private static string pathScratchDir                = System.Windows.Forms.Application.UserAppDataPath;
        /// <summary>
        /// Snapshot of the process working directory at first use of Global. If the working
        /// directory changes later, this value stays as it was unless PathCurrentDir is assigned.
        /// </summary>
        private static string pathCurrentDir                = System.Environment.CurrentDirectory;
        /// <summary>
        /// Built from the executable's folder plus the same file name that FortranDllName holds as
        /// a separate literal, so renaming the library means editing both. NativeLibrary reads this
        /// through getFortranDllPath, so setting PathFortranDll before LoadFortranLib redirects the
        /// load.
        /// </summary>
        private static string pathFortranDll                = System.Windows.Forms.Application.StartupPath + "\\" + "NSCore.dll";
        /// <summary>
        /// Same pattern as the library path, repeating the name held in helpFile. getHelpFilePath
        /// returns this full path.
        /// </summary>
        private static string pathHelpFile                  = System.Windows.Forms.Application.StartupPath + "\\" + "netstorm.chm";
        /// <summary>
        /// Starts as null. In this class only the FortranCallBackLbl accessors read or write it.
        /// </summary>
        private static string fortranCallBackLbl;

        /// <summary>
        /// Default list behind SODParams; the order here is the order callers see. The array is
        /// shared, because SODParams returns this instance rather than a copy.
        /// </summary>
        private static string[] sODParams                   = { "ALL", "AWND", "CLDG", "DPNT", "DPTP", "HTDG", "MNRH", "MXRH", "PKGS", "PRCP", "PRES", "PSUN", "SNOW", "SNWD", "TMAX", "TMIN", "TSUN" };
        /// <summary>
        /// Default list behind NCDCSODParams, in alphabetical order. DPTP and PRES also appear in
        /// sODParams, but the two arrays are independent objects.
        /// </summary>
        private static string[] nCDCSODParams               = { "ALTP", "C2C3", "CC51", "CLC1", "CLC2", "CLC3", "CLC4", "CLHT", "CLT1", "CLT2", "CLT3", "CLT4", "DPTP", "DRAD", "GRAD", "HZVS", "PRES", "PWTH", "RHUM", "SLVP", "TMPD", "TMPW", "TSKC", "WD16", "WIND" };
        /// <summary>
        /// Names exposed as SWMMTables. As with the other arrays, editing an element through the
        /// property changes it for every reader.
        /// </summary>
        private static string[] sWMMTables                  = { "Links", "Junctions", "XSections", "XYs", "Labels", "Vertices", "Subcatchments", "DWF", "Losses", "Inflows" };

        #endregion

        #region "Constants"
        
        //Registry Table
        public static string regSQLServer = "SQLServer";
        //Registry key
        public static string regSQLServerFlag = "SQLServerFlag";

        //Registry key
        public static string regSQLServerDataSource = "SQLServerDataSource";

        /// <summary>
        /// Value name holding the database name, read and written under the regSQLServer section by
        /// SQLServerDataBase. These four names are public static fields, not constants, so
        /// assigning one at run time moves where every later getter looks.
        /// </summary>
        public static string regSQLServerDataBase = "SQLServerDataBase";

        /// <summary>
        /// Mutable static, unlike the constants around it; nothing in this class reads it.
        /// </summary>
        public static int SQLBulkInsertMax = 100000;
        /// <summary>
        /// Bare file name only. The full path used at run time comes from pathHelpFile, which
        /// repeats this literal.
        /// </summary>
        public const string helpFile                        = "netstorm.chm";

        /// <summary>
        /// Evaluated once at type initialization from the executable folder. It is a static field
        /// rather than a constant, so a caller can reassign it.
        /// </summary>
        public static string InitialDir                     = System.Windows.Forms.Application.StartupPath + "\\Samples";
        public const string MDIDefaultStatus                = "Status";

        // Directories
        public const string TempDir                         = @"C:\Temp\";

        /// <summary>
        /// Short error codes rather than messages. NativeLibrary passes them as the second argument
        /// to NetSTORMIOException, together with the library path and file name, and then shows
        /// that exception's Message.
        /// </summary>
        public const string errorAcroFileNotFound           = "FNF";
        public const string errorAcroFileNotFoundCreateOne  = "FNFCO";
        public const string errorAcroNotLoadedInMemory      = "NLM";
        public const string errorAcroMemoryNotFreed         = "MNF";
        public const string errorAcroIncorrectDataSet       = "ICD";
        public const string errorAcroFileInUse              = "FIU";
        public const string errorAcroInputFileRequired      = "IFR";
        /// <summary>
        /// Caption text; NativeLibrary hard-codes the same caption in its message boxes instead of
        /// reading this constant.
        /// </summary>
        public const string errorCaption                    = "NetSTORM";
        public const string errorFortranCallFailure         = "Fortran call failed";
        public const string FortranDllName                  = "NSCore.dll";
        public const string errorFileNotFound               = "File not found!";
        public const string errorFileNotFoundCreateone      = "File does not exist. Do you want to create one?";
        public const string errorEqualInputOutputFilenames  = "Input(s)/Output(s) file names cannot be same!";

        // File type identifier
        public const string InputFile                       = "ifile";
        /// <summary>
        /// Paired with InputFile as key names. Several section-specific keys below reuse the same
        /// two literals, so a saved value is told apart only by the section it sits under.
        /// </summary>
        public const string OutputFile                      = "ofile";

        // Dialog box titles
        public const string TitleDialogSelect               = "Select File";
        public const string TitleDialogSelectDB             = "Select CS database";
        public const string TitleDialogMultiSelect          = "Select one or more files";
        public const string TitleDialogSaveDataFlag         = "Save data flag as";
        public const string TitleDialogSaveOutput           = "Save output as";
        public const string OpsComplete                     = "Operation complete";

        // ini file
        public const string SectionEditor                   = "Editor";
        /// <summary>
        /// Key names inside the Editor section. Changing any key or section literal in this region
        /// orphans values saved under the old name, because they are looked up by exact text.
        /// </summary>
        public const string SearchText                      = "SearchText";
        public const string SearchPos                       = "SearchPos";
        public const string SectionTimeSeriesImport         = "TimeSeriesImport";
        /// <summary>
        /// A default file name offered to the user, not a key; its extension matches the *.1h
        /// pattern used by several filters below.
        /// </summary>
        public const string DefaultFileName                 = "rain1.h";
        public const string HeaderTextPrecipitationData     = "NetSTORM-formatted precipitation";
        public const string HeaderTextDataFlags             = "Data Flags";
        public const string SectionFSOD                     = "FSOD";
        public const string HeaderTextFSODData              = "FSOD Data";
        public const string SectionTmprData                 = "TmprData";

        public const string MinFile                         = "minfile";
        public const string MaxFile                         = "maxfile";
        /// <summary>
        /// Filter strings follow the FileDialog.Filter format: description and pattern parts
        /// alternate, separated by '|', with ';' between patterns in one part. For example,
        /// FileTypeMin yields two choices: 'NCDC files' matching three extensions, and 'All files'.
        /// An odd number of '|' parts makes the dialog throw when the filter is assigned.
        /// </summary>
        public const string FileTypeMin                     = "NCDC files|*.tmn;*.fso;*.dat|All files|*.*";
        /// <summary>
        /// Same as FileTypeMin but without *.fso, so this dialog does not list that extension.
        /// </summary>
        public const string FileTypeMax                     = "NCDC files|*.tmn;*.dat|All files|*.*";
        public const string FileTypeDat                     = "Data|*.dat|All files|*.*";

        public const string SectionNCDCSOD                  = "NCDCSOD";
        public const string SectionNCDCSOD_StationID        = "station_id";
        public const string SectionNCDCSOD_FileTypeTD14     = "file_type_td14";
        public const string HeaderTextNCDCSODdata           = "NCDCSOD data";

        /// <summary>
        /// Section and key literals for a stored web token; the token value itself lives in saved
        /// settings, not in this class.
        /// </summary>
        public const string SectionNCDCWeb                  = "SectionNCDCWeb";
        public const string NCDCWebToken                    = "NCDCWebToken";

        public const string SectionUSHCN                    = "USHCN";
        public const string DatFile                         = "txtDatFile";
        public const string State                           = "txtState";
        public const string DatType                         = "dattyp";
        public const string FileDatType                     = "Precipitation files|*.1h;*.dat|All files|*.*";

        /// <summary>
        /// The section literal differs from the constant's name; lookups use the value GetASOS.
        /// </summary>
        public const string SectionASOS                     = "GetASOS";
        /// <summary>
        /// Station, Year and EndYear share their text with StationNOAA, YearNOAA and EndYearNOAA.
        /// They stay distinct only because they are saved under different sections.
        /// </summary>
        public const string Station                         = "Station";
        public const string Year                            = "Year";
        public const string EndYear                         = "EndYear";
        public const string FolderASOS                      = "FolderASOS";

        /// <summary>
        /// URL prefix that ends in the middle of a path segment, so callers append to it directly
        /// with no separator. The next prefix ends with a slash instead, and which one a caller
        /// picks is decided outside this class.
        /// </summary>
        public const string ASOSwebsite                     = "https://www.ncei.noaa.gov/pub/data/asos-onemin/6406-";
        public const string ASOSwebsiteJul22                = "https://www.ncei.noaa.gov/data/automated-surface-observing-system-one-minute-pg2/access/";

        /// <summary>
        /// Fixed output name for a merged file; its extension is not among the patterns in the
        /// filters of this class.
        /// </summary>
        public const string ASOSMergedFilename              = "Asos.1m";

        public const string SectionNOAARain                 = "GetNOAARain";
        public const string StationNOAA                     = "Station";
        public const string YearNOAA                        = "Year";
        public const string EndYearNOAA                     = "EndYear";
        public const string FolderNOAA                      = "FolderNOAA";
        /// <summary>
        /// Ends in a slash, so callers can append a path directly.
        /// </summary>
        public const string NOAAwebsite                     = "https://www.ncei.noaa.gov/data/global-hourly/access/";

        /// <summary>
        /// Four separate section names for the transform's input and output, split into file and
        /// folder variants, plus one for the selection type.
        /// </summary>
        public const string SectionTransformCSInFile        = "TransformCSInfile";
        public const string SectionTransformCSInFolder      = "TransformCSInFolder";
        public const string SectionTransformCSOutFile       = "TransformCSOutfile";
        public const string SectionTransformCSOutFolder     = "TransformCSOutFolder";
        public const string SectionTransformCSSelectionType = "TransformCSSelectionType";

        public const string SectionReadSWMMOUTOverwrite     = "ReadSWMMOUTOverWrite";
        public const string SectionReadSWMMOUTElementList   = "ReadSWMMOUTElementList";
        public const string SectionReadSWMMOUTElementListFolder = "ReadSWMMOUTElementListFolder";

        public const string SectionRainCrossTab             = "RainCrossTab";
        /// <summary>
        /// Despite the Section prefix, this value is a dialog filter string, not a section name.
        /// </summary>
        public const string SectionRainCrossTab_FileDatType = "NetSTORM data files|*.1h|All files|*.*";
        /// <summary>
        /// The stored key is the exact text ouputmethod; changing it would make values already
        /// saved under it unreachable.
        /// </summary>
        public const string SectionRainCrossTab_OutputMethod= "ouputmethod";

        public const string SectionRnScale                  = "RainScale";
        /// <summary>
        /// RnInputFile and RnOutputFile repeat the InputFile and OutputFile text. Each section has
        /// its own constant, so they can diverge independently.
        /// </summary>
        public const string RnInputFile                     = "ifile";
        public const string RnOutputFile                    = "ofile";
        public const string FileFormat                      = "fileformat";
        public const string Zeroes                          = "zeroes";
        /// <summary>
        /// The input and output filters are identical but separate constants, so one can change
        /// without touching the other.
        /// </summary>
        public const string RnFileDatType                   = "NetSTORM files|*.15m; *.1h; *.dat|All files|*.*";
        public const string RnFileDatTypeOutput             = "NetSTORM files|*.15m; *.1h; *.dat|All files|*.*";

        public const string SectionDisAgg                   = "DisAgg";
        public const string DisAggMethod                    = "DisaggMethod";
        public const string DisAggInputFile                 = "ifile";
        public const string DisAggOutputFile                = "ofile";
        public const string Pulse                           = "Pulse";
        public const string ScaleFactor                     = "ScaleFactor";
        public const string SourceStep                      = "SourceStep";
        public const string TimeStep                        = "TimeStep";
        public const string DisAggIFile                     = "Precip data|*.dat;*.1h;|All files|*.*";
        public const string DisAggOFile                     = "Data|*.dat|All files|*.*";

        public const string SectionDailyDisagg              = "DailyDisagg";
        public const string DailyDisaggHFile                = "hfile";
        public const string FilterDailyDisAggIFile          = "Precip data|*.dat;*.1d;|All files|*.*";
        public const string DailyDisaggMethod               = "method";
        public const string DailyDisaggMFactor              = "mfactor";

        public const string SectionAggregate                = "Aggregate";
        public const string AggrInputFile                   = "ifile";
        public const string AggrOutputFile                  = "ofile";
        public const string AggrMonthFile                   = "monthfile";
        public const string AggrInputData                   = "NetSTORM files|*.15m; *.1h; *.dat;|All files|*.*";
        public const string AggrOutputData                  = "NetSTORM files|*.1d; *.dat;|All files|*.*";

        public const string SectionSnowMelt                 = "SnowMelt";
        public const string SMBaseTemp                      = "basetemp";
        public const string SMMeltRate                      = "meltrate";
        public const string SMPrecipFile                    = "precipfile";
        public const string SMTempFile                      = "tempfile";
        public const string SMPrecipData                    = "Precipitation files|*.1h;*.dat;|All files|*.*";
        public const string SMTempData                      = "Temperature files|*.tem;*.dat;|All files|*.*";

        public const string SectionCensorByTemp             = "CensorByTemp";
        public const string CTTempFile                      = "tempfile";
        public const string CTPrecipFile                    = "precipfile";
        public const string CTOutputFile                    = "ofile";
        public const string CTTempParam                     = "tempparam";
        public const string CTThreshTemp                    = "threshtemp";
        public const string CTPrecipData                    = "Precipitation files|*.1h; *.dat;|All files|*.*";
        public const string CTTempData                      = "Temperature files|*.tem; *.dat;|All files|*.*";
        public const string CTOutputData                    = "Data (.dat)|*.dat|All files|*.*";

        public const string SectionIDF                      = "IDF";
        public const string IDFPrecipFileType               = "Precip data |*.dat; *.1h; *.15m; |All files|*.*";
        public const string IDFOutFileType                  = "Statistics file |*.dat; *.idf; |All files|*.*";
        public const string IDFIntervals                    = "Intervals";
        public const string IDFBins                         = "Bins";
        public const string IDFMIT                          = "MIT";
        public const string IDFMinDepth                     = "MinDepth";
        public const string IDFMinGap                       = "MinGap";
        public const string IDFPlotPos                      = "PlotPos";
        public const string IDFNumEvents                    = "NumEvents";
        public const string IDFSecondary                    = "Secondary";
        public const string IDFHeaders                      = "Headers";
        public const string IDFTotals                       = "Totals";
        public const string IDFCutOff                       = "CutOff";

        public const string SectionGetGEV                   = "GetGEV";
        /// <summary>
        /// Key text matches InputFile and OutputFile; only the GetGEV section keeps these values
        /// apart.
        /// </summary>
        public const string GEVDataFile                     = "ifile";
        public const string GEVOutputFile                   = "ofile";
        public const string GEVInputData                    = "Data files|*.dat|All files|*.*";
        public const string GEVOutputData                   = "Output|*.out|All files|*.*";

        public const string SectionNetStorm                 = "NetStorm";
        public const string NSParamFile                     = "paramfile";
        public const string NSRainFile                      = "rainfile";
        public const string NSHydroFile                     = "hydrofile";

        public const string SectionSTORM                    = "STORM";
        public const string STORMPrecipFileType             = "NetSTORM files|*.1h; *.dat;|All files|*.*";
        public const string STORMOutputFileType             = "Output file|*.txt; *.dat;|All files|*.*";
        public const string STORMsp                         = "sp";

        public const string SectionOptiTreat                = "OptiTreat";
        public const string OptiTreatUnits                  = "Units";
        public const string OptiTreatConstantParam          = "ConstantParam";
        public const string OptiTreatTarget                 = "Target";
        public const string OptiTreatSecondary              = "Secondary";
        public const string OptiTreatSimType                = "SimType";
        public const string OptiTreatMaxIter                = "MaxIter";
        public const string OptiTreatTargetVal              = "TargetValue";

        /// <summary>
        /// Parameter names as plain text, mostly capitalised words run together, while STORM_DWF
        /// contains spaces. Any code matching these must compare the exact text, spaces included.
        /// </summary>
        public const string STORM_Area                      = "Area";
        public const string STORM_RunoffCoefficient         = "RunoffCoefficient";
        public const string STORM_InfiltrationRate          = "InfiltrationRate";
        public const string STORM_DWF                       = "Dry Weather Flow";
        public const string STORM_Treatment                 = "Treatment";
        public const string STORM_Storage                   = "Storage";
        public const string STORM_InitialAbstraction        = "InitialAbstraction";
        public const string STORM_EvaporationRate           = "EvaporationRate";
        public const string STORM_IntereventTime            = "IntereventTime";
        public const string STORM_FirstFlush                = "FirstFlush";
        public const string STORM_FirstFlushDuration        = "FirstFlushDuration";
        public const string STORM_MaximumNumberOfIterations = "MaximumNumberOfIterations";
        public const string STORM_MaximumDrawdown           = "MaximumDrawdown";
        public const string STORM_TreatmentMultiplier       = "TreatmentMultiplier";
        public const string STORM_StorageMultiplier         = "StorageMultiplier";

        /// <summary>
        /// This section name contains a space; it is used as stored text, not as a code identifier.
        /// </summary>
        public const string SectionSWMMRep                  = "CS Reporter";
        public const string SWMMRepFileExtension            = "Access files |*.mdb; *.accdb; |All files|*.*";
        public const string SWMMDB                          = "SWMMDB";
        public const string Interevent                      = "Interevent";
        public const string MinFlow                         = "MinFlow";
        public const string MinDepth                        = "MinDepth";
        public const string rbLocal                         = "rbLocal";
        public const string cbReferenceLocation             = "ReferenceLocation";
        public const string RepYears                        = "RepYears";
        public const string FlowUnits                       = "FlowUnits";
        public const string SWMMRepFileType                 = "Text output |*.rpt; *.txt; |All files|*.*";
        public const string SWMMRepTitleDialog              = "Read CS Output";
        public const string SWMMDataInterval                = "DataInterval";
        public const string SWMMOutFiletype                 = "SWMM Binary Out File (*.out)|*.out";
        public const string ElemListFiletype                = "Elements List |*.dat";
        public const string CSInterfacerFiletype            = "All files|*.*";
        /// <summary>
        /// Unlike the bracketed names returned by the properties further down, these table names
        /// are constants with no surrounding brackets, identical for both back ends. Callers
        /// building SQL add any quoting they need.
        /// </summary>
        public const string SWMMTableModelFileNames         = "Model_FileNames";
        public const string SWMMTableJunctionNames          = "Model_JunctionNames";
        public const string SWMMTableConduitNames           = "Model_ConduitNames";
        public const string SWMMTableSubcatchmentNames      = "Model_SubcatchmentNames";
        public const string SWMMTableConduitStats           = "_ModelCondStats";
        public const string SWMMTableJunctionStats          = "_ModelJuncStats";
        public const string SWMMTableGageStats              = "_GageStats";

        public const string SWMMPlotter                     = "Plotter";
        /// <summary>
        /// Key names for plot-type choices; the chk prefix is part of the stored text.
        /// </summary>
        public const string SWMMPlotTypeFlow                = "chkFlow";
        public const string SWMMPlotTypeDepth               = "chkDepth";
        public const string SWMMPlotTypeCondDepth           = "chkCondDepth";
        public const string SWMMPlotTypeVelocity            = "chkVelocity";

        public const string SWMMSmoothTypeGage              = "GageSmooth";
        public const string SWMMSmoothTypeModel             = "ModelSmooth";

        public const string SWMMJunction                    = "Junction";
        public const string SWMMConduit                     = "Conduit";
        public const string SWMMSubcatchment                = "Subcatchment";
        public const string SWMMSystem                      = "System";
        public const string SWMMGage                        = "Gagenum";
        public const string SWMMPlotUnit                    = "Unit";
        public const string SWMMPlotImageFormat             = "CSImageFormat";
        public const string SWMMStorms                      = "Storms";
        public const string SWMMPlotDepth                   = "Depth";
        public const string SWMMPlotHGL                     = "HGL";
        /// <summary>
        /// Unit label text paired with the plot quantity just above it: ft with depth, ft/s with
        /// velocity and cfs with flow rate. These are display strings and perform no conversion.
        /// </summary>
        public const string SWMMPlotUnitDepth               = "ft";
        public const string SWMMPlotVelocity                = "Velocity";
        public const string SWMMPlotUnitVelocity            = "ft/s";
        public const string SWMMPlotFlowrate                = "Flowrate";
        public const string SWMMPlotUnitFlowrate            = "cfs";
        /// <summary>
        /// Starts with a space, so appending it after another word gives a spaced label; trimming
        /// it would change that output.
        /// </summary>
        public const string SWMMPlotCondDepth               = " Depth";
        public const string SWMMPlotGageSmoothInterval      = "GageSmoothInterval";
        public const string SWMMPlotDailyPkHr               = "DailyPkHr";
        public const string SWMMPlotStats                   = "Stats";
        public const string SWMMPlotCrown                   = "Crown";
        public const string SWMMPlotRainOnDepth             = "RainOnDepth";
        public const string SWMMPlotUseCatchmentRain        = "UseCatchmentRain";
        public const string SWMMPlotCatchmentID             = "CatchmentID";

        /// <summary>
        /// Constant table names that do not switch with UsingSQLServer.
        /// </summary>
        public const string SWMMTableOutFallHydrographs     = "_OutfallHydrographs";
        public const string SWMMTableModelOutFallStatsByFlow= "_ModelOutfallStatsByFlow";
        public const string SWMMTableCSOStats               = "_CSOStats";
        public const string SWMMTableDailyFlowbyStructure   = "_DailyFlowbyStructure";

        /// <summary>
        /// Names of stored queries rather than tables, fixed for both back ends.
        /// </summary>
        public const string SWMMQueryOutFallHydro           = "Append_OutfallHydrographs";
        public const string SWMMQueryDailyFlowbyStructure   = "Append _DailyFlowbyStructure";

        /// <summary>
        /// Each of these properties picks a bracketed table name from UsingSQLServer, which reads
        /// the registry on every call; the brackets let names with spaces appear directly in SQL
        /// text. For example, with the stored flag "1" this returns [Model_ConduitHydrographs], and
        /// with "0" or no value it returns [Conduit Hydrographs].
        /// </summary>
        public static string SWMMTableConduitHydrographs
        {
            get
            {
                string table = "[Conduit Hydrographs]";
                if (Global.UsingSQLServer) table = "[Model_ConduitHydrographs]";
                return table;
            }
        }

        /// <summary>
        /// Same switch as SWMMTableConduitHydrographs: the SQL Server name gains a Model_ prefix
        /// and loses the space.
        /// </summary>
        public static string SWMMTableJunctionHydrographs
        {
            get
            {
                string table = "[Junction Hydrographs]";
                if (Global.UsingSQLServer) table = "[Model_JunctionHydrographs]";
                return table;
            }
        }

        public static string SWMMTableSubCatchmentHydrographs
        {
            get
            {
                string table = "[Subcatchment Hydrographs]";
                if (Global.UsingSQLServer) table = "[Model_SubcatchmentHydrographs]";
                return table;
            }
        }

        public static string SWMMTableGateHydrographs
        {
            get
            {
                string table = "[Gate Hydrographs]";
                if (Global.UsingSQLServer) table = "[Model_GateHydrographs]";
                return table;
            }
        }

        /// <summary>
        /// Returns the same name whatever UsingSQLServer says, so this getter never touches the
        /// registry.
        /// </summary>
        public static string SWMMTableSystemHydrographs
        {
            get
            {
                string table = "[Model_SystemHydrographs]";
                return table;
            }
        }

        /// <summary>
        /// On SQL Server the word Smooth sits between the Model_ prefix and the element type, so
        /// the two names cannot be derived from each other by a simple rule.
        /// </summary>
        public static string SWMMTable_ConduitSmooth
        {
            get
            {
                string table = "[Conduit Smooth Hydrographs]";
                if (Global.UsingSQLServer) table = "[Model_Smooth_ConduitHydrographs]";
                return table;
            }
        }

        public static string SWMMTable_JunctionSmooth
        {
            get
            {
                string table = "[Junction Smooth Hydrographs]";
                if (Global.UsingSQLServer) table = "[Model_Smooth_JunctionHydrographs]";
                return table;
            }
        }

        public static string SWMMTableStorms
        {
            get
            {
                string table = "[Storms]";
                if (Global.UsingSQLServer) table = "[Model_Storms]";
                return table;
            }
        }       
        
        /// <summary>
        /// Despite the Plot prefix, this returns a table name. From here down, the observed-data
        /// tables take an Observed_ prefix on SQL Server.
        /// </summary>
        public static string SWMMPlotUnitDefinition
        {
            get
            {
                string table = "[UnitDefinition]";
                if (Global.UsingSQLServer) table = "[Observed_UnitDefinition]";
                return table;
            }
        }
        public static string SWMMTableGages
        {
            get
            {
                string table = "[Gages]";
                if (Global.UsingSQLServer) table = "[Observed_Gages]";
                return table;
            }
        }
        public static string SWMMTableGageData
        {
            get
            {
                string table = "[GageData]";
                if (Global.UsingSQLServer) table = "[Observed_GageData]";
                return table;
            }
        }
        /// <summary>
        /// The non-SQL Server name starts with an underscore and differs in shape from
        /// Observed_Smooth_GageData, so callers must not derive one name from the other.
        /// </summary>
        public static string SWMMTable_GageSmooth
        {
            get
            {
                string table = "[_GageSmooth]";
                if (Global.UsingSQLServer) table = "[Observed_Smooth_GageData]";
                return table;
            }
        }
        public static string SWMMTableRainData
        {
            get
            {
                string table = "[RainData]";
                if (Global.UsingSQLServer) table = "[Observed_RainData]";
                return table;
            }
        }
        /// <summary>
        /// Only the SQL Server case has a name here. Otherwise the getter returns an empty string,
        /// and SQL built from it would have no table name.
        /// </summary>
        public static string SWMMTableRainGages
        {
            get
            {
                string table = "";
                if (Global.UsingSQLServer) table = "[Observed_RainGageNames]";
                return table;
            }
        }
        /// <summary>
        /// Returned without brackets in both cases, unlike the neighbouring table getters; both SQL
        /// Server names begin with Stats_.
        /// </summary>
        public static string SWMMModGageConStats
        {
            get
            {
                string table = "ModGageConStats";
                if (Global.UsingSQLServer) table = "Stats_Conduit";
                return table;
            }
        }
        public static string SWMMModGageJunStats
        {
            get
            {
                string table = "ModGageJunStats";
                if (Global.UsingSQLServer) table = "Stats_Junction";
                return table;
            }
        }

        //Registry key
        public static bool UsingSQLServer
        {
            // Reads the flag on every call, so there is no cache to invalidate. Any exception from
            // RegistryHelper.GetSetting is swallowed and leaves sqlserver empty, and the finally
            // block then compares. A missing key, a read error or any value other than exactly "1"
            // yields false. For example, "1" gives true, while "true" or " 1" gives false.
            get {
                bool flag = false;
                string sqlserver = "";
                try
                {
                    sqlserver = RegistryHelper.GetSetting(Global.regSQLServer, Global.regSQLServerFlag, "");
                }
                catch {
                }
                finally
                {
                    flag = (sqlserver == "1");
                }
                return flag;
            }
            // Writes "1" or "0"; only "1" reads back as true. Every table-name getter above
            // reflects the change on its next call.
            set
            {
                if (value == true)
                    RegistryHelper.SaveSetting(Global.regSQLServer, Global.regSQLServerFlag, "1");
                else
                    RegistryHelper.SaveSetting(Global.regSQLServer, Global.regSQLServerFlag, "0");
            }
        }
        //Registry key
        public static string SQLServerDataSource 
        { 
            // Read failures are swallowed and yield an empty string, which then flows into every
            // connection string below as an empty server name.
            get {
                string datasource = "";
                try
                {
                    datasource = RegistryHelper.GetSetting(Global.regSQLServer, Global.regSQLServerDataSource, "");
                }
                catch { }
                return datasource;
            }
            // Stored as given, with no check of the server name here.
            set
            {
                RegistryHelper.SaveSetting(Global.regSQLServer, Global.regSQLServerDataSource, value);
            }
        }
        //Registry key
        public static string SQLServerDataBase 
        {
            // Same swallow-and-default behaviour as SQLServerDataSource. An empty result makes
            // SQLServerConnString omit its catalog part.
            get {
                string db = "";
                try
                {
                    db = RegistryHelper.GetSetting(Global.regSQLServer, Global.regSQLServerDataBase, "");
                }
                catch { }
                return db;
            }
            set
            {
                RegistryHelper.SaveSetting(Global.regSQLServer, Global.regSQLServerDataBase, value);
            }
        }
        /// <summary>
        /// Reads the registry twice per call through the two getters. Unlike SQLServerConnString,
        /// the DATABASE part is always present, even when the stored name is empty. Authentication
        /// uses the current Windows account through Trusted_Connection.
        /// </summary>
        public static string SQLServerODBCConnString
        {
            get
            {
                return  "ODBC;" + 
                        "DRIVER=SQL Server Native Client 11.0;" +
                        "SERVER=" + SQLServerDataSource + ";" + 
                        "DATABASE=" + SQLServerDataBase+ ";" +
                        "Trusted_Connection=Yes";
            }
        }
        /// <summary>
        /// OLE DB form using Integrated Security=SSPI; like the ODBC form, it always includes
        /// Initial Catalog.
        /// </summary>
        public static string SQLServerOLEDBConnString
        {
            get
            {
                return  "Provider=MSOLEDBSQL;" +
                        "Data Source=" + SQLServerDataSource + ";" +
                        "Initial Catalog=" + SQLServerDataBase + ";" +
                        "Integrated Security=SSPI";
            }
        }
        /// <summary>
        /// Builds a plain key=value string step by step. For example, server "srv" and database
        /// "db" give "Data Source=srv;Initial Catalog=db;Integrated Security=True;Connection
        /// Timeout=120;". With an empty or null database the Initial Catalog part is dropped.
        /// </summary>
        public static string SQLServerConnString
        {
            get
            {
                // Each setting is read into a local once, so both uses of a value within one call
                // agree even if the registry changes meanwhile.
                string dataSource   = SQLServerDataSource;
                string database     = SQLServerDataBase;

                string connectionString = "Data Source=" + dataSource + ";";
                if (!System.String.IsNullOrEmpty(database))
                {
                    connectionString += "Initial Catalog=" + database + ";";
                }
                connectionString += "Integrated Security=True;";
                // Connection Timeout is in seconds, so opening waits up to two minutes before
                // failing.
                connectionString += "Connection Timeout=120;";

                return connectionString;
            }
        }
        /// <summary>
        /// Method forms of the path getters. Each returns the current field value, so it reflects
        /// any assignment made through the matching property.
        /// </summary>
        public static string getPathScratchDir()
        {
            return Global.pathScratchDir;
        }

        public static string getPathCurrentDir()
        {
            return Global.pathCurrentDir;
        }

        /// <summary>
        /// Unlike its neighbours, this goes through the PathFortranDll property rather than the
        /// field; the result is the same value.
        /// </summary>
        public static string getFortranDllPath()
        {
            return Global.PathFortranDll;
        }

        public static string getHelpFilePath()
        { 
            return Global.pathHelpFile; 
        }

        /// <summary>
        /// Help topic identifiers kept as strings; nothing in this class interprets them or checks
        /// them against the help file.
        /// </summary>
        public const string HelpIDAnalyzeMenu               = "100";
        public const string HelpIDAnalyzeGEVAnalysis        = "300";
        public const string HelpIDAnalyzeIDFAnalysis        = "190";
        public const string HelpIDAnalyzeIDFNetSTORM        = "270";
        public const string HelpIDAnalyzeIDFSTORM           = "180";
        public const string HelpIDTransformMenu             = "230";
        public const string HelpIDTransformReScaleReformat  = "320";
        public const string HelpIDTransformReformatMultiGageFile  = "10034";
        public const string HelpIDTransformDailyDataDisaggregation = "290";
        public const string HelpIDTransformPrecipitationDataDisaggregation = "210";
        public const string HelpIDTransformCensorByTemperature = "10031";
        public const string HelpIDTransformComputeSnowmelt  = "10054";
        public const string HelpIDTransformSWMM5Simplification  = "10051";
        public const string HelpIDReadMenu                  = "70";
        public const string HelpIDReadImportTimeSeries      = "10026";
        public const string HelpIDReadNCDCDataFlags         = "280";
        public const string HelpIDReadNCDCTemperatureData   = "10032";
        public const string HelpIDReadUSHCN                 = "10052";
        public const string HelpIDReadSurfaceAirwaysData    = "10069";
        public const string HelpIDGetASOS                   = "10075";
        public const string HelpIDGetNOAARain               = "10076";
        public const string HelpIDGetWebData                = "10078";
        public const string HelpIDSWMMReporter              = "10068";
        public const string HelpIDSWMMReporterReadSWMM5Results = "10062";
        public const string HelpIDSWMMReporterSWMM5ReportFile = "10065";
        public const string HelpIDSWMMReporterSWMM4B9HydrographFile = "10066";
        public const string HelpIDSWMMReporterSWMMPlotter   = "10067";
        public const string HelpIDSWMMReporterCSOEventStatistics = "10064";
        public const string HelpIDSWMMReporterCompileGageStatistics = "10063";
        public const string HelpIDContents                  = "20";

        /// <summary>
        /// The setter assigns the field directly with no checks. Whatever is stored, including
        /// null, comes back from both this getter and getPathScratchDir.
        /// </summary>
        public static string PathScratchDir
        {
            get
            {
                return Global.pathScratchDir;
            }
            set
            {
                pathScratchDir = value;
            }
        }

        public static string PathCurrentDir
        {
            get
            {
                return Global.pathCurrentDir;
            }
            set
            {
                pathCurrentDir = value;
            }
        }

        /// <summary>
        /// Set this before NativeLibrary.LoadFortranLib to load a library from another path.
        /// FreeFortranLib also rereads it, but uses it only in its error message.
        /// </summary>
        public static string PathFortranDll
        {
            get
            {
                return Global.pathFortranDll;
            }
            set
            {
                Global.pathFortranDll = value;
            }
        }
            
        /// <summary>
        /// The getter returns the shared array itself. The setter replaces it wholesale, so code
        /// holding the old array keeps seeing the old list.
        /// </summary>
        public static string[] SODParams {
            get
            { 
                return sODParams;
            }
            set
            {
                sODParams = value;
            }
        }

        public static string[] NCDCSODParams
        {
            get
            {
                return Global.nCDCSODParams;
            }
            set
            {
                Global.nCDCSODParams = value;
            }
        }

        public static string[] SWMMTables
        {
            get
            {
                return Global.sWMMTables;
            }
            set
            {
                Global.sWMMTables = value;
            }
        }

        /// <summary>
        /// Plain static storage with no logic: whatever one caller stores is what every other
        /// caller reads next, with no thread coordination.
        /// </summary>
        public static string FortranCallBackLbl
        {
            get
            {
                return fortranCallBackLbl;
            }
            set
            {
                fortranCallBackLbl = value;
            }
        }


        /// <summary>
        /// Section header strings; any comparison against them is by exact text, spaces included.
        /// </summary>
        public const string RPTSectionHeader_AnalysisOptions    = "Analysis Options";
        public const string RPTSectionHeader_LinkFlowSummary    = "Link Flow Summary";
        public const string RPTSectionHeader_NodeDepthSummary   = "Node Depth Summary";
        public const string RPTSectionHeader_NodeFloodingSummary= "Node Flooding Summary";
        public const string RPTSectionHeader_NodeSurchargeSummary = "Node Surcharge Summary";
        public const string RPTSectionHeader_ConduitSurchargeSummary = "Conduit Surcharge Summary";

        /// <summary>
        /// Report summary tables are bracketed constants and, unlike the getters above, do not
        /// switch names with UsingSQLServer.
        /// </summary>
        public const string RPT_SUM_Table_Misc              = "[Model_RPT_Misc]";
        public const string RPT_SUM_Table_Filenames         = "[Model_RPT_Filenames]";
        public const string RPT_SUM_Table_LinkFlow          = "[Model_RPT_LinkFlowSummary]";
        public const string RPT_SUM_Table_NodeDepth         = "[Model_RPT_NodeDepthSummary]";
        public const string RPT_SUM_Table_NodeFlooding      = "[Model_RPT_NodeFloodingSummary]";
        public const string RPT_SUM_Table_NodeSurcharge     = "[Model_RPT_NodeSurchargeSummary]";
        public const string RPT_SUM_Table_LinkSurcharge     = "[Model_RPT_ConduitSurchargeSummary]";

        /// <summary>
        /// Fills in a default whenever it is read while empty. For example, with the backing field
        /// at its initial empty value, the first get stores the roaming ApplicationData folder plus
        /// \CSReporter.accdb, and later gets return that stored path. Assigning an empty string
        /// brings the default back on the next read.
        /// </summary>
        public static string DB_SWMMReport {
            get
            {
                if (dB_SWMMReport.Length < 1)
                {
                    dB_SWMMReport = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\CSReporter.accdb";
                }
                return dB_SWMMReport;
            }
            set
            {
                dB_SWMMReport = value;
            }
        } 

        /// <summary>
        /// Declared after the property that uses it; static field initializers still run before any
        /// access, so the getter sees the empty string.
        /// </summary>
        private static string dB_SWMMReport = "";
        public const string SectionOptions = "Options";
        /// <summary>
        /// License reads and writes its own keys under a literal "Options" section, the same text
        /// as SectionOptions.
        /// </summary>
        public const string ScratchDirectory = "ScratchDir";    
        public const string PlotsDirectory = "Plots";
        public const string DCIAformat = "DCIAformat";
        /// <summary>
        /// A default stored as text, not a number; callers must parse it to use it as a fraction.
        /// </summary>
        public const string DCIAFormatFraction = "1.0";
        public const string NOAATidesAndCurrentsStation = "NOAATidesAndCurrentsStation";
        public const string USGSNWISStation = "USGSNWISStation";
        #endregion
    }
}
