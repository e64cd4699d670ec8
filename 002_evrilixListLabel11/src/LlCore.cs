namespace evrilix.ListLabel11 
{
	using System;
		using System.Runtime.InteropServices;
			using System.IO;
			using System.ComponentModel;
			using System.Security;
			using System.Text;

	/// <summary>
	/// This class wraps the ListLabel.llxx file which contains all engine functions, so they can be used without 
	/// passing a job handle and other things are passed automatically. The functions are mainly the same as in the
	/// engine, differses are only documented. For documentation see the ListLabel.chm.
	/// </summary>
	public sealed class LlCore : IDisposable
	{
		/// <summary>
		/// Contains the internal Job-Handle used by the component.
		/// </summary>
		private int m_hJob = -1;

		/// <summary>
		/// Is component disposed?
		/// </summary>
		private bool m_bDisposed = false;		

		/// <summary>
		/// Printjob currently active
		/// </summary>
		internal bool m_bPrintingActive;

		/// <summary>
		/// Temp path for reporting engine as set by LlPreviewSetTempPath
		/// </summary>
		internal string TempPath = System.IO.Path.GetTempPath();

		/// <summary>
		/// Module handles returned by LoadLibrary for the extension libraries that
		/// LoadExtensionLibraries loads. Zero means not loaded yet, and it is also what a failed
		/// load leaves behind. They are instance fields, so every LlCore instance loads the
		/// libraries again through its own constructor.
		/// </summary>
		private int xlDLLHandle = 0;
		private int ocDLLHandle = 0;
		private int pwDLLHandle = 0;
		private int bcDLLHandle = 0;
		private int htDLLHandle = 0;

		/// <summary>
		/// Buffer size used for engine output buffers.
		/// </summary>
		private const int m_BufferSize = 4096;

		// Cache
		private ListLabel m_Parent;
		/// <summary>
		/// Caches of the engine's answer per identifier name (fields, chart fields, variables) for
		/// the current print only. They are filled lazily by the matching LlPrintIs*Used method and
		/// cleared by LlPrintStart and LlPrintWithBoxStart, so answers from one project never carry
		/// over to the next.
		/// </summary>
		private System.Collections.Hashtable m_UsedFieldsCache = new System.Collections.Hashtable();
		private System.Collections.Hashtable m_UsedChartFieldsCache = new System.Collections.Hashtable();
		private System.Collections.Hashtable m_UsedVariablesCache = new System.Collections.Hashtable();

		/// <summary>
		/// ArrayList with all identifiers used in the project, when a *.lbl isprinted through "build" functions like LlBuildLabelRawData.
		/// </summary>
		private System.Collections.ArrayList m_UsedIdentifiers;

		/// <summary>
		/// Starts empty, so the LlPrintIs*Used methods skip the identifier list until a name is set
		/// through the property. The print-end methods and LlPrintWithBoxStart also write this
		/// backing field directly, which skips the setter's clearing of m_UsedIdentifiers, but the
		/// empty name alone is enough to turn the list lookup off.
		/// </summary>
		private string m_FileNamePendingPrint = "";
		/// <summary>
		/// Filename last known printed for build functions.
		/// </summary>
		internal string FileNamePendingPrint
		{
			// Returns the raw backing value, which may be the empty string after printing has
			// ended.
			get { return m_FileNamePendingPrint; }
			// Setting a name also rebuilds m_UsedIdentifiers, so this setter reaches the engine
			// through the current job handle and needs an open job to get a useful list.
			set
			{
				m_FileNamePendingPrint = value;
				// A null or empty name turns off the list lookup; the existing list object is kept
				// but emptied.
				if (value == null || value.Length == 0)
				{
					if (m_UsedIdentifiers != null) m_UsedIdentifiers.Clear();
					return;
				}

				// Any exception from reading the project's identifiers is swallowed, leaving an
				// empty, non-null list. Because the LlPrintIs*Used methods require a non-empty
				// list, a failed read makes them fall back to the engine queries instead of
				// reporting every identifier as unused.
				try
				{
					// On success the list is replaced by the one parsed from the project file, for
					// example "Customer.Name;Customer.City;" becoming two entries.
					m_UsedIdentifiers = LlGetUsedIdentifiers(value);
				}
				catch
				{
					if (m_UsedIdentifiers != null)
					{
						m_UsedIdentifiers.Clear();
					}
					else
					{
						m_UsedIdentifiers = new System.Collections.ArrayList();
					}
				}
			}
		}


		#region imports

		/// <summary>
		/// Used by LsMailSendFile to pick the calling thread's active window as the parent of the
		/// mail dialog.
		/// </summary>
		[DllImport("user32", EntryPoint = "GetActiveWindow", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int GetActiveWindow();

		/// <summary>
		/// The C runtime's _controlfp uses the cdecl convention, unlike the stdcall engine exports.
		/// LoadExtensionLibraries uses it to read and write back the floating-point control word.
		/// </summary>
		[DllImport("msvcrt.dll", EntryPoint = "_controlfp", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern int controlfp(int n, int mask);

		/// <summary>
		/// Engine entry points use stdcall decorated names, where the number after @ is the byte
		/// count of the arguments; for example _LlJobOpen@4 takes one 32-bit int. ExactSpelling
		/// stops the runtime from trying other spellings of the name.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlJobOpen@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlJobOpen(int nLanguage);

		[DllImport("cmll11.DLL", EntryPoint = "_LlJobOpenLCID@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlJobOpenLCID(int nLCID);

		[DllImport("cmll11.DLL", EntryPoint = "_LlJobClose@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlJobClose(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlSetDebug@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlSetDebug(int nOnOff);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetVersion@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetVersion(int nCmd);

		/// <summary>
		/// Unlike the other engine imports, this one binds the undecorated export name. The
		/// delegate is marshaled to a native function pointer, so the managed delegate must stay
		/// referenced for as long as the engine may call it; Dispose unregisters it by passing null
		/// before closing the job.
		/// </summary>
		[DllImport("cmll11.dll", EntryPoint = "LlSetNotificationCallback")]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetNotificationCallback(int hLlJob, LlCallbackHandler callback);

		/// <summary>
		/// CharSet.Ansi matches the A entry points: names and contents are converted from .NET
		/// strings to the system ANSI code page before the call.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineFieldA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineField(int hLlJob, string VarName, string Contents);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineFieldExtA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineFieldExt(int hLlJob, string VarName, string Contents, int lPara, int lpPtr);

		/// <summary>
		/// The handle variants pass an IntPtr as the contents instead of a string. The field type
		/// given in lPara tells the engine how to read it.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineFieldExtHandleA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineFieldExtHandle(int hLlJob, string VarName, IntPtr hContents, int lPara, int lpPtr);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineFieldStart@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlDefineFieldStart(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineVariableA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineVariable(int hLlJob, string VarName, string Contents);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineVariableExtA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineVariableExt(int hLlJob, string VarName, string Contents, int lPara, int lpPtr);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineVariableExtHandleA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineVariableExtHandle(int hLlJob, string VarName, IntPtr hContents, int lPara, int lpPtr);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineVariableStart@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlDefineVariableStart(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineSumVariableA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineSumVariable(int hLlJob, string VarName, string Contents);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineLayoutA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineLayout(int hLlJob, IntPtr hWnd, string pszTitle, int nObjType, string pszObjName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDlgEditLineA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDlgEditLine(int hLlJob, IntPtr hWnd, string lpBuf, int nBufSize);

		/// <summary>
		/// The StringBuilder is both input and output: the engine reads the current formula from it
		/// and writes the edited one back in place. The bool is marshaled as a 4-byte Win32 BOOL.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlDlgEditLineExA@32", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDlgEditLineEx(int hLlJob, IntPtr hWnd, StringBuilder pszBuffer, int nBufSize, int nParaTypes, string pszTitle, [MarshalAs(UnmanagedType.Bool)] bool bTable, int pvReserved);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPreviewSetTempPathA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPreviewSetTempPath(int hLlJob, string pszPath);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPreviewDeleteFilesA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPreviewDeleteFiles(int hLlJob, string pszObjName, string pszPath);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPreviewDisplayA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPreviewDisplay(int hLlJob, string pszObjName, string pszPath, IntPtr Wnd);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPreviewDisplayExA@24", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPreviewDisplayEx(int hLlJob, string pszObjName, string pszPath, IntPtr Wnd, int nOptions, int pOptions);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrint@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrint(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintAbort@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintAbort(int hLlJob);

		/// <summary>
		/// With no MarshalAs attribute, the bool return is read as a 4-byte Win32 BOOL, where any
		/// nonzero value means true.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintCheckLineFit@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern bool _LlPrintCheckLineFit(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintEnd@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintEnd(int hLlJob, int nPages);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintFields@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintFields(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintFieldsEnd@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintFieldsEnd(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetCurrentPage@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetCurrentPage(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetItemsPerPage@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetItemsPerPage(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetItemsPerTable@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetItemsPerTable(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetRemainingItemsPerTableA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetRemainingItemsPerTable(int hLlJob, string pszField);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetOption@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetOption(int hLlJob, int nIndex);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetPrinterInfoA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetPrinterInfo(int hLlJob, StringBuilder pszPrn, int nPrnLen, StringBuilder pszPort, int nPortLen);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintOptionsDialogA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintOptionsDialog(int hLlJob, IntPtr hWnd, string pszText);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintSelectOffsetEx@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintSelectOffsetEx(int hLlJob, IntPtr hWnd);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintSetBoxTextA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintSetBoxText(int hLlJob, string szText, int nPercentage);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintSetOption@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintSetOption(int hLlJob, int nIndex, int nValue);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintUpdateBox@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintUpdateBox(int hLlJob);

		/// <summary>
		/// LlPrintStart always passes 0 for the last argument.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintStartA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintStart(int hLlJob, int nObjType, string pszObjName, int nPrintOptions, int dummy);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintWithBoxStartA@28", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintWithBoxStart(int hLlJob, int nObjType, string pszObjName, int nPrintOptions, int nBoxType, IntPtr hWnd, string pszTitle);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrinterSetupA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrinterSetup(int hLlJob, IntPtr hWnd, int nObjType, string pszObjName);

		/// <summary>
		/// The StringBuilder carries the starting file name in and the chosen file name back out.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlSelectFileDlgTitleExA@28", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSelectFileDlgTitleEx(int hLlJob, IntPtr hWnd, string pszTitle, int nObjType, StringBuilder pszObjName, int nBufSize, int pReserved);

		[DllImport("cmll11.DLL", EntryPoint = "_LlSetDlgboxMode@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlSetDlgboxMode(int nMode);

		/// <summary>
		/// This entry point is bound by a name without the stdcall byte-count suffix.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlGetDlgboxMode", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetDlgboxMode();

		[DllImport("cmll11.DLL", EntryPoint = "_LlExprParseA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlExprParse(int hLlJob, string lpExprText, [MarshalAs(UnmanagedType.Bool)] bool bIncludeFields);

		[DllImport("cmll11.DLL", EntryPoint = "_LlExprType@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlExprType(int hLlJob, int lpExpr);

		[DllImport("cmll11.DLL", EntryPoint = "_LlExprErrorA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlExprError(int hLlJob, StringBuilder pszBuf, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlExprFree@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlExprFree(int hLlJob, int lpExpr);

		[DllImport("cmll11.DLL", EntryPoint = "_LlExprEvaluateA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlExprEvaluate(int hLlJob, int lpExpr, StringBuilder pszBuf, int nBufSize);

		/// <summary>
		/// An object marked UnmanagedType.Struct is marshaled as a COM VARIANT, so the engine can
		/// hand back a typed value such as a number or a date instead of text.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlExprEvaluateVar@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlExprEvaluateVar(int hLlJob, int lpExpr, [MarshalAs(UnmanagedType.Struct)] ref object pVar);

		[DllImport("cmll11.DLL", EntryPoint = "_LlSetOption@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetOption(int hLlJob, int nMode, int nValue);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetOption@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetOption(int hLlJob, int nMode);

		[DllImport("cmll11.DLL", EntryPoint = "_LlSetOptionStringA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetOptionString(int hLlJob, int nIndex, string pszBuffer);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetOptionStringA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetOptionString(int hLlJob, int nIndex, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintSetOptionStringA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintSetOptionString(int hLlJob, int nIndex, string pszBuffer);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetOptionStringA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetOptionString(int hLlJob, int nIndex, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDesignerProhibitAction@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDesignerProhibitAction(int hLlJob, int nMenuID);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDesignerProhibitFunctionA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDesignerProhibitFunction(int hLlJob, string pszFunction);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintEnableObjectA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintEnableObject(int hLlJob, string pszObjectName, [MarshalAs(UnmanagedType.Bool)] bool bEnable);

		[DllImport("cmll11.DLL", EntryPoint = "_LlSetFileExtensionsA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetFileExtensions(int hLlJob, int nObjType, string pszObjectExt, string pszPrinterExt, string pszSketchExt);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintIsVariableUsedA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintIsVariableUsed(int hLlJob, string VarName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintIsFieldUsedA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintIsFieldUsed(int hLlJob, string pszFieldName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintOptionsDialogTitleA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintOptionsDialogTitle(int hLlJob, IntPtr hWnd, string pszTitle, string pszText);

		[DllImport("cmll11.DLL", EntryPoint = "_LlSetPrinterToDefaultA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetPrinterToDefault(int hLlJob, int nObjType, string pszObjName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineSortOrderStart@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineSortOrderStart(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineSortOrderA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineSortOrder(int hLlJob, string pszIdentifier, string pszText);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetSortOrderA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetSortOrder(int hLlJob, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlAddCtlSupportA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlAddCtlSupport(IntPtr hWnd, int nFlags, string pszInifile);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetFilterExpressionA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetFilterExpression(int hLlJob, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintWillMatchFilter@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintWillMatchFilter(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintDidMatchFilter@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintDidMatchFilter(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetFieldContentsA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetFieldContents(int hLlJob, string pszName, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetVariableContentsA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetVariableContents(int hLlJob, string pszName, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetSumVariableContentsA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetSumVariableContents(int hLlJob, string pszName, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetUserVariableContentsA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetUserVariableContents(int hLlJob, string pszName, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetVariableTypeA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetVariableType(int hLlJob, string pszName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetFieldTypeA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetFieldType(int hLlJob, string pszName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetColumnInfoA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetColumnInfo(int hLlJob, string pszObjectName, int nCol, LlColumn pCol);

		[DllImport("cmll11.DLL", EntryPoint = "_LlSetPrinterDefaultsDirA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetPrinterDefaultsDir(int hLlJob, string pszDir);

		[DllImport("cmll11.DLL", EntryPoint = "_LlCreateSketchA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlCreateSketch(int hLlJob, int nObjType, string lpszObjName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlViewerProhibitAction@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlViewerProhibitAction(int hLlJob, int nMenuID);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintCopyPrinterConfigurationA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintCopyPrinterConfiguration(int hLlJob, string lpszFilename, int nFunction);

		/// <summary>
		/// The cmls11 storage functions work on a storage handle returned by _LlStgsysStorageOpen,
		/// not on the job handle, so they can be used without an open job.
		/// </summary>
		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysStorageOpenA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysStorageOpen(string lpszFilename, string pszTempPath, [MarshalAs(UnmanagedType.Bool)] bool bReadOnly, [MarshalAs(UnmanagedType.Bool)] bool bOneJobTranslation);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysStorageClose@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlStgsysStorageClose(int hStg);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetAPIVersion@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetAPIVersion(int hStg);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetFileVersion@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetFileVersion(int hStg);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetFilenameA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetFilename(int hStg, int nJob, int nFile, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetJobCount@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetJobCount(int hStg);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysSetJob@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysSetJob(int hStg, int nJob);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetPageCount@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetPageCount(int hStg);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetJobOptionValue@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetJobOptionValue(int hStg, int nOption);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetPageOptionValue@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetPageOptionValue(int hStg, int nPageIndex, int nOption);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetPageOptionStringA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetPageOptionString(int hStg, int nPageIndex, int nOption, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysSetPageOptionStringA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysSetPageOptionString(int hStg, int nPageIndex, int nOption, string pszBuffer);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysAppend@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysAppend(int hStg, int hStgToAppend);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysDeleteJob@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysDeleteJob(int hStg, int nJobIndex);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysDeletePage@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysDeletePage(int hStg, int nPageIndex);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetPageMetafile@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetPageMetafile(int hStg, int nPageIndex);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetPageMetafile16@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetPageMetafile16(int hStg, int nPageIndex);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysDestroyMetafile@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysDestroyMetafile(int hMF);

		/// <summary>
		/// pRC is the address of a rectangle in unmanaged memory, passed as an int;
		/// LlStgsysDrawPage allocates and frees that memory around the call.
		/// </summary>
		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysDrawPage@32", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysDrawPage(int hStg, IntPtr hDC, int hPrnDC, [MarshalAs(UnmanagedType.Bool)] bool bAskPrinter, int pRC, int nPageIndex, [MarshalAs(UnmanagedType.Bool)] bool bFit, int pReserved);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysGetLastError@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysGetLastError(int hStg);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysDeleteFiles@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysDeleteFiles(int hStg);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysPrintA@36", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysPrint(int hStg, string pszPrinterName1, string pszPrinterName2, int nStartPageIndex, int nEndPageIndex, int nCopies, int nFlags, string pszMessage, IntPtr hWndParent);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysStoragePrintA@40", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysStoragePrint(string lpszFilename, string pszTempPath, string pszPrinterName1, string pszPrinterName2, int nStartPageIndex, int nEndPageIndex, int nCopies, int nFlags, string pszMessage, IntPtr hWndParent);

		[DllImport("cmls11.dll", EntryPoint = "_LlStgsysConvertA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlStgsysConvert(int hStg, string pszDestFilename, string pszFormat);

		/// <summary>
		/// The Ls* mail functions come from the storage library and work on their own mail job
		/// handle from _LsMailJobOpen.
		/// </summary>
		[DllImport("cmls11.dll", EntryPoint = "_LsMailConfigurationDialogA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LsMailConfigurationDialog(IntPtr hWnd, string pszSubkey, int nFlags, int nLanguage);

		[DllImport("cmls11.dll", EntryPoint = "_LsMailJobOpen@4", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LsMailJobOpen(int nLanguage);

		[DllImport("cmls11.dll", EntryPoint = "_LsMailJobClose@4", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LsMailJobClose(int hMailJob);

		[DllImport("cmls11.dll", EntryPoint = "_LsMailSetOptionStringA@12", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LsMailSetOptionString(int hMailJob, string pszOption, string pszValue);

		[DllImport("cmls11.dll", EntryPoint = "_LsMailSendFile@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LsMailSendFile(int hMailJob, IntPtr hWnd);

		[DllImport("cmls11.dll", EntryPoint = "_LsSetDebug@4", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LsSetDebug(int nEnable);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDebugOutputA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlDebugOutput(int nIndent, string pszText);

		[DllImport("cmll11.DLL", EntryPoint = "_LlEnumGetFirstVar@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlEnumGetFirstVar(int hLlJob, int nFlags);

		[DllImport("cmll11.DLL", EntryPoint = "_LlEnumGetFirstField@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlEnumGetFirstField(int hLlJob, int nFlags);

		[DllImport("cmll11.DLL", EntryPoint = "_LlEnumGetNextEntry@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlEnumGetNextEntry(int hLlJob, int nPos, int nFlags);

		/// <summary>
		/// The name and contents are written into the two StringBuilders, and the handle and type
		/// are written back through the two ref ints.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlEnumGetEntryA@32", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlEnumGetEntry(int hLlJob, int nPos, StringBuilder pszNameBuf, int nNameBufSize, StringBuilder pszContBuf, int nContBufSize, ref int pHandle, ref int pType);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintResetObjectStates@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintResetObjectStates(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlXSetParameterA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlXSetParameter(int hLlJob, int nExtensionType, string pszExtensionName, string pszKey, string pszValue);

		[DllImport("cmll11.DLL", EntryPoint = "_LlXGetParameterA@24", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlXGetParameter(int hLlJob, int nExtensionType, string pszExtensionName, string pszKey, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintResetProjectState@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintResetProjectState(int hJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineChartFieldStart@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void _LlDefineChartFieldStart(int hLlJob);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDefineChartFieldExtA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDefineChartFieldExt(int hLlJob, string VarName, string pszContents, int lPara, int lpPtr);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintDeclareChartRow@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintDeclareChartRow(int hLlJob, int nFlags);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetChartObjectCount@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetChartObjectCount(int hLlJob, int nType);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintIsChartFieldUsedA@8", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintIsChartFieldUsed(int hLlJob, string pszFieldName);

		[DllImport("cmll11.DLL", EntryPoint = "_LlGetChartFieldContentsA@16", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetChartFieldContents(int hLlJob, string pszName, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlEnumGetFirstChartField@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlEnumGetFirstChartField(int hLlJob, int nFlags);

		/// <summary>
		/// Unlike most engine imports, this one binds the W entry point with Unicode marshaling.
		/// pDevMode is the address of a device-mode block, or 0 when none is given.
		/// </summary>
		[DllImport("cmll11.dll", EntryPoint = "_LlSetPrinterInPrinterFileW@24", ExactSpelling = true, CharSet = CharSet.Unicode)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetPrinterInPrinterFile(int hLlJob, int nObjType, string pszObjName, int nPrinter, string pszPrinter, int pDevMode);

		[DllImport("cmll11.dll", EntryPoint = "_LlRTFCreateObject@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFCreateObject(int hLlJob);

		[DllImport("cmll11.dll", EntryPoint = "_LlRTFDeleteObject@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFDeleteObject(int hLlJob, int hRTF);

		/// <summary>
		/// No CharSet is given here, so the C# default Ansi marshaling applies, which matches the A
		/// entry point.
		/// </summary>
		[DllImport("cmll11.dll", EntryPoint = "_LlRTFSetTextA@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFSetText(int hLlJob, int hRTF, string sText);

		[DllImport("cmll11.dll", EntryPoint = "_LlRTFGetTextLength@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFGetTextLength(int hLlJob, int hRTF, int nFlags);

		[DllImport("cmll11.dll", EntryPoint = "_LlRTFGetTextA@20", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFGetText(int hLlJob, int hRTF, int nFlags, StringBuilder pszBuffer, int nBufSize);

		/// <summary>
		/// hDC is passed through unchanged; the bool is marshaled as a 4-byte Win32 BOOL.
		/// </summary>
		[DllImport("cmll11.dll", EntryPoint = "_LlRTFEditObject@24", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFEditObject(int hLlJob, int hRTF, IntPtr hWnd, IntPtr hDC, int nProjectType, [MarshalAs(UnmanagedType.Bool)] bool bModal);

		[DllImport("cmll11.dll", EntryPoint = "_LlRTFCopyToClipboard@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFCopyToClipboard(int hLlJob, int hRTF);

		/// <summary>
		/// pnState is passed through as a raw pointer supplied by the caller of LlRTFDisplay.
		/// </summary>
		[DllImport("cmll11.dll", EntryPoint = "_LlRTFDisplay@24", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFDisplay(int hLlJob, int hRTF, IntPtr hDC, int pRC, [MarshalAs(UnmanagedType.Bool)] bool bRestart, IntPtr pnState);

		[DllImport("cmll11.dll", EntryPoint = "_LlRTFEditorProhibitAction@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlRTFEditorProhibitAction(int hLlJob, int hRTF, int nControlID);

		[DllImport("cmll11.dll", EntryPoint = "_LlPrintGetRemainingSpacePerTableA@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetRemainingSpacePerTable(int hLlJob, string sFieldName, int nDimension);

		[DllImport("cmll11.dll", EntryPoint = "_LlSetDefaultProjectParameterA@16", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlSetDefaultProjectParameter(int hLlJob, string sParameter, string sValue, int nFlags);

		/// <summary>
		/// pnFlags is in and out: the current flags go in and the engine writes the parameter's
		/// flags back.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlGetDefaultProjectParameterA@20", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetDefaultProjectParameter(int hLlJob, string sParameter, StringBuilder pszBuffer, int nBufSize, ref int pnFlags);

		[DllImport("cmll11.dll", EntryPoint = "_LlPrintSetProjectParameterA@16", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintSetProjectParameter(int hLlJob, string sParameter, string sValue, int nFlags);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintGetProjectParameterA@24", ExactSpelling = true, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintGetProjectParameter(int hLlJob, string sParameter, int bEvaluated, StringBuilder pszBuffer, int nBufSize, int pnFlags);

		[DllImport("cmll11.dll", EntryPoint = "_LlDbAddTableA@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDbAddTable(int hLlJob, string pszTableID, string pszDisplayName);

		[DllImport("cmll11.dll", EntryPoint = "_LlDbAddTableRelationA@20", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDbAddTableRelation(int hLlJob, string pszTableID, string pszParentTableID, string pszRelationID, string pszRelationDisplayName);

		[DllImport("cmll11.dll", EntryPoint = "_LlDbAddTableSortOrderA@16", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDbAddTableSortOrder(int hLlJob, string pszTableID, string pszSortOrderID, string pszSortOrderDisplayName);

		[DllImport("cmll11.dll", EntryPoint = "_LlDbSetMasterTableA@8", ExactSpelling = true)]
		private static extern int _LlDbSetMasterTable(int hLlJob, string pszTableID);

		[DllImport("cmll11.dll", EntryPoint = "_LlPrintDbGetCurrentTableA@16", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintDbGetCurrentTable(int hLlJob, StringBuilder pszTableID, int nTableIDLength, [MarshalAs(UnmanagedType.Bool)] bool bCompletePath);

		[DllImport("cmll11.dll", EntryPoint = "_LlPrintDbGetCurrentTableRelationA@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintDbGetCurrentTableRelation(int hLlJob, StringBuilder pszRelationID, int nRelationIDLength);

		[DllImport("cmll11.dll", EntryPoint = "_LlPrintDbGetCurrentTableSortOrderA@12", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintDbGetCurrentTableSortOrder(int hLlJob, StringBuilder pszSortOrderID, int nSortOrderIDLength);

		[DllImport("cmll11.DLL", EntryPoint = "_LlPrintDbGetRootTableCount@4", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlPrintDbGetRootTableCount(int hLlJob);

		/// <summary>
		/// Called twice by LlGetUsedIdentifiers: first with a null buffer and size 0 to learn the
		/// needed length, then with a buffer of that size.
		/// </summary>
		[DllImport("cmll11.DLL", EntryPoint = "_LlGetUsedIdentifiersA@16", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlGetUsedIdentifiers(int hLlJob, string pszProjectName, StringBuilder pszBuffer, int nBufSize);

		[DllImport("cmll11.DLL", EntryPoint = "_LlDesignerProhibitEditingObjectA@8", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _LlDesignerProhibitEditingObject(int hLlJob, string pszObject);

		/// <summary>
		/// Returns the module handle as an int, or 0 when the library can't be loaded.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern int LoadLibrary(string lpFileName);

		[DllImport("kernel32.dll", EntryPoint = "FreeLibrary", CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity]
		private static extern void FreeLibrary(int handle);

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		/// <summary>
		/// GlobalLock turns a movable global memory handle into a pointer to its bytes. The
		/// printer-settings overloads lock the DEVMODE handle from PrinterSettings, then unlock and
		/// free it with the two imports below.
		/// </summary>
		[DllImport("kernel32.DLL", EntryPoint = "GlobalLock")]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _GlobalLock(int hGlobal);

		[DllImport("kernel32.DLL", EntryPoint = "GlobalUnlock")]
		[SuppressUnmanagedCodeSecurity]
		private static extern bool _GlobalUnlock(int hGlobal);

		[DllImport("kernel32.DLL", EntryPoint = "GlobalFree")]
		[SuppressUnmanagedCodeSecurity]
		private static extern int _GlobalFree(int hGlobal);

		#endregion


		#region constructors, destructor & dispose
		/// <summary>
		/// Initializes the LlCore class
		/// </summary>
		public LlCore()
		{
			// The parameterless form leaves m_Parent null, so every step that checks the parent
			// (UpdateLLXBase, RemoveLLXBase, the callback cleanup in Dispose) is skipped.
			LoadExtensionLibraries();
		}

		/// <summary>
		/// Initializes the LlCore class
		/// </summary>
		public LlCore(ListLabel parent)
		{
			// The parent is consulted for EnableCallbacks during disposal and for UpdateLLXBase
			// and RemoveLLXBase around designer and print starts.
			m_Parent = parent;
			LoadExtensionLibraries();
		}


		/// <summary>
		/// Implements the virtual method of the base class.
		/// </summary>
		~LlCore()
		{
			// Runs only if Dispose was not called, since Dispose suppresses finalization.
			Dispose(false);
		}

		/// <summary>
		/// Both Dispose and the finalizer end up here, and the disposing flag is not consulted, so
		/// the same steps run on either path. m_bDisposed makes any later call do nothing. The job
		/// is closed only if one is open, which means m_hJob is not -1.
		/// </summary>
		internal void Dispose(bool disposing)
		{
			if (!m_bDisposed)
			{
				// free other resources
				if (m_hJob != -1)
				{
					// The notification callback is cleared before the job is closed, and only when
					// a parent exists and has callbacks enabled; without a parent nothing is
					// unregistered.
					if (m_Parent != null && m_Parent.EnableCallbacks)
						LlSetNotificationCallback(null);

					// LlJobClose resets m_hJob to -1, so the Handle property reports -1
					// afterwards.
					LlJobClose();
				}

				// mark this instance as disposed
				m_bDisposed = true;
			}
		}

		public void Dispose()
		{
			// SuppressFinalize keeps the finalizer from running Dispose(false) again after an
			// explicit Dispose.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region LL functions

		/// <summary>
		/// Opens a job for the given language. If the engine reports LL_ERR_NO_LANG_DLL, it retries
		/// with every LlLanguage value in the order Enum.GetNames returns them and stops at the
		/// first result that is not that error. If all of them fail, m_hJob keeps the error code,
		/// which then reaches CheckReturn.
		/// </summary>
		public void LlJobOpen(int language)
		{
			m_hJob = _LlJobOpen(language);
			if (m_hJob == (int)LlError.LL_ERR_NO_LANG_DLL)
			{
				string[] vals = Enum.GetNames(typeof(LlLanguage));
				foreach (string s in vals)
				{
					// Each enum name is parsed back to its numeric value, which is what _LlJobOpen
					// expects.
					language = (int)(LlLanguage)Enum.Parse(typeof(LlLanguage), s);
					m_hJob = _LlJobOpen(language);
					if (m_hJob != (int)LlError.LL_ERR_NO_LANG_DLL)
						break;
				}
			}
			// Only the final handle or error code is checked, so a successful fallback raises
			// nothing about the language first requested.
			LLException.CheckReturn(m_hJob);
		}


		/// <summary>
		/// Opens a job for a Windows locale ID. If the engine has no language DLL for it, the
		/// method falls back to LlJobOpen(-1), whose own fallback across the enum languages then
		/// applies. On the direct path the returned value is stored without being passed to
		/// CheckReturn.
		/// </summary>
		public void LlJobOpenLCID(int LCID)
		{
			m_hJob = _LlJobOpenLCID(LCID);
			if (m_hJob == (int)LlError.LL_ERR_NO_LANG_DLL)
				LlJobOpen(-1);
		}


		/// <summary>
		/// Closes the engine job and marks the instance as having no job, so Dispose won't close it
		/// a second time. It doesn't check whether a job was open.
		/// </summary>
		public void LlJobClose()
		{
			_LlJobClose(m_hJob);
			m_hJob = -1;
		}


		/// <summary>
		/// Global engine setting; no job handle is passed.
		/// </summary>
		public void LlSetDebug(LlDebug onOff)
		{
			_LlSetDebug((int)onOff);
		}


		public int LlGetVersion(LlVersion cmd)
		{
			return _LlGetVersion((int)cmd);
		}


		/// <summary>
		/// The Define* methods register a name and its contents with the current job; a negative
		/// engine return reaches CheckReturn.
		/// </summary>
		public void LlDefineField(string name, string value)
		{
			LLException.CheckReturn(_LlDefineField(m_hJob, name, value));
		}


		/// <summary>
		/// The LlFieldType value is passed as the engine's type parameter, and the trailing pointer
		/// argument is always 0.
		/// </summary>
		public void LlDefineFieldExt(string name, string value, LlFieldType lPara)
		{
			LLException.CheckReturn(_LlDefineFieldExt(m_hJob, name, value, (int)lPara, 0));
		}


		public void LlDefineFieldExtHandle(string name, IntPtr value, LlFieldType lPara)
		{
			LLException.CheckReturn(_LlDefineFieldExtHandle(m_hJob, name, value, (int)lPara, 0));
		}


		/// <summary>
		/// The *Start methods take no name and return nothing to check.
		/// </summary>
		public void LlDefineFieldStart()
		{
			_LlDefineFieldStart(m_hJob);
		}


		public void LlDefineVariable(string name, string value)
		{
			LLException.CheckReturn(_LlDefineVariable(m_hJob, name, value));
		}


		public void LlDefineVariableExt(string name, string value, LlFieldType lPara)
		{
			LLException.CheckReturn(_LlDefineVariableExt(m_hJob, name, value, (int)lPara, 0));
		}


		public void LlDefineVariableExtHandle(string name, IntPtr value, LlFieldType lPara)
		{
			LLException.CheckReturn(_LlDefineVariableExtHandle(m_hJob, name, value, (int)lPara, 0));
		}


		public void LlDefineVariableStart()
		{
			_LlDefineVariableStart(m_hJob);
		}


		public void LlDefineSumVariable(string name, string value)
		{
			LLException.CheckReturn(_LlDefineSumVariable(m_hJob, name, value));
		}


		/// <summary>
		/// Prepares the parent's extension base with UpdateLLXBase before the designer runs and
		/// removes it afterwards. If CheckReturn throws, the removal below is skipped.
		/// </summary>
		public void LlDefineLayout(IntPtr windowHandle, string title, LlProject projectType, string projectFile)
		{
			if (m_Parent != null) m_Parent.UpdateLLXBase();
			LLException.CheckReturn(_LlDefineLayout(m_hJob, windowHandle, title, (int)projectType, projectFile));
			if (m_Parent != null) m_Parent.RemoveLLXBase();
		}


		/// <summary>
		/// TempPath is updated before the engine is asked, so it holds the new path even if the
		/// engine rejects it.
		/// </summary>
		public void LlPreviewSetTempPath(string path)
		{
			TempPath = path;
			LLException.CheckReturn(_LlPreviewSetTempPath(m_hJob, path));
		}


		public void LlPreviewDeleteFiles(string projectFile, string path)
		{
			LLException.CheckReturn(_LlPreviewDeleteFiles(m_hJob, projectFile, path));
		}


		public void LlPreviewDisplay(string projectFile, string path, IntPtr windowHandle)
		{
			LLException.CheckReturn(_LlPreviewDisplay(m_hJob, projectFile, path, windowHandle));
		}


		public void LlPreviewDisplayEx(string projectFile, string path, IntPtr windowHandle, int nOptions, int pOptions)
		{
			LLException.CheckReturn(_LlPreviewDisplayEx(m_hJob, projectFile, path, windowHandle, nOptions, pOptions));
		}


		/// <summary>
		/// Prints the current page or record set. On LL_ERR_USER_ABORTED or -1000, an active print
		/// is ended first so the print state is reset before CheckReturn sees the code. Returns
		/// false only when the engine answers LL_WRN_REPEAT_DATA, the signal that the current data
		/// has to be supplied again.
		/// </summary>
		public bool LlPrint()
		{
			int ret = _LlPrint(m_hJob);
			if (ret == (int)LlError.LL_ERR_USER_ABORTED || ret == -1000)
			{
				if (m_bPrintingActive) LlPrintEnd(0);
			}

			// For example, a return of 0 yields true, while LL_WRN_REPEAT_DATA yields false once
			// it has passed CheckReturn.
			return LLException.CheckReturn(ret) != (int)LlError.LL_WRN_REPEAT_DATA;
		}


		/// <summary>
		/// Any nonzero engine result ends an active print before the code is checked, so an abort
		/// that itself reports an error still resets the state.
		/// </summary>
		public void LlPrintAbort()
		{
			int ret = _LlPrintAbort(m_hJob);
			if (ret != 0 && m_bPrintingActive)
				LlPrintEnd(0);
			LLException.CheckReturn(ret);
		}


		/// <summary>
		/// The engine's answer is returned as is, with no CheckReturn.
		/// </summary>
		public bool LlPrintCheckLineFit()
		{
			return _LlPrintCheckLineFit(m_hJob);
		}


		/// <summary>
		/// Ends the print with a page count of 0.
		/// </summary>
		public void LlPrintEnd()
		{
			LlPrintEnd(0);
			m_bPrintingActive = false;
			m_FileNamePendingPrint = "";
		}

		/// <summary>
		/// Ends the print and, only after CheckReturn returns, clears the printing flag and the
		/// pending project name and lets the parent remove its extension base. If CheckReturn
		/// throws, those three steps don't run.
		/// </summary>
		public void LlPrintEnd(int pages)
		{
			LLException.CheckReturn(_LlPrintEnd(m_hJob, pages));
			m_bPrintingActive = false;
			// This writes the backing field directly, so m_UsedIdentifiers keeps its entries; the
			// empty name is what makes the LlPrintIs*Used methods stop using them.
			m_FileNamePendingPrint = "";
			if (m_Parent != null) m_Parent.RemoveLLXBase();
		}


		/// <summary>
		/// Prints one row of table fields. Every nonzero result except LL_WRN_REPEAT_DATA and -996
		/// ends an active print. The checked code is returned, so callers can tell
		/// LL_WRN_REPEAT_DATA apart from 0.
		/// </summary>
		public int LlPrintFields()
		{
			int ret = _LlPrintFields(m_hJob);
			if (ret != 0 &&
				ret != (int)LlError.LL_WRN_REPEAT_DATA &&
                ret != -996 && 
                m_bPrintingActive)
				LlPrintEnd(0);
			return LLException.CheckReturn(ret);
		}


		/// <summary>
		/// Same ending rule as LlPrintFields, applied to the final table rows (footers, remaining
		/// data) after the last record.
		/// </summary>
		public int LlPrintFieldsEnd()
		{
			int ret = _LlPrintFieldsEnd(m_hJob);
			if (ret != 0 &&
				ret != (int)LlError.LL_WRN_REPEAT_DATA &&
				ret != -996 && 
				m_bPrintingActive)
				LlPrintEnd(0);
			return LLException.CheckReturn(ret);
		}


		public int LlPrintGetCurrentPage()
		{
			// The getters in this group return the engine's value unchecked, so an error code
			// comes back as an ordinary int.
			return _LlPrintGetCurrentPage(m_hJob);
		}


		public int LlPrintGetItemsPerPage()
		{
			return _LlPrintGetItemsPerPage(m_hJob);
		}


		public int LlPrintGetItemsPerTable()
		{
			return _LlPrintGetItemsPerTable(m_hJob);
		}


		public int LlPrintGetRemainingItemsPerTable(string field)
		{
			return _LlPrintGetRemainingItemsPerTable(m_hJob, field);
		}


		public int LlPrintGetOption(LlPrintOption option)
		{
			return _LlPrintGetOption(m_hJob, (int)option);
		}


		/// <summary>
		/// Both ref strings must be non-null, since ToString is called on them. They seed buffers
		/// whose capacity is at least m_BufferSize. The results are copied back before CheckReturn,
		/// so the ref arguments change even when the call fails.
		/// </summary>
		public void LlPrintGetPrinterInfo(ref string printerName, ref string printerPort)
		{
			StringBuilder printerNameB = new StringBuilder(printerName.ToString(), m_BufferSize);
			StringBuilder printerPortB = new StringBuilder(printerPort.ToString(), m_BufferSize);

			int ret = _LlPrintGetPrinterInfo(m_hJob, printerNameB, printerNameB.Capacity, printerPortB, printerPortB.Capacity);
			printerName = printerNameB.ToString();
			printerPort = printerPortB.ToString();
			LLException.CheckReturn(ret);
		}


		/// <summary>
		/// A user abort of the options dialog ends an active print before CheckReturn sees the
		/// abort code. Other failures leave the print running.
		/// </summary>
		public void LlPrintOptionsDialog(IntPtr windowHandle, string text)
		{
			int ret = _LlPrintOptionsDialog(m_hJob, windowHandle, text);
			if (ret == (int)LlError.LL_ERR_USER_ABORTED && m_bPrintingActive)
				LlPrintEnd(0);
			LLException.CheckReturn(ret);
		}


		public void LlPrintSelectOffsetEx(IntPtr windowHandle)
		{
			LLException.CheckReturn(_LlPrintSelectOffsetEx(m_hJob, windowHandle));
		}


		/// <summary>
		/// Any nonzero return while printing ends the print, so a failing progress-box update stops
		/// the whole job.
		/// </summary>
		public void LlPrintSetBoxText(string text, int progressPercantage)
		{
			int ret = _LlPrintSetBoxText(m_hJob, text, progressPercantage);
			if (ret != 0 && m_bPrintingActive)
				LlPrintEnd(0);
			LLException.CheckReturn(ret);
		}


		public void LlPrintSetOption(LlPrintOption option, int value)
		{
			LLException.CheckReturn(_LlPrintSetOption(m_hJob, (int)option, value));
		}


		public void LlPrintUpdateBox()
		{
			LLException.CheckReturn(_LlPrintUpdateBox(m_hJob));
		}


		/// <summary>
		/// Starts a print without a progress box. The parent's extension base is set up first; it
		/// is removed again in LlPrintEnd(int). The flag and the cache clearing run only after
		/// CheckReturn returns, so a failed start leaves IsPrinting false and the caches untouched.
		/// </summary>
		public void LlPrintStart(LlProject projectType, string projectFile, LlPrintMode printMode)
		{
			if (m_Parent != null) m_Parent.UpdateLLXBase();
			LLException.CheckReturn(_LlPrintStart(m_hJob, (int)projectType, projectFile, (int)printMode, 0));
			m_bPrintingActive = true;

			// Clears the cached identifier answers so the first LlPrintIs*Used call of the new
			// print queries the engine again.
			m_UsedFieldsCache.Clear();
			m_UsedChartFieldsCache.Clear();
			m_UsedVariablesCache.Clear();
		}


		/// <summary>
		/// Same as LlPrintStart, but with a progress box of boxType owned by windowHandle. A
		/// nonzero return clears the pending project name before CheckReturn, so the LlPrintIs*Used
		/// methods stop answering from that project's identifier list.
		/// </summary>
		public void LlPrintWithBoxStart(LlProject projectType, string projectFile, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string title)
		{
			if (m_Parent != null) m_Parent.UpdateLLXBase();
			int ret = _LlPrintWithBoxStart(m_hJob, (int)projectType, projectFile, (int)printMode, (int)boxType, windowHandle, title);
			if (ret != 0)
				m_FileNamePendingPrint = string.Empty;		// Has already been printed
			LLException.CheckReturn(ret);
			m_bPrintingActive = true;

			m_UsedFieldsCache.Clear();
			m_UsedChartFieldsCache.Clear();
			m_UsedVariablesCache.Clear();
		}


		public void LlPrinterSetup(IntPtr windowHandle, LlProject projectType, string projectFile)
		{
			LLException.CheckReturn(_LlPrinterSetup(m_hJob, windowHandle, (int)projectType, projectFile));
		}


		/// <summary>
		/// projectFile must be non-null; it seeds the dialog's file name and receives the selection
		/// even if the call then fails CheckReturn.
		/// </summary>
		public void LlSelectFileDlgTitleEx(IntPtr windowHandle, string title, LlProject projectType, ref string projectFile)
		{
			StringBuilder projectFileB = new StringBuilder(projectFile.ToString(), m_BufferSize);
			int ret = _LlSelectFileDlgTitleEx(m_hJob, windowHandle, title, (int)projectType, projectFileB, projectFileB.Capacity, 0);
			projectFile = projectFileB.ToString();
			LLException.CheckReturn(ret);
		}


		/// <summary>
		/// Global dialog mode, not tied to a job handle.
		/// </summary>
		public void LlSetDlgboxMode(int mode)
		{
			_LlSetDlgboxMode(mode);
		}


		public int LlGetDlgboxMode()
		{
			return _LlGetDlgboxMode();
		}


		/// <summary>
		/// Returns the engine's expression handle unchecked. Its type, error text or value can be
		/// read with the methods below, and it should be released with LlExprFree.
		/// </summary>
		public int LlExprParse(string expression, bool includeFields)
		{
			return _LlExprParse(m_hJob, expression, includeFields);
		}


		/// <summary>
		/// The checked return value is cast to LlExprType.
		/// </summary>
		public LlExprType LlExprType(int hExpression)
		{
			return (LlExprType)LLException.CheckReturn(_LlExprType(m_hJob, hExpression));
		}


		/// <summary>
		/// Reads the engine's last expression error text for the job, at most m_BufferSize
		/// characters; no return code is checked.
		/// </summary>
		public string LlExprError()
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			_LlExprError(m_hJob, Buf, Buf.Capacity);
			return Buf.ToString();
		}


		public void LlExprFree(int hExpression)
		{
			_LlExprFree(m_hJob, hExpression);
		}


		/// <summary>
		/// Evaluates the expression to text in a buffer of m_BufferSize characters; longer results
		/// are limited by that size.
		/// </summary>
		public string LlExprEvaluate(int hExpression)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlExprEvaluate(m_hJob, hExpression, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		/// <summary>
		/// The null object is filled through VARIANT marshaling, so the result can be a boxed
		/// number, string or date; it is returned only if CheckReturn accepts the code.
		/// </summary>
		public object LlExprEvaluateVar(int hExpression)
		{
			object var = null;
			LLException.CheckReturn(_LlExprEvaluateVar(m_hJob, hExpression, ref var));
			return var;
		}


		/// <summary>
		/// The int and LlOption overloads of LlSetOption and LlGetOption reach the same import; the
		/// int form allows option numbers that have no enum member.
		/// </summary>
		public void LlSetOption(int option, int value)
		{
			LLException.CheckReturn(_LlSetOption(m_hJob, option, value));
		}


		public void LlSetOption(LlOption option, int value)
		{
			LLException.CheckReturn(_LlSetOption(m_hJob, (int)option, value));
		}


		/// <summary>
		/// Option values are returned unchecked, since any int can be a valid option value.
		/// </summary>
		public int LlGetOption(int option)
		{
			return _LlGetOption(m_hJob, option);
		}


		public int LlGetOption(LlOption option)
		{
			return _LlGetOption(m_hJob, (int)option);
		}


		public void LlSetOptionString(LlOptionString option, string value)
		{
			LLException.CheckReturn(_LlSetOptionString(m_hJob, (int)option, value));
		}


		public void LlSetOptionString(int option, string value)
		{
			LLException.CheckReturn(_LlSetOptionString(m_hJob, option, value));
		}


		public string LlGetOptionString(LlOptionString option)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlGetOptionString(m_hJob, (int)option, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		public string LlGetOptionString(int option)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlGetOptionString(m_hJob, option, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		public void LlPrintSetOptionString(LlPrintOptionString option, string value)
		{
			LLException.CheckReturn(_LlPrintSetOptionString(m_hJob, (int)option, value));
		}


		public void LlPrintSetOptionString(int option, string value)
		{
			LLException.CheckReturn(_LlPrintSetOptionString(m_hJob, option, value));
		}


		public string LlPrintGetOptionString(LlPrintOptionString option)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintGetOptionString(m_hJob, (int)option, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		public string LlPrintGetOptionString(int option)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintGetOptionString(m_hJob, option, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		public void LlDesignerProhibitAction(int menuID)
		{
			LLException.CheckReturn(_LlDesignerProhibitAction(m_hJob, menuID));
		}


		public void LlDesignerProhibitFunction(string functionID)
		{
			LLException.CheckReturn(_LlDesignerProhibitFunction(m_hJob, functionID));
		}


		/// <summary>
		/// An empty object name is passed on to the engine with the enable flag.
		/// </summary>
		public void LlPrintEnableObject(bool enable)
		{
			LlPrintEnableObject("", enable);
		}


		public void LlPrintEnableObject(string objectName, bool enable)
		{
			LLException.CheckReturn(_LlPrintEnableObject(m_hJob, objectName, enable));
		}


		public void LlSetFileExtensions(LlProject projectType, string projectFileExtension, string printerFileExtension, string sketchFileExtension)
		{
			LLException.CheckReturn(_LlSetFileExtensions(m_hJob, (int)projectType, projectFileExtension, printerFileExtension, sketchFileExtension));
		}


		/// <summary>
		/// Tells whether a variable is used by the project, in three stages. While
		/// FileNamePendingPrint is non-empty and the identifier list has entries, a name that
		/// doesn't end in "*" is looked up in that list, for example true for "Customer.Name" if
		/// the project lists it, false otherwise, with no engine call. Outside a print, every name
		/// counts as used. During a print the engine is asked once per name and the answer is
		/// cached until the next print start.
		/// </summary>
		public bool LlPrintIsVariableUsed(string name)
		{
			// Allow looking up variables BEFORE printing during LlBuild* printing
			if (FileNamePendingPrint != null && FileNamePendingPrint.Length != 0 && 
				!name.EndsWith("*") /* Not an array */ && m_UsedIdentifiers.Count > 0)
			{
				// ArrayList.Contains compares with string equality, so the match is exact and
				// case-sensitive. The list is never null here, since the property setter always
				// leaves a list whenever the name is non-empty.
				return m_UsedIdentifiers.Contains(name);
			}

			// Reporting true when not printing means callers define every variable rather than
			// skip one that may be needed.
			if (IsPrinting == false) return true;

			if (m_UsedVariablesCache.Contains(name) == false)
			{
				// Add a new one
				bool value = _LlPrintIsVariableUsed(m_hJob, name) == 1 ? true : false;
				// Only an engine return of exactly 1 counts as used; 0 and any error code are
				// cached as false.
				m_UsedVariablesCache.Add(name, value);
			}

			return (bool)m_UsedVariablesCache[name];
		}


		/// <summary>
		/// Same three-stage lookup as LlPrintIsVariableUsed, using the field cache.
		/// </summary>
		public bool LlPrintIsFieldUsed(string name)
		{
			// Allow looking up variables BEFORE printing during LlBuild* printing
			if (FileNamePendingPrint != null && FileNamePendingPrint.Length != 0 && 
				!name.EndsWith("*") /* Not an array */ && m_UsedIdentifiers.Count > 0)
			{
				return m_UsedIdentifiers.Contains(name);
			}

			if (IsPrinting == false) return true;

			if (m_UsedFieldsCache.Contains(name) == false)
			{
				// Add a new one
				bool value = _LlPrintIsFieldUsed(m_hJob, name) == 1 ? true : false;
				m_UsedFieldsCache.Add(name, value);
			}

			return (bool)m_UsedFieldsCache[name];
		}


		/// <summary>
		/// As in LlPrintOptionsDialog, only a user abort during an active print ends it before the
		/// check.
		/// </summary>
		public void LlPrintOptionsDialogTitle(IntPtr windowHandle, string title, string text)
		{
			int ret = _LlPrintOptionsDialogTitle(m_hJob, windowHandle, title, text);
			if (ret == (int)LlError.LL_ERR_USER_ABORTED && m_bPrintingActive == true)
				LlPrintEnd(0);
			LLException.CheckReturn(ret);
		}


		public void LlSetPrinterToDefault(LlProject projectType, string projectFile)
		{
			LLException.CheckReturn(_LlSetPrinterToDefault(m_hJob, (int)projectType, projectFile));
		}


		public void LlDefineSortOrderStart()
		{
			LLException.CheckReturn(_LlDefineSortOrderStart(m_hJob));
		}


		public void LlDefineSortOrder(string identifier, string text)
		{
			LLException.CheckReturn(_LlDefineSortOrder(m_hJob, identifier, text));
		}


		/// <summary>
		/// Returns the sort order chosen for the current print, at most m_BufferSize characters.
		/// </summary>
		public string LlPrintGetSortOrder()
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintGetSortOrder(m_hJob, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		/// <summary>
		/// Takes a window handle and no job handle.
		/// </summary>
		public void LlAddCtlSupport(IntPtr windowHandle, LlCtlOption flags, string iniFile)
		{
			LLException.CheckReturn(_LlAddCtlSupport(windowHandle, (int)flags, iniFile));
		}


		public string LlPrintGetFilterExpression()
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintGetFilterExpression(m_hJob, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		/// <summary>
		/// Only a checked result of exactly 1 maps to true.
		/// </summary>
		public bool LlPrintWillMatchFilter()
		{
			return LLException.CheckReturn(_LlPrintWillMatchFilter(m_hJob)) == 1 ? true : false;
		}


		public bool LlPrintDidMatchFilter()
		{
			return LLException.CheckReturn(_LlPrintDidMatchFilter(m_hJob)) == 1 ? true : false;
		}


		public string LlGetFieldContents(string name)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlGetFieldContents(m_hJob, name, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		public string LlGetVariableContents(string name)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlGetVariableContents(m_hJob, name, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		/// <summary>
		/// The sum variable's text is parsed with decimal.Parse, which uses the current culture and
		/// throws FormatException when the text isn't a number in that format, for example an empty
		/// result.
		/// </summary>
		public decimal LlGetSumVariableContents(string name)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlGetSumVariableContents(m_hJob, name, Buf, Buf.Capacity));
			return decimal.Parse(Buf.ToString());
		}


		public string LlGetUserVariableContents(string name)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlGetUserVariableContents(m_hJob, name, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		/// <summary>
		/// The type code is checked first and then cast to LlFieldType, so only non-error codes
		/// become enum values.
		/// </summary>
		public LlFieldType LlGetVariableType(string name)
		{
			int ret = _LlGetVariableType(m_hJob, name);
			LLException.CheckReturn(ret);
			return (LlFieldType)ret;
		}


		public LlFieldType LlGetFieldType(string name)
		{
			int ret = _LlGetFieldType(m_hJob, name);
			LLException.CheckReturn(ret);
			return (LlFieldType)ret;
		}


		/// <summary>
		/// pCol is handed to the engine as is and the checked return value is passed back.
		/// </summary>
		public int LlPrintGetColumnInfo(string objectName, int nCol, LlColumn pCol)
		{
			return LLException.CheckReturn(_LlPrintGetColumnInfo(m_hJob, objectName, nCol, pCol));
		}


		public void LlSetPrinterDefaultsDir(string directory)
		{
			LLException.CheckReturn(_LlSetPrinterDefaultsDir(m_hJob, directory));
		}


		public void LlCreateSketch(LlProject projectType, string projectFile)
		{
			LLException.CheckReturn(_LlCreateSketch(m_hJob, (int)projectType, projectFile));
		}


		public void LlViewerProhibitAction(int menuID)
		{
			LLException.CheckReturn(_LlViewerProhibitAction(m_hJob, menuID));
		}


		public void LlPrintCopyPrinterConfiguration(string filename, LlPrinterConfiguration function)
		{
			LLException.CheckReturn(_LlPrintCopyPrinterConfiguration(m_hJob, filename, (int)function));
		}


		/// <summary>
		/// Returns the storage handle after checking it; it belongs to the caller and is released
		/// with LlStgsysStorageClose.
		/// </summary>
		public int LlStgsysStorageOpen(string filename, string tempPath, bool readOnly, bool oneJobTranslation)
		{
			return LLException.CheckReturn(_LlStgsysStorageOpen(filename, tempPath, readOnly, oneJobTranslation));
		}


		public void LlStgsysStorageClose(int hStg)
		{
			_LlStgsysStorageClose(hStg);
		}


		/// <summary>
		/// The storage getters return the library's values unchecked; LlStgsysGetLastError reads
		/// the last error for a handle.
		/// </summary>
		public int LlStgsysGetAPIVersion(int hStg)
		{
			return _LlStgsysGetAPIVersion(hStg);
		}


		public int LlStgsysGetFileVersion(int hStg)
		{
			return _LlStgsysGetFileVersion(hStg);
		}


		/// <summary>
		/// Reads the name of a file in a job of the storage, at most m_BufferSize characters.
		/// </summary>
		public string LlStgsysGetFilename(int hStg, int job, int file)
		{
			StringBuilder buffer = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlStgsysGetFilename(hStg, job, file, buffer, buffer.Capacity));
			return buffer.ToString();
		}


		public int LlStgsysGetJobCount(int hStg)
		{
			return _LlStgsysGetJobCount(hStg);
		}


		public void LlStgsysSetJob(int hStg, int job)
		{
			LLException.CheckReturn(_LlStgsysSetJob(hStg, job));
		}


		public int LlStgsysGetPageCount(int hStg)
		{
			return _LlStgsysGetPageCount(hStg);
		}


		public int LlStgsysGetJobOptionValue(int hStg, LlStgsysOption option)
		{
			return _LlStgsysGetJobOptionValue(hStg, (int)option);
		}


		public int LlStgsysGetPageOptionValue(int hStg, int pageIndex, LlStgsysOption option)
		{
			return _LlStgsysGetPageOptionValue(hStg, pageIndex, (int)option);
		}


		public string LlStgsysGetPageOptionString(int hStg, int pageIndex, LlStgsysOption option)
		{
			StringBuilder buffer = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlStgsysGetPageOptionString(hStg, pageIndex, (int)option, buffer, buffer.Capacity));
			return buffer.ToString();
		}


		public void LlStgsysSetPageOptionString(int hStg, int pageIndex, LlStgsysOption option, string value)
		{
			LLException.CheckReturn(_LlStgsysSetPageOptionString(hStg, pageIndex, (int)option, value));
		}


		public void LlStgsysAppend(int hStg, int hStgToAppend)
		{
			LLException.CheckReturn(_LlStgsysAppend(hStg, hStgToAppend));
		}


		public void LlStgsysDeleteJob(int hStg, int jobIndex)
		{
			LLException.CheckReturn(_LlStgsysDeleteJob(hStg, jobIndex));
		}


		public void LlStgsysDeletePage(int hStg, int pageIndex)
		{
			LLException.CheckReturn(_LlStgsysDeletePage(hStg, pageIndex));
		}


		/// <summary>
		/// Returns the page's metafile handle unchecked; it is released with
		/// LlStgsysDestroyMetafile.
		/// </summary>
		public int LlStgsysGetPageMetafile(int hStg, int pageIndex)
		{
			return _LlStgsysGetPageMetafile(hStg, pageIndex);
		}


		public int LlStgsysGetPageMetafile16(int hStg, int pageIndex)
		{
			return _LlStgsysGetPageMetafile16(hStg, pageIndex);
		}


		public void LlStgsysDestroyMetafile(int hMF)
		{
			LLException.CheckReturn(_LlStgsysDestroyMetafile(hMF));
		}


		/// <summary>
		/// Copies the rectangle into a 16-byte unmanaged block and passes its address as an int.
		/// The block is freed right after the native call and before CheckReturn, so an error code
		/// doesn't leave it allocated.
		/// </summary>
		public void LlStgsysDrawPage(int hStg, IntPtr hDC, int hPrnDC, bool askPrinter, RECT rect, int pageIndex, bool fit)
		{
			int ret;

			IntPtr pRect = Marshal.AllocHGlobal(16);
			Marshal.StructureToPtr(rect, pRect, false);

			ret = _LlStgsysDrawPage(hStg, hDC, hPrnDC, askPrinter, (int)pRect, pageIndex, fit, 0);

			Marshal.FreeHGlobal(pRect);

			LLException.CheckReturn(ret);
		}


		public int LlStgsysGetLastError(int hStg)
		{
			return _LlStgsysGetLastError(hStg);
		}


		public void LlStgsysDeleteFiles(int hStg)
		{
			LLException.CheckReturn(_LlStgsysDeleteFiles(hStg));
		}


		/// <summary>
		/// The page indexes, copy count and flags go straight to the storage library.
		/// </summary>
		public void LlStgsysPrint(int hStg, string printerName1, string printerName2, int startPageIndex, int endPageIndex, int copies, LlStgsysPrintFlag flags, string message, IntPtr windowHandle)
		{
			LLException.CheckReturn(_LlStgsysPrint(hStg, printerName1, printerName2, startPageIndex, endPageIndex, copies, (int)flags, message, windowHandle));
		}


		public void LlStgsysStoragePrint(string filename, string tempPath, string printerName1, string printerName2, int startPageIndex, int endPageIndex, int copies, LlStgsysPrintFlag flags, string message, IntPtr windowHandle)
		{
			LLException.CheckReturn(_LlStgsysStoragePrint(filename, tempPath, printerName1, printerName2, startPageIndex, endPageIndex, copies, (int)flags, message, windowHandle));
		}


		public void LlStgsysConvert(int hStg, string destinationFilename, string destinationFormat)
		{
			LLException.CheckReturn(_LlStgsysConvert(hStg, destinationFilename, destinationFormat));
		}


		public void LsMailConfigurationDialog(IntPtr windowHandle, string subkey, LsMailConfigurationFlags flags, LlLanguage language)
		{
			LLException.CheckReturn(_LsMailConfigurationDialog(windowHandle, subkey, (int)flags, (int)language));
		}


		/// <summary>
		/// Opens a mail job with the same language fallback as LlJobOpen. Unlike LlJobOpen, the
		/// final value is returned without CheckReturn, so the caller has to test it before using
		/// it as a mail job handle.
		/// </summary>
		public int LsMailJobOpen(int language)
		{
			int ret = _LsMailJobOpen(language);
			if (ret == (int)LlError.LL_ERR_NO_LANG_DLL)
			{
				string[] vals = Enum.GetNames(typeof(LlLanguage));
				foreach (string s in vals)
				{
					language = (int)(LlLanguage)Enum.Parse(typeof(LlLanguage), s);
					ret = _LsMailJobOpen(language);
					if (ret != (int)LlError.LL_ERR_NO_LANG_DLL)
						break;
				}
			}

			return ret;
		}


		public void LsMailJobClose(int hMailJob)
		{
			_LsMailJobClose(hMailJob);
		}


		public void LsMailSetOptionString(int hMailJob, string option, string value)
		{
			LLException.CheckReturn(_LsMailSetOptionString(hMailJob, option, value));
		}


		/// <summary>
		/// The active window of the calling thread becomes the parent of any mail dialog; it is 0
		/// when the thread has none.
		/// </summary>
		public void LsMailSendFile(int hMailJob)
		{
			LLException.CheckReturn(_LsMailSendFile(hMailJob, (IntPtr)GetActiveWindow()));
		}


		public void LsSetDebug(bool Enable)
		{
			LLException.CheckReturn(_LsSetDebug(Enable ? 1 : 0));
		}


		public void LlDebugOutput(int indent, string value)
		{
			_LlDebugOutput(indent, value);
		}


		/// <summary>
		/// The object overloads call ToString, so a null value throws NullReferenceException before
		/// anything is written.
		/// </summary>
		public void LlDebugOutput(int indent, object value)
		{
			_LlDebugOutput(indent, value.ToString());
		}


		/// <summary>
		/// The single-argument overloads write at indent 0.
		/// </summary>
		public void LlDebugOutput(string value)
		{
			_LlDebugOutput(0, value);
		}


		public void LlDebugOutput(object value)
		{
			_LlDebugOutput(0, value.ToString());
		}


		/// <summary>
		/// The enumeration methods return positions unchecked; a position from LlEnumGetFirstVar or
		/// LlEnumGetFirstField feeds LlEnumGetNextEntry and LlEnumGetEntry.
		/// </summary>
		public int LlEnumGetFirstVar(LlFieldType fieldType)
		{
			return _LlEnumGetFirstVar(m_hJob, (int)fieldType);
		}


		public int LlEnumGetFirstField(LlFieldType fieldType)
		{
			return _LlEnumGetFirstField(m_hJob, (int)fieldType);
		}


		public int LlEnumGetNextEntry(int position, LlFieldType fieldType)
		{
			return _LlEnumGetNextEntry(m_hJob, position, (int)fieldType);
		}


		/// <summary>
		/// Reads one enumerated entry. name and value must be non-null since they seed the buffers,
		/// handle is updated by the engine, and fieldType goes through an int copy because the
		/// import takes a ref int. The outputs are assigned only after CheckReturn returns.
		/// </summary>
		public void LlEnumGetEntry(int position, ref string name, ref string value, ref int handle, ref LlFieldType fieldType)
		{
			StringBuilder nameB = new StringBuilder(name.ToString(), m_BufferSize);
			StringBuilder valueB = new StringBuilder(value.ToString(), m_BufferSize);
			int myFieldType = (int)fieldType;

			LLException.CheckReturn(_LlEnumGetEntry(m_hJob, position, nameB, nameB.Capacity, valueB, valueB.Capacity, ref handle, ref myFieldType));

			fieldType = (LlFieldType)myFieldType;
			name = nameB.ToString();
			value = valueB.ToString();
		}


		public void LlPrintResetObjectStates()
		{
			LLException.CheckReturn(_LlPrintResetObjectStates(m_hJob));
		}


		public void LlXSetParameter(LlExtensionType extensionType, string extensionName, string name, string value)
		{
			LLException.CheckReturn(_LlXSetParameter(m_hJob, (int)extensionType, extensionName, name, value));
		}


		public string LlXGetParameter(LlExtensionType extensionType, string extensionName, string name)
		{
			StringBuilder buffer = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlXGetParameter(m_hJob, (int)extensionType, extensionName, name, buffer, buffer.Capacity));
			return buffer.ToString();
		}


		public void LlPrintResetProjectState()
		{
			LLException.CheckReturn(_LlPrintResetProjectState(m_hJob));
		}


		public void LlDefineChartFieldStart()
		{
			_LlDefineChartFieldStart(m_hJob);
		}


		public void LlDefineChartFieldExt(string name, string value, LlFieldType fieldType)
		{
			LLException.CheckReturn(_LlDefineChartFieldExt(m_hJob, name, value, (int)fieldType, 0));
		}


		public void LlPrintDeclareChartRow(LlDeclareChartRow flags)
		{
			LLException.CheckReturn(_LlPrintDeclareChartRow(m_hJob, (int)flags));
		}


		/// <summary>
		/// The count is returned unchecked.
		/// </summary>
		public int LlPrintGetChartObjectCount(LlGetChartObjectCount type)
		{
			return _LlPrintGetChartObjectCount(m_hJob, (int)type);
		}


		/// <summary>
		/// Same three-stage lookup as LlPrintIsVariableUsed, using the chart field cache.
		/// </summary>
		public bool LlPrintIsChartFieldUsed(string name)
		{
			// Allow looking up variables BEFORE printing during LlBuild* printing
			if (FileNamePendingPrint != null && FileNamePendingPrint.Length != 0 && 
				!name.EndsWith("*") /* Not an array */ && m_UsedIdentifiers.Count > 0)
			{
				return m_UsedIdentifiers.Contains(name);
			}

			if (IsPrinting == false) return true;

			if (m_UsedChartFieldsCache.Contains(name) == false)
			{
				// Add a new one
				bool value = _LlPrintIsChartFieldUsed(m_hJob, name) == 1 ? true : false;
				m_UsedChartFieldsCache.Add(name, value);
			}

			return (bool)m_UsedChartFieldsCache[name];
		}


		public string LlGetChartFieldContents(string name)
		{
			StringBuilder Buf = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlGetChartFieldContents(m_hJob, name, Buf, Buf.Capacity));
			return Buf.ToString();
		}


		/// <summary>
		/// Unlike the other enumeration starters, this one takes raw int flags.
		/// </summary>
		public int LlEnumGetFirstChartField(int flags)
		{
			return _LlEnumGetFirstChartField(m_hJob, flags);
		}


		/// <summary>
		/// With a DEVMODE object, copies it into unmanaged memory sized by Marshal.SizeOf and
		/// passes that address; with null, passes 0. The memory is freed right after the engine
		/// call and before CheckReturn.
		/// </summary>
		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, LlPrinterIndex printerIndex, string printerName, DEVMODE printerSettings)
		{
			int ret;

			if (printerSettings != null)
			{
				IntPtr pDM = Marshal.AllocHGlobal(Marshal.SizeOf(printerSettings));
				Marshal.StructureToPtr(printerSettings, pDM, false);

				ret = _LlSetPrinterInPrinterFile(m_hJob, (int)projectType, projectFile, (int)printerIndex, printerName, (int)pDM);

				Marshal.FreeHGlobal(pDM);
			}
			else
			{
				ret = _LlSetPrinterInPrinterFile(m_hJob, (int)projectType, projectFile, (int)printerIndex, printerName, 0);
			}

			LLException.CheckReturn(ret);
		}


		/// <summary>
		/// The printerSettings int is passed on unchanged as the device-mode address, 0 meaning
		/// none.
		/// </summary>
		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, LlPrinterIndex printerIndex, string printerName, int printerSettings)
		{
			LLException.CheckReturn(_LlSetPrinterInPrinterFile(m_hJob, (int)projectType, projectFile, (int)printerIndex, printerName, printerSettings));
		}


		/// <summary>
		/// Convenience form that applies the printer to LlPrinterIndex.AllPages without device
		/// settings.
		/// </summary>
		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, string printerName)
		{
			LlSetPrinterInPrinterFile(projectType, projectFile, LlPrinterIndex.AllPages, printerName);
		}


		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, LlPrinterIndex printerIndex, string printerName)
		{
			LLException.CheckReturn(_LlSetPrinterInPrinterFile(m_hJob, (int)projectType, projectFile, (int)printerIndex, printerName, 0));
		}


		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, System.Drawing.Printing.PrinterSettings printerSettings)
		{
			LlSetPrinterInPrinterFile(projectType, projectFile, LlPrinterIndex.AllPages, printerSettings);
		}


		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, System.Drawing.Printing.PrinterSettings printerSettings, System.Drawing.Printing.PageSettings pageSettings)
		{
			LlSetPrinterInPrinterFile(projectType, projectFile, LlPrinterIndex.AllPages, printerSettings, pageSettings);
		}


		/// <summary>
		/// PrinterSettings.GetHdevmode returns a global memory handle that the caller has to
		/// release with GlobalFree. It is locked to get the DEVMODE pointer for the engine call,
		/// then unlocked and freed before CheckReturn, so the handle is released even when the
		/// engine reports an error code.
		/// </summary>
		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, LlPrinterIndex printerIndex, System.Drawing.Printing.PrinterSettings printerSettings)
		{
			int hDevMode = (int)printerSettings.GetHdevmode();
			int lDevMode = _GlobalLock(hDevMode);

			int ret = _LlSetPrinterInPrinterFile(m_hJob, (int)projectType, projectFile, (int)printerIndex, printerSettings.PrinterName, lDevMode);

			_GlobalUnlock(hDevMode);
			_GlobalFree(hDevMode);
			LLException.CheckReturn(ret);
		}


		public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, LlPrinterIndex printerIndex, System.Drawing.Printing.PrinterSettings printerSettings, System.Drawing.Printing.PageSettings pageSettings)
		{
			// Same as the overload above, but the DEVMODE also reflects the given page settings.
			int hDevMode = (int)printerSettings.GetHdevmode(pageSettings);
			int lDevMode = _GlobalLock(hDevMode);

			int ret = _LlSetPrinterInPrinterFile(m_hJob, (int)projectType, projectFile, (int)printerIndex, printerSettings.PrinterName, lDevMode);

			_GlobalUnlock(hDevMode);
			_GlobalFree(hDevMode);
			LLException.CheckReturn(ret);
		}


		/// <summary>
		/// The engine's return value is ignored. Passing null clears the callback, which Dispose
		/// does before closing the job.
		/// </summary>
		public void LlSetNotificationCallback(LlCallbackHandler callback)
		{
			_LlSetNotificationCallback(m_hJob, callback);
		}


		/// <summary>
		/// Returns the RTF object handle unchecked; it is released with LlRTFDeleteObject.
		/// </summary>
		public int LlRTFCreateObject()
		{
			return _LlRTFCreateObject(m_hJob);
		}


		public void LlRTFDeleteObject(int objectInstance)
		{
			_LlRTFDeleteObject(m_hJob, objectInstance);
		}


		public void LlRTFSetText(int objectInstance, string text)
		{
			_LlRTFSetText(m_hJob, objectInstance, text);
		}


		/// <summary>
		/// Maps the two enums to the engine flags: LlRTFTextMode.Plain sets 1 and
		/// LlRTFContentMode.WithLineFeeds adds 2. For example plain text with line feeds gives 3,
		/// and neither option gives 0.
		/// </summary>
		public string LlRTFGetText(int objectInstance, LlRTFTextMode textMode, LlRTFContentMode contentMode)
		{
			// in the past LlRTFGetText() had a different intention, so the flags are a bit
			// confusing. we make the interface better here and swap the flags logically.
			int flags = 0;
			if (textMode == LlRTFTextMode.Plain) flags = 0x00000001;
			if (contentMode == LlRTFContentMode.WithLineFeeds) flags |= 0x00000002;

			return LlRTFGetText(objectInstance, flags);
		}
		/// <summary>
		/// Asks the engine for the text length under the same flags first and sizes the buffer to
		/// it, so the text isn't cut at m_BufferSize the way other string reads are.
		/// </summary>
		public string LlRTFGetText(int objectInstance, int flags)
		{
			int neededBufferLength = _LlRTFGetTextLength(m_hJob, objectInstance, flags);
			StringBuilder buffer = new StringBuilder(neededBufferLength);
			LLException.CheckReturn(_LlRTFGetText(m_hJob, objectInstance, flags, buffer, buffer.Capacity));
			return buffer.ToString();
		}


		/// <summary>
		/// Returns the editor's result unchecked.
		/// </summary>
		public int LlRTFEditObject(int objectInstance, IntPtr windowHandle, IntPtr hDC, LlProject projectType, bool modal)
		{
			return _LlRTFEditObject(m_hJob, objectInstance, windowHandle, hDC, (int)projectType, modal);
		}


		public void LlRTFCopyToClipboard(int objectInstance)
		{
			_LlRTFCopyToClipboard(m_hJob, objectInstance);
		}


		/// <summary>
		/// Marshals the rectangle the same way as LlStgsysDrawPage. The engine's return value is
		/// ignored, and the block is freed after the call.
		/// </summary>
		public void LlRTFDisplay(int objectInstance, IntPtr hDC, RECT rect, bool restart, IntPtr state)
		{
			IntPtr pRect = Marshal.AllocHGlobal(16);
			Marshal.StructureToPtr(rect, pRect, false);

			_LlRTFDisplay(m_hJob, objectInstance, hDC, (int)pRect, restart, state);

			Marshal.FreeHGlobal(pRect);
		}


		public void LlRTFEditorProhibitAction(int objectInstance, int controlID)
		{
			_LlRTFEditorProhibitAction(m_hJob, objectInstance, controlID);
		}


		public int LlPrintGetRemainingSpacePerTable(string fieldName, int dimension)
		{
			return _LlPrintGetRemainingSpacePerTable(m_hJob, fieldName, dimension);
		}


		/// <summary>
		/// The flags are passed as their int values; the result reaches CheckReturn.
		/// </summary>
		public void LlSetDefaultProjectParameter(string parameter, string value, LlProjectParameterFlag flags)
		{
			LLException.CheckReturn(_LlSetDefaultProjectParameter(m_hJob, parameter, value, (int)flags));
		}


		/// <summary>
		/// flags is in and out: its current value goes to the engine and is replaced by what the
		/// engine writes back, after CheckReturn returns.
		/// </summary>
		public string LlGetDefaultProjectParameter(string parameter, ref LlProjectParameterFlag flags)
		{
			StringBuilder buffer = new StringBuilder(m_BufferSize);
			int myFlags = (int)flags;
			LLException.CheckReturn(_LlGetDefaultProjectParameter(m_hJob, parameter, buffer, buffer.Capacity, ref myFlags));
			flags = (LlProjectParameterFlag)myFlags;
			return buffer.ToString();
		}


		public void LlPrintSetProjectParameter(string parameter, string value, LlProjectParameterFlag flags)
		{
			LLException.CheckReturn(_LlPrintSetProjectParameter(m_hJob, parameter, value, (int)flags));
		}


		/// <summary>
		/// The bool is sent as 1 or 0, and flags are passed by value, so nothing comes back through
		/// them.
		/// </summary>
		public string LlPrintGetProjectParameter(string parameter, bool evaluated, LlProjectParameterFlag flags)
		{
			StringBuilder buffer = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintGetProjectParameter(m_hJob, parameter, evaluated ? 1 : 0, buffer, buffer.Capacity, (int)flags));
			return buffer.ToString();
		}


		public void LlDbAddTable(string tableName, string tableDisplayName)
		{
			LLException.CheckReturn(_LlDbAddTable(m_hJob, tableName, tableDisplayName));
		}


		/// <summary>
		/// The one-argument overloads of the Db methods pass an empty display name.
		/// </summary>
		public void LlDbAddTable(string tableName)
		{
			LlDbAddTable(tableName, "");
		}


		public void LlDbSetMasterTable(string tableName)
		{
			LLException.CheckReturn(_LlDbSetMasterTable(m_hJob, tableName));
		}


		public void LlDbAddTableRelation(string tableName, string parentTableName, string relationName, string relationDisplayName)
		{
			LLException.CheckReturn(_LlDbAddTableRelation(m_hJob, tableName, parentTableName, relationName, relationDisplayName));
		}


		public void LlDbAddTableRelation(string tableName, string parentTableName, string relationName)
		{
			LlDbAddTableRelation(tableName, parentTableName, relationName, "");
		}


		public void LlDbAddTableSortOrder(string tableName, string sortOrderName, string sortOrderDisplayName)
		{
			LLException.CheckReturn(_LlDbAddTableSortOrder(m_hJob, tableName, sortOrderName, sortOrderDisplayName));
		}


		public void LlDbAddTableSortOrder(string tableName, string sortOrderName)
		{
			LlDbAddTableSortOrder(tableName, sortOrderName, "");
		}


		/// <summary>
		/// When CompletePath is true, the engine is asked for the full table path, not just the
		/// current table.
		/// </summary>
		public string LlPrintDbGetCurrentTable(bool CompletePath)
		{
			StringBuilder result = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintDbGetCurrentTable(m_hJob, result, result.Capacity, CompletePath));
			return result.ToString();
		}


		public string LlPrintDbGetCurrentTable()
		{
			return LlPrintDbGetCurrentTable(false);
		}


		public string LlPrintDbGetCurrentTableRelation()
		{
			StringBuilder result = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintDbGetCurrentTableRelation(m_hJob, result, result.Capacity));
			return result.ToString();
		}


		public string LlPrintDbGetCurrentTableSortOrder()
		{
			StringBuilder result = new StringBuilder(m_BufferSize);
			LLException.CheckReturn(_LlPrintDbGetCurrentTableSortOrder(m_hJob, result, result.Capacity));
			return result.ToString();
		}


		/// <summary>
		/// The count is returned unchecked.
		/// </summary>
		public int LlPrintDbGetRootTableCount()
		{
			return _LlPrintDbGetRootTableCount(m_hJob);
		}

		/// <summary>
		/// Returns an ArrayList with all identifiers used in a LL project (*.lbl file).
		/// </summary>
		/// <param name="projectFile">The project to examine. Can be a full path of just the filename itself.</param>
		/// <returns>An ArrayList with all identifers used in the project; like fields, variables &amp; standard data expressions.</returns>
		public System.Collections.ArrayList LlGetUsedIdentifiers(string projectFile)
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();

			// Ask for buffer size
			int nNeeded = _LlGetUsedIdentifiers(m_hJob, projectFile, null, 0);
			if (nNeeded < 0)
				LLException.CheckReturn(nNeeded);

			StringBuilder listFieldsB = new StringBuilder(nNeeded);

			// Request list of fields
			LLException.CheckReturn(_LlGetUsedIdentifiers(m_hJob, projectFile, listFieldsB, listFieldsB.Capacity));

			string listFields;
			listFields = listFieldsB.ToString();

			if (listFields == null || listFields.Length == 0) return result;

			// Drops one trailing separator so Split doesn't add an empty last entry; separators in
			// the middle, as in "A;;B", still produce an empty entry.
			if (listFields.EndsWith(";"))
				listFields = listFields.Substring(0, listFields.Length - 1);

			// Convert it to an ArrayList
			string[] fieldNames = listFields.Split(new char[1]{';'});
			result.AddRange(fieldNames);

			return result;
		}


		public void LlDesignerProhibitEditingObject(string objectName)
		{
			LLException.CheckReturn(_LlDesignerProhibitEditingObject(m_hJob, objectName));
		}


		/// <summary>
		/// Casts the field type to the int that the other overload passes to the engine as its
		/// parameter types.
		/// </summary>
		public void LlDlgEditLine(IntPtr handle, ref string formulaText, LlFieldType returnType, string title, bool useFields)
		{
			LlDlgEditLine(handle, ref formulaText, (int)returnType, title, useFields);
		}


		/// <summary>
		/// Opens the formula dialog with formulaText as the starting text. When useFields is true,
		/// AddVarsToFields is set to 1 for the call and then set back to its earlier value; the
		/// saved value is read even when useFields is false. The edited text is copied back before
		/// CheckReturn, so formulaText changes even when the call reports an error.
		/// </summary>
		public void LlDlgEditLine(IntPtr handle, ref string formulaText, int returnType, string title, bool useFields)
		{
			// Save settings
			int nOptionToAddVars = LlGetOption(LlOption.AddVarsToFields);
			if (useFields)
				LlSetOption(LlOption.AddVarsToFields, 1);

			// formulaText must be non-null. The buffer holds at least m_BufferSize characters and
			// its capacity is passed as the buffer size.
			StringBuilder formulaTextB = new StringBuilder(formulaText, m_BufferSize);
			int Ret = _LlDlgEditLineEx(m_hJob, handle, formulaTextB, formulaTextB.Capacity, returnType, title, useFields, 0);

			// Restore settings
			if (useFields)
				LlSetOption(LlOption.AddVarsToFields, nOptionToAddVars);

			formulaText = formulaTextB.ToString();

			LLException.CheckReturn(Ret);
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets the internal Job-Handle used by the component. 
		/// Important: Property changes if Language property is changed.
		/// </summary>
		[BrowsableAttribute(false)]
		[DescriptionAttribute("Gets the internal Job-Handle used by the component. Important: Property changes if Language property is changed.")]
		public int Handle
		{
			// -1 whenever no job is open, either before LlJobOpen or after LlJobClose. After
			// LlJobOpen it can also hold the error code that CheckReturn received.
			get { return m_hJob; }
		}

		/// <summary>
		/// Returns if the component is currently printing.
		/// </summary>
		[BrowsableAttribute(false)]
		[DescriptionAttribute("Returns if the component is currently printing.")]
		public bool IsPrinting
		{
			// Set by the print-start methods after a successful start and cleared by
			// LlPrintEnd(int).
			get { return m_bPrintingActive; }
		}
		#endregion


		#region extension libraries
		/// <summary>
		/// Loads the extension libraries one by one, keeping each module handle. A library that
		/// can't be found leaves its handle at 0 and raises nothing. The floating-point control
		/// word is read before loading and written back afterwards, so whatever the libraries
		/// change there while loading is put back.
		/// </summary>
		private void LoadExtensionLibraries()
		{
			// With a mask of 0, _controlfp changes nothing and only returns the current control
			// word.
			int fpuCtrlWord = controlfp(0, 0);

			// Cache the dlls to be referenced globally
			if (xlDLLHandle == 0)
			{
				xlDLLHandle = LoadLibrary("cmll11xl.dll");
			}
			if (ocDLLHandle == 0)
			{
				ocDLLHandle = LoadLibrary("cmll11oc.llx");
			}
			if (pwDLLHandle == 0)
			{
				pwDLLHandle = LoadLibrary("cmll11pw.llx");
			}
			if (bcDLLHandle == 0)
			{
				bcDLLHandle = LoadLibrary("cmll11bc.llx");
			}
			if (htDLLHandle == 0)
			{
				htDLLHandle = LoadLibrary("cmll11ht.llx");
			}

			// Writes the saved word back under the given mask, restoring the floating-point
			// settings from before the loads.
			controlfp(fpuCtrlWord, 0x000fffff);
		}

		#endregion
	}
}
