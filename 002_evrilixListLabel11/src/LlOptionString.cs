/*
 * String option identifiers from 12 to 49, with no members at 21 to 23, 40 to 42 or 45. The
 * numbers overlap LlOption's: 13 is UseHostprinter there and ShortDateFormat here, so only the
 * enum type shows which set an id belongs to.
 */
namespace evrilix.ListLabel11
{
	public enum LlOptionString
	{
		LLXPathList                   = 12,
		ShortDateFormat               = 13,
		Decimal                       = 14,
		Thousand                      = 15,
		Currency                      = 16,
		Exports_Available             = 17,
		Exports_Allowed               = 18,
		/// <summary>
		/// DefaultDefaultFont is 19 here but 69 in LlOption; the shared name does not mean a shared
		/// value.
		/// </summary>
		DefaultDefaultFont            = 19,
		ExportFileList                = 20,
		MailTo                        = 24,
		MailTo_CC                     = 25,
		MailTo_BCC                    = 26,
		MailTo_Subject                = 27,
		SaveAs_Path                   = 28,
		Label_ProjectDescription      = 29,
		Card_ProjectDescription       = 30,
		List_ProjectDescription       = 31,
		LlFile_Description            = 32,
		ProjectPassword               = 33,
		Fax_RecipName                 = 34,
		Fax_RecipNumber               = 35,
		Fax_QueueName                 = 36,
		Fax_SenderName                = 37,
		Fax_SenderCompany             = 38,
		Fax_SenderDept                = 39,
		LogFilePath                   = 43,
		LicensingInfo                 = 44,
		PreviewFileName               = 46,
		ExportsAllowedInPreview       = 47,
		HelpFileName                  = 48,
		NullValue                     = 49

	}
}
