using System;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// A byte stream the engine hands to a designer object (ILLXObject.SetParameters and
	/// GetParameters) to load and save the object's properties; LlMemoryStream wraps it. The
	/// engine implements it, and the component calls through this vtable, so the member order is
	/// the contract. Slots 0 to 2 are IUnknown's QueryInterface, AddRef and Release; then:
	/// 3 Read, 4 Write, 5 Seek.
	/// Each returns an HRESULT (a failure code throws in the component). Read and Write take a
	/// buffer pointer and a byte count and report the bytes moved through the last argument;
	/// Seek takes a 64-bit offset and an origin (0 = from the start) and reports the new 64-bit
	/// position.
	/// </summary>
	[ComImport]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("10EC4277-E61C-48F0-BF17-09C6A469A687")]
	public interface ILlStream
	{
		void Read(IntPtr pv, int cb, out int pcbRead);

		void Write(IntPtr pv, int cb, out int pcbWritten);

		void Seek(long dlibMove, int dwOrigin, out long plibNewPosition);
	}
}
