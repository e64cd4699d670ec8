using System;
using System.IO;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11
{
    /// <summary>
    /// Memory stream wrapper for the .Net Stream interface.
    /// </summary>
    /// <remarks>Limitations: position and length are not supported.</remarks>
    public class LlMemoryStream : MemoryStream
    {
        private ILlStream _LlStream;

        // avoid this
        private LlMemoryStream()
            : base()
        {
        }


        /// <summary>
        /// .Net MemoryStream implementation - see MSDN Help for more details
        /// </summary>
        public LlMemoryStream(ILlStream llStream)
            : base()
        {
            _LlStream = llStream;
        }

        public override bool CanSeek
        {
            // The MemoryStream base storage is never used, and all I/O goes to the ILlStream.
            get { return false; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // The engine fills unmanaged memory and reports the byte count in bytesRead; only
            // that many bytes are copied. A count of 0 ends the stream, which makes ReadByte
            // return -1.
            IntPtr buff = Marshal.AllocHGlobal(count);
            int bytesRead;
            _LlStream.Read(buff, count, out bytesRead);
            Marshal.Copy(buff, buffer, offset, bytesRead);
            Marshal.FreeHGlobal(buff);
            return bytesRead;
        }

        public override int ReadByte()
        {
            byte[] bytes = new byte[1];

            if (Read(bytes, 0, 1) > 0)
                return bytes[0];
            else
                return -1;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            IntPtr buff = Marshal.AllocHGlobal(count);
            // ILlStream takes a pointer, so the bytes are first copied into unmanaged memory.
            Marshal.Copy(buffer, offset, buff, count);
            int bytesWritten;
            _LlStream.Write(buff, count, out bytesWritten);
            Marshal.FreeHGlobal(buff);
        }

        public override void WriteByte(byte value)
        {
            byte[] buffer = new byte[] { value };
            Write(buffer, 0, 1);
        }
    }
}
