using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// A PrintDocument that prints the pages of a preview file, one page per PrintPage event, so
	/// a PrintPreviewControl or PrintPreviewDialog can show them. The document owns its
	/// PreviewFile: disposing the document, or setting another file, closes the old one.
	/// </summary>
	public class ListLabelDocument : PrintDocument
	{
		private PreviewFile m_PreviewFile;
		private int m_CurrentPage;

		/// <summary>
		/// Creates a document without a preview file; it prints no page until PreviewFile is set.
		/// </summary>
		public ListLabelDocument()
		{
		}

		/// <summary>
		/// Creates a document that prints the pages of the preview file.
		/// </summary>
		public ListLabelDocument(PreviewFile previewFile)
		{
			m_PreviewFile = previewFile;
		}

		/// <summary>
		/// The preview file whose pages are printed.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PreviewFile PreviewFile
		{
			get
			{
				return m_PreviewFile;
			}
			set
			{
				if ((m_PreviewFile != null) && (m_PreviewFile != value))
				{
					m_PreviewFile.Dispose();
				}
				m_PreviewFile = value;
			}
		}

		/// <summary>
		/// The number of pages of the preview file, 0 without one.
		/// </summary>
		[Browsable(false)]
		public int PageCount
		{
			get
			{
				return (m_PreviewFile != null) ? m_PreviewFile.PageCount : 0;
			}
		}

		/// <summary>
		/// Starts again at the first page.
		/// </summary>
		protected override void OnBeginPrint(PrintEventArgs e)
		{
			m_CurrentPage = 0;
			base.OnBeginPrint(e);
		}

		/// <summary>
		/// Draws the current page into the page bounds, converted to the device units of the
		/// Graphics' device context, and tells whether another page follows.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);

			int pageCount = PageCount;
			if (m_CurrentPage < pageCount)
			{
				// PageBounds are in hundredths of an inch; the device context counts pixels at the
				// Graphics' resolution.
				Rectangle bounds = e.PageBounds;
				Rectangle rect = new Rectangle(
					(int)(bounds.X * e.Graphics.DpiX / 100),
					(int)(bounds.Y * e.Graphics.DpiY / 100),
					(int)(bounds.Width * e.Graphics.DpiX / 100),
					(int)(bounds.Height * e.Graphics.DpiY / 100));

				IntPtr hDC = e.Graphics.GetHdc();
				try
				{
					m_PreviewFile.DrawPage(m_CurrentPage, hDC, rect);
				}
				finally
				{
					e.Graphics.ReleaseHdc(hDC);
				}
				m_CurrentPage++;
			}
			e.HasMorePages = (m_CurrentPage < pageCount);
		}

		/// <summary>
		/// Closes the preview file.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (m_PreviewFile != null))
			{
				m_PreviewFile.Dispose();
				m_PreviewFile = null;
			}
			base.Dispose(disposing);
		}
	}
}
