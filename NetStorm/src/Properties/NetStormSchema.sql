-- NetSTORM SQL Server schema: one table a block, each ended by GO.
CREATE TABLE [dbo].[Model_FileNames](
	[FileNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FileName] nvarchar(255) NULL,
	[Interval] int NULL,
	[Units] nvarchar(50) NULL,
	[FullName] nvarchar(260) NULL,
	[StartDate] datetime NULL,
	[EndDate] datetime NULL
)
GO
CREATE TABLE [dbo].[Model_ConduitNames](
	[ConduitID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Conduit] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[Model_JunctionNames](
	[JunctionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Junction] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[Model_SubcatchmentNames](
	[SubcatchmentID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Subcatchment] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[Model_ConduitHydrographs](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ConduitID] int NULL,
	[DayTime] datetime NULL,
	[FlowRate] real NULL,
	[Velocity] real NULL,
	[Depth] real NULL,
	[Event] int NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_Smooth_ConduitHydrographs](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ConduitID] int NULL,
	[DayTime] datetime NULL,
	[FlowRate] real NULL,
	[Velocity] real NULL,
	[Depth] real NULL,
	[Event] int NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_JunctionHydrographs](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[JunctionID] int NULL,
	[DayTime] datetime NULL,
	[Inflow] real NULL,
	[Flooding] real NULL,
	[Depth] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_Smooth_JunctionHydrographs](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[JunctionID] int NULL,
	[DayTime] datetime NULL,
	[Inflow] real NULL,
	[Flooding] real NULL,
	[Depth] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_SubcatchmentHydrographs](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SubcatchmentID] int NULL,
	[DayTime] datetime NULL,
	[Rainfall] real NULL,
	[Snowfall] real NULL,
	[Evaporation] real NULL,
	[Infiltration] real NULL,
	[Runoff] real NULL,
	[GWFlow] real NULL,
	[GWElevation] real NULL,
	[UnsatMoisture] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_GateHydrographs](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ModelElementID] int NULL,
	[DayTime] datetime NULL,
	[Setting] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_SystemHydrographs](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DayTime] datetime NULL,
	[Temperature] real NULL,
	[Rainfall] real NULL,
	[Snowfall] real NULL,
	[Losses] real NULL,
	[Runoff] real NULL,
	[DWF] real NULL,
	[GWF] real NULL,
	[RDII] real NULL,
	[UserInflow] real NULL,
	[Lateral] real NULL,
	[Flooding] real NULL,
	[Outfalls] real NULL,
	[Volume] real NULL,
	[EvaporationRate] real NULL,
	[PET] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_RPT_Filenames](
	[FileNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FileName] nvarchar(255) NULL,
	[FullName] nvarchar(260) NULL
)
GO
CREATE TABLE [dbo].[Model_RPT_Misc](
	[FileNameID] int NULL,
	[FlowUnits] nvarchar(50) NULL,
	[InfilMeth] nvarchar(50) NULL,
	[FlowMeth] nvarchar(50) NULL,
	[StartDate] datetime NULL,
	[EndDate] datetime NULL,
	[ReportStep] nvarchar(50) NULL,
	[WetStep] nvarchar(50) NULL,
	[DryStep] nvarchar(50) NULL,
	[RouteStep] nvarchar(50) NULL,
	[RunDateTime] datetime NULL,
	[ElapsedTime] datetime NULL
)
GO
CREATE TABLE [dbo].[Model_RPT_LinkFlowSummary](
	[Conduit] nvarchar(255) NULL,
	[MaxFlow] real NULL,
	[MaxTimeD] int NULL,
	[MaxTimeHM] nvarchar(20) NULL,
	[MaxDateTime] datetime NULL,
	[MaxVel] real NULL,
	[Max_Des] real NULL,
	[Max_Des_D] real NULL,
	[Length_Factor] real NULL,
	[Flow_Inst_idx] real NULL,
	[Time_Step_Crit] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_RPT_NodeDepthSummary](
	[Junction] nvarchar(255) NULL,
	[AvgDepth] real NULL,
	[MaxDepth] real NULL,
	[MaxHGL] real NULL,
	[MaxTimeD] int NULL,
	[MaxTimeHM] nvarchar(20) NULL,
	[MaxDateTime] datetime NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_RPT_NodeSurchargeSummary](
	[Junction] nvarchar(255) NULL,
	[Type] nvarchar(50) NULL,
	[Surcharged_Hrs] real NULL,
	[MaxHtAboveCrown_Ft] real NULL,
	[MinDepthBelowRim_Ft] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_RPT_ConduitSurchargeSummary](
	[Conduit] nvarchar(255) NULL,
	[FullBothEnds_Hrs] real NULL,
	[FullUpstream_Hrs] real NULL,
	[FullDownstream_Hrs] real NULL,
	[AboveFullFlow_Hrs] real NULL,
	[CapLimited_Hrs] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Model_RPT_NodeFloodingSummary](
	[Junction] nvarchar(255) NULL,
	[Flooded_Hrs] real NULL,
	[MaxRate_MGD] real NULL,
	[MaxOccur_Day] int NULL,
	[MaxOccur_Time] nvarchar(20) NULL,
	[MaxOccur_DayTime] datetime NULL,
	[TotalVol_Gal] real NULL,
	[MaxPonded_Ft] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Observed_Gages](
	[GageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[GageName] nvarchar(255) NULL,
	[Conduit] nvarchar(255) NULL,
	[Junction] nvarchar(255) NULL,
	[Station] nvarchar(255) NULL,
	[Offset] float NULL,
	[Comment] nvarchar(255) NULL,
	[Interval] int NULL,
	[Plot] bit NULL,
	[GraphHeader] nvarchar(255) NULL,
	[ConduitDepth] float NULL,
	[MaxXValue] datetime NULL,
	[MaxYValue] float NULL,
	[MinXvalue] datetime NULL,
	[MinYValue] float NULL,
	[MajorIncrement] float NULL,
	[MinorIncrement] float NULL,
	[RainGagenum] nvarchar(255) NULL,
	[RainCumulative] bit NULL,
	[Rain_MaxYValue] float NULL,
	[Rain_MajorIncrement] float NULL,
	[PlotSequence] nvarchar(50) NULL
)
GO
CREATE TABLE [dbo].[Observed_GageDataFileNames](
	[FileNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FileName] nvarchar(260) NULL
)
GO
CREATE TABLE [dbo].[Observed_GageData](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[GageID] int NULL,
	[DateTime] datetime NULL,
	[WaterLevel] real NULL,
	[Ftpersec] real NULL,
	[Flowrate] real NULL,
	[ErrorFlag] int NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Observed_Smooth_GageData](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[GageID] int NULL,
	[DateTime] datetime NULL,
	[WaterLevel] real NULL,
	[Ftpersec] real NULL,
	[Flowrate] real NULL,
	[ErrorFlag] int NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Observed_RainGageNames](
	[RainGageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[RainGage] nvarchar(255) NULL,
	[Interval] int NULL,
	[Units] nvarchar(50) NULL,
	[StartDate] datetime NULL,
	[EndDate] datetime NULL
)
GO
CREATE TABLE [dbo].[Observed_RainDataFileNames](
	[FileNameID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FileName] nvarchar(260) NULL
)
GO
CREATE TABLE [dbo].[Observed_RainData](
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[RainGageID] int NULL,
	[DateTime] datetime NULL,
	[Value] real NULL,
	[FileNameID] int NULL
)
GO
CREATE TABLE [dbo].[Observed_UnitDefinition](
	[ProjectName] nvarchar(255) NULL,
	[GageFlow] nvarchar(5) NULL,
	[GageDepth] nvarchar(5) NULL,
	[GageVelocity] nvarchar(5) NULL,
	[DispUnits_Flow] nvarchar(5) NULL
)
GO
CREATE TABLE [dbo].[Stations](
	[StationID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Station] nvarchar(255) NULL
)
GO
