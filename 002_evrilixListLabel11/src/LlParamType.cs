/*
 * Single bits 1 to 0x20; All, 0x3F, is all six OR'd together.
 */
namespace evrilix.ListLabel11
{
	using System;

	public enum LlParamType
	{
		All				= 0x003F,
		Double			= 0x0001,
		Date			= 0x0002,
		String			= 0x0004,
		Bool			= 0x0008,
		Drawing			= 0x0010,
		Barcode			= 0x0020
	}
}
