using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// The font description the designer hands to ILLXObject.SetFont as a pointer: the Windows
	/// API's LOGFONT layout, five ints, eight bytes and a face name of 32 characters. It is read
	/// from the pointer with Marshal.PtrToStructure and handed to Font.FromLogFont, which takes
	/// such an object (CharSet.Auto, as FromLogFont expects).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal class LOGFONT
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
	}
}
