using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using System.Drawing;
using System.Drawing.Design;
 
namespace evrilix.ListLabel11
{
	/// <summary>
	/// Hosts the native preview window whose class name is set in CreateParams. Properties and
	/// methods forward to it through SendMessage, and the callback turns its notifications into
	/// PageChanged and ButtonPress.
	/// </summary>
	[ToolboxItem(true), DesignerCategory("Component"), ToolboxBitmap(typeof(resfinder), "listlabel11.ListLabel.bmp"), CLSCompliant(true), DesignTimeVisible(true)]
    public class ListLabelPreviewControl : Control
	{
		#region Variables (private)
		/// <summary>
		/// The delegate is kept in a field for the control's lifetime. The native window holds only
		/// a function pointer to it, and a collected delegate would leave that pointer dangling.
		/// </summary>
		protected	LlStgsysCallbackHandler m_cb;
		private string m_sFilename;
		private string m_sSaveAsFilename;
		private bool m_bShowToolbar;
		private bool m_bShowThumbnails;
		private LlPreviewControlCloseMode m_CloseMode;
		private ListLabelPreviewButtons m_ToolbarButtons;
		#endregion

		#region Variables and event stuff for PageChanged
		public delegate void PageChangedHandler(Object sender, PageChangedEventArgs e);

		//Creating an Event takes 3 steps (steps 1 & 2 are done in this block)
		//1) Defining the actual Event and its member variables is the first step. 
		//The declared Event PageChanged is of type PageChangedHandler, the pointer to our PageChangedHandler function).
		[System.ComponentModel.DescriptionAttribute("This event is called when the viewed page changes.")]
		public event PageChangedHandler PageChanged;

		//2) Define the Event's delegate in the specific ListLabelPreviewControl Event block.
		//This step was done at the top of this source code file.
		//
		//3) Customize the event args type for your event (returned on the event call).
		public class PageChangedEventArgs : EventArgs
		{
			public int NewIndex;
		}
		#endregion

		#region Variables and event stuff for ButtonPress
		public delegate void ButtonPressHandler(Object sender, ButtonPressEventArgs e);

		//Creating an Event takes 3 steps (steps 1 & 2 are done in this block)
		//1) Defining the actual Event and its member variables is the first step. 
		//The declared Event ButtonPress is of type ButtonPressHandler, the pointer to our ButtonPressHandler function).
		[System.ComponentModel.DescriptionAttribute("This event is called when a toolbar button is pressed.")]
		public event ButtonPressHandler ButtonPress;

		//2) Define the Event's delegate in the specific ListLabelPreviewControl Event block.
		//This step was done at the top of this source code file.
		//
		//3) Customize the event args type for your event (returned on the event call).
		//The customized Event Args class ButtonPressEventArgs is shown below.
		public class ButtonPressEventArgs : EventArgs
		{
			public int ButtonID;
			public bool Ignore;
		}
		#endregion

		#region DLL Import declarations for SendMessage (5 versions)
		[SuppressUnmanagedCodeSecurity]
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		private static extern int LoadLibrary(string lpFileName);

		[SuppressUnmanagedCodeSecurity]
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
		private static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

		[SuppressUnmanagedCodeSecurity]
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
		private static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, [MarshalAs(UnmanagedType.LPStr)] String lParam);

		[SuppressUnmanagedCodeSecurity]
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
		private static extern int SendMessage(IntPtr hWnd, uint Msg, [MarshalAs(UnmanagedType.LPStr)] String wParam, [MarshalAs(UnmanagedType.LPStr)] String lParam);

		[SuppressUnmanagedCodeSecurity]
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
		private static extern int SendMessage(IntPtr hWnd, uint Msg, [MarshalAs(UnmanagedType.LPStr)] String wParam, System.Text.StringBuilder lParam);

