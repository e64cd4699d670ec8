/*
 * Implements the ILLXObject callbacks that a host designer calls on a custom object, and turns the
 * useful ones into three events. FirstCreation raises CreateDesignerObject. Show wraps the paint
 * DC in a Graphics and raises DrawDesignerObject. Edit raises EditDesignerObject and then reports
 * back through the notification sink the host supplied in SetNtfySink. Per-object data lives in
 * the ObjectProperties dictionary: GetParameters and SetParameters write it to and read it from
 * the host's stream with BinaryFormatter, and Clone copies it into a fresh table. Many other
 * callbacks return fixed values or the COM E_NOTIMPL code, and event-argument classes and a typed
 * collection complete the file.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace evrilix.ListLabel11 {
  /// <summary>
  /// Provides an easy way to tailor your own list&lt;label&gt; designer objects.
  /// </summary>
  [ToolboxItemAttribute(false)]
  [System.Drawing.ToolboxBitmapAttribute(typeof(resfinder), "listlabel11unicode.ListLabel.bmp")]
  [DefaultPropertyAttribute("ObjectName")]
  [DefaultEventAttribute("DrawDesignerObject")]
  [DesignTimeVisibleAttribute(true)]
  [CLSCompliant(true)]
  public class DesignerObject : System.ComponentModel.Component, ILLXObject {
    /// <summary>
    /// GetIcon hands this icon's handle to the host, so it must be set before the host asks for it.
    /// </summary>
    System.Drawing.Icon m_Icon;
    /// <summary>
    /// Starts as a 12-point generic sans-serif font and is replaced whenever the host calls
    /// SetFont.
    /// </summary>
    System.Drawing.Font m_Font;
    private string m_ObjectName = String.Empty;
    private string m_Description = String.Empty;
    /// <summary>
    /// Persisted through GetParameters and SetParameters; the whole instance is replaced on a
    /// successful load and in each clone, so holders of an older reference stop seeing updates.
    /// </summary>
    internal System.Collections.IDictionary m_ObjectProperties = new System.Collections.Hashtable();

    /// <summary>
    /// Printer reference DC received through SetOption and passed with each paint DC to the
    /// Graphics built in Show; it stays zero until the host sends that option.
    /// </summary>
    IntPtr m_refhDC;
    /// <summary>
    /// Last language the host sent through SetOption, kept for subclasses to read.
    /// </summary>
    protected LlLanguage Language = 0;
    /// <summary>
    /// Assigned only by SetNtfySink; Edit calls through it, so that call must come first.
    /// </summary>
    protected ILlXObjectNtfySink m_NtfySink = null;

    public DesignerObject() {
      m_Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12, System.Drawing.GraphicsUnit.Point);
    }

    #region ILLXObject Implementation (general)

    int ILLXObject.SetLLJob(int hLLJob, int pLLBase) {
      return 0;
    }

    /// <summary>
    /// A null or empty ObjectName throws instead of returning an error code, so the name must be
    /// set before the host queries it; GetDescr and GetIcon follow the same pattern.
    /// </summary>
    int ILLXObject.GetName(out string pbsName) {
      if (ObjectName == null || ObjectName == string.Empty) {
        throw new System.NullReferenceException("ObjectName property can't be null nor empty");
      } else {
        pbsName = this.ObjectName;
        return 0;
      }
    }

    int ILLXObject.GetDescr(out string pbsDescr) {
      if (Description == null || Description == string.Empty) {
        throw new System.NullReferenceException("Description property can't be null nor empty");
      } else {
        pbsDescr = Description;
        return 0;
      }
    }

    /// <summary>
    /// Returns the Icon's own handle, so the Icon object must stay alive and undisposed for as long
    /// as the host uses that handle.
    /// </summary>
    int ILLXObject.GetIcon(out IntPtr phIcon) {
      if (Icon == null) {
        throw new System.NullReferenceException("Icon property can't be null");
      } else {
        phIcon = Icon.Handle;
        return 0;
      }
    }

    /// <summary>
    /// Every project type is reported as supported.
    /// </summary>
    int ILLXObject.IsProjectSupported(int nProjType, out bool pbSupported) {
      pbSupported = true;
      return 0;
    }

    /// <summary>
    /// Only Language and PrinterDC are stored; any other option is ignored and still answered with
    /// success.
    /// </summary>
    int ILLXObject.SetOption(int nOption, int nValue) {
      switch ((LlxObjectOptions)nOption) {
        case LlxObjectOptions.Language:
          Language = (LlLanguage)nValue;
          break;
        case LlxObjectOptions.PrinterDC:
          // The 32-bit option value is taken as the handle value of the printer DC.
          m_refhDC = new System.IntPtr(nValue);
          break;
        default:
          break;
      }
      return 0;
    }

    /// <summary>
    /// Reports the object as usable in table cells and on its own, as changing the DC, and as not
    /// wanting an export format; any unlisted option also yields 0.
    /// </summary>
    int ILLXObject.GetOption(int nOption, out int pnValue) {
      switch ((LlxObjectOptions)nOption) {
        case LlxObjectOptions.UsableInCell:
        case LlxObjectOptions.UsableAsObject:
          pnValue = 1;
          break;
        case LlxObjectOptions.ChangesDC:
          pnValue = 1;
          break;
        case LlxObjectOptions.WantsExportFormat:
          pnValue = 0;
          break;
        default:
          pnValue = 0;
          break;
      }
      return 0;
    }

    int ILLXObject.SetOptionString(string sOption, string sText) {
      return 0;
    }

    /// <summary>
    /// Both branches leave psText empty; only the mouse-move help string returns 1, and every other
    /// option returns 0.
    /// </summary>
    int ILLXObject.GetOptionString(string sOption, out string psText) {
      psText = string.Empty;

      if (sOption == "LL.MouseMove.HelpString") {
        return 1;
      } else {
        return 0;
      }
    }

    int ILLXObject.SetParameters(object pUnk) {
      try {
        ILlStream sourceStream = (ILlStream)pUnk;
        long position;
        // Rewinds to offset 0 so the dictionary is read from the start of the stream.
        sourceStream.Seek(0, 0, out position);
        LlMemoryStream reader = new LlMemoryStream(sourceStream);
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new DesignerObjectPropertiesBinder();
        // The field is assigned only after Deserialize succeeds, so on any failure the previous
        // dictionary stays in place and the method still returns 0.
        this.m_ObjectProperties = (System.Collections.IDictionary)formatter.Deserialize(reader);
      } catch {
        // could not deserialize the object properties, or they hold a type that is not allowed...
      }

      return 0;
    }

    /// <summary>
    /// Writes at the stream's current position without seeking; every key and value must be
    /// serializable, or Serialize throws out of this method.
    /// </summary>
    int ILLXObject.GetParameters(object pUnk) {
      LlMemoryStream writer = new LlMemoryStream((ILlStream)pUnk);
      BinaryFormatter formatter = new BinaryFormatter();
      formatter.Serialize(writer, this.m_ObjectProperties);

      return 0;
    }

    /// <summary>
    /// MemberwiseClone shares Font, Icon, sink, DC handle and event subscribers with the source;
    /// only the dictionary is rebuilt, holding the same key and value references, so adding keys to
    /// one object leaves the other unchanged while mutable values stay shared.
    /// </summary>
    int ILLXObject.Clone([MarshalAs(UnmanagedType.IUnknown)] out object ppNewObj) {
      ppNewObj = this.MemberwiseClone();
      DesignerObject newDesignerObject = ppNewObj as DesignerObject;
      if (newDesignerObject != null) {
        newDesignerObject.m_ObjectProperties = new System.Collections.Hashtable();
        foreach (object key in this.ObjectProperties.Keys) {
          newDesignerObject.ObjectProperties.Add(key, this.ObjectProperties[key]);
        }
      }
      return 0;
    }

    #endregion

    #region ILLXObject Implementation (main)

    int ILLXObject.FirstCreation(IntPtr hWndParent) {
      this.OnCreateDesignerObject(new CreateDesignerObjectEventArgs(hWndParent));
      return 0;
    }

    int ILLXObject.GetMinDimensionsSCM(bool bForNew, ref int ptMinSize) {
      // 0x80004001 is the COM E_NOTIMPL code; every stub below returns the same value.
      return unchecked((int)0x80004001);
    }

    /// <summary>
    /// The export, destination and selection arguments are ignored; the Graphics is disposed in
    /// finally even if a handler throws, so handlers must not keep it after the event.
    /// </summary>
    int ILLXObject.Show(IntPtr hDC, ref RECT prcPaint, IntPtr hExportProfJob, IntPtr hExportProfList, int nExportVerbosity, int nDestination, bool bSelected) {
      DrawDesignerObjectEventArgs e = new DrawDesignerObjectEventArgs(hDC, m_refhDC, (System.Drawing.Rectangle)prcPaint);
      try {
        this.OnDrawDesignerObject(e);
      } finally {
        e.Dispose();
      }
      return 0;
    }

    int ILLXObject.GetTrueRect(ref RECT prc) {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.GetErrorcode() {
      return 0;
    }

    #endregion

    #region ILLXObject Implementation (paging)

    /// <summary>
    /// The paging answers are fixed: AllowPageBreak and the three
    /// PrintUnfinished/Finished/PastFinished queries return 1, and the reset and waiting calls
    /// return 0.
    /// </summary>
    int ILLXObject.AllowPageBreak() {
      return 1;
    }

    int ILLXObject.ResetPrintState() {
      return 0;
    }

    int ILLXObject.ForceResetPrintState() {
      return 0;
    }

    int ILLXObject.PrintWaiting() {
      return 0;
    }

    int ILLXObject.PrintUnfinished() {
      return 1;
    }

    int ILLXObject.PrintFinished() {
      return 1;
    }

    int ILLXObject.PrintPastFinished() {
      return 1;
    }

    #endregion

    #region ILLXObject Implementation (user interaction)

    int ILLXObject.SetNtfySink(object pNtfySink) {
      this.m_NtfySink = (ILlXObjectNtfySink)pNtfySink;
      return 0;
    }

    /// <summary>
    /// The first UpdateView argument is 2 when the handler set HasChanged and 0 otherwise; with no
    /// sink set, this call fails.
    /// </summary>
    int ILLXObject.Edit(IntPtr hWnd, PointInt ptMouse) {
      EditDesignerObjectEventArgs e = new EditDesignerObjectEventArgs(hWnd);
      this.OnEditDesignerObject(e);
      this.m_NtfySink.UpdateView((e.HasChanged ? 2 : 0), true);
      return 0;
    }

    int ILLXObject.ClearEditPartInfo() {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.CanEditPart(PointInt ptMouse, IntPtr phMenu) {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.EditPart(IntPtr hWnd, PointInt ptMouse, int nMenuID) {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.CancelEditPart() {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.OnDragDrop([MarshalAs(UnmanagedType.IUnknown)] object pDataObj, Int32 grfKeyState, Int32 ptmouse, Int32 pdwEffect, Boolean bQuery) {
      return unchecked((int)0x80004001);
    }

    #endregion

    #region ILLXObject Implementation (font)

    int ILLXObject.IsSetFontSupported(out Boolean pbSupported) {
      pbSupported = true;
      return 0;
    }

    int ILLXObject.SetFont(IntPtr pLF, int nSize, IntPtr rgbColor) {
      // Builds the font from the LOGFONT the pointer refers to; nSize and rgbColor are not used.
      this.Font = System.Drawing.Font.FromLogFont(Marshal.PtrToStructure(pLF, typeof(LOGFONT)));
      return 0;
    }

    #endregion

    #region ILLXObject Implementation (WYSIWYG-event stubs)

    int ILLXObject.OnObject(IntPtr hDC, PointInt ptMouse) {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.InObject(IntPtr hDC, PointInt ptMouse) {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.CalcDistanceToFrame(IntPtr hDC, PointInt ptMouse, ref int pnDistance) {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.OnMouseMove(IntPtr hDC, PointInt ptMouse, ref IntPtr phCrs) {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.OnMouseLButton(IntPtr hDC, PointInt ptMouse, IntPtr hWnd) {
      return unchecked((int)0x80004001);
    }

    #endregion

    #region ILLXObject Implementation (Advanced)

    int ILLXObject.OnDeclareChartRow() {
      return unchecked((int)0x80004001);
    }

    int ILLXObject.CanCreateObjectFromType(int nLLType, string sVarName, [MarshalAs(UnmanagedType.LPStruct)] ref RECT prcCreate) {
      return unchecked((int)0x80004001);
    }

    #endregion

    #region Properties

    [Category("Designer")]
    [DefaultValueAttribute("")]
    [Description("Name of the designer object")]
    public string ObjectName {
      get { return this.m_ObjectName; }
      set { this.m_ObjectName = value; }
    }

    [DescriptionAttribute("Description of the designer object")]
    [DefaultValueAttribute("")]
    [Category("Designer")]
    public string Description {
      get { return this.m_Description; }
      set { this.m_Description = value; }
    }

    [DefaultValueAttribute(null)]
    [CategoryAttribute("Designer")]
    [Description("Icon for the designer object (16x16 pixels)")]
    public System.Drawing.Icon Icon {
      get { return this.m_Icon; }
      set { this.m_Icon = value; }
    }

    [DefaultValueAttribute(null)]
    [Description("Description of the designer object")]
    [Category("Designer")]
    public System.Drawing.Font Font {
      get { return this.m_Font; }
      set { this.m_Font = value; }
    }

    [Browsable(false)]
    public System.Collections.IDictionary ObjectProperties {
      get { return this.m_ObjectProperties; }
    }
    #endregion

    #region Events
    [Description("Allows to draw your custom designer object")]
    [Browsable(true)]
    public event DrawDesignerObjectHandler DrawDesignerObject;

    /// <summary>
    /// Raises the <see cref="DrawDesignerObject"/> event.
    /// </summary>
    /// <param name="e">A <see cref="DrawDesignerObjectEventArgs"/> that contains the event data.</param>
    protected virtual void OnDrawDesignerObject(DrawDesignerObjectEventArgs e) {
      // Raises the event only when at least one handler is attached; subclasses can override to
      // draw without subscribing.
      if (this.DrawDesignerObject != null)
        this.DrawDesignerObject(this, e);
    }

    [Description("Allows to edit your custom designer object")]
    [Browsable(true)]
    public event EditDesignerObjectHandler EditDesignerObject;

    /// <summary>
    /// Raises the <see cref="EditDesignerObject"/> event.
    /// </summary>
    /// <param name="e">A <see cref="EditDesignerObjectEventArgs"/> that contains the event data.</param>
    protected virtual void OnEditDesignerObject(EditDesignerObjectEventArgs e) {
      if (this.EditDesignerObject != null)
        this.EditDesignerObject(this, e);
    }

    [Description("Occurs if an object is firstly placed on the workspace")]
    [Browsable(true)]
    public event CreateDesignerObjectHandler CreateDesignerObject;

    /// <summary>
    /// Raises the <see cref="CreateDesignerObject"/> event.
    /// </summary>
    /// <param name="e">A <see cref="CreateDesignerObjectEventArgs"/> that contains the event data.</param>
    protected virtual void OnCreateDesignerObject(CreateDesignerObjectEventArgs e) {
      if (this.CreateDesignerObject != null)
        this.CreateDesignerObject(this, e);
    }
    #endregion
  }

  /// <summary>
  /// Creates the Graphics in its constructor and releases it in Dispose, which Show calls once the
  /// handlers return.
  /// </summary>
  public class DrawDesignerObjectEventArgs : EventArgs, IDisposable {
    private System.Drawing.Graphics _Graphics;
    private System.Drawing.Rectangle _ClipRectangle;

    public DrawDesignerObjectEventArgs(System.IntPtr hDC, System.IntPtr refhDC, System.Drawing.Rectangle clipRectangle) {
      this._ClipRectangle = clipRectangle;
      // The Graphics comes from the paint DC together with the printer reference DC and is limited
      // to the clip rectangle.
      this._Graphics = GDIPlusHelper.GetGraphicsFromhDC(hDC, refhDC, clipRectangle);
    }

    public void Dispose() {
      this._Graphics.Dispose();
    }

    public System.Drawing.Graphics Graphics {
      get { return this._Graphics; }
    }

    public System.Drawing.Rectangle ClipRectangle {
      get { return this._ClipRectangle; }
    }
  }

  public class EditDesignerObjectEventArgs : EventArgs {
    private IntPtr _hWnd;
    private bool _HasChanged;

    public EditDesignerObjectEventArgs(IntPtr hWnd) {
      this._hWnd = hWnd;
    }

    /// <summary>
    /// Each read wraps the window handle in a new DesignerWindow, so handlers can parent dialogs to
    /// the designer.
    /// </summary>
    public IWin32Window DesignerWindow {
      get { return new DesignerWindow(this._hWnd); }
    }

    /// <summary>
    /// A handler sets this to true so that Edit passes 2 instead of 0 to UpdateView.
    /// </summary>
    public bool HasChanged {
      get { return this._HasChanged; }
      set { this._HasChanged = value; }
    }
  }

  public class CreateDesignerObjectEventArgs : EventArgs {
    private IntPtr _hWnd;

    public CreateDesignerObjectEventArgs(IntPtr hWnd) {
      this._hWnd = hWnd;
    }

    public IWin32Window DesignerWindow {
      get { return new DesignerWindow(this._hWnd); }
    }
  }

  /// <summary>
  /// Represents a collection of <see cref="DesignerObject"/> instances.
  /// </summary>
  public class DesignerObjectCollection : System.Collections.CollectionBase {
    /// <summary>
    /// Reads cast the stored item to DesignerObject.
    /// </summary>
    public DesignerObject this[int index] {
      get { return ((DesignerObject)(base.List[index])); }
      set { base.List[index] = value; }
    }

    public int Add(DesignerObject value) {
      return base.List.Add(value);
    }

    /// <summary>
    /// Adds items one at a time through Add, so each goes through the same path as a single insert;
    /// a null array throws on Length.
    /// </summary>
    public void AddRange(DesignerObject[] value) {
      for (int i = 0; (i < value.Length); i = (i + 1)) {
        this.Add(value[i]);
      }
    }

    public void AddRange(DesignerObjectCollection value) {
      for (int i = 0; (i < value.Count); i = (i + 1)) {
        this.Add(value[i]);
      }
    }

    public bool Contains(DesignerObject value) {
      return base.List.Contains(value);
    }

    /// <summary>
    /// Uses the base ICollection.CopyTo, which fills the array starting at index.
    /// </summary>
    public void CopyTo(DesignerObject[] array, int index) {
      ((System.Collections.ICollection)(this)).CopyTo(array, index);
    }

    public int IndexOf(DesignerObject value) {
      return base.List.IndexOf(value);
    }

    public void Insert(int index, DesignerObject value) {
      base.List.Insert(index, value);
    }

    /// <summary>
    /// Returns an enumerator that can iterate through a
    /// <see cref="DesignerObjectCollection"/> instance.
    /// </summary>
    /// <returns>
    /// An <see cref="DesignerObjectCollection.DesignerObjectEnumerator"/> for
    /// a <see cref="DesignerObjectCollection"/> instance.
    /// </returns>
    public DesignerObjectEnumerator GetEnumerator() {
      return new DesignerObjectEnumerator(this);
    }

    public void Remove(DesignerObject value) {
      base.List.Remove(value);
    }

    /// <summary>
    /// Enumerator
    /// </summary>
    public class DesignerObjectEnumerator : object, System.Collections.IEnumerator {
      private System.Collections.IEnumerator baseEnumerator;
      private System.Collections.IEnumerable temp;

      /// <summary>
      /// Wraps the base list's enumerator; the typed Current casts each item to DesignerObject.
      /// </summary>
      public DesignerObjectEnumerator(DesignerObjectCollection mappings) {
        this.temp = ((System.Collections.IEnumerable)(mappings));
        this.baseEnumerator = temp.GetEnumerator();
      }

      public DesignerObject Current {
        get { return ((DesignerObject)(this.baseEnumerator.Current)); }
      }

      object System.Collections.IEnumerator.Current {
        get { return baseEnumerator.Current; }
      }

      /// <summary>
      /// The public and explicit MoveNext and Reset members both forward to the same base
      /// enumerator, so either view advances or resets the same position.
      /// </summary>
      public bool MoveNext() {
        return this.baseEnumerator.MoveNext();
      }

      bool System.Collections.IEnumerator.MoveNext() {
        return this.baseEnumerator.MoveNext();
      }

      public void Reset() {
        this.baseEnumerator.Reset();
      }

      void System.Collections.IEnumerator.Reset() {
        this.baseEnumerator.Reset();
      }
    }
  }
}
