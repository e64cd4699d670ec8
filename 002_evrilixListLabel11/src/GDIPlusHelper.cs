/*
 * Builds a GDI+ Graphics over a native device context and rescales it: an enhanced-metafile
 * context gets units of 0.01 mm, any other context the ratio of screen DPI to its own DPI, and an
 * optional clip rectangle is applied.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
#pragma warning disable 1591

namespace evrilix.ListLabel11
{
	// Implementation of GetGraphicsFromhDC to handle lCentimetric metafiles
	internal class GDIPlusHelper
	{
		[DllImport("gdi32.DLL", EntryPoint="GetObjectType")]
        [SuppressUnmanagedCodeSecurityAttribute()]
		private static extern int _GetObjectType(int hDC);

		private GDIPlusHelper()
		{

		}

		public static Graphics GetGraphicsFromhDC(IntPtr hDC)
		{
			return GetGraphicsFromhDC(hDC, IntPtr.Zero, Rectangle.Empty);
		}

		public static Graphics GetGraphicsFromhDC(IntPtr hDC, IntPtr refhDC, Rectangle clipRectangle)
		{
			Graphics graphics;
			if (refhDC != IntPtr.Zero)
				graphics = Graphics.FromHdc(hDC, refhDC);
			else
				graphics = Graphics.FromHdc(hDC);

			// The desktop Graphics only supplies the screen DPI and is disposed right after
			// scaling.
			Graphics graphicsScreen = Graphics.FromHwnd(IntPtr.Zero);

			// Resetting first makes the scale absolute; for example 96 screen DPI over 600 context
			// DPI gives a factor of 0.16.
			graphics.ResetTransform();

			if (_GetObjectType((int)hDC) == 12) // OBJ_ENHMETADC: hDC is an Enhanced Meta-File, set target units to .01mm
				graphics.ScaleTransform(graphics.DpiX / 2540f, graphics.DpiY / 2540f);
			else
				graphics.ScaleTransform(graphicsScreen.DpiX / graphics.DpiX, graphicsScreen.DpiY / graphics.DpiY);
			graphicsScreen.Dispose();

			if (clipRectangle != Rectangle.Empty)
			{
				Rectangle clip = clipRectangle;
				clip.Inflate(2, 2); // Make sure we don't clip away borders
				graphics.Clip = new Region(clip);
			}

			// The caller owns the returned Graphics and must dispose it.
			return graphics;
		}
	}
}
#pragma warning restore 1591
