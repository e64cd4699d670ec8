/*
 * Numeric option identifiers, not bit flags, so each one selects a single setting. Members are not
 * in value order: 64 to 83 follow 99 and 100, and 109 comes before 102. Enum.GetValues still
 * returns them sorted by value, and values such as 12, 16, 17, 24, 39, 45, 52 and 58 have no name.
 */
namespace evrilix.ListLabel11
{
	public enum LlOption
		{
		 /// <summary>
		 /// NewExpressions is 0, so an uninitialised LlOption variable selects this option.
		 /// </summary>
		 NewExpressions                         = ( 0),
		 OnlyOneTable                           = ( 1),
		 TableColoring                          = ( 2),
		 SuperVisor                             = ( 3),
		 Units                                  = ( 4),
		 TabStops                               = ( 5),
		 CallbackMask                           = ( 6),
		 CallbackParameter                      = ( 7),
		 HelpAvailable                          = ( 8),
		 SortVariables                          = ( 9),
		 SupportPagebreak                       = (10),
		 ShowPredefinedVariables                = (11),

			/* Callback feedback based Options */
		 UseHostprinter                         = (13),
		 ExtendedEvaluation                     = (14),
		 TabRepresentationCode                  = (15),
			
		 /// <summary>
		 /// Values 16 and 17 are skipped before Metric, as is 24 before the preview block.
		 /// </summary>
		 Metric                                 = (18),
		 AddVarsToFields                        = (19),
		 MultipleTableLines                     = (20),
		 ConvertCRLF                            = (21),
		 Wizard_FileNew                         = (22),
		 ReturnRepresentationCode               = (23),

		/* Only for modes LL_OPTIONSTRING_CFGFILENAME,    */
		/*              LL_OPTIONSTRING_CFGFILE_LL3HEADER */
		 Preview_Zoom_Percent                   = (25),
		 Preview_RectLeft                       = (26),
		 Preview_RectTop                        = (27),
		 Preview_RectWidth                      = (28),
		 Preview_RectHeight                     = (29),
			
		 StorageSystem                          = (30),
		 CompressStorage                        = (31),
		 NoParameterCheck                       = (32),
		 NoNoTableCheck                         = (33),
		 DrawFooterLineOnPrint                  = (34),

		/* Preview zoom factor based Options */
		 Preview_Zoom_Left                      = (35),
		 Preview_Zoom_Top                       = (36),
		 Preview_Zoom_Width                     = (37),
		 Preview_Zoom_Height                    = (38),

		 SpaceOptimization                      = (40),
		 Realtime                               = (41),
		 AutoMultiPage                          = (42),
		 UseBarcodeSizes                        = (43),
		 MaxRtfVersion                          = (44),
		 VarsCaseSensitive                      = (46),
		 DelayTableHeader                       = (47),
		 OpenFileDialog_Explorer                = (48),
		 EmfResolution                          = (49),
		 SetCreationInfo                        = (50),
		 XlatVarnames                           = (51),
		 LLXInterface                           = (53),
		 PhantomspaceRepresentationCode         = (54),
		 LockNextCharRepresentationCode         = (55),
		 ExpressionSeparatorRepresentationCode  = (56),
		 DefaultPrinterInstalled                = (57),

		 NoFooterPagewrap                       = (59),

		 /// <summary>
		 /// UIStyle and NoFileVersionUpgradeWarning, at 99 and 100, sit between 59 and 64 in the
		 /// source; their place in the list does not affect their values.
		 /// </summary>
		 UIStyle                                = (99),
		 NoFileVersionUpgradeWarning            = (100),

		 ImmediateLastpage                      = (64),
		 ScalableFontsOnly                      = (67),

		 /// <summary>
		 /// LCID, 65, comes after ScalableFontsOnly, 67, so source order and numbering differ
		 /// throughout this block.
		 /// </summary>
		 LCID                                   = (65),
		 TextquoteRepresentationCode            = (66),
		 DefaultDefaultFont                     = (69),

		 Codepage                               = (70),
		 FoceFontCharset                        = (71),
		 CompressRtf                            = (72),

		 AllowLlxExporters                      = (74),
		 Supports_PRNOPSTR_Export               = (75),
		 DebugFlag                              = (76),
		 SkipReturnAtEndOfRtf                   = (77),
		 InterCharSpacing                       = (78),
		 IncludeFontDescent                     = (79),
		 ResolutioncompatibleTo9x               = (80),
		 UseChartFields                         = (81),
		 OpenFileDialog_NoPlacesBar             = (82),
		 SketchColorDepth                       = (83),
		 /// <summary>
		 /// 106, 109 and 102 appear out of order and beyond the 84 to 98 gap; each is still a
		 /// distinct value.
		 /// </summary>
		 NoPrintJobSupervision                  = (106),
		 ProhibitUserInteraction				= (109),
		 EscClosesPreview						= (102),

		 /// <summary>
		 /// Reserved shares 83 with SketchColorDepth, so both names pass the same number, and
		 /// ToString on 83 may give either name.
		 /// </summary>
		 Reserved                               = 83
		}
}
