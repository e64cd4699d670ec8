using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// The notification sink the engine hands to a designer object (ILLXObject.SetNtfySink). The
	/// engine implements it, and the component calls through this vtable, so the member order is
	/// the contract. Slots 0 to 2 are IUnknown's QueryInterface, AddRef and Release; then:
	/// 3 UpdateView.
	/// UpdateView returns an HRESULT (a failure code throws in the component). DesignerObject
	/// calls it after Edit with 2 when the user changed the object and 0 otherwise, and with the
	/// 4-byte BOOL true.
	/// </summary>
	[ComImport]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("C816F626-4FA2-4A8B-AD69-4D58F6A95069")]
	public interface ILlXObjectNtfySink
	{
		void UpdateView(int nFlags, [MarshalAs(UnmanagedType.Bool)] bool bRedraw);
	}
}
