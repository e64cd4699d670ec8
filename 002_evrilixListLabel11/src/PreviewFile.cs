using System;
using System.Drawing;
using System.IO;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// A preview (storage) file opened through LlCore's storage calls. The storage handle needs
	/// no print job, so the file keeps a parameterless LlCore of its own. Disposing closes the
	/// storage, so the engine may write a file of the same name again.
	/// </summary>
	public class PreviewFile : IDisposable
	{
		private LlCore m_Core;
		private string m_FileName;
		private int m_hStg;
		private bool m_bOpen = false;

		/// <summary>
		/// Opens the preview file. readOnly is handed to LlStgsysStorageOpen; the file's own
		/// folder is the temporary path, since the preview file is written there.
		/// </summary>
		public PreviewFile(string fileName, bool readOnly)
		{
			m_FileName = fileName;
			m_Core = new LlCore();
			string tempPath = Path.GetDirectoryName(Path.GetFullPath(fileName));
			m_hStg = m_Core.LlStgsysStorageOpen(fileName, tempPath, readOnly, false);
			m_bOpen = true;
		}

		/// <summary>
		/// Closes the storage when Dispose was not called.
		/// </summary>
		~PreviewFile()
		{
			Dispose(false);
		}

		/// <summary>
		/// The name of the preview file.
		/// </summary>
		public string FileName
		{
			get
			{
				return m_FileName;
			}
		}

		/// <summary>
		/// The storage handle returned by LlStgsysStorageOpen.
		/// </summary>
		public int Handle
		{
			get
			{
				return m_hStg;
			}
		}

		/// <summary>
		/// The number of pages in the preview file.
		/// </summary>
		public int PageCount
		{
			get
			{
				return m_Core.LlStgsysGetPageCount(m_hStg);
			}
		}

		/// <summary>
		/// Draws the page with the zero-based index onto the device context, fitted into the
		/// rectangle (device units).
		/// </summary>
		public void DrawPage(int pageIndex, IntPtr hDC, Rectangle rect)
		{
			m_Core.LlStgsysDrawPage(m_hStg, hDC, 0, false, (RECT)rect, pageIndex, true);
		}

		/// <summary>
		/// Closes the storage.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Closes the storage once, and only if it was opened; the own LlCore is disposed with it.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (m_bOpen)
			{
				m_bOpen = false;
				m_Core.LlStgsysStorageClose(m_hStg);
				if (disposing)
				{
					m_Core.Dispose();
				}
			}
		}
	}
}
