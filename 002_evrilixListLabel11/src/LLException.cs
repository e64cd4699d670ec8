/*
 * Turns the integer results of List & Label native calls into exceptions: LLException.CheckReturn
 * maps each known negative code to its own exception type with a fixed message and hands any other
 * value back unchanged, so a call can be wrapped as CheckReturn(call) and its result still used.
 * The codes fall into two ranges, general job and print errors from -1 to -105 and preview storage
 * errors from -1000 to -1010. Every exception type derives directly from Exception and offers only
 * a message constructor, so callers tell causes apart by catching the concrete type, and catching
 * them all takes catch (Exception).
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
#pragma warning disable 1591

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Static helper only; the private constructor keeps it from being instantiated.
	/// </summary>
	internal class LLException
	{
		private LLException()
		{
		}

		/// <summary>
		/// Returns returnValue itself unless it equals one of the listed codes, in which case it
		/// throws instead of returning. For example CheckReturn(0) and CheckReturn(7) return 0 and
		/// 7, while CheckReturn(-3) throws LL_Bad_Objecttype_Exception. Negative values with no
		/// case, such as -21, -26, -50 or -1011, also come back unchanged, so a returned value is
		/// not guaranteed to be non-negative.
		/// </summary>
		internal static int CheckReturn(int returnValue)
		{
			// Each case matches one exact value and there are no ranges, so a new native code
			// needs its own case and exception type.
			switch(returnValue)
			{
				// Error codes < 0
				case -1:
					throw new LL_Bad_JobHandle_Exception("Bad jobhandle error - A function is called with a job handle not generated with LlOpenJob().");

				case -2:
					throw new LL_Task_Active_Exception("Task active error - Only one designer window can be open for each application, you have tried to open a second window (only if hWnd in LlDefine-Layout() is NULL). ");

				case -3:
					throw new LL_Bad_Objecttype_Exception("Bad object type error - An invalid type was passed to a function which requires the type of object as a parameter. Valid types: LL_PROJECT_LABEL, LL_PROJECT_LIST, LL_PROJECT_CARD");

				case -4:
					throw new LL_Printing_Job_Exception("Printing job error - A print function was called although no print job had been started.");

				case -5:
					throw new LL_No_Box_Exception("No box error - LlPrintSetBoxText() was called and the print job was not opened with LlPrintWithBox-Start().");

				case -6:
					throw new LL_Already_Printing_Exception("Already printing error - LlPrintWithBoxStart() is not multitasking capable (it makes no sense to run several print jobs parallel, as Windows does not support the ABORTPROC in the printer driver (multitasking)).");

				case -7:
					throw new LL_Not_Yet_Printing_Exception("Not yet printing error - LlPrint[G|S]etOption[String](), LlPrintReset-Pro-ject-State(). The print job has not started yet.");

				// The numbering skips -8 and -9, so those values reach the default branch and are
				// returned.
				case -10:
					throw new LL_No_Project_Exception("No project error - LlPrint[WithBox]Start():there is no object with the given object name. Identical to LL_ERR_NO_OBJECT");

				case -11:
					throw new LL_No_Printer_Exception("No printer error - LlPrint[WithBox]Start(): Printer job could not be started as no printer device could be opened.");

				case -12:
					throw new LL_Printing_Exception("Printing error - An error occurred during the print.");

				case -13:
					throw new LL_Only_One_Job_Exception("Only one job error - An application can only open one job.");

				case -14:
					throw new LL_Needs_VB_Exception("LL needs VB error - This DLL-version requires Visual Basic.");

				case -15:
					throw new LL_Bad_Printer_Exception("Bad printer error - LlPrintOptionsDialogTitle(): no printer available.");

				case -16:
					throw new LL_No_PreviewMode_Exception("No previewmode error - Preview functions: no preview-mode is set.");

				case -17:
					throw new LL_No_PreviewFiles_Exception("No preview files error - LlPreviewDisplay(): no preview-files found.");

				case -18:
					throw new LL_Parameter_Exception("Parameter error - Null pointer as a parameter is not allowed, possibly also other parameter errors. Please use the debug mode to determine the error.");

				case -19:
					throw new LL_Bad_Expression_Exception("Bad expression error - New expression mode: an expression in LlExpr-Evaluate() could not be interpreted.");

				case -20:
					throw new LL_Bad_ExprMode_Exception("Bad expression mode error - Unknown expression-mode in LlSetOption().");

				// No case exists for -21, so that value also falls through to the default branch.
				case -22:
					throw new LL_CfgNotFound_Exception("File not found error - LlPrint[WithBox]Start(): Project file not found.");

				case -23:
					throw new LL_Expression_Exception("Expression error - LlPrint[WithBox]Start(): One of the Expressions used has an error. Use LlExprError() to find the error.");

				case -24:
					throw new LL_CfgBadFile_Exception("Bad cfg file error - LlPrint[WithBox]Start():Project file has the wrong format or is defective.");

				case -25:
					throw new LL_BadJobName_Exception("Bad job name error - LlPrintEnableObject(): the object name is not correct.");

				case -27:
					throw new LL_UnknownObject_Exception("Unknown object error - LlPrintEnableObject(): no object with this object name exists.");

				case -28:
					throw new LL_No_TableObject_Exception("No table object error - LlPrint[WithBox]Start(): No table in the list mode available.");

				case -29:
					throw new LL_No_Object_Exception("No object error - LlPrint[WithBox]Start(): the project has no objects.");

				case -30:
					throw new LL_No_TextObject_Exception("No text object error - LlPrintGetTextCharsPrinted(): No text object in this project.");

				// Codes -31 and -35 are separate codes with separate exception types, although
				// both concern unknown variables.
				case -31:
					throw new LL_Unknown_Exception("Unknown variable/field error - LlPrintIs...Used(): the given variable does not exist. LlGetUsedIdentifiers: old style project, use LlPrintIs...Used()");

				case -32:
					throw new LL_Bad_Mode_Exception("Bad mode error - Field functions were used although the project is not a list project.");

				case -33:
					throw new LL_CfgBadMode_Exception("Cfg bad mode error - LlPrint[WithBox]Start(), LlDefineLayout(): the expression mode of the project file the new mode, but the old mode is set (See LlSetOption()).");

				case -34:
					throw new LL_OnlyWithOneTable_Exception("Only with one table error - This error code can only be returned if - in the list mode - the OneTable mode (LL_OPTION_ ONLYONETABLE) is chosen, but more than one table is present when loading the project with LlPrint[WithBox]Start()(See LlSetOption()).");

				case -35:
					throw new LL_UnknownVariable_Exception("Unknown variable error - The variable given with LlGetVariableType() or LlGetVariableContents() was not defined.");

				case -36:
					throw new LL_UnknownField_Exception("Unknown field error - The field given with LlGetFieldType() or LlGetFieldContents() was not defined.");

				case -37:
					throw new LL_UnknownSortOrder_Exception("Unknown sort order error - The sorting order given by the ID for the grouping functions was not defined.");

				case -38:
					throw new LL_NoPrinterCfg_Exception("No printer cfg error - LlPrintCopyPrinterConfiguration(): file not found or wrong format");

				case -39:
					throw new LL_SavePrinterCfg_Exception("Save printer cfg error - LlPrintCopyPrinterConfiguration(): File write error (network rights allow writing/creation, disk full?)");

				case -40:
					throw new LL_Reserved_Exception("Reserved error - function not implemented yet.");

				case -41:
					throw new LL_NoValidPages_Exception("No valid pages error - 16 bit StgAPI tries to read a 32 bit file.");

				case -42:
					throw new LL_NotInHostPrinterMode_Exception("Not in host printer mode error - This command cannot be called in HOSTPRINTER mode (LlSetPrinterInPrinterFile(), LlPrintCopyPrinterConfiguration()).");

				case -43:
					throw new LL_NotFinished_Exception("Not finished error - One or more objects have not been completely printed.");

				case -44:
					throw new LL_BufferTooSmall_Exception("Buffer too small error - Ll[G|S]etOptionString(),LlPrint[G|S]etOptionString(), ... A buffer passed to List & Label is not large enough for the data that should be stored in it. The data is not complete.");

				case -45:
					throw new LL_BadCodePage_Exception("Bad codepage error - LL_OPTION_CODEPAGE: The code page is invalid (NLS not installed).");

				case -46:
					throw new LL_CannotCreateTempFile_Exception("Cannot create temp file error - A temporary file could not be created.");

				case -47:
					throw new LL_NoDestination_Exception("No destination error - List & Label has no valid print medium (see LL_OPTIONSTRING_EXPORTS_ALLOWED");

				case -48:
					throw new LL_NoChart_Exception("No chart control present.");

				case -49:
					throw new LL_TooManyConcurrentPrintJobs_Exception("Too many users for server/web server license volume.");

				case -51:
					throw new LL_NoWebServerLicense_Exception("No server/web server license found.");

				case -53:
					throw new LL_DrawingNotFound_Exception("A required drawing file was not found.");

				case -55:
					throw new LL_BadDatabaseStructure_Exception("The structure of the database does not match the design time structure. Check that all tables, relations and sort orders exist.");

				// A user cancelling the print arrives here as an exception just like a failure, so
				// code offering a cancel option must catch LL_User_Aborted_Exception to tell the
				// two apart.
				case -99:
					throw new LL_User_Aborted_Exception("User aborted - The user aborted the print.");

				case -100:
					throw new LL_Bad_DLLs_Exception("Bad DLLs error - The DLLs required by List & Label are not on the required level.");

				case -101:
					throw new LL_No_Lang_DLL_Exception("No language DLL error - The required language-DLL was not found.");

				// LL_No_Memory_Exception is not an OutOfMemoryException, so a handler for the
				// framework's out-of-memory exception will not catch code -102.
				case -102:
					throw new LL_No_Memory_Exception("No memory error - Out of memory.");

				case -104:
					// The message warns that the library may be unstable after code -104, which
					// matters to any caller that keeps using the same job afterwards.
					throw new LL_Exception_Exception("Exception error - A GPF happened inside a List & Label call. List & Label might be unstable.");

				case -105:
					throw new LL_LicenseViolation_Exception("License Violation. See perslic.txt for information how to set the LicensingInfo property.");

				// Error codes LLSTG

				case -1000:
					// Codes from -1000 downward concern preview storage files rather than print
					// jobs; the first case is -1000 even though its exception class is declared
					// last.
					throw new LLSTG_NoStorage_Exception("No storage error - The file is not a List & Label preview file.");

				case -1001:
					throw new LLSTG_BadVersion_Exception("Bad version error - The version number is incompatible.");

				case -1002:
					throw new LLSTG_Read_Exception("Read error - Error reading preview file");

				case -1003:
					throw new LLSTG_Write_Exception("Write error - Error writing preview file");

				case -1004:
					throw new LLSTG_UnknownSystem_Exception("Unknown system error - Unknown preview file format for the storage system");

				case -1005:
					throw new LLSTG_BadHandle_Exception("Bad handle error - Bad parameter (invalid metafile handle)");

				case -1006:
					throw new LLSTG_EndOfList_Exception("End of list error - LlStgsysGetFilename(): page not found");

				case -1007:
					throw new LLSTG_BadJob_Exception("Bad job error - LlStgsysxxx(): job not found");

				case -1008:
					throw new LLSTG_AccessDenied_Exception("Access denied error - Storage has been opened with ReadOnly flag and cannot permit write access");

				case -1009:
					throw new LLSTG_BadStorage_Exception("Bad storage error - internal error in preview file, or empty file");

				case -1010:
					throw new LLSTG_CannotGetMetaFile_Exception("Cannot get metafile error - LlStgsysDrawPage(): metafile could not be created (possibly defective preview file)");

				// No error
				default:
					// Zero, positive values and any unlisted negative value reach here and are
					// passed through as the result.
					return returnValue;
			}
		}
	}

	public class NoParentComponentException : Exception
	{
		public NoParentComponentException(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -1.
	/// </summary>
	public class LL_Bad_JobHandle_Exception : Exception
	{
		public LL_Bad_JobHandle_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -2, when a second designer window is requested.
	/// </summary>
	public class LL_Task_Active_Exception : Exception
	{
		public LL_Task_Active_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -3.
	/// </summary>
	public class LL_Bad_Objecttype_Exception : Exception
	{
		public LL_Bad_Objecttype_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -4.
	/// </summary>
	public class LL_Printing_Job_Exception : Exception
	{
		public LL_Printing_Job_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -5.
	/// </summary>
	public class LL_No_Box_Exception : Exception
	{
		public LL_No_Box_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -6.
	/// </summary>
	public class LL_Already_Printing_Exception : Exception
	{
		public LL_Already_Printing_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -7.
	/// </summary>
	public class LL_Not_Yet_Printing_Exception : Exception
	{
		public LL_Not_Yet_Printing_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -10.
	/// </summary>
	public class LL_No_Project_Exception : Exception
	{
		public LL_No_Project_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -11.
	/// </summary>
	public class LL_No_Printer_Exception : Exception
	{
		public LL_No_Printer_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -12, the general error during printing.
	/// </summary>
	public class LL_Printing_Exception : Exception
	{
		public LL_Printing_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -13.
	/// </summary>
	public class LL_Only_One_Job_Exception : Exception
	{
		public LL_Only_One_Job_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -14.
	/// </summary>
	public class LL_Needs_VB_Exception : Exception
	{
		public LL_Needs_VB_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -15.
	/// </summary>
	public class LL_Bad_Printer_Exception : Exception
	{
		public LL_Bad_Printer_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -16.
	/// </summary>
	public class LL_No_PreviewMode_Exception : Exception
	{
		public LL_No_PreviewMode_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -17.
	/// </summary>
	public class LL_No_PreviewFiles_Exception : Exception
	{
		public LL_No_PreviewFiles_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -18.
	/// </summary>
	public class LL_Parameter_Exception : Exception
	{
		public LL_Parameter_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -19, for an expression that could not be interpreted.
	/// </summary>
	public class LL_Bad_Expression_Exception : Exception
	{
		public LL_Bad_Expression_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -20.
	/// </summary>
	public class LL_Bad_ExprMode_Exception : Exception
	{
		public LL_Bad_ExprMode_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -22, when the project file is missing.
	/// </summary>
	public class LL_CfgNotFound_Exception : Exception
	{
		public LL_CfgNotFound_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -23; distinct from the -19 expression type.
	/// </summary>
	public class LL_Expression_Exception : Exception
	{
		public LL_Expression_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -24.
	/// </summary>
	public class LL_CfgBadFile_Exception : Exception
	{
		public LL_CfgBadFile_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -25.
	/// </summary>
	public class LL_BadJobName_Exception : Exception
	{
		public LL_BadJobName_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -27.
	/// </summary>
	public class LL_UnknownObject_Exception : Exception
	{
		public LL_UnknownObject_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -28.
	/// </summary>
	public class LL_No_TableObject_Exception : Exception
	{
		public LL_No_TableObject_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -29.
	/// </summary>
	public class LL_No_Object_Exception : Exception
	{
		public LL_No_Object_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -30.
	/// </summary>
	public class LL_No_TextObject_Exception : Exception
	{
		public LL_No_TextObject_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -31.
	/// </summary>
	public class LL_Unknown_Exception : Exception
	{
		public LL_Unknown_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -32.
	/// </summary>
	public class LL_Bad_Mode_Exception : Exception
	{
		public LL_Bad_Mode_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -33.
	/// </summary>
	public class LL_CfgBadMode_Exception : Exception
	{
		public LL_CfgBadMode_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -34.
	/// </summary>
	public class LL_OnlyWithOneTable_Exception : Exception
	{
		public LL_OnlyWithOneTable_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -35.
	/// </summary>
	public class LL_UnknownVariable_Exception : Exception
	{
		public LL_UnknownVariable_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -36.
	/// </summary>
	public class LL_UnknownField_Exception : Exception
	{
		public LL_UnknownField_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -37.
	/// </summary>
	public class LL_UnknownSortOrder_Exception : Exception
	{
		public LL_UnknownSortOrder_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -38.
	/// </summary>
	public class LL_NoPrinterCfg_Exception : Exception
	{
		public LL_NoPrinterCfg_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -39.
	/// </summary>
	public class LL_SavePrinterCfg_Exception : Exception
	{
		public LL_SavePrinterCfg_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -40.
	/// </summary>
	public class LL_Reserved_Exception : Exception
	{
		public LL_Reserved_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -41.
	/// </summary>
	public class LL_NoValidPages_Exception : Exception
	{
		public LL_NoValidPages_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -42.
	/// </summary>
	public class LL_NotInHostPrinterMode_Exception : Exception
	{
		public LL_NotInHostPrinterMode_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -43.
	/// </summary>
	public class LL_NotFinished_Exception : Exception
	{
		public LL_NotFinished_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -44; per its message, the data already written to the buffer
	/// is incomplete.
	/// </summary>
	public class LL_BufferTooSmall_Exception : Exception
	{
		public LL_BufferTooSmall_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -45.
	/// </summary>
	public class LL_BadCodePage_Exception : Exception
	{
		public LL_BadCodePage_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -46.
	/// </summary>
	public class LL_CannotCreateTempFile_Exception : Exception
	{
		public LL_CannotCreateTempFile_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -47.
	/// </summary>
	public class LL_NoDestination_Exception : Exception
	{
		public LL_NoDestination_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -48.
	/// </summary>
	public class LL_NoChart_Exception : Exception
	{
		public LL_NoChart_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -99, when the user cancels printing.
	/// </summary>
	public class LL_User_Aborted_Exception : Exception
	{
		public LL_User_Aborted_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -100.
	/// </summary>
	public class LL_Bad_DLLs_Exception : Exception
	{
		public LL_Bad_DLLs_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -101.
	/// </summary>
	public class LL_No_Lang_DLL_Exception : Exception
	{
		public LL_No_Lang_DLL_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -102.
	/// </summary>
	public class LL_No_Memory_Exception : Exception
	{
		public LL_No_Memory_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -104.
	/// </summary>
	public class LL_Exception_Exception : Exception
	{
		public LL_Exception_Exception(string message) : base(message) {}
	}

	public class LL_NoData_Exception : Exception
	{
		public LL_NoData_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -105, the lowest general code mapped.
	/// </summary>
	public class LL_LicenseViolation_Exception : Exception
	{
		public LL_LicenseViolation_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -51.
	/// </summary>
	public class LL_NoWebServerLicense_Exception : Exception
	{
		public LL_NoWebServerLicense_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -49.
	/// </summary>
	public class LL_TooManyConcurrentPrintJobs_Exception : Exception
	{
		public LL_TooManyConcurrentPrintJobs_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -53.
	/// </summary>
	public class LL_DrawingNotFound_Exception : Exception
	{
		public LL_DrawingNotFound_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for code -55.
	/// </summary>
	public class LL_BadDatabaseStructure_Exception : Exception
	{
		public LL_BadDatabaseStructure_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1001.
	/// </summary>
	public class LLSTG_BadVersion_Exception : Exception
	{
		public LLSTG_BadVersion_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1002.
	/// </summary>
	public class LLSTG_Read_Exception : Exception
	{
		public LLSTG_Read_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1003.
	/// </summary>
	public class LLSTG_Write_Exception : Exception
	{
		public LLSTG_Write_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1004.
	/// </summary>
	public class LLSTG_UnknownSystem_Exception : Exception
	{
		public LLSTG_UnknownSystem_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1005.
	/// </summary>
	public class LLSTG_BadHandle_Exception : Exception
	{
		public LLSTG_BadHandle_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1006, when a requested page is not found.
	/// </summary>
	public class LLSTG_EndOfList_Exception : Exception
	{
		public LLSTG_EndOfList_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1007.
	/// </summary>
	public class LLSTG_BadJob_Exception : Exception
	{
		public LLSTG_BadJob_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1008.
	/// </summary>
	public class LLSTG_AccessDenied_Exception : Exception
	{
		public LLSTG_AccessDenied_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1009, which also covers an empty file.
	/// </summary>
	public class LLSTG_BadStorage_Exception : Exception
	{
		public LLSTG_BadStorage_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1010, the lowest code mapped.
	/// </summary>
	public class LLSTG_CannotGetMetaFile_Exception : Exception
	{
		public LLSTG_CannotGetMetaFile_Exception(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown by CheckReturn for storage code -1000, the first storage case even though this class
	/// is declared last.
	/// </summary>
	public class LLSTG_NoStorage_Exception : Exception
	{
		public LLSTG_NoStorage_Exception(string message) : base(message) {}
	}

	public class LL_WrongThreadID_Exception : Exception
	{
		public LL_WrongThreadID_Exception(string message) : base(message) {}
	}

	public class LL_NoWebDesigner_Exception : Exception
	{
		public LL_NoWebDesigner_Exception(string message) : base(message) {}
	}
}
#pragma warning restore 1591
