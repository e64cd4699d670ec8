/*
 * Three small enums, each starting at 0, so zero selects Raw, Pending and RTF.
 */
namespace evrilix.ListLabel11
{
	public enum LlRTFContentMode 
	{
		Raw							= 0,
		Evaluated					= 1,
		WithLineFeeds				= 2
	}

	public enum LlRTFPrintState 
	{
		Pending						= 0,
		Finished					= 1
	}
	
	public enum LlRTFTextMode 
	{
		RTF							= 0,
		Plain						= 1
	}
}