		[SuppressUnmanagedCodeSecurity]
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
		private static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, LlStgsysCallbackHandler lParam);
		#endregion

		#region Constructor
		public ListLabelPreviewControl()
	    {  
            // Loaded in the constructor, before any handle exists, because CreateParams names a
            // window class the window is created from. The return value is not checked.
            LoadLibrary("cmls11.dll");
			m_sFilename = "";
			m_sSaveAsFilename = "";
			m_bShowToolbar = true;			
			m_bShowThumbnails = true;
			m_CloseMode = LlPreviewControlCloseMode.KeepFile;
			m_cb = new LlStgsysCallbackHandler(GeneralLlStgsysCallback);
			m_ToolbarButtons = new ListLabelPreviewButtons(this);

			this.HandleCreated += new EventHandler(Handle_Created);
		}

		private void Handle_Created(object sender, EventArgs e)
		{
			// The callback is installed first so that notifications triggered by reapplying the
			// properties below already reach GeneralLlStgsysCallback. Reassigning FileName to
			// itself reloads the file without deleting anything, because the old and new names are
			// equal.
			SendMessage(Handle, (uint) LlPreviewMessage.LL_PVWM_SETCALLBACK, 0, m_cb);  

			//just in case these properties were set before the control was created:
			FileName = FileName;
			ShowToolbar = ShowToolbar;
			ShowThumbnails = ShowThumbnails;
			BackColor= BackColor;
			RefreshToolbar();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams Params = base.CreateParams;

				// In design mode the class name is left alone, so the designer shows a plain
				// Control. The setters skip SendMessage in that mode to match.
				if(!this.DesignMode)
				{
				Params.ClassName = "LlStgsysViewerControl11A";
				}
				return Params;
			}
        }

		#endregion

		#region Properties (globally accessible)
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.EditorAttribute(typeof(evrilix.ListLabel11.Design.DesignerFileEditorPreview), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DescriptionAttribute("Preview file to be displayed.")]
        [System.ComponentModel.DefaultValueAttribute("")]
		public string FileName
		{
			get
			{
				return m_sFilename;
			}
			set
			{
				// The old name is captured before the field changes so it can be deleted below.
				string sOldFileName = m_sFilename;
				m_sFilename = value;

				if(!this.DesignMode)
				{
					// Before the window exists, Handle_Created loads the file.
					if (this.IsHandleCreated)
						SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_LOAD, 0, value);

					//only delete when is enabled, and never the file that is now shown
					if (sOldFileName != string.Empty && sOldFileName != value)
					{
						if (m_CloseMode == LlPreviewControlCloseMode.DeleteFile)
						System.IO.File.Delete(sOldFileName);
					}
				}
			}
        }

        [System.ComponentModel.DefaultValueAttribute(LlPreviewControlCloseMode.KeepFile)]
        [System.ComponentModel.DescriptionAttribute("Behaviour of the control when changing the file name or exiting.")]
        [System.ComponentModel.BrowsableAttribute(true)]
        public LlPreviewControlCloseMode CloseMode
		{
			get
			{
				return m_CloseMode;
			}
			set
			{
				m_CloseMode = value;
			}
		}

        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ComponentModel.DescriptionAttribute("Default file name for 'Save As...' dialog.")]
        public string SaveAsFileName
		{
			get
			{
				return m_sSaveAsFilename;
			}
			set
			{
				m_sSaveAsFilename = value;

				//store SaveAs filename in control
				if(!this.DesignMode)
				{
					// Reading Handle here creates the window if it does not exist yet, which runs
					// Handle_Created. The same holds for the other setters that have no
					// IsHandleCreated check.
					SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.SaveAs, value); //8
				}
			}
		}

        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.ComponentModel.DescriptionAttribute("Show or hide the default toolbar.")]
        [System.ComponentModel.BrowsableAttribute(true)]
        public bool ShowToolbar
		{
			get
			{
				return m_bShowToolbar;
			}
			set
			{
				m_bShowToolbar = value;

				if(!this.DesignMode)
				{
					SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.ShowToolbar, value ? 1:0); 
				}
			}
		}

        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.ComponentModel.DescriptionAttribute("Show or hide the thumbnail bar.")]
        [System.ComponentModel.BrowsableAttribute(true)]
        public bool ShowThumbnails
		{
			get
			{
				return m_bShowThumbnails;
			}
			set
			{
				m_bShowThumbnails = value;

				if(!this.DesignMode)
				{
					SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.ShowThumbnails, value ? 1:0); 
				}
			}
		}

		//helper function to convert a Windows.Color value into a Color reference
		private static int ColorToColorref(Color clr)
		{
			// Packs to COLORREF layout 0x00BBGGRR and drops alpha. For example, R=0x12, G=0x34,
			// B=0x56 gives 0x12 + 0x3400 + 0x560000 = 0x563412.
			return clr.R + (clr.G << 8) + (clr.B << 16);
		}

        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DescriptionAttribute("Background color.")]
        public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;

				// store background color in control
				if(!this.DesignMode)
				{
					int colorValue = ColorToColorref(value);
					SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.BackColor, colorValue); //10
				}
			}
		}

        [System.ComponentModel.DescriptionAttribute("Current page.")]
        [System.ComponentModel.BrowsableAttribute(false)]
        public int CurrentPage
		{
			get
			{
				// Pages are addressed by zero-based index here, matching GotoFirst sending 0 and
				// GotoLast sending count - 1.
				return SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCURPAGE, 0, 0);
			}
			set
			{
				if(!this.DesignMode)
				{
					SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, value, 0);
				}
			}
		}

        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.DescriptionAttribute("Total page count.")]
        public int PageCount
		{
			get
			{
				return SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYPAGECOUNT, 0, 0);
			}
		}
		#endregion

		#region dispose
		// delete file when disposing
		protected override void Dispose( bool disposing )
		{
			// Clearing FileName goes through its setter, so with CloseMode DeleteFile the shown
			// file is deleted. This happens before base.Dispose while the handle may still exist.
			if (FileName != string.Empty) 
			{
				FileName = "";
			}
			base.Dispose( disposing );
		}
		#endregion

		#region ButtonWindow methods
		//*********************Toolbar Functions**********************************
		public void ZoomTimes2()
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_TIMES2, 0, 0);
		}

		public void ZoomRevert()
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_ZOOMREVERT, 0, 0);
		}

		public void ZoomReset()
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_ZOOMRESET, 0, 0);
		}

		public void PrintCurrentPage(bool showPrintOptions)
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_PRINTCURRENTPAGE, showPrintOptions ? 1:0, 0);
		}

		public void PrintAllPages(bool showPrintOptions)
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_PRINTALLPAGES, showPrintOptions ? 1:0, 0);
		}

		public void GotoFirst()
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, 0, 0);
		}

		public void GotoLast()
		{
			int nPageCount;
			nPageCount = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYPAGECOUNT, 0, 0);
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, nPageCount - 1, 0);
		}

		public void GotoNext()
		{
			int nPageIndex;
			nPageIndex = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCURPAGE, 0, 0);
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, nPageIndex + 1, 0);
		}

		public void GotoPrevious()
		{
			int nPageIndex;
			nPageIndex = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCURPAGE, 0, 0);
			// On the first page nothing is sent.
			if (nPageIndex > 0) 
			{
				SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, nPageIndex - 1, 0);
			}
		}

		public void SetZoom(int percentage)
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETZOOM, percentage, 0);
		}

		public void SetOptionString(string option, string value)
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTIONSTRING, option, value);
		} 

		public string GetOptionString(string option)
		{
    		int n = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYOPTIONSTRINGSIZE, option, "");
			// The +1 leaves room for the terminator, and the factor 2 adds headroom over the
			// reported size. For example, n = 10 gives a 21-character buffer.
			System.Text.StringBuilder sb = new System.Text.StringBuilder(2 * n + 1);
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GETOPTIONSTRING, option, sb);
			return sb.ToString();
		}

		// *********************** ToolbarButtons ***********************
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DescriptionAttribute("Toolbar button states.")]
        public ListLabelPreviewButtons ToolbarButtons
		{
			set
			{
				m_ToolbarButtons = value;
			}
			get
			{
				return m_ToolbarButtons;
			}
		}

		public int GetActualButtonState(int buttonID)
		{
			if(ShowToolbar)
			{
				return SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYBUTTONENABLED, buttonID, 0);
			}
			else
			{
				// Without a toolbar the window is not queried, and LL_ERR_PARAMETER is returned in
				// place of a state.
				return (int)LlError.LL_ERR_PARAMETER;
			}
		}

		public void RefreshToolbar()
		{
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETBUTTONSTATES, 0, 0);
		} 

		public bool CanClose()
		{
			int	closeResult;
			closeResult = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCAN_EXIT, 0, 0);
			// Only a result of exactly 1 allows closing. Every other value means the window wants
			// to stay open.
			if ( closeResult == 1 ) 
			{
				return true;
			}
			else 
			{
				return false;
			}
		}

		public	void SaveAs()
		{
			// Do not check for designmode here we want the default dialog to show up
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_TOOLBUTTON_SAVEAS, 0, 0);
		}

		public	void SendTo()
		{
			// Do not check for designmode here we want the default dialog to show up
			SendMessage(this.Handle, (uint) LlPreviewMessage.LL_TOOLBUTTON_SENDTO, 0, 0);
		}
		#endregion

		#region general callback
		//This is the routine that gets called by the toolbar very often to inform our control.
		//We use callbacks to notify the client code of certain events, e.g. PageChanged and ButtonPressed.
		private int GeneralLlStgsysCallback(short nMsg, IntPtr lParam, int lUserParam)
        {
			switch(nMsg)
			{
				// this is the hook that holds the toolbar state values
				case (short) LlPreviewerCallbackMessage.LL_PVWN_REQBUTTONSTATES:
					switch (lParam.ToInt32()) 
					{
						// returns the appropriate value of the current buttons in the ButtonState collection
						case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMTIMES2:
							// must be cast to -1 because lparam.toint32 of a toolbutton is the actual value + 1 (because 0 is sometimes interpreted as no button)
							// for the acual value of the hook otions the value isn't changed
							return((int) ToolbarButtons.ZoomTimes2 - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMREVERT:
							return((int) ToolbarButtons.ZoomRevert - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_GOTOFIRST:
							return((int) ToolbarButtons.GotoFirst - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_GOTOLAST:
							return((int) ToolbarButtons.GotoLast - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_GOTOPREV:
							return((int) ToolbarButtons.GotoPrev - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_GOTONEXT:
							return((int) ToolbarButtons.GotoNext - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMRESET:
							return((int) ToolbarButtons.ZoomReset - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_PRINTCURRENTPAGE:
							return((int) ToolbarButtons.PrintCurrentPage - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_PRINTALLPAGES:
							return((int) ToolbarButtons.PrintAllPages - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_EXIT:
							return((int) ToolbarButtons.Exit - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_SENDTO:
							return((int) ToolbarButtons.SendTo - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_SAVEAS:
							return((int) ToolbarButtons.SaveAs - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_PRINTTOFAX:
							return((int) ToolbarButtons.PrintToFax - 1);
						
						case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMCOMBO:
							return((int) ToolbarButtons.ZoomCombo - 1);

						case (int) LlPreviewerToolbarButton.LL_BTN_PAGERANGE:
							return((int) ToolbarButtons.PageRange - 1);
					}
					// Button ids not listed fall through and return 0.
					break;

				// sent everytime the page is changed
				case (short) LlPreviewerCallbackMessage.LL_PVWN_PAGECHANGED:					
					
					if (this.PageChanged != null) 
					{
						PageChangedEventArgs e = new PageChangedEventArgs();
						e.NewIndex = lParam.ToInt32();
						this.PageChanged(this, e);;	// call client's event handler
					}
					
					break;

				// called if a toolbar button is pressed (after the buttonwindow has done its job
				case (short) LlPreviewerCallbackMessage.LL_PVWN_BUTTONPRESSED: 

					if (this.ButtonPress != null) 
					{
						ButtonPressEventArgs e = new ButtonPressEventArgs();
						e.Ignore = false;
						e.ButtonID = lParam.ToInt32();
						this.ButtonPress(this, e);;	// call client's event handler
						// The handler decides through e.Ignore: returning 1 suppresses the
						// toolbar's default action and 0 lets it run.
						if (e.Ignore) 
						{
							return(1);	// ignore default action of toolbar button
						}
						else 
						{
							return(0);	// perform default action
						}

					}
					break;
			}
			// Every other message, and every message without a subscriber, answers 0.
			return(0);
        }

		#endregion

    }
}
