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
    private string m_sFilename = "";
    private string m_sSaveAsFilename = "";
    private bool m_bShowToolbar = true;
    private bool m_bShowThumbnails = true;
    private LlPreviewControlCloseMode m_CloseMode = LlPreviewControlCloseMode.KeepFile;
    protected LlStgsysCallbackHandler m_cb = null;
    private ListLabelPreviewButtons m_ToolbarButtons;
    #endregion

    #region Events
    // PageChanged
    public delegate void PageChangedHandler(object sender, PageChangedEventArgs e);
    public class PageChangedEventArgs : EventArgs {
      public int NewIndex;
    }

    [Description("This event is called when the viewed page changes.")]
    public event PageChangedHandler PageChanged;

    // ButtonPress
    public delegate void ButtonPressHandler(object sender, ButtonPressEventArgs e);
    public class ButtonPressEventArgs : EventArgs {
      public int ButtonID;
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
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [SuppressUnmanagedCodeSecurity]
    static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, LlStgsysCallbackHandler lParam);
    #endregion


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

    private void Handle_Created(object sender, EventArgs e) {
      // Install Callback
      SendMessage(this.Handle, 1067u, 0, this.m_cb);

      // Initialize to constructor values
      FileName = FileName;
      ShowToolbar = ShowToolbar;
      ShowThumbnails = ShowThumbnails;
      BackColor = BackColor;
      RefreshToolbar();
    }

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
      set {
        string lastFileName = this.m_sFilename;
        this.m_sFilename = value;

        if (!this.DesignMode) {
          // Before the window exists, Handle_Created loads the file.
          if (this.IsHandleCreated)
            SendMessage(this.Handle, 1029u, 0, value);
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
      set {
        this.m_sSaveAsFilename = value;

        if (!this.DesignMode) {
          // Give control the suggested file name...
          SendMessage(this.Handle, 1030u, 8, value);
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
          SendMessage(this.Handle, 1030u, 2, (value) ? 1 : 0);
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
          SendMessage(this.Handle, 1030u, 3, (value) ? 1 : 0);
      }
    }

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
          SendMessage(this.Handle, 1030u, 10, clr);
        }
      }
    }

    [BrowsableAttribute(false)]
    [Description("Current page.")]
    public int CurrentPage {
      get { return SendMessage(this.Handle, 1045u, 0, 0); }
      set {
        if (!this.DesignMode)
          SendMessage(this.Handle, 1044u, value, 0);
      }
    }

    [BrowsableAttribute(false)]
    [Description("Total page count.")]
    public int PageCount {
      get { return SendMessage(this.Handle, 1046u, 0, 0); }
    }
    #endregion

    protected override void Dispose(bool disposing) {
      if (this.FileName != string.Empty) {
        // Release the file
        this.FileName = "";
      }
      base.Dispose(disposing);
    }

    #region General Methods
    public void ZoomTimes2() {
      SendMessage(this.Handle, 1038u, 0, 0);
    }

    public void ZoomRevert() {
      SendMessage(this.Handle, 1036u, 0, 0);
    }

    public void ZoomReset() {
      SendMessage(this.Handle, 1037u, 0, 0);
    }

    public void PrintCurrentPage(bool showPrintOptions) {
      SendMessage(this.Handle, 1055u, (showPrintOptions) ? 1 : 0, 0);
    }

    public void PrintAllPages(bool showPrintOptions) {
      SendMessage(this.Handle, 1056u, (showPrintOptions) ? 1 : 0, 0);
    }

    public void GotoFirst() {
      SendMessage(this.Handle, 1044u, 0, 0);
    }

    public void GotoLast() {
      int count = SendMessage(this.Handle, 1046u, 0, 0);
      SendMessage(this.Handle, 1044u, count - 1, 0);
    }

    public void GotoNext() {
      int page = SendMessage(this.Handle, 1045u, 0, 0);
      SendMessage(this.Handle, 1044u, page + 1, 0);
    }

    public void GotoPrevious() {
      int page = SendMessage(this.Handle, 1045u, 0, 0);
      if (page > 0)
        SendMessage(this.Handle, 1044u, page - 1, 0);
    }

    public void SetZoom(Int32 percentage) {
      SendMessage(this.Handle, 1034u, percentage, 0);
    }

    public void SetOptionString(string option, string value) {
      SendMessage(this.Handle, 1064u, option, value);
    }

    public string GetOptionString(string option) {
      int nSize = SendMessage(this.Handle, 1066u, option, "");
      System.Text.StringBuilder value = new System.Text.StringBuilder((nSize * 2) + 1);
      SendMessage(this.Handle, 1065u, option, value);
      return value.ToString();
    }
    #endregion

    #region Callback
    private int GeneralLlStgsysCallback(Int16 nMsg, IntPtr lParam, Int32 lUserParam) {
      switch (nMsg) {
        case 1:
          if (this.PageChanged != null) {
            PageChangedEventArgs e = new PageChangedEventArgs();
            e.NewIndex = lParam.ToInt32();
            PageChanged(this, e);
          }
          break;
        case 8:
          if (this.ButtonPress != null) {
            ButtonPressEventArgs e = new ButtonPressEventArgs();
            e.Ignore = false;
            e.ButtonID = lParam.ToInt32();
            ButtonPress(this, e);
            if (e.Ignore) return 1;
          }
          break;
        case 9:
          switch (lParam.ToInt32()) {
            case 100:
              return (int)ToolbarButtons.ZoomTimes2 - 1;
            case 101:
              return (int)ToolbarButtons.ZoomRevert - 1;
            case 102:
              return (int)ToolbarButtons.GotoFirst - 1;
            case 103:
              return (int)ToolbarButtons.GotoLast - 1;
            case 104:
              return (int)ToolbarButtons.GotoPrev - 1;
            case 105:
              return (int)ToolbarButtons.GotoNext - 1;
            case 108:
              return (int)ToolbarButtons.ZoomReset - 1;
            case 112:
              return (int)ToolbarButtons.PrintCurrentPage - 1;
            case 113:
              return (int)ToolbarButtons.PrintAllPages - 1;
            case 114:
              return (int)ToolbarButtons.Exit - 1;
            case 115:
              return (int)ToolbarButtons.SendTo - 1;
            case 116:
              return (int)ToolbarButtons.SaveAs - 1;
            case 117:
              return (int)ToolbarButtons.PrintToFax - 1;
            case 125:
              return (int)ToolbarButtons.ZoomCombo - 1;
            case 124:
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
      SendMessage(this.Handle, 1059u, 0, 0);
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
    public int GetActualButtonState(int buttonID) {
      if (this.ShowToolbar)
        return SendMessage(this.Handle, 1069u, buttonID, 0);
      else
        return -18;
    }

    public Boolean CanClose() {
      int nRes = SendMessage(this.Handle, 1032u, 0, 0);
      if (nRes == 1)
        return true;
      else
        return false;
    }

    public void SaveAs() {
      SendMessage(this.Handle, 1061u, 0, 0);
    }

    public void SendTo() {
      SendMessage(this.Handle, 1063u, 0, 0);
    }
    #endregion
  }
}
