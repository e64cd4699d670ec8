using System;
using System.Text.RegularExpressions;
namespace evrilix.ListLabel11 {
	/// <summary>
	/// Represents an extended barcode value with application format and textmode. 
	/// </summary>
	public class LlBarcode {
		private string m_Content;
		private LlBarcodeType m_BarcodeType;
		private LlBarcodeTextmode m_Textmode = LlBarcodeTextmode.DontCare;
		/// <summary>
		/// Creates a barcode with the specified data and applies the format of the barcode type.
		/// </summary>
		/// <param name="pContent">Content of the new barcode.</param>
		/// <param name="pBarcodeType">Type of the barcode, e.g. EAN128, PDF417, EAN13.</param>
		public LlBarcode(string pContent, LlBarcodeType pBarcodeType) {
			Content = Format(pContent, pBarcodeType);
			BarcodeType = pBarcodeType;
		}
		/// <summary>
		/// Creates a barcode with the specified data, optionally applying the format of the barcode type.
		/// </summary>
		/// <param name="pContent">Content of the new barcode.</param>
		/// <param name="pBarcodeType">Type of the barcode, e.g. EAN128, PDF417, EAN13.</param>
		/// <param name="ApplyFormat">Format the barcode strings</param>
		public LlBarcode(string pContent, LlBarcodeType pBarcodeType, bool ApplyFormat) {
			// When false, pContent is kept exactly as passed, for content that already carries its
			// separators.
			if (ApplyFormat == true) {
				Content = Format(pContent, pBarcodeType);
			}
			else {
				Content = pContent;
			}
			BarcodeType = pBarcodeType;
		}
		/// <summary>
		/// The content of the barcode.
		/// </summary>
		public string Content {
			get {
				return m_Content;
			}
			set {
				m_Content = value;
			}
		}
		/// <summary>
		/// The type the barcode will be. Can be EAN128, PDF417 or EAN13, etc.
		/// </summary>
		public LlBarcodeType BarcodeType {
			get {
				return m_BarcodeType;
			}
			set {
				m_BarcodeType = value;
			}
		}
		/// <summary>
		/// The applicated textmode of the barcode
		/// </summary>
		public LlBarcodeTextmode Textmode {
			get {
				return m_Textmode;
			}
			set {
				m_Textmode = value;
			}
		}
		/// <summary>
		/// Content whose type or length matches no case below is returned unchanged. Any exception,
		/// such as a null pContent for a listed type, is swallowed and the input is returned as
		/// given.
		/// </summary>
		private static string Format(string pContent, LlBarcodeType pBarcodeType) {
			string result = pContent;
			try {
				switch (pBarcodeType) {
					case LlBarcodeType.EAN13:
						switch (pContent.Length) {
							case 13:
								break;
							case 12:
								// 12 digits are split 2|5|5, e.g. "123456789012" becomes
								// "12|34567|89012".
								result = pContent.Substring(0, 2) + "|" + pContent.Substring(2, 5) + "|" + pContent.Substring(7, 5);
								break;
							case 14:
							case 17:
								// The first 12 digits are split as for 12, and the rest follows
								// after another separator, e.g. 14 digits "12345678901234" becomes
								// "12|34567|89012|34".
								result = pContent.Substring(0, 2) + "|" + pContent.Substring(2, 5) + "|" + pContent.Substring(7, 5) + "|" + pContent.Substring(12);
								break;
						}
						break;
					case LlBarcodeType.EAN8:
						if (pContent.Length == 7) {
							// "1234567" becomes "12|34567".
							result = pContent.Substring(0, 2) + "|" + pContent.Substring(2);
						}
						break;
					
					case LlBarcodeType.UPCA:
						if (pContent.Length == 11) {
							// "12345678901" becomes "1|23456|78901".
							result = pContent.Substring(0, 1) + "|" + pContent.Substring(1, 5) + "|" + pContent.Substring(6, 5);
						}
						break;
					
					case LlBarcodeType.UPCE:	
						if (pContent.Length == 6) {
							// "123456" becomes "1|23456".
							result = pContent.Substring(0, 1) + "|" + pContent.Substring(1);
						}
						break;
					
					case LlBarcodeType.Postnet:
						if (pContent.Length == 10 || pContent.Length == 12) {
							// "1234567890" becomes "12345-67890".
							result = pContent.Substring(0, 5) + "-" + pContent.Substring(5);
						}
						break;
					
					case LlBarcodeType.DP_Identcode:
						if (pContent.Length == 11) {
							// "12345678901" becomes "12.34567.8901".
							result = pContent.Substring(0, 2) + "." + pContent.Substring(2, 5) + "." + pContent.Substring(7);
						}
						break;
					
					case LlBarcodeType.DP_Leitcode:
						if (pContent.Length == 13) {
							// "1234567890123" becomes "12345.678.901.23".
							result = pContent.Substring(0, 5) + "." + pContent.Substring(5, 3) + "." + pContent.Substring(8, 3) + "." + pContent.Substring(11);
						}
						break;
				}
			}
			catch {
			}
			return result;
		}
		/// <summary>
		/// Checks the format of the given data in respect to a barcode type
		/// </summary>
		/// <param name="pContent">The content of barcode to check</param>
		/// <param name="pBarcodeType">Type of the barcode to test</param>
		/// <returns>true if the format of content is plausible</returns>
		public static bool IsWellformed(string pContent, LlBarcodeType pBarcodeType) {
			switch (pBarcodeType) {
				case LlBarcodeType.EAN13:
					// The patterns are anchored, so the whole content must match; extra
					// characters around a valid part fail. A null pContent makes Regex.IsMatch
					// throw for every type with a pattern.
					return Regex.IsMatch(pContent, @"^\d{2}\|\d{5}\|\d{5}$") || Regex.IsMatch(pContent, @"^\d{2}\|\d{5}\|\d{5}\|\d{2}$") || Regex.IsMatch(pContent, @"^\d{2}\|\d{5}\|\d{5}\|\d{5}$") || Regex.IsMatch(pContent, @"^\d{3}\|\d{4}\|\d{5}$") || Regex.IsMatch(pContent, @"^\d{3}\|\d{4}\|\d{5}\|\d{2}$") || Regex.IsMatch(pContent, @"^\d{3}\|\d{4}\|\d{5}\|\d{5}$");
				case LlBarcodeType.EAN8:
					return Regex.IsMatch(pContent, @"^\d{2}\|\d{5}$");
				case LlBarcodeType.EAN14:
				case LlBarcodeType.UCC14:
					return Regex.IsMatch(pContent, @"^\d{14}$");
				case LlBarcodeType.PZN:
					return Regex.IsMatch(pContent, @"^\d{6}$");
				case LlBarcodeType.UPCA:
					return Regex.IsMatch(pContent, "^\\d{1}\\|\\d{5}\\|\\d{5}$");
				case LlBarcodeType.UPCE:
					return Regex.IsMatch(pContent, "^\\d{1}\\|\\d{5}$");
				case LlBarcodeType.Code2of5_Industrial:
				case LlBarcodeType.Code2of5_Datalogic:
				case LlBarcodeType.Code2of5_Matrix:
				case LlBarcodeType.Germann_Parcel:
				case LlBarcodeType.MSI:
					return Regex.IsMatch(pContent, @"^[0-9]+$");
				case LlBarcodeType.Code2of5_Interleaved:
					// Interleaved content also needs an even length, e.g. "1234" passes and "123"
					// fails.
					return Regex.IsMatch(pContent, @"^[0-9]+$") && pContent.Length%2 == 0;
				case LlBarcodeType.Postnet:
					return Regex.IsMatch(pContent, "\\d{5}") || Regex.IsMatch(pContent, "\\d{5}\\|\\d{4}") || Regex.IsMatch(pContent, "\\d{5}\\|\\d{6}");
				case LlBarcodeType.DP_Identcode:
					return Regex.IsMatch(pContent, @"^\d{2}\.\d{5}\.\d{4}$") || Regex.IsMatch(pContent, @"^\d{2}\.\d{4}\.\d{5}$") || Regex.IsMatch(pContent, @"^\d{2}\.\d{3}\.\d{6}$");
				case LlBarcodeType.DP_Leitcode:
					return Regex.IsMatch(pContent, @"^\d{5}\.\d{3}\.\d{3}\.\d{2}$");
				// Types without a rule are always reported as well-formed, even for null content.
				default:
					return true;
			}
		}
		/// <summary>
		/// Checks the format of Content in respect to a barcode type
		/// </summary>
		/// <returns>true if the format of content is plausible</returns>
		public bool IsWellformed() {
			return IsWellformed(Content, BarcodeType);
		}
	}
}
