/*
 * Holds the application-wide settings and helpers: registry section and key names, file-dialog
 * filters, help IDs, database table names and SQL Server connection strings, plus the code that
 * loads the native computation DLL and checks licensing. The SQL Server properties read the
 * registry on every access, and the table-name properties switch between Access-style and SQL
 * Server names based on UsingSQLServer. NativeLibrary reads the DLL path from Global and keeps the
 * loaded module handle in a static field, so LoadFortranLib must run before FreeFortranLib.
 * License builds and compares registration codes stored under the registry "Options" section and
 * prompts the user when they do not match.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using NetStorm;
using System.Runtime.InteropServices;
using System.IO;
using Nixxis.Win32;
using Microsoft.VisualBasic;

namespace NetStorm
{
    /// <summary>
    /// Static-only holder: every member is a constant or a static field or property, so values set
    /// through the setters are shared across the whole process.
    /// </summary>
    public class Global
    {
        // A label name that causes control to be transferred to fortran callback function
        private static string fortranCallBackLbl;
        /// <summary>
        /// The four path fields are set once when the type is first used, from the startup folder,
        /// user data folder and current directory at that moment. Later changes go through the
        /// matching properties.
        /// </summary>
        private static string pathScratchDir = Application.UserAppDataPath;
        private static string pathCurrentDir = System.Environment.CurrentDirectory;
        /// <summary>
        /// NativeLibrary reads this value through getFortranDllPath. Setting PathFortranDll before
        /// LoadFortranLib changes which file is checked and loaded.
        /// </summary>
        private static string pathFortranDll = Application.StartupPath + "\\NSCore.dll";
        /// <summary>
        /// Has no setter, so the help file always resolves next to the executable.
        /// </summary>
        private static string pathHelpFile = Application.StartupPath + "\\netstorm.chm";

        public const string helpFile = "netstorm.chm";
        public const string MDIDefaultStatus = "Status";
        /// <summary>
        /// Fixed absolute folder ending in a backslash, so a file name can be appended directly.
        /// </summary>
        public const string TempDir = @"C:\Temp\";
        /// <summary>
        /// Short codes passed as the second argument to NetSTORMIOException. NativeLibrary uses FNF
        /// when the DLL is missing, NLM when loading fails and MNF when freeing fails.
        /// </summary>
        public const string errorAcroFileNotFound = "FNF";
        public const string errorAcroFileNotFoundCreateOne = "FNFCO";
        public const string errorAcroNotLoadedInMemory = "NLM";
        public const string errorAcroMemoryNotFreed = "MNF";
        public const string errorAcroIncorrectDataSet = "ICD";
        public const string errorAcroFileInUse = "FIU";
        public const string errorAcroInputFileRequired = "IFR";
        /// <summary>
        /// Title used for the message boxes raised by NativeLibrary.
        /// </summary>
        public const string errorCaption = "NetSTORM";
        public const string errorFortranCallFailure = "Fortran call failed";
        public const string FortranDllName = "NSCore.dll";
        public const string errorFileNotFound = "File not found!";
        public const string errorFileNotFoundCreateone = "File does not exist. Do you want to create one?";
        public const string errorEqualInputOutputFilenames = "Input(s)/Output(s) file names cannot be same!";
        /// <summary>
        /// Registry key names, not file names. Several dialogs reuse "ifile" and "ofile" under
        /// different section names, so the pair of section and key keeps their stored values apart.
        /// </summary>
        public const string InputFile = "ifile";
        public const string OutputFile = "ofile";
        public const string TitleDialogSelect = "Select File";
        public const string TitleDialogSelectDB = "Select CS database";
        public const string TitleDialogMultiSelect = "Select one or more files";
        public const string TitleDialogSaveDataFlag = "Save data flag as";
        public const string TitleDialogSaveOutput = "Save output as";
        public const string OpsComplete = "Operation complete";

        // IDF dialog
        public const string SectionIDF = "IDF";
        /// <summary>
        /// Filter strings follow the file-dialog format of alternating description and pattern
        /// parts split by '|'. Patterns within one part are separated by ';'.
        /// </summary>
        public const string IDFPrecipFileType = "Precip data |*.dat; *.1h; *.15m; |All files|*.*";
        public const string IDFOutFileType = "Statistics file |*.dat; *.idf; |All files|*.*";
        /// <summary>
        /// Item names stored under SectionIDF to remember the IDF dialog's last entries.
        /// </summary>
        public const string IDFIntervals = "Intervals";
        public const string IDFBins = "Bins";
        public const string IDFMIT = "MIT";
        public const string IDFMinDepth = "MinDepth";
        public const string IDFMinGap = "MinGap";
        public const string IDFPlotPos = "PlotPos";
        public const string IDFNumEvents = "NumEvents";
        public const string IDFSecondary = "Secondary";
        public const string IDFHeaders = "Headers";
        public const string IDFTotals = "Totals";
        public const string IDFCutOff = "CutOff";

        // Editor's section names
        public const string SectionEditor = "Editor";
        /// <summary>
        /// Keys under SectionEditor that keep the last search text and position between uses.
        /// </summary>
        public const string SearchText = "SearchText";
        public const string SearchPos = "SearchPos";

        // Time Series Import section names
        public const string SectionTimeSeriesImport = "TimeSeriesImport";

        /// <summary>
        /// Name offered when no earlier file name has been stored.
        /// </summary>
        public const string DefaultFileName = "rain1.h";

        /// <summary>
        /// Header labels written with output data. Readers that look for these exact texts depend
        /// on them staying the same.
        /// </summary>
        public const string HeaderTextPrecipitationData = "NetSTORM-formatted precipitation";
        public const string HeaderTextDataFlags = "Data Flags";

        // FSOD section names
        public const string SectionFSOD = "FSOD";
        public const string HeaderTextFSODData = "FSOD Data";

        // Import temperature dialog
        public const string SectionTmprData = "TmprData";
        public const string MinFile = "minfile";
        public const string MaxFile = "maxfile";
        /// <summary>
        /// The two temperature filters differ only in that the minimum-file filter also accepts
        /// *.fso.
        /// </summary>
        public const string FileTypeMin = "NCDC files|*.tmn;*.fso;*.dat|All files|*.*";
        public const string FileTypeMax = "NCDC files|*.tmn;*.dat|All files|*.*";

        public const string FileTypeDat = "Data|*.dat|All files|*.*";

        // Names for the NCDCSOD web service station
        public const string SectionNCDCSOD = "NCDCSOD";
        /// <summary>
        /// Keys stored under SectionNCDCSOD.
        /// </summary>
        public const string SectionNCDCSOD_StationID = "station_id";
        public const string SectionNCDCSOD_FileTypeTD14 = "file_type_td14";
        public const string HeaderTextNCDCSODdata = "NCDCSOD data";

        // Section name of the NOAA NCDC Web Service Dialog
        public const string SectionNCDCWeb = "SectionNCDCWeb";
        /// <summary>
        /// Key name under which the web-service token is kept. It is the name of the key, not the
        /// token itself.
        /// </summary>
        public const string NCDCWebToken = "NCDCWebToken";

        // USHCN section, item and dialog names
        public const string SectionUSHCN = "USHCN";
        /// <summary>
        /// Key values that look like control names. They are only used as storage keys, so renaming
        /// a control does not require changing them.
        /// </summary>
        public const string DatFile = "txtDatFile";
        public const string State = "txtState";
        public const string DatType = "dattyp";
        public const string FileDatType = "Precipitation files|*.1h;*.dat|All files|*.*";

        // NOAA ASOS
        public const string SectionASOS = "GetASOS";
        /// <summary>
        /// These keys have the same text as the NOAA rain keys below. They stay separate only
        /// because they are stored under different section names.
        /// </summary>
        public const string Station = "Station";
        public const string Year = "Year";
        public const string EndYear = "EndYear";
        public const string FolderASOS = "FolderASOS";
        /// <summary>
        /// Both ASOS values are base addresses. The first ends in '-', so a station or year part is
        /// appended straight to it.
        /// </summary>
        public const string ASOSwebsite = "https://www.ncei.noaa.gov/pub/data/asos-onemin/6406-";
        public const string ASOSwebsiteJul22 = "https://www.ncei.noaa.gov/data/automated-surface-observing-system-one-minute-pg2/access/";
        /// <summary>
        /// Name of the single file the downloaded ASOS data is merged into.
        /// </summary>
        public const string ASOSMergedFilename = "Asos.1m";


        // NOAA Rain
        public const string SectionNOAARain = "GetNOAARain";
        public const string StationNOAA = "Station";
        public const string YearNOAA = "Year";
        public const string EndYearNOAA = "EndYear";
        public const string FolderNOAA = "FolderNOAA";
        /// <summary>
        /// Base address for the hourly NOAA rain download; callers append the rest.
        /// </summary>
        public const string NOAAwebsite = "https://www.ncei.noaa.gov/data/global-hourly/access/";


        #region // Transform menu strings

        // 1D Route Contaminants dialog
        public const string SectionTransformCSInFile = "TransformCSInfile";
        /// <summary>
        /// Section names that keep input and output choices for the CS transform dialogs.
        /// </summary>
        public const string SectionTransformCSInFolder = "TransformCSInFolder";
        public const string SectionTransformCSOutFile = "TransformCSOutfile";
        public const string SectionTransformCSOutFolder = "TransformCSOutFolder";
        public const string SectionTransformCSSelectionType = "TransformCSSelectionType";

        // Read SWMM-OUT dialog
        public const string SectionReadSWMMOUTOverwrite = "ReadSWMMOUTOverWrite";
        /// <summary>
        /// Keys for the SWMM .out reader: the overwrite choice and the element-list file and
        /// folder.
        /// </summary>
        public const string SectionReadSWMMOUTElementList = "ReadSWMMOUTElementList";
        public const string SectionReadSWMMOUTElementListFolder = "ReadSWMMOUTElementListFolder";

        #endregion

        #region // Transform - Rain Cross-Tab Strings

        public const string SectionRainCrossTab = "RainCrossTab";
        /// <summary>
        /// Only *.1h files are listed besides "All files".
        /// </summary>
        public const string SectionRainCrossTab_FileDatType = "NetSTORM data files|*.1h|All files|*.*";
        /// <summary>
        /// The stored key text must stay exactly as written, or settings saved earlier under it
        /// will no longer be found.
        /// </summary>
        public const string SectionRainCrossTab_OutputMethod = "ouputmethod";

        #endregion //

        #region // Rain Scale

        public const string SectionRnScale = "RainScale";
        /// <summary>
        /// Same texts as InputFile and OutputFile. They are kept apart from other dialogs by
        /// SectionRnScale.
        /// </summary>
        public const string RnInputFile = "ifile";
        public const string RnOutputFile = "ofile";
        public const string FileFormat = "fileformat";
        /// <summary>
        /// Key for the zero-handling choice in the rescale dialog.
        /// </summary>
        public const string Zeroes = "zeroes";
        public const string RnFileDatType = "NetSTORM files|*.15m; *.1h; *.dat|All files|*.*";
        /// <summary>
        /// Output filter is the same as the input filter.
        /// </summary>
        public const string RnFileDatTypeOutput = "NetSTORM files|*.15m; *.1h; *.dat|All files|*.*";

        #endregion

        #region // Transform - Disaggregate strings

        public const string SectionDisAgg = "DisAgg";
        /// <summary>
        /// Item keys stored under SectionDisAgg for method, pulse, scale factor and source and
        /// target time steps.
        /// </summary>
        public const string DisAggMethod = "DisaggMethod";
        public const string DisAggInputFile = "ifile";
        public const string DisAggOutputFile = "ofile";
        public const string Pulse = "Pulse";
        public const string ScaleFactor = "ScaleFactor";
        public const string SourceStep = "SourceStep";
        public const string TimeStep = "TimeStep";
        /// <summary>
        /// Input accepts .dat and .1h; output is offered only as .dat.
        /// </summary>
        public const string DisAggIFile = "Precip data|*.dat;*.1h;|All files|*.*";
        public const string DisAggOFile = "Data|*.dat|All files|*.*";

        #endregion

        #region Transform - Daily Disaggregate

        public const string SectionDailyDisagg = "DailyDisagg";
        /// <summary>
        /// Extra file key for the daily disaggregation dialog alongside the shared ifile/ofile
        /// keys.
        /// </summary>
        public const string DailyDisaggHFile = "hfile";
        /// <summary>
        /// Daily input accepts .dat and .1d files.
        /// </summary>
        public const string FilterDailyDisAggIFile = "Precip data|*.dat;*.1d;|All files|*.*";
        public const string DailyDisaggMethod = "method";
        public const string DailyDisaggMFactor = "mfactor";

        #endregion

        #region //Transform - Precipitation aggregate strings

        public const string SectionAggregate = "Aggregate";
        public const string AggrInputFile = "ifile";
        public const string AggrOutputFile = "ofile";
        /// <summary>
        /// Key for the monthly output file of the aggregate dialog.
        /// </summary>
        public const string AggrMonthFile = "monthfile";
        public const string AggrInputData = "NetSTORM files|*.15m; *.1h; *.dat;|All files|*.*";
        /// <summary>
        /// Aggregated output is offered as .1d or .dat.
        /// </summary>
        public const string AggrOutputData = "NetSTORM files|*.1d; *.dat;|All files|*.*";

        #endregion

        #region // Transform - Snow Melt
        public const string SectionSnowMelt = "SnowMelt";
        /// <summary>
        /// Keys for the snowmelt inputs: base temperature, melt rate and the precipitation and
        /// temperature files.
        /// </summary>
        public const string SMBaseTemp = "basetemp";
        public const string SMMeltRate = "meltrate";
        public const string SMPrecipFile = "precipfile";
        public const string SMTempFile = "tempfile";
        public const string SMPrecipData = "Precipitation files|*.1h;*.dat;|All files|*.*";
        public const string SMTempData = "Temperature files|*.tem;*.dat;|All files|*.*";

        #endregion

        #region // CensorByTemp strings
        public const string SectionCensorByTemp = "CensorByTemp";
        /// <summary>
        /// Keys for censoring precipitation by temperature. The temperature parameter and threshold
        /// are stored alongside the file names.
        /// </summary>
        public const string CTTempFile = "tempfile";
        public const string CTPrecipFile = "precipfile";
        public const string CTOutputFile = "ofile";
        public const string CTTempParam = "tempparam";
        public const string CTThreshTemp = "threshtemp";
        public const string CTPrecipData = "Precipitation files|*.1h; *.dat;|All files|*.*";
        public const string CTTempData = "Temperature files|*.tem; *.dat;|All files|*.*";
        /// <summary>
        /// Output is offered only as .dat.
        /// </summary>
        public const string CTOutputData = "Data (.dat)|*.dat|All files|*.*";

        #endregion


        #region Analysis strings

        // GEV dialog
        public const string SectionGetGEV = "GetGEV";
        /// <summary>
        /// GEV input is .dat and output is .out.
        /// </summary>
        public const string GEVDataFile = "ifile";
        public const string GEVOutputFile = "ofile";
        public const string GEVInputData = "Data files|*.dat|All files|*.*";
        public const string GEVOutputData = "Output|*.out|All files|*.*";

        #endregion

        #region // NetStorm dialog
        public const string SectionNetStorm = "NetStorm";
        /// <summary>
        /// Keys for the three files of the NetStorm dialog: parameters, rain and hydrology.
        /// </summary>
        public const string NSParamFile = "paramfile";
        public const string NSRainFile = "rainfile";
        public const string NSHydroFile = "hydrofile";

        #endregion

        #region // STORM dialog
        public const string SectionSTORM = "STORM";
        /// <summary>
        /// Filters for the STORM dialog's precipitation input and text output.
        /// </summary>
        public const string STORMPrecipFileType = "NetSTORM files|*.1h; *.dat;|All files|*.*";
        public const string STORMOutputFileType = "Output file|*.txt; *.dat;|All files|*.*";
        /// <summary>
        /// Key stored under SectionSTORM.
        /// </summary>
        public const string STORMsp = "sp";

        #endregion

        #region // OptiTreat dialog

        public const string SectionOptiTreat = "OptiTreat";
        /// <summary>
        /// Keys stored under SectionOptiTreat for units, target, iteration limit and simulation
        /// type.
        /// </summary>
        public const string OptiTreatUnits = "Units";
        public const string OptiTreatConstantParam = "ConstantParam";
        public const string OptiTreatTarget = "Target";
        public const string OptiTreatSecondary = "Secondary";
        public const string OptiTreatSimType = "SimType";
        public const string OptiTreatMaxIter = "MaxIter";
        public const string OptiTreatTargetVal = "TargetValue";

        #region STORM parameter names
        /// <summary>
        /// Parameter names used as keys. STORM_DWF contains spaces, unlike the others, so any code
        /// that splits on spaces must treat it as one name.
        /// </summary>
        public const string STORM_Area = "Area";
        public const string STORM_RunoffCoefficient = "RunoffCoefficient";
        public const string STORM_InfiltrationRate = "InfiltrationRate";
        public const string STORM_DWF = "Dry Weather Flow";
        public const string STORM_Treatment = "Treatment";
        public const string STORM_Storage = "Storage";
        public const string STORM_InitialAbstraction = "InitialAbstraction";
        public const string STORM_EvaporationRate = "EvaporationRate";
        public const string STORM_IntereventTime = "IntereventTime";
        public const string STORM_FirstFlush = "FirstFlush";
        public const string STORM_FirstFlushDuration = "FirstFlushDuration";
        public const string STORM_MaximumNumberOfIterations = "MaximumNumberOfIterations";
        public const string STORM_MaximumDrawdown = "MaximumDrawdown";
        public const string STORM_TreatmentMultiplier = "TreatmentMultiplier";
        public const string STORM_StorageMultiplier = "StorageMultiplier";
        #endregion

        #endregion

        #region // CS Reader dialog

        /// <summary>
        /// This section name contains a space, which any storage format used with it must accept.
        /// </summary>
        public const string SectionSWMMRep = "CS Reporter";
        public const string SWMMRepFileExtension = "Access files |*.mdb; *.accdb; |All files|*.*";
        public const string SWMMDB = "SWMMDB";
        public const string Interevent = "Interevent";
        public const string MinFlow = "MinFlow";
        public const string MinDepth = "MinDepth";
        public const string rbLocal = "rbLocal";
        public const string cbReferenceLocation = "ReferenceLocation";
        public const string RepYears = "RepYears";
        public const string FlowUnits = "FlowUnits";
        /// <summary>
        /// Filters for report text, SWMM binary output and element lists. The CS interfacer filter
        /// has only "All files".
        /// </summary>
        public const string SWMMRepFileType = "Text output |*.rpt; *.txt; |All files|*.*";
        public const string SWMMRepTitleDialog = "Read CS Output";
        public const string SWMMDataInterval = "DataInterval";
        public const string SWMMOutFiletype = "SWMM Binary Out File (*.out)|*.out";
        public const string ElemListFiletype = "Elements List |*.dat";
        public const string CSInterfacerFiletype = "All files|*.*";
        // Names of auto-generated tables in CS Access DB
        public const string SWMMTableModelFileNames = "Model_FileNames";
        /// <summary>
        /// Access tables filled automatically. The leading underscore on the statistics tables is
        /// part of each name.
        /// </summary>
        public const string SWMMTableJunctionNames = "Model_JunctionNames";
        public const string SWMMTableConduitNames = "Model_ConduitNames";
        public const string SWMMTableSubcatchmentNames = "Model_SubcatchmentNames";
        public const string SWMMTableConduitStats = "_ModelCondStats";
        public const string SWMMTableJunctionStats = "_ModelJuncStats";
        public const string SWMMTableGageStats = "_GageStats";

        #region Plotter
        /// <summary>
        /// Keys under the Plotter section that remember which plot types, elements, smoothing and
        /// image format were chosen.
        /// </summary>
        public const string SWMMPlotter = "Plotter";
        public const string SWMMPlotTypeFlow = "chkFlow";
        public const string SWMMPlotTypeDepth = "chkDepth";
        public const string SWMMPlotTypeCondDepth = "chkCondDepth";
        public const string SWMMPlotTypeVelocity = "chkVelocity";
        public const string SWMMSmoothTypeGage = "GageSmooth";
        public const string SWMMSmoothTypeModel = "ModelSmooth";
        public const string SWMMJunction = "Junction";
        public const string SWMMConduit = "Conduit";
        public const string SWMMSubcatchment = "Subcatchment";
        public const string SWMMSystem = "System";
        public const string SWMMGage = "Gagenum";
        public const string SWMMPlotUnit = "Unit";
        public const string SWMMPlotImageFormat = "CSImageFormat";

        public const string SWMMStorms = "Storms";

        /// <summary>
        /// Axis labels and their units used in plots. SWMMPlotCondDepth starts with a space so it
        /// can follow another word.
        /// </summary>
        public const string SWMMPlotDepth = "Depth";
        public const string SWMMPlotHGL = "HGL";
        public const string SWMMPlotUnitDepth = "ft";
        public const string SWMMPlotVelocity = "Velocity";
        public const string SWMMPlotUnitVelocity = "ft/s";
        public const string SWMMPlotFlowrate = "Flowrate";
        public const string SWMMPlotUnitFlowrate = "cfs";
        public const string SWMMPlotCondDepth = " Depth";
        /// <summary>
        /// Further plotter option keys for gage smoothing, daily peaks, statistics, crown, rain
        /// overlay and catchment choice.
        /// </summary>
        public const string SWMMPlotGageSmoothInterval = "GageSmoothInterval";
        public const string SWMMPlotDailyPkHr = "DailyPkHr";
        public const string SWMMPlotStats = "Stats";
        public const string SWMMPlotCrown = "Crown";
        public const string SWMMPlotRainOnDepth = "RainOnDepth";
        public const string SWMMPlotUseCatchmentRain = "UseCatchmentRain";
        public const string SWMMPlotCatchmentID = "CatchmentID";

        #endregion Plotter

        // Names of tables to be imported from the Text/Access output to CS DB
        public const string SWMMTableOutFallHydrographs = "_OutfallHydrographs";
        /// <summary>
        /// Tables imported from the text or Access output into the CS database.
        /// </summary>
        public const string SWMMTableModelOutFallStatsByFlow = "_ModelOutfallStatsByFlow";
        public const string SWMMTableCSOStats = "_CSOStats";
        public const string SWMMTableDailyFlowbyStructure = "_DailyFlowbyStructure";

        // SQL Querry required for append tables to CS DB
        public const string SWMMQueryOutFallHydro = "Append_OutfallHydrographs";
        /// <summary>
        /// Query names must match the stored queries exactly, including spacing, because they are
        /// looked up by name.
        /// </summary>
        public const string SWMMQueryDailyFlowbyStructure = "Append _DailyFlowbyStructure";

        #endregion

        #region // SWMM_UC object
        // CS Reader-UC object-Paths and initialization
        public const string SectionOptions = "Options";
        /// <summary>
        /// Shared options section. License reads and writes its own "Options" literal, which holds
        /// the same text.
        /// </summary>
        public const string ScratchDirectory = "ScratchDir";
        public const string PlotsDirectory = "Plots";
        public const string DCIAformat = "DCIAformat";
        /// <summary>
        /// Held as text, not a number, so it can be stored and shown as a setting.
        /// </summary>
        public const string DCIAFormatFraction = "1.0";
        public const string NOAATidesAndCurrentsStation = "NOAATidesAndCurrentsStation";
        public const string USGSNWISStation = "USGSNWISStation";

        #endregion SWMM_UC object

        #region // HelpID

        // HelpID for Analyze Menu
        public const string HelpIDAnalyzeMenu = "100";
        /// <summary>
        /// Help topic IDs are kept as strings so they can be passed directly to a help call.
        /// </summary>
        public const string HelpIDAnalyzeGEVAnalysis = "300";
        public const string HelpIDAnalyzeIDFAnalysis = "190";
        public const string HelpIDAnalyzeIDFNetSTORM = "270";
        public const string HelpIDAnalyzeIDFSTORM = "180";

        // HelpID for Transform Menu
        public const string HelpIDTransformMenu = "230";

        // HelpID for Transform:Rescale/Reformat
        public const string HelpIDTransformReScaleReformat = "320";

        // HelpID for Transform:ReformatMultiGageFile
        public const string HelpIDTransformReformatMultiGageFile = "10034";

        // HelpID(s) for Transform:Disaggregate
        public const string HelpIDTransformDailyDataDisaggregation = "290";
        public const string HelpIDTransformPrecipitationDataDisaggregation = "210";

        // TransformCSCensorByTemp
        public const string HelpIDTransformCensorByTemperature = "10031";

        // HelpID TransformCSSnowMelt
        public const string HelpIDTransformComputeSnowmelt = "10054";

        // HelpID for TransformCSSWMMSimplify
        public const string HelpIDTransformSWMM5Simplification = "10051";

        // HelpID for Read Menu
        public const string HelpIDReadMenu = "70";

        /// <summary>
        /// Topic IDs for the individual Read-menu dialogs and web-data downloads.
        /// </summary>
        public const string HelpIDReadImportTimeSeries = "10026";
        public const string HelpIDReadNCDCDataFlags = "280";
        public const string HelpIDReadNCDCTemperatureData = "10032";
        public const string HelpIDReadUSHCN = "10052";
        public const string HelpIDReadSurfaceAirwaysData = "10069";
        public const string HelpIDGetASOS = "10075";
        public const string HelpIDGetNOAARain = "10076";


        public const string HelpIDGetWebData = "10078";
        

        // HelpID for SWMM Reporter
        public const string HelpIDSWMMReporter = "10068";
        /// <summary>
        /// Topic IDs for the pages of the SWMM Reporter.
        /// </summary>
        public const string HelpIDSWMMReporterReadSWMM5Results = "10062";
        public const string HelpIDSWMMReporterSWMM5ReportFile = "10065";
        public const string HelpIDSWMMReporterSWMM4B9HydrographFile = "10066";
        public const string HelpIDSWMMReporterSWMMPlotter = "10067";
        public const string HelpIDSWMMReporterCSOEventStatistics = "10064";
        public const string HelpIDSWMMReporterCompileGageStatistics = "10063";

        // HelpID for Contents menu
        public const string HelpIDContents = "20";
        #endregion

        #region // Access SWMM Report constants

        #region // Report utility table constants

        /// <summary>
        /// Section headers matched against the SWMM report text. Each bracketed RPT_SUM name is the
        /// table that section's rows are written to.
        /// </summary>
        public const string RPTSectionHeader_AnalysisOptions = "Analysis Options";
        public const string RPTSectionHeader_LinkFlowSummary = "Link Flow Summary";
        public const string RPTSectionHeader_NodeDepthSummary = "Node Depth Summary";
        public const string RPTSectionHeader_NodeFloodingSummary = "Node Flooding Summary";
        public const string RPTSectionHeader_NodeSurchargeSummary = "Node Surcharge Summary";
        public const string RPTSectionHeader_ConduitSurchargeSummary = "Conduit Surcharge Summary";
        public const string RPT_SUM_Table_Misc = "[Model_RPT_Misc]";
        public const string RPT_SUM_Table_Filenames = "[Model_RPT_Filenames]";
        public const string RPT_SUM_Table_LinkFlow = "[Model_RPT_LinkFlowSummary]";
        public const string RPT_SUM_Table_NodeDepth = "[Model_RPT_NodeDepthSummary]";
        public const string RPT_SUM_Table_NodeFlooding = "[Model_RPT_NodeFloodingSummary]";
        public const string RPT_SUM_Table_NodeSurcharge = "[Model_RPT_NodeSurchargeSummary]";
        public const string RPT_SUM_Table_LinkSurcharge = "[Model_RPT_ConduitSurchargeSummary]";

        #endregion // Report utility table constants

        #endregion // Access SWMM Report constants

        #region // HyPPO Access DB Constants, check also HyPPO::SWMM_UC

        #region // SQL Server connection constants

        /// <summary>
        /// These are static fields, not constants, so they can be reassigned at run time. Every SQL
        /// Server property below reads them on each access.
        /// </summary>
        public static string regSQLServer = "SQLServer";
        public static string regSQLServerFlag = "SQLServerFlag";
        public static string regSQLServerDataSource = "SQLServerDataSource";
        public static string regSQLServerDataBase = "SQLServerDataBase";
        /// <summary>
        /// Reads and writes the registry on every get and set. Each table-name property below calls
        /// this, so each of those reads the registry too.
        /// </summary>
        public static bool UsingSQLServer
        {
            get
            {
                bool isSet = false;
                String value = "";
                try
                {
                    // Any exception from the registry read is swallowed, so a missing or
                    // unreadable value counts as not set.
                    value = RegistryHelper.GetSetting(regSQLServer, regSQLServerFlag, "");
                }
                catch
                {
                }
                finally
                {
                    // Only the exact text "1" yields true. "0", an empty value, "true" or anything
                    // else yields false.
                    isSet = (value == "1");
                }
                return isSet;
            }
            set
            {
                // Always stores "1" or "0", the two values the getter tests against.
                if (value)
                {
                    RegistryHelper.SaveSetting(regSQLServer, regSQLServerFlag, "1");
                }
                else
                {
                    RegistryHelper.SaveSetting(regSQLServer, regSQLServerFlag, "0");
                }
            }
        }
        /// <summary>
        /// Empty when the registry has no value or the read fails. The connection-string properties
        /// then build a string with an empty server.
        /// </summary>
        public static string SQLServerDataSource
        {
            get
            {
                String retVal = "";
                try
                {
                    // Exceptions are swallowed so callers always get a string back.
                    retVal = RegistryHelper.GetSetting(regSQLServer, regSQLServerDataSource, "");
                }
                catch
                {
                }
                return retVal;
            }
            set
            {
                // Written straight to the registry with no check. The next get returns the value
                // read back from it.
                RegistryHelper.SaveSetting(regSQLServer, regSQLServerDataSource, value);
            }
        }
        public static string SQLServerDataBase
        {
            get
            {
                String retVal = "";
                try
                {
                    retVal = RegistryHelper.GetSetting(regSQLServer, regSQLServerDataBase, "");
                }
                catch
                {
                }
                return retVal;
            }
            set
            {
                RegistryHelper.SaveSetting(regSQLServer, regSQLServerDataBase, value);
            }
        }
        /// <summary>
        /// Built on every get from the two registry values. For source "srv" and database "db" it
        /// gives "ODBC;DRIVER=SQL Server Native Client
        /// 11.0;SERVER=srv;DATABASE=db;Trusted_Connection=Yes".
        /// </summary>
        public static string SQLServerODBCConnString
        {
            get
            {
                string serverString = "ODBC;DRIVER=SQL Server Native Client 11.0;";
                serverString = serverString + "SERVER=" + Global.SQLServerDataSource + ";";
                serverString = serverString + "DATABASE=" + Global.SQLServerDataBase + ";";
                serverString = serverString + "Trusted_Connection=Yes";
                return serverString;
            }
        }

        /// <summary>
        /// The same two values in OLE DB form, using Windows authentication through SSPI.
        /// </summary>
        public static string SQLServerOLEDBConnString
        {
            get
            {
                string serverString = "Provider=MSOLEDBSQL;";
                serverString = serverString + "Data Source=" + Global.SQLServerDataSource + ";";
                serverString = serverString + "Initial Catalog=" + Global.SQLServerDataBase + ";";
                serverString = serverString + "Integrated Security=SSPI";
                return serverString;
            }
        }
        /// <summary>
        /// Builds a TCP connection string for a named server, or a plain local form when the source
        /// names SQL Express or LocalDB.
        /// </summary>
        public static string SQLServerConnString
        {
            get
            {
                string serverString = Global.SQLServerDataSource;
                string databaseString = Global.SQLServerDataBase;
                // Default path: for source "srv" and database "db" the result is
                // "Server=tcp:srv,1433;Database=db;Connection Timeout=120;Integrated
                // Security=SSPI;MultiSubnetFailover=True". With an empty database the Database
                // part is left out.
                string connString = "Server=tcp:" + serverString + ",1433";
                if (databaseString.Length > 0)
                    connString = connString + ";Database=" + databaseString;
                connString = connString + ";Connection Timeout=120";
                connString = connString + ";Integrated Security=SSPI";
                connString = connString + ";MultiSubnetFailover=True";
                // The match is case-sensitive, so "sqlexpress" takes the TCP path. In this branch
                // the string is rebuilt from scratch, dropping the tcp prefix, the port and
                // MultiSubnetFailover.
                if (serverString.Contains("SQLExpress") || serverString.Contains("(localdb)")) // SQL Express
                {
                    connString = "Data Source=" + serverString + ";";
                    if (databaseString.Length > 0)
                        connString = connString + "Initial Catalog=" + databaseString + ";";
                    connString = connString + "Connection Timeout=120;";
                    connString = connString + "Integrated Security=SSPI";
                }

                return connString;
            }
        }


        /// <summary>
        /// A mutable static rather than a constant, so its value can be changed at run time.
        /// </summary>
        public static int SQLBulkInsertMax = 100000;
        #endregion // SQL Server connection constants

        #region Database Table names
        // Table names in SWMM Database
        public static string SWMMTableConduitHydrographs
        {
            // Each table-name property picks its name at the time of the call. Switching
            // UsingSQLServer changes the names returned from then on, without a restart.
            get
            {
                string name = "[Conduit Hydrographs]";
                if (Global.UsingSQLServer)
                    name = "[Model_ConduitHydrographs]";
                return name;
            }
        }

        public static string SWMMTableJunctionHydrographs
        {
            get
            {
                string name = "[Junction Hydrographs]";
                if (Global.UsingSQLServer)
                    name = "[Model_JunctionHydrographs]";
                return name;
            }
        }

        public static string SWMMTableSubCatchmentHydrographs
        {
            get
            {
                string name = "[Subcatchment Hydrographs]";
                if (Global.UsingSQLServer)
                    name = "[Model_SubcatchmentHydrographs]";
                return name;
            }
        }

        public static string SWMMTableGateHydrographs
        {
            get
            {
                string name = "[Gate Hydrographs]";
                if (Global.UsingSQLServer)
                    name = "[Model_GateHydrographs]";
                return name;
            }
        }
        public static string SWMMTableSystemHydrographs
        {
            get
            {
                // Same name for both back ends.
                string name = "[Model_SystemHydrographs]";
                return name;
            }
        }
        public static string SWMMTable_ConduitSmooth
        {
            get
            {
                string name = "[Conduit Smooth Hydrographs]";
                if (Global.UsingSQLServer)
                    name = "[Model_Smooth_ConduitHydrographs]";
                return name;
            }
        }
        public static string SWMMTable_JunctionSmooth
        {

            get
            {
                string name = "[Junction Smooth Hydrographs]";
                if (Global.UsingSQLServer)
                    name = "[Model_Smooth_JunctionHydrographs]";
                return name;
            }
        }
        public static string SWMMPlotUnitDefinition
        {
            get
            {
                string name = "[UnitDefinition]";
                if (Global.UsingSQLServer)
                    name = "[Observed_UnitDefinition]";
                return name; 
            }
        }

        public static string SWMMTableGages
        {
            get
            {
                string name = "[Gages]";
                if (Global.UsingSQLServer)
                    name = "[Observed_Gages]";
                return name;
            }
        }
        public static string SWMMTableGageData
        {
            get
            {
                string name = "[GageData]";
                if (Global.UsingSQLServer)
                    name = "[Observed_GageData]";
                return name;
            }
        }
        public static string SWMMTable_GageSmooth
        {
            get
            {
                string name = "[_GageSmooth]";
                if (Global.UsingSQLServer)
                    name = "[Observed_Smooth_GageData]";
                return name;
            }
        }
        public static string SWMMTableRainData
        {
            get
            {
                string name = "[RainData]";
                if (Global.UsingSQLServer)
                    name = "[Observed_RainData]";
                return name;
            }
        }
        public static string SWMMTableRainGages
        {
            get
            {
                // With Access this returns an empty string, so callers must handle an empty table
                // name.
                string name = "";
                if (Global.UsingSQLServer)
                    name = "[Observed_RainGageNames]";
                return name;
            }
        }
        public static string SWMMTableStorms
        {
            get
            {
                string name = "[Storms]";
                if (Global.UsingSQLServer)
                    name = "[Model_Storms]";
                return name;
            }
        }
        public static string SWMMModGageConStats
        {
            get
            {
                // These two names have no brackets, unlike the other table names, so callers that
                // need brackets must add them.
                string name = "ModGageConStats";
                if (Global.UsingSQLServer)
                    name = "Stats_Conduit";
                return name;
            }
        }
        public static string SWMMModGageJunStats
        {
            get
            {
                string name = "ModGageJunStats";
                if (Global.UsingSQLServer)
                    name = "Stats_Junction";
                return name;
            }
        }

        // Table names to delete from CS database - SQL SERVER
        public static string[] SWMMTables
        {
            get
            {
                // Returns the shared array itself. Changing an element through it changes the list
                // for every caller.
                return sWMMTables;
            }
            set
            {
                sWMMTables = value;
            }
        }
        // Path of the CS Access report database
        public static string DB_SWMMReport
        {
            get
            {
                // A lazy default. While the field is empty, every get resets it to
                // CSReporter.accdb in the user's roaming ApplicationData folder, so setting ""
                // brings back the default. Setting null makes the Length check throw on the next
                // get.
                if (dB_SWMMReport.Length < 1)
                {
                    string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    dB_SWMMReport = appData + "\\CSReporter.accdb";
                }
                return dB_SWMMReport;
            }
            set
            {
                dB_SWMMReport = value;
            }
        }

        /// <summary>
        /// Starts empty so that the first get fills in the default path.
        /// </summary>
        private static string dB_SWMMReport = "";

        #endregion Database Table names
        #endregion // HyPPO Access DB Constants, check also HyPPO::SWMM_UC

        #region // Global variables

        /// <summary>
        /// Parameter codes served through SODParams, starting with an "ALL" entry. The array can be
        /// replaced through the setter.
        /// </summary>
        private static string[] sODParams = new string[] { "ALL", "AWND", "CLDG", "DPNT", "DPTP", "HTDG",
            "MNRH", "MXRH", "PKGS", "PRCP", "PRES", "PSUN", "SNOW", "SNWD", "TMAX", "TMIN", "TSUN" };

        /// <summary>
        /// Parameter codes served through NCDCSODParams.
        /// </summary>
        private static string[] nCDCSODParams = new string[] { "ALTP", "C2C3", "CC51", "CLC1", "CLC2", "CLC3", "CLC4", "CLHT",
            "CLT1", "CLT2", "CLT3", "CLT4", "DPTP", "DRAD", "GRAD", "HZVS", "PRES", "PWTH", "RHUM", "SLVP", "TMPD", "TMPW",
            "TSKC", "WD16", "WIND"};

        /// <summary>
        /// Default list behind SWMMTables.
        /// </summary>
        static private string[] sWMMTables = new string[] { "Links", "Junctions", "XSections", "XYs", "Labels",
            "Vertices", "Subcatchments", "DWF", "Losses", "Inflows"};

        #endregion

        #region // Path functions

        /// <summary>
        /// Method form of PathScratchDir, returning the same field.
        /// </summary>
        public static string getPathScratchDir()
        {
            return pathScratchDir;
        }
        public static string PathScratchDir
        {
            get
            {
                return pathScratchDir;
            }
            set
            {
                pathScratchDir = value;
            }
        }
        public static string getPathCurrentDir()
        {
            return pathCurrentDir;
        }
        public static string PathCurrentDir
        {
            get
            {
                return pathCurrentDir;
            }
            set
            {
                pathCurrentDir = value;
            }
        }
        /// <summary>
        /// Goes through the property, so it returns any value set through PathFortranDll.
        /// </summary>
        public static string getFortranDllPath()
        {
            return PathFortranDll;
        }
        public static string PathFortranDll
        {
            get
            {
                return pathFortranDll;
            }
            set
            {
                pathFortranDll = value;
            }
        }
        public static string getHelpFilePath()
        {
            return pathHelpFile;
        }

        #endregion // Path functions

        #region // Other functions and Properities

        /// <summary>
        /// Samples folder under the startup path. It is a public mutable field, so any code can
        /// change it.
        /// </summary>
        public static string InitialDir = Application.StartupPath + @"\Samples";
        public static string[] NCDCSODParams
        {
            get
            {
                return nCDCSODParams;
            }
            set
            {
                nCDCSODParams = value;
            }
        }
        public static string[] SODParams
        {
            get
            {
                return sODParams;
            }
            set
            {
                sODParams = value;
            }
        }
        /// <summary>
        /// Plain static storage for the callback label. Nothing here sets it, so it is null until a
        /// caller assigns it.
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

        #endregion
    }

    /// <summary>
    /// Import the desired function from the proper library.
    /// </summary>
    #region NativeMethods Class
    public class NativeMethods
    {
        /// <summary>
        /// Win32 entry points from kernel32. LoadLibrary returns a module handle, or zero on
        /// failure.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string LoadNetSTORMDll);

        /// <summary>
        /// Returns true when the module reference taken by LoadLibrary is released.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(IntPtr memoryAddressOfNetSTORMDll);
    }
    #endregion

    /// <summary>
    /// Used to load the Fortran computation DLL.
    /// </summary>
    public class NativeLibrary
    {
        /// <summary>
        /// Handle from the last successful load. FreeFortranLib reads it and resets it to zero
        /// after a successful free.
        /// </summary>
        private static IntPtr memAddr;
        static string dllPath;

        #region Main

        /// <summary>
        /// Checks that the DLL file exists, then loads it and keeps the handle. Failures are shown
        /// in a message box and not rethrown, so the caller continues with memAddr still zero. Only
        /// NetSTORMIOException is caught; other exceptions propagate.
        /// </summary>
        public static void LoadFortranLib()
        {
            try
            {
                dllPath = Global.getFortranDllPath();
                // Checking for the file first turns a missing DLL into the FNF message instead of
                // a generic load failure.
                if (!File.Exists(dllPath))
                {
                    throw new NetSTORMIOException(dllPath, Global.errorAcroFileNotFound, Path.GetFileName(dllPath));
                }
                // load the native dll value.
                memAddr = NativeMethods.LoadLibrary(dllPath);

                // see if an exception should be thrown for an invalid null value.
                if (memAddr == IntPtr.Zero)
                {
                    throw new NetSTORMIOException(dllPath, Global.errorAcroNotLoadedInMemory, Path.GetFileName(dllPath));
                }
            }
            catch (NetSTORMIOException ex)
            {
                // The exception's message is shown with the NetSTORM caption and a warning icon,
                // and then the method returns normally.
                MessageBox.Show(ex.Message, Global.errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Releases the handle kept by LoadFortranLib. When no handle is held or the release fails,
        /// it shows the MNF message instead of throwing.
        /// </summary>
        public static void FreeFortranLib()
        {
            try
            {
                bool freeSuccessful = false;
                dllPath = Global.getFortranDllPath();
                // With a zero handle FreeLibrary is not called, freeSuccessful stays false, and
                // the error message appears. A second free in a row therefore shows the message.
                if (memAddr != IntPtr.Zero)
                {
                    freeSuccessful = NativeMethods.FreeLibrary(memAddr);

                }
                // see if an exception should be thrown for an invalid null value.
                if (freeSuccessful == true)
                {
                    memAddr = IntPtr.Zero;
                }
                else
                {
                    // Thrown only to reach the catch below, which shows the message. The handle
                    // keeps its old value in this case.
                    throw new NetSTORMIOException(dllPath, Global.errorAcroMemoryNotFreed, Path.GetFileName(dllPath));
                }
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message, Global.errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
       #endregion
    }

    /// <summary>
    /// Builds and checks registration codes kept in the registry "Options" section, prompting the
    /// user when the stored codes do not match.
    /// </summary>
    public static class License
    {
        /// <summary>
        /// Multiplies the square roots of each character's UTF-16 code, subtracts a fixed offset
        /// and returns the result as text. Null input throws on ToCharArray. Convert.ToInt32 rounds
        /// half to even and throws OverflowException when the value falls outside the Int32 range,
        /// which long inputs can reach.
        /// </summary>
        public static string GetRegNum(string regcode)
        {
            int regnum; regnum = 0;
            double tot;
            char[] hld;

            hld = regcode.ToCharArray();
            tot = 1;

            // Multiplying square roots gives the square root of the product of all the character
            // codes, so the result depends on the characters and not on their order.
            foreach (char k in regcode)
            {
                tot *= System.Math.Pow(System.Convert.ToInt32(k), .5);
            }

            // The fixed offset is subtracted before rounding, so the result can be negative.
            regnum = System.Convert.ToInt32(tot - 140000);
            return regnum.ToString();
        }

        /// <summary>
        /// Produces three capital letters, a space and two digits, for example "KQD 47".
        /// Random.Next excludes its upper bound, so letters run from A to Y and digits from 0 to 8.
        /// </summary>
        public static string GenerateRegCode()
        {
            string registercode;
            registercode = "";

            Random ro;
            ro = new Random();

            for (int a = 1; a <= 3; a++)
            {
                // Codes 65 to 89 map to 'A' to 'Y'.
                registercode += ((char)System.Convert.ToInt32(ro.Next(65, 90))).ToString() ;
            }
            // Codes 48 to 56 map to '0' to '8'. The space is part of the code and so also enters
            // GetRegNum's product.
            registercode +=  (" " + ((char)(ro.Next(48, 57))).ToString() + ((char)(ro.Next(48, 57))).ToString());


            return registercode;
        }

        /// <summary>
        /// Returns true when the registration number stored in the registry equals GetRegNum of the
        /// stored response code. Otherwise it asks the user for a number and stores it only when it
        /// matches.
        /// </summary>
        public static bool IsLicensed(string AnalysisType)
        {
            string response, regnum;
            response = string.Empty;
            regnum = string.Empty;
            string generatedresponse;
            // A new code is generated on every call, but it is used only when the registry has no
            // ResponseCode yet.
            generatedresponse = License.GenerateRegCode();
            response = RegistryHelper.GetSetting("Options", "ResponseCode", generatedresponse);

            string compareregnum;
            compareregnum = License.GetRegNum(response);
            regnum = RegistryHelper.GetSetting("Options", "RegistrationNumber", "0");

            bool licOK;
            licOK = true;

            // Compared as strings, so the stored number must match the digits exactly, including
            // any minus sign.
            if (compareregnum != regnum)
            {
                //add to the registry

                RegistryHelper.SaveSetting("Options", "ResponseCode", response);
                DialogResult RetVal1;
                // The input box is pre-filled with the stored number through the ref argument, and
                // the user's entry replaces regnum.
                RetVal1 = NetStorm.FacadeObjects.DisplayData.InputBox("NetSTORM", AnalysisType + " of large files is for authorized users only. Obtain a registration number for response code " + response + " and enter here", ref regnum);
                if (RetVal1 == DialogResult.OK)
                {
                    // A correct entry is saved, so later calls pass the first comparison without
                    // prompting.
                    if (compareregnum == regnum)
                    {
                        RegistryHelper.SaveSetting("Options", "RegistrationNumber", regnum);
                        licOK = true;
                    }
                    else
                    {
                        licOK = false;
                        System.Windows.Forms.MessageBox.Show("Invalid registration code. Obtain valid code or run with smaller dataset\n" + response, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    }
                }
                else if (RetVal1 == DialogResult.Cancel)
                {
                    // Cancel fails the check without saving a number. Any dialog result other than
                    // OK or Cancel leaves licOK true.
                    licOK = false;

                }
            }


            // The response code saved above keeps the same code across runs, so a number obtained
            // for it stays valid.
            return licOK;
        }

        /// <summary>
        /// Compares the stored response code directly with the stored registration number. When
        /// they match it returns true without prompting. When they differ it writes the response
        /// code back, shows it in a warning and returns false.
        /// </summary>
        public static bool IsLicensedSNK(string AnalysisType)
        {
            string responseCode, regNum;
            responseCode = string.Empty;
            regNum = string.Empty;
            // A random 16-character key is generated on every call but used only when no
            // ResponseCode is stored.
            responseCode = RegistryHelper.GetSetting("Options", "ResponseCode", RandomSNKGenerator.GetSerialKeyAlphaNumaric(SNKeyLength.SN16));
            regNum = RegistryHelper.GetSetting("Options", "RegistrationNumber", "0");
            bool LicenseValid = true;
            // The comparison is ordinal and case-sensitive, so the number must equal the response
            // code exactly.
            if (responseCode != regNum)
            {
                RegistryHelper.SaveSetting("Options", "ResponseCode", responseCode);
                if (responseCode == regNum)
                {
                    RegistryHelper.SaveSetting("Options", "RegistrationNumber", regNum);
                }
                else
                {
                    LicenseValid = false;
                    System.Windows.Forms.MessageBox.Show("Invalid registration code. Obtain valid code or run with smaller dataset\n" + responseCode, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            // Starts as true and becomes false only on the mismatch path.
            return LicenseValid;
        }
    }

}
