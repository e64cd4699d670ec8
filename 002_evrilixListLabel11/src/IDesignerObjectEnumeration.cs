using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Hands the designer objects to the engine. ListLabel implements it; UpdateLLXBase passes
	/// the component's IUnknown (Marshal.GetIUnknownForObject) as the LLXInterface option, and the
	/// engine queries it for this interface. The engine calls through this vtable, so the member
	/// order is the contract. Slots 0 to 2 are IUnknown's QueryInterface, AddRef and Release; then:
	/// 3 Next, 4 Skip, 5 Reset, 6 Clone.
	/// The members are not PreserveSig: each returns an HRESULT (an exception thrown in the
	/// component becomes its failure code), and Clone's result comes back through a last pointer
	/// argument. Next hands out one object per call as an IUnknown pointer (query it for
	/// ILLXObject) with count 1, and a null pointer with count 0 at the end.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("AF3F342B-C04C-4E5E-BFD5-F5BA5EE757E0")]
	public interface IDesignerObjectEnumeration
	{
		void Next(int size, [MarshalAs(UnmanagedType.IUnknown)] out object functions, out int count);

		void Skip(int value);

		void Reset();

		IDesignerObjectEnumeration Clone();
	}
}
