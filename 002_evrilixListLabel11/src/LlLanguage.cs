/*
 * Language codes: Default is -1, then German 0, English 1, and the rest run from 2 to 41 without
 * gaps.
 */
namespace evrilix.ListLabel11
{
	public enum LlLanguage
	{
		Default				= -1, /* take system default language if found else english */
		/// <summary>
		/// German is 0, so default(LlLanguage) and an unset field mean German, not Default; assign
		/// Default explicitly to get -1.
		/// </summary>
		German				= 0,
		English				= 1,
		Arabic				= 2,
		Afrikaans			= 3,
		Albanian			= 4,
		Basque				= 5,
		Bulgarian			= 6,
		Byelorussion		= 7,
		Catalan				= 8,
		Chinise				= 9,
		Croatian			= 10,
		Czech				= 11,
		Danish				= 12,
		Dutch				= 13,
		Estonian			= 14,
		Faeroese			= 15,
		Farsi				= 16,
		Finnish				= 17,
		French				= 18,
		Greek				= 19,
		Hebrew				= 20,
		Hungarian			= 21,
		Icelandic			= 22,
		Indonesian			= 23,
		Italian				= 24,
		Japanese			= 25,
		Korean				= 26,
		Latvian				= 27,
		Lizhuanian			= 28,
		Norwegian			= 29,
		Polish				= 30,
		Portuguese			= 31,
		Romanian			= 32,
		Russian				= 33,
		Slovak				= 34,
		Slovenian			= 35,
		Serbian				= 36,
		Spanish				= 37,
		Swedish				= 38,
		Thai				= 39,
		Turkish				= 40,
		Ukrainian			= 41
	}

}
