using System;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// The interface the engine calls on a designer function (DesignerFunction implements it
	/// explicitly). The engine reaches each function through IDesignerFunctionEnumeration.Next
	/// and calls through this vtable, so the member order is the contract. Slots 0 to 2 are
	/// IUnknown's QueryInterface, AddRef and Release; then:
	/// 3 SetLLJob, 4 SetOption, 5 GetOption, 6 GetName, 7 GetDescr, 8 GetGroups,
	/// 9 GetGroupDescr, 10 GetParaCount, 11 GetParaTypes, 12 CheckSyntax, 13 Execute,
	/// 14 GetVisibleFlag, 15 GetParaValueHint.
	/// Every member returns its int as is (no HRESULT translation). Strings are BSTRs, the
	/// arguments and the result of CheckSyntax and Execute are VARIANTs (arguments by value, the
	/// result through a VARIANT pointer), and GetVisibleFlag answers a 4-byte BOOL.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("06DACB5D-CD20-4820-9C89-5EDA63457B07")]
	public interface ILLXFunction
	{
		[PreserveSig]
		int SetLLJob(int hLLJob, int pLLBase);

		[PreserveSig]
		int SetOption(int nOption, int nValue);

		[PreserveSig]
		int GetOption(int nOption, out int pnValue);

		[PreserveSig]
		int GetName([MarshalAs(UnmanagedType.BStr)] out string pbsName);

		[PreserveSig]
		int GetDescr([MarshalAs(UnmanagedType.BStr)] out string pbsDescr);

		[PreserveSig]
		int GetGroups([MarshalAs(UnmanagedType.BStr)] out string pbsGroups);

		[PreserveSig]
		int GetGroupDescr([MarshalAs(UnmanagedType.BStr)] string bsGroup, [MarshalAs(UnmanagedType.BStr)] out string pbsDescr);

		[PreserveSig]
		int GetParaCount(out int pnMinParas, out int pnMaxParas);

		[PreserveSig]
		int GetParaTypes(out int pnTypeRes, out int pnTypeArg1, out int pnTypeArg2, out int pnTypeArg3,
			out int pnTypeArg4);

		[PreserveSig]
		int CheckSyntax([MarshalAs(UnmanagedType.BStr)] ref string pbsError, out int pnTypeRes, out int pnTypeResLL, ref int pnDecs,
			int nArgs, [MarshalAs(UnmanagedType.Struct)] object varArg1, [MarshalAs(UnmanagedType.Struct)] object varArg2,
			[MarshalAs(UnmanagedType.Struct)] object varArg3, [MarshalAs(UnmanagedType.Struct)] object varArg4);

		[PreserveSig]
		int Execute([MarshalAs(UnmanagedType.Struct)] out object pVarRes, out int pnTypeRes, out int pnTypeResLL, ref int pnDecs,
			int nArgs, [MarshalAs(UnmanagedType.Struct)] object varArg1, [MarshalAs(UnmanagedType.Struct)] object varArg2,
			[MarshalAs(UnmanagedType.Struct)] object varArg3, [MarshalAs(UnmanagedType.Struct)] object varArg4);

		[PreserveSig]
		int GetVisibleFlag([MarshalAs(UnmanagedType.Bool)] out bool pbVisible);

		[PreserveSig]
		int GetParaValueHint(int nPara, [MarshalAs(UnmanagedType.BStr)] out string pbsHint,
			[MarshalAs(UnmanagedType.BStr)] out string pbsTabbedList);
	}
}
