using System;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// The interface the engine calls on a designer object (DesignerObject in both builds
	/// implements it explicitly). The engine reaches each object through
	/// IDesignerObjectEnumeration.Next and calls through this vtable, so the member order is the
	/// contract. Slots 0 to 2 are IUnknown's QueryInterface, AddRef and Release; then:
	/// 3 SetLLJob, 4 GetName, 5 GetDescr, 6 GetIcon, 7 IsProjectSupported, 8 SetOption,
	/// 9 GetOption, 10 SetOptionString, 11 GetOptionString, 12 SetParameters, 13 GetParameters,
	/// 14 Clone, 15 FirstCreation, 16 GetMinDimensionsSCM, 17 Show, 18 GetTrueRect,
	/// 19 GetErrorcode, 20 AllowPageBreak, 21 ResetPrintState, 22 ForceResetPrintState,
	/// 23 PrintWaiting, 24 PrintUnfinished, 25 PrintFinished, 26 PrintPastFinished,
	/// 27 SetNtfySink, 28 Edit, 29 ClearEditPartInfo, 30 CanEditPart, 31 EditPart,
	/// 32 CancelEditPart, 33 OnDragDrop, 34 IsSetFontSupported, 35 SetFont, 36 OnObject,
	/// 37 InObject, 38 CalcDistanceToFrame, 39 OnMouseMove, 40 OnMouseLButton,
	/// 41 OnDeclareChartRow, 42 CanCreateObjectFromType.
	/// Every member returns its int as is (no HRESULT translation). Strings are BSTRs, bools
	/// 4-byte BOOLs, handles pointer-sized, PointInt is passed by value (8 bytes) and RECT by
	/// pointer. The stream (SetParameters, GetParameters), the notification sink (SetNtfySink),
	/// the data object (OnDragDrop) and the clone (Clone) travel as plain IUnknown pointers.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("29E58DC6-C843-4186-A095-3AAAE917C1F8")]
	public interface ILLXObject
	{
		[PreserveSig]
		int SetLLJob(int hLLJob, int pLLBase);

		[PreserveSig]
		int GetName([MarshalAs(UnmanagedType.BStr)] out string pbsName);

		[PreserveSig]
		int GetDescr([MarshalAs(UnmanagedType.BStr)] out string pbsDescr);

		[PreserveSig]
		int GetIcon(out IntPtr phIcon);

		[PreserveSig]
		int IsProjectSupported(int nProjType, [MarshalAs(UnmanagedType.Bool)] out bool pbSupported);

		[PreserveSig]
		int SetOption(int nOption, int nValue);

		[PreserveSig]
		int GetOption(int nOption, out int pnValue);

		[PreserveSig]
		int SetOptionString([MarshalAs(UnmanagedType.BStr)] string sOption, [MarshalAs(UnmanagedType.BStr)] string sText);

		[PreserveSig]
		int GetOptionString([MarshalAs(UnmanagedType.BStr)] string sOption, [MarshalAs(UnmanagedType.BStr)] out string psText);

		[PreserveSig]
		int SetParameters([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

		[PreserveSig]
		int GetParameters([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

		[PreserveSig]
		int Clone([MarshalAs(UnmanagedType.IUnknown)] out object ppNewObj);

		[PreserveSig]
		int FirstCreation(IntPtr hWndParent);

		[PreserveSig]
		int GetMinDimensionsSCM([MarshalAs(UnmanagedType.Bool)] bool bForNew, ref int ptMinSize);

		[PreserveSig]
		int Show(IntPtr hDC, ref RECT prcPaint, IntPtr hExportProfJob, IntPtr hExportProfList,
			int nExportVerbosity, int nDestination, [MarshalAs(UnmanagedType.Bool)] bool bSelected);

		[PreserveSig]
		int GetTrueRect(ref RECT prc);

		[PreserveSig]
		int GetErrorcode();

		[PreserveSig]
		int AllowPageBreak();

		[PreserveSig]
		int ResetPrintState();

		[PreserveSig]
		int ForceResetPrintState();

		[PreserveSig]
		int PrintWaiting();

		[PreserveSig]
		int PrintUnfinished();

		[PreserveSig]
		int PrintFinished();

		[PreserveSig]
		int PrintPastFinished();

		[PreserveSig]
		int SetNtfySink([MarshalAs(UnmanagedType.IUnknown)] object pNtfySink);

		[PreserveSig]
		int Edit(IntPtr hWnd, PointInt ptMouse);

		[PreserveSig]
		int ClearEditPartInfo();

		[PreserveSig]
		int CanEditPart(PointInt ptMouse, IntPtr phMenu);

		[PreserveSig]
		int EditPart(IntPtr hWnd, PointInt ptMouse, int nMenuID);

		[PreserveSig]
		int CancelEditPart();

		[PreserveSig]
		int OnDragDrop([MarshalAs(UnmanagedType.IUnknown), In] object pDataObj, int grfKeyState, int p, int pdwEffect,
			[MarshalAs(UnmanagedType.Bool)] bool bQuery);

		[PreserveSig]
		int IsSetFontSupported([MarshalAs(UnmanagedType.Bool)] out bool pbSupported);

		[PreserveSig]
		int SetFont(IntPtr pLF, int nSize, IntPtr rgbColor);

		[PreserveSig]
		int OnObject(IntPtr hDC, PointInt ptMouse);

		[PreserveSig]
		int InObject(IntPtr hDC, PointInt ptMouse);

		[PreserveSig]
		int CalcDistanceToFrame(IntPtr hDC, PointInt ptMouse, ref int pnDistance);

		[PreserveSig]
		int OnMouseMove(IntPtr hDC, PointInt ptMouse, ref IntPtr phCrs);

		[PreserveSig]
		int OnMouseLButton(IntPtr hDC, PointInt ptMouse, IntPtr hWnd);

		[PreserveSig]
		int OnDeclareChartRow();

		[PreserveSig]
		int CanCreateObjectFromType(int nLLType, [MarshalAs(UnmanagedType.BStr)] string sVarName,
			[MarshalAs(UnmanagedType.LPStruct), In] ref RECT prcCreate);
	}
}
