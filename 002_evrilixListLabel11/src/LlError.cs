/*
 * Negative status codes grouped by range: -1 to -48 for general call errors, -99 for a user abort,
 * -100 to -104 for runtime and resource errors, -998 for the only warning, and -1000 to -1010 for
 * storage errors. No member is zero, so default(LlError) has no name and Enum.IsDefined returns
 * false for 0; test codes by number rather than by name.
 */
namespace evrilix.ListLabel11
{
	public enum LlError
	{
		LL_ERR_BAD_JOBHANDLE	          = (-1)   ,		
		LL_ERR_TASK_ACTIVE	              = (-2)   ,  
		/// <summary>
		/// BAD_OBJECTTYPE and BAD_PROJECTTYPE both equal -3, so ToString on -3 may return either
		/// name; compare the numbers, not the strings.
		/// </summary>
		LL_ERR_BAD_OBJECTTYPE	          = (-3)   ,		
		LL_ERR_BAD_PROJECTTYPE	          = (-3)   ,		
		LL_ERR_PRINTING_JOB	              = (-4)   ,		
		LL_ERR_NO_BOX	                  = (-5)   ,		
		LL_ERR_ALREADY_PRINTING	          = (-6)   ,		
		LL_ERR_NOT_YET_PRINTING	          = (-7)   ,		
		/// <summary>
		/// Values jump from -7 to -10 here, and -13 is skipped below, so casting -8, -9 or -13
		/// gives an unnamed value.
		/// </summary>
		LL_ERR_NO_PROJECT	              = (-10)  ,      
		LL_ERR_NO_PRINTER	              = (-11)  ,      
		LL_ERR_PRINTING	                  = (-12)  ,      
		LL_ERR_NEEDS_VB                   = (-14)  ,      
		LL_ERR_BAD_PRINTER                = (-15)  ,      
		LL_ERR_NO_PREVIEWMODE             = (-16)  ,      
		LL_ERR_NO_PREVIEWFILES            = (-17)  ,      
		LL_ERR_PARAMETER                  = (-18)  ,      
		LL_ERR_BAD_EXPRESSION             = (-19)  ,      
		LL_ERR_BAD_EXPRMODE               = (-20)  ,      
		LL_ERR_NO_TABLE                   = (-21)  ,      
		LL_ERR_CFGNOTFOUND                = (-22)  ,      
		LL_ERR_EXPRESSION                 = (-23)  ,      
		LL_ERR_CFGBADFILE                 = (-24)  ,      
		LL_ERR_BADOBJNAME                 = (-25)  ,      
		LL_ERR_NOOBJECT                   = (-26)  ,      
		LL_ERR_UNKNOWNOBJECT              = (-27)  ,      
		LL_ERR_NO_TABLEOBJECT             = (-28)  ,      
		LL_ERR_NO_OBJECT                  = (-29)  ,      
		LL_ERR_NO_TEXTOBJECT              = (-30)  ,      
		LL_ERR_UNKNOWN                    = (-31)  ,      
		LL_ERR_BAD_MODE                   = (-32)  ,      
		LL_ERR_CFGBADMODE                 = (-33)  ,      
		LL_ERR_ONLYWITHONETABLE           = (-34)  ,      
		LL_ERR_UNKNOWNVARIABLE            = (-35)  ,      
		LL_ERR_UNKNOWNFIELD               = (-36)  ,      
		LL_ERR_UNKNOWNSORTORDER           = (-37)  ,      
		LL_ERR_NOPRINTERCFG               = (-38)  ,      
		LL_ERR_SAVEPRINTERCFG             = (-39)  ,      
		LL_ERR_RESERVED				      = (-40)  ,      
		LL_ERR_NOVALIDPAGES               = (-41)  ,      
		LL_ERR_NOTINHOSTPRINTERMODE       = (-42)  ,      
		LL_ERR_NOTFINISHED                = (-43)  ,      
		LL_ERR_BUFFERTOOSMALL             = (-44)  ,      
		LL_ERR_BADCODEPAGE                = (-45)  ,      
		LL_ERR_CANNOTCREATETEMPFILE       = (-46)  ,      
		LL_ERR_NODESTINATION              = (-47)  ,      
		LL_ERR_NOCHART                    = (-48)  ,      
		/// <summary>
		/// -99 stands apart from the -1 to -48 block, so a range check on general errors has to
		/// handle it separately.
		/// </summary>
		LL_ERR_USER_ABORTED	              = (-99)  ,  
		LL_ERR_BAD_DLLS	                  = (-100) ,  
		LL_ERR_NO_LANG_DLL	              = (-101) ,		
		LL_ERR_NO_MEMORY	              = (-102) ,  
		LL_ERR_WIN32ONLY                  = (-103) ,  
		LL_ERR_EXCEPTION                  = (-104) ,  
		/// <summary>
		/// The only warning code, marked by the WRN prefix; a caller that treats every negative
		/// value as failure also stops on it.
		/// </summary>
		LL_WRN_REPEAT_DATA	              = (-998) ,		
		/// <summary>
		/// Storage codes run without gaps from -1000 to -1010, so the test value &lt;= -1000 picks
		/// out this whole group.
		/// </summary>
		LL_ERR_STG_NOSTORAGE	          = (-1000),		
		LL_ERR_STG_BADVERSION	          = (-1001),		
		LL_ERR_STG_READ		              = (-1002),		
		LL_ERR_STG_WRITE	              = (-1003),		
		LL_ERR_STG_UNKNOWNSYSTEM	      = (-1004),		
		LL_ERR_STG_BADHANDLE	          = (-1005),		
		LL_ERR_STG_ENDOFLIST	          = (-1006),		
		LL_ERR_STG_BADJOB	              = (-1007),		
		LL_ERR_STG_ACCESSDENIED	          = (-1008),		
		LL_ERR_STG_BADSTORAGE	          = (-1009),		
		LL_ERR_STG_CANNOTGETMETAFILE      = (-1010)	
	}
}
