/*
 * Hosts a native preview window inside a WinForms control and drives it with window messages. The
 * constructor loads culs11.dll and prepares a callback delegate, and outside design mode
 * CreateParams asks for the native window class. Once the handle exists, Handle_Created installs
 * the callback and pushes each cached setting to the window. Property setters and public methods
 * each translate into one or two SendMessage calls. The window reports page changes, button
 * presses and button-state queries back through GeneralLlStgsysCallback, which raises PageChanged
 * and ButtonPress or answers from ToolbarButtons.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using evrilix.ListLabel11.Design;

namespace evrilix.ListLabel11 {
  /// <summary>
  /// Preview Control ListLabel provider for Visual Studio .NET.
  /// </summary>
  [ToolboxItemAttribute(true)]
  [System.Drawing.ToolboxBitmapAttribute(typeof(resfinder), "listlabel11unicode.ListLabel.bmp")]
  [DesignTimeVisibleAttribute(true)]
  [DesignerCategoryAttribute("Component")]
  [CLSCompliant(true)]
  public class ListLabelPreviewControl : Control {
    #region Class Variables
    /// <summary>
    /// These cached values are what Handle_Created replays once the native window exists.
    /// </summary>
    private string m_sFilename = "";
    private string m_sSaveAsFilename = "";
    private bool m_bShowToolbar = true;
    private bool m_bShowThumbnails = true;
    private LlPreviewControlCloseMode m_CloseMode = LlPreviewControlCloseMode.KeepFile;
    /// <summary>
    /// Held in a field so the delegate stays reachable by the garbage collector for as long as the
    /// native window may call it.
    /// </summary>
    protected LlStgsysCallbackHandler m_cb = null;
    private ListLabelPreviewButtons m_ToolbarButtons;
    #endregion

    #region Events
    // PageChanged
    public delegate void PageChangedHandler(object sender, PageChangedEventArgs e);
    public class PageChangedEventArgs : EventArgs {
      /// <summary>
      /// Filled from the callback's lParam when the viewed page changes.
      /// </summary>
      public int NewIndex;
    }

    [Description("This event is called when the viewed page changes.")]
    public event PageChangedHandler PageChanged;

    // ButtonPress
    public delegate void ButtonPressHandler(object sender, ButtonPressEventArgs e);
    public class ButtonPressEventArgs : EventArgs {
      public int ButtonID;
      /// <summary>
      /// A handler sets this to make the callback return 1 instead of 0 for the pressed button.
      /// </summary>
      public bool Ignore;
    }

    [Description("This event is called when a toolbar button is pressed.")]
    public event ButtonPressHandler ButtonPress;
    #endregion

    #region External API
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
    [SuppressUnmanagedCodeSecurity]
    private static extern int LoadLibrary(string lpFileName);

    // SendMessage
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [SuppressUnmanagedCodeSecurity]
    static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [SuppressUnmanagedCodeSecurity]
    static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, [MarshalAs(UnmanagedType.LPTStr)]
    string lParam);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [SuppressUnmanagedCodeSecurity]
    static extern int SendMessage(IntPtr hWnd, uint Msg, [MarshalAs(UnmanagedType.LPTStr)]
    string wParam, [MarshalAs(UnmanagedType.LPTStr)]
    string lParam);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [SuppressUnmanagedCodeSecurity]
    static extern int SendMessage(IntPtr hWnd, uint Msg, [MarshalAs(UnmanagedType.LPTStr)]
    string wParam, System.Text.StringBuilder lParam);
    /// <summary>
    /// This overload marshals the delegate as a function pointer and is used only to install the
    /// callback.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [SuppressUnmanagedCodeSecurity]
    static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, LlStgsysCallbackHandler lParam);
    #endregion


    /// <summary>
    /// The field assignments repeat the initializers; the library is loaded before any handle is
    /// created.
    /// </summary>
    public ListLabelPreviewControl() {
      LoadLibrary("culs11.dll");

      this.m_sFilename = "";
      this.m_sSaveAsFilename = "";
      this.m_bShowToolbar = true;
      this.m_bShowThumbnails = true;
      this.m_CloseMode = LlPreviewControlCloseMode.KeepFile;

      this.m_cb = new LlStgsysCallbackHandler(this.GeneralLlStgsysCallback);
      this.m_ToolbarButtons = new ListLabelPreviewButtons(this);

      this.HandleCreated += new EventHandler(Handle_Created);
    }

    /// <summary>
    /// Runs once the window handle exists. The callback goes in first so notifications raised while
    /// settings apply already reach the handlers. The self-assignments then rerun each setter, now
    /// with a valid handle.
    /// </summary>
    private void Handle_Created(object sender, EventArgs e) {
      // Install Callback
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETCALLBACK, 0, this.m_cb);

      // Initialize to constructor values
      FileName = FileName;
      ShowToolbar = ShowToolbar;
      ShowThumbnails = ShowThumbnails;
      BackColor = BackColor;
      RefreshToolbar();
    }

    /// <summary>
    /// In design mode the default class is kept, so the designer shows a plain control and not the
    /// native viewer window.
    /// </summary>
    protected override CreateParams CreateParams {
      get {
        CreateParams cp = base.CreateParams;
        if (!this.DesignMode) {
          cp.ClassName = "LlStgsysViewerControl11W";
        }
        return cp;
      }
    }

    #region Properties
    [BrowsableAttribute(true)]
    [DefaultValueAttribute("")]
    [Editor(typeof(DesignerFileEditorPreview), typeof(System.Drawing.Design.UITypeEditor))]
    [Description("Preview file to be displayed.")]
    public string FileName {
      get { return this.m_sFilename; }
      // Before a handle exists only the field changes, and Handle_Created loads the file later. In
      // DeleteFile mode, changing the name from "a.ll" to "b.ll" deletes a.ll, while reassigning
      // the same name or starting from empty deletes nothing.
      set {
        string lastFileName = this.m_sFilename;
        this.m_sFilename = value;

        if (!this.DesignMode) {
          // Before the window exists, Handle_Created loads the file.
          if (this.IsHandleCreated)
            SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_LOAD, 0, value);
          if ((lastFileName != string.Empty) && (lastFileName != value) && (this.CloseMode == LlPreviewControlCloseMode.DeleteFile))
            File.Delete(lastFileName);
        }
      }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute(LlPreviewControlCloseMode.KeepFile)]
    [Description("Behaviour of the control when changing the file name or exiting.")]
    public LlPreviewControlCloseMode CloseMode {
      get { return this.m_CloseMode; }
      set { this.m_CloseMode = value; }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute("")]
    [Description("Default file name for 'Save As...' dialog.")]
    public string SaveAsFileName {
      get { return this.m_sSaveAsFilename; }
      // Reading Handle creates the window if it does not exist yet; ShowToolbar, ShowThumbnails
      // and BackColor behave the same way.
      set {
        this.m_sSaveAsFilename = value;

        if (!this.DesignMode) {
          // Give control the suggested file name...
          SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.SaveAs, value);
        }
      }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute(true)]
    [Description("Show or hide the default toolbar.")]
    public bool ShowToolbar {
      get { return this.m_bShowToolbar; }
      set {
        this.m_bShowToolbar = value;

        if (!this.DesignMode)
          SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.ShowToolbar, (value) ? 1 : 0);
      }
    }

    [BrowsableAttribute(true)]
    [DefaultValueAttribute(true)]
    [Description("Show or hide the thumbnail bar.")]
    public bool ShowThumbnails {
      get { return this.m_bShowThumbnails; }
      set {
        this.m_bShowThumbnails = value;

        if (!this.DesignMode)
          SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.ShowThumbnails, (value) ? 1 : 0);
      }
    }

    /// <summary>
    /// Packs the color as 0x00BBGGRR with alpha dropped; for example, pure red (255,0,0) gives 255,
    /// and pure blue gives 0xFF0000.
    /// </summary>
    private static int ColorToColorref(System.Drawing.Color clr) {
      return (clr.R + (clr.G << 8) + (clr.B << 16));
    }

    [BrowsableAttribute(true)]
    [Description("Background color.")]
    public override System.Drawing.Color BackColor {
      get { return base.BackColor; }
      set {
        base.BackColor = value;

        if (!this.DesignMode) {
          int clr = ColorToColorref(value);
          SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTION, (int) LlPreviewerOptions.BackColor, clr);
        }
      }
    }

    [BrowsableAttribute(false)]
    [Description("Current page.")]
    public int CurrentPage {
      // Pages are zero-based, as GotoFirst shows by sending 0; the getter queries even in design
      // mode.
      get { return SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCURPAGE, 0, 0); }
      set {
        if (!this.DesignMode)
          SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, value, 0);
      }
    }

    [BrowsableAttribute(false)]
    [Description("Total page count.")]
    public int PageCount {
      get { return SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYPAGECOUNT, 0, 0); }
    }
    #endregion

    /// <summary>
    /// Clearing FileName before base disposal lets the setter delete the current file in DeleteFile
    /// mode while the window still exists.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (this.FileName != string.Empty) {
        // Release the file
        this.FileName = "";
      }
      base.Dispose(disposing);
    }

    #region General Methods
    public void ZoomTimes2() {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_TIMES2, 0, 0);
    }

    public void ZoomRevert() {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_ZOOMREVERT, 0, 0);
    }

    public void ZoomReset() {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_ZOOMRESET, 0, 0);
    }

    public void PrintCurrentPage(bool showPrintOptions) {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_PRINTCURRENTPAGE, (showPrintOptions) ? 1 : 0, 0);
    }

    public void PrintAllPages(bool showPrintOptions) {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_PRINTALLPAGES, (showPrintOptions) ? 1 : 0, 0);
    }

    public void GotoFirst() {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, 0, 0);
    }

    public void GotoLast() {
      // With a count of 5 this goes to page 4; with no pages it requests page -1.
      int count = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYPAGECOUNT, 0, 0);
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, count - 1, 0);
    }

    public void GotoNext() {
      int page = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCURPAGE, 0, 0);
      // No upper-bound check is made here; range handling on the last page is left to the native
      // window.
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, page + 1, 0);
    }

    public void GotoPrevious() {
      int page = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCURPAGE, 0, 0);
      // On page 0 nothing is sent, so the view stays on the first page.
      if (page > 0)
        SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GOTOPAGE, page - 1, 0);
    }

    public void SetZoom(Int32 percentage) {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETZOOM, percentage, 0);
    }

    public void SetOptionString(string option, string value) {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETOPTIONSTRING, option, value);
    }

    public string GetOptionString(string option) {
      // First asks for the size, then allocates nSize * 2 + 1 characters of capacity; for a size
      // of 10 that is 21.
      int nSize = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYOPTIONSTRINGSIZE, option, "");
      System.Text.StringBuilder value = new System.Text.StringBuilder((nSize * 2) + 1);
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_GETOPTIONSTRING, option, value);
      return value.ToString();
    }
    #endregion

    #region Callback
    /// <summary>
    /// Any message not handled below, and any button press without Ignore set, returns 0.
    /// </summary>
    private int GeneralLlStgsysCallback(Int16 nMsg, IntPtr lParam, Int32 lUserParam) {
      switch (nMsg) {
        case (short) LlPreviewerCallbackMessage.LL_PVWN_PAGECHANGED:
          if (this.PageChanged != null) {
            PageChangedEventArgs e = new PageChangedEventArgs();
            e.NewIndex = lParam.ToInt32();
            PageChanged(this, e);
          }
          break;
        case (short) LlPreviewerCallbackMessage.LL_PVWN_BUTTONPRESSED:
          if (this.ButtonPress != null) {
            ButtonPressEventArgs e = new ButtonPressEventArgs();
            e.Ignore = false;
            e.ButtonID = lParam.ToInt32();
            ButtonPress(this, e);
            if (e.Ignore) return 1;
          }
          break;
        // For a state query, lParam names the button and the answer is the matching ToolbarButtons
        // value minus one; an enum value of n is reported as n - 1. Unknown button IDs fall
        // through to 0.
        case (short) LlPreviewerCallbackMessage.LL_PVWN_REQBUTTONSTATES:
          switch (lParam.ToInt32()) {
            case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMTIMES2:
              return (int)ToolbarButtons.ZoomTimes2 - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMREVERT:
              return (int)ToolbarButtons.ZoomRevert - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_GOTOFIRST:
              return (int)ToolbarButtons.GotoFirst - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_GOTOLAST:
              return (int)ToolbarButtons.GotoLast - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_GOTOPREV:
              return (int)ToolbarButtons.GotoPrev - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_GOTONEXT:
              return (int)ToolbarButtons.GotoNext - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMRESET:
              return (int)ToolbarButtons.ZoomReset - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_PRINTCURRENTPAGE:
              return (int)ToolbarButtons.PrintCurrentPage - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_PRINTALLPAGES:
              return (int)ToolbarButtons.PrintAllPages - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_EXIT:
              return (int)ToolbarButtons.Exit - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_SENDTO:
              return (int)ToolbarButtons.SendTo - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_SAVEAS:
              return (int)ToolbarButtons.SaveAs - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_PRINTTOFAX:
              return (int)ToolbarButtons.PrintToFax - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_ZOOMCOMBO:
              return (int)ToolbarButtons.ZoomCombo - 1;
            case (int) LlPreviewerToolbarButton.LL_BTN_PAGERANGE:
              return (int)ToolbarButtons.PageRange - 1;
          }
          break;
      }
      return 0;
    }
    #endregion

    /// <summary>
    /// Reflect toolbar button states to the control.
    /// </summary>
    /// <remarks>Call this whenever you change e.g. ToolbarButtons.Print.</remarks>
    public void RefreshToolbar() {
      // Handle_Created also calls this after installing the callback and applying the settings.
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_SETBUTTONSTATES, 0, 0);
    }

    #region Toolbar Button States
    [BrowsableAttribute(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Toolbar button states.")]
    public ListLabelPreviewButtons ToolbarButtons {
      get { return this.m_ToolbarButtons; }
      set { this.m_ToolbarButtons = value; }
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// When the toolbar is hidden, LL_ERR_PARAMETER is returned without asking the window.
    /// </summary>
    public int GetActualButtonState(int buttonID) {
      if (this.ShowToolbar)
        return SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYBUTTONENABLED, buttonID, 0);
      else
        return (int)LlError.LL_ERR_PARAMETER;
    }

    /// <summary>
    /// Only a reply of exactly 1 counts as allowed to close; any other value gives false.
    /// </summary>
    public Boolean CanClose() {
      int nRes = SendMessage(this.Handle, (uint) LlPreviewMessage.LL_PVWM_QUERYCAN_EXIT, 0, 0);
      if (nRes == 1)
        return true;
      else
        return false;
    }

    /// <summary>
    /// SaveAs and SendTo send the toolbar command IDs as window messages with both parameters set
    /// to zero.
    /// </summary>
    public void SaveAs() {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_TOOLBUTTON_SAVEAS, 0, 0);
    }

    public void SendTo() {
      SendMessage(this.Handle, (uint) LlPreviewMessage.LL_TOOLBUTTON_SENDTO, 0, 0);
    }
    #endregion
  }
}
