/*
 * Connects a host report designer to .NET code: the host calls ILLXObject members, and the create,
 * draw and edit calls are forwarded to events that user code handles. Values the host passes in
 * are stored in fields that later calls use. The reference DC set through SetOption goes to Show,
 * and the notify sink set by SetNtfySink is used by Edit, so SetNtfySink has to come before Edit.
 * User data lives in the ObjectProperties dictionary, which is written to and read from host
 * streams with a BinaryFormatter and copied into a new table when the host clones the object. Many
 * interface members simply return a fixed value or the unsupported code, and a typed collection
 * holds several objects.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

namespace evrilix.ListLabel11
{
	#region Designer object
	/// <summary>
	/// Derives from Component so it can sit on a design surface. ToolboxItem(false) keeps it out of
	/// the toolbox while DesignTimeVisible(true) keeps it shown.
	/// </summary>
	[CLSCompliant(true)]
	[ToolboxItem(false), DefaultEvent("DrawDesignerObject"), DefaultProperty("ObjectName"), ToolboxBitmap(typeof(resfinder), "listlabel11.ListLabel.bmp"), DesignTimeVisible(true)]
    public class DesignerObject : Component, ILLXObject
    {

        #region Member variables
        
		/// <summary>
		/// An empty default means GetName throws until a name is assigned; GetDescr behaves the
		/// same way for m_Description.
		/// </summary>
		private string m_ObjectName = string.Empty;
		private string m_Description = string.Empty;
        /// <summary>
        /// Stays null until assigned, and GetIcon throws while it is null.
        /// </summary>
        private Icon m_Icon;
        private Font m_Font;
        /// <summary>
        /// Holds the values saved with the object. SetParameters and Clone replace the whole table,
        /// so a reference obtained earlier through ObjectProperties may end up pointing at a table
        /// that is no longer used.
        /// </summary>
        internal IDictionary m_ObjectProperties = new Hashtable();
		
		/// <summary>
		/// Zero until the host sends the PrinterDC option. Show passes it, together with the paint
		/// DC, into the draw arguments.
		/// </summary>
		private nint m_refhDC;
		/// <summary>
		/// Backing delegates for the explicit event accessors further down; the On* methods invoke
		/// them.
		/// </summary>
		private DrawDesignerObjectHandler DrawDesignerObject_ev;
		private EditDesignerObjectHandler EditDesignerObject_ev;
		private CreateDesignerObjectHandler CreateDesignerObject_ev;

		#endregion

		#region Constructor
		public DesignerObject()
		{
            // A 12 point generic sans serif font means Font is not null even before the host calls
            // SetFont.
            m_Font = new Font(FontFamily.GenericSansSerif, 12, GraphicsUnit.Point);
		}
		#endregion

		#region ILLXObject

		/// <summary>
		/// The job handle and base pointer are ignored, and success is reported.
		/// </summary>
		int ILLXObject.SetLLJob(int hLLJob, int pLLBase)
		{
			return 0;
		}

		int ILLXObject.GetName(out string pbsName)
		{
			// Both null and empty are rejected, and the host receives an exception instead of an
			// error code.
			if (ObjectName == null || ObjectName == string.Empty) 
			{
				throw new NullReferenceException("ObjectName property can't be null nor empty");
			}
			pbsName = ObjectName;
			return 0;
		}

		int ILLXObject.GetDescr(out string pbsDescr)
		{
			if (Description == null || Description == string.Empty)
			{
				throw new NullReferenceException("Description property can't be null nor empty");
			}
			pbsDescr = Description;
			return 0;
		}

		int ILLXObject.GetIcon(out nint phIcon)
		{
			if (Icon == null) 
			{
				throw new NullReferenceException("Icon property can't be null");
			}
			// Passes on the handle owned by the Icon object, so that Icon has to stay assigned
			// while the host uses it.
			phIcon = Icon.Handle;
			return 0;
		}

		int ILLXObject.IsProjectSupported(int nProjType, out bool pbSupported)
        {
			// Every project type, whatever nProjType holds, is accepted.
			pbSupported = true ;
			return 0;
		}

        /// <summary>
        /// Assigned by SetNtfySink and used by Edit to report changes to the host.
        /// </summary>
        protected ILlXObjectNtfySink m_NtfySink;
        protected LlLanguage Language;

        /// <summary>
        /// Only the language and printer DC options are stored. Any other option is ignored, and 0
        /// is returned in every case.
        /// </summary>
        int ILLXObject.SetOption(int nOption, int nValue)
		{
			switch ((LlxObjectOptions) nOption)
			{
				case LlxObjectOptions.Language:
					Language = (LlLanguage) nValue;
					break;
				//Retrieve the DC for ourselves
				case LlxObjectOptions.PrinterDC:
					// The int handle value widens to nint implicitly.
					m_refhDC = nValue;
				break;
			}
			return 0;
		}

		/// <summary>
		/// Answers 1 for usable in cell, usable as object and changes DC. Export format and every
		/// unlisted option answer 0.
		/// </summary>
		int ILLXObject.GetOption(int nOption, out int pnValue)
		{
			switch ((LlxObjectOptions) nOption)
			{
				//We support both cell and object area
				case LlxObjectOptions.UsableInCell:
				case LlxObjectOptions.UsableAsObject:
					pnValue = 1;
					break;
				//We need a DC to do our calculation
				case LlxObjectOptions.ChangesDC:
					pnValue = 1;
					break;
				//No special export format support
				case LlxObjectOptions.WantsExportFormat:
					pnValue = 0;
					break;
				default:
					pnValue = 0;
					break;
			}
			return 0;
		}

		int ILLXObject.SetOptionString(string sOption, string sText)
		{
			return 0;
		}

		/// <summary>
		/// Only "LL.MouseMove.HelpString" returns 1, and it comes with an empty text. Every other
		/// option returns 0 with an empty text.
		/// </summary>
		int ILLXObject.GetOptionString(string sOption, out string psText)
		{
			psText = string.Empty;
			if (sOption == "LL.MouseMove.HelpString")
				return 1;
			return 0;
		}

		int ILLXObject.SetParameters(object pUnk)
		{
			// Any exception from the cast, the seek or deserialization is swallowed. The method
			// still returns 0, and m_ObjectProperties keeps its previous table.
			try
			{
				//Get Stream
                ILlStream Stream = (ILlStream)pUnk;
				long l;
				// Moves the host stream to offset 0 before reading, so the formatter starts from
				// the stream's beginning.
				Stream.Seek(0,0, out l);
                //Create a MemoryStream to deserialize
                LlMemoryStream memoStream = new LlMemoryStream(Stream);
                // Construct a BinaryFormatter and use it
                // to deserialize the data to the stream; the binder lets only plain values through.
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder must be set before Deserialize runs, because it applies to every type
                // resolved while reading.
                formatter.Binder = new DesignerObjectPropertiesBinder();
                // The cast assumes the stream holds a dictionary. Anything else throws into the
                // empty catch.
                m_ObjectProperties = (IDictionary)formatter.Deserialize(memoStream);
			}
			catch
			{
			}
			return 0;
		}

        /// <summary>
        /// Unlike SetParameters, this neither seeks nor catches exceptions, so a failure while
        /// writing reaches the caller.
        /// </summary>
        int ILLXObject.GetParameters(object pUnk)
        {
            // Create a MemoryStream to serialize
            LlMemoryStream memoStream = new LlMemoryStream((ILlStream)pUnk);
            // Construct a BinaryFormatter and use it
            // to serialize the data to the stream.
            BinaryFormatter formatter = new BinaryFormatter();
            // Serialize the hashtable to the stream passed in
            formatter.Serialize(memoStream, ObjectProperties);
            return 0;
        }

		int ILLXObject.Clone([MarshalAs(UnmanagedType.IUnknown)] out object ppNewObj)
		{
			// MemberwiseClone copies fields shallowly. The clone shares the icon, font, sink and
			// event handlers, and only the dictionary is rebuilt below.
			ppNewObj = MemberwiseClone();
			DesignerObject newDesignerObject = ppNewObj as DesignerObject ;
			if (newDesignerObject != null) 
			{
				// A fresh table keeps later changes to either object's keys from affecting the
				// other. The values themselves are not copied. For example, two entries give a new
				// table with two entries that reference the same two value objects.
				newDesignerObject.m_ObjectProperties = new Hashtable();
				foreach (object key in ObjectProperties.Keys)
				{
					newDesignerObject.ObjectProperties.Add(key, ObjectProperties[key]);
				}
			}
			return 0;            
		}

		int ILLXObject.FirstCreation(nint hWndParent)
        {
            // Gives CreateDesignerObject handlers the host's parent window, for example to own a
            // setup dialog.
            OnCreateDesignerObject(new CreateDesignerObjectEventArgs(hWndParent));
            return 0;
		}

		int ILLXObject.GetMinDimensionsSCM(bool bForNew, ref int ptMinSize)
		{
			// Returning this code tells the host that minimum dimensions are not supported; the
			// same code is used by the other unsupported members.
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

        int ILLXObject.Show(nint hDC, ref RECT prcPaint, nint hExportProfJob, nint hExportProfList,
                            int nExportVerbosity, int nDestination, bool bSelected)
		{
            // Only the paint DC, the stored reference DC and the paint rectangle are used. The
            // export, destination and selection parameters are not read.
            DrawDesignerObjectEventArgs e = new DrawDesignerObjectEventArgs(hDC, m_refhDC, (Rectangle)prcPaint);
            try
            {
                OnDrawDesignerObject(e);
            }
            finally
            {
                // Runs even if a handler throws. Disposing releases the Graphics, so handlers must
                // not keep e.Graphics after the event.
                e.Dispose();
            }
            return 0;
		}

		int ILLXObject.GetTrueRect(ref RECT prc)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.GetErrorcode()
		{
			return 0;
		}

		int ILLXObject.AllowPageBreak()
		{
			// Page breaks are always allowed. The print-state queries that follow report 1 for
			// unfinished, finished and past finished, and 0 for waiting and the resets.
			return 1;
		}

		int ILLXObject.ResetPrintState()
		{
			return 0;
		}

		int ILLXObject.ForceResetPrintState()
		{
			return 0;
		}

		int ILLXObject.PrintWaiting()
		{
			return 0;
		}

		int ILLXObject.PrintUnfinished()
		{
			return 1;
		}

		int ILLXObject.PrintFinished()
		{
			return 1;
		}

		int ILLXObject.PrintPastFinished()
		{
			return 1;
		}

		int ILLXObject.SetNtfySink(object pNtfySink)
		{
            // If the host passes an object of another type, the cast throws an
            // InvalidCastException.
            m_NtfySink = (ILlXObjectNtfySink)pNtfySink;
            return 0;
		}

		int ILLXObject.Edit(nint hWnd, PointInt ptMouse)
		{
            EditDesignerObjectEventArgs e = new EditDesignerObjectEventArgs(hWnd);
            OnEditDesignerObject(e);
            // A handler that set HasChanged to true leads to UpdateView(2, true). Otherwise the
            // call is UpdateView(0, true).
            m_NtfySink.UpdateView(((e.HasChanged) ? 2 : 0), true);
            return 0;
		}

		int ILLXObject.ClearEditPartInfo()
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.CanEditPart(PointInt ptMouse, nint phMenu)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.EditPart(nint hWnd, PointInt ptMouse, int nMenuID)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.CancelEditPart()
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.OnDragDrop([MarshalAs(UnmanagedType.IUnknown), In] object pDataObj, int grfKeyState, int p, int pdwEffect, bool bQuery)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.IsSetFontSupported(out bool pbSupported)
		{
			// Font changes are accepted, and SetFont applies them.
			pbSupported = true;
			return 0;
		}

		int ILLXObject.SetFont(nint pLF, int nSize, nint rgbColor)
		{            
            // Builds the font only from the LOGFONT at pLF. nSize and rgbColor are not read.
            Font = Font.FromLogFont(Marshal.PtrToStructure(pLF, typeof(LOGFONT)));
            return 0;
		}

		int ILLXObject.OnObject(nint hDC, PointInt ptMouse)
		{
            return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
        }

		int ILLXObject.InObject(nint hDC, PointInt ptMouse)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.CalcDistanceToFrame(nint hDC, PointInt ptMouse, ref int pnDistance)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.OnMouseMove(nint hDC, PointInt ptMouse, ref nint phCrs)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.OnMouseLButton(nint hDC, PointInt ptMouse, nint hWnd)
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.OnDeclareChartRow()
		{
			return unchecked((int)0x800401B1); //WINERR_OBJECTNOTSUPPORTED
		}

		int ILLXObject.CanCreateObjectFromType(int nLLType, string sVarName, [MarshalAs(UnmanagedType.LPStruct), In] ref RECT prcCreate)
		{
			// This is the same unsupported code as the other members, written in lowercase hex.
			return unchecked((int)0x800401b1);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The ObjectName and Description setters do not validate, so an empty value is accepted
		/// here and only rejected later by GetName or GetDescr.
		/// </summary>
		[DefaultValue(""), Description("Name of the designer object"), Category("Designer")]
		public string ObjectName
		{
			get
			{
				return m_ObjectName;
			}
			set
			{
				m_ObjectName = value;
			}
		}

		[DefaultValue(""), Description("Description of the designer object"), Category("Designer")]
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}

		/// <summary>
		/// The 16x16 size is only described; no size check is made here.
		/// </summary>
		[DefaultValue(null), Description("Icon for the designer object (16x16 pixels)"), Category("Designer")]
		public Icon Icon
		{
			get
			{
				return m_Icon;
			}
			set
			{
				m_Icon = value;
			}
		}

        [DefaultValue(null), Description("Description of the designer object"), Category("Designer")]
        public Font Font
        {
            get
            {
                return m_Font;
            }
            set
            {
                m_Font = value;
            }
        }

		/// <summary>
		/// Returns the live table rather than a copy, so entries added by callers are exactly what
		/// GetParameters writes.
		/// </summary>
		[Browsable(false)]
		public IDictionary ObjectProperties
		{
			get
			{
				return m_ObjectProperties ;
			}
		}

		#endregion

		#region Events
		[Browsable(true), Description("Allows to draw your custom designer object")]
		public event DrawDesignerObjectHandler DrawDesignerObject
		{
			// Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
			// handler from the combined delegate.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				DrawDesignerObject_ev += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				DrawDesignerObject_ev -= value;
			}
		}

		/// <summary>
		/// Does nothing when no handler is attached. Subclasses can override it to draw without
		/// subscribing.
		/// </summary>
		protected virtual void OnDrawDesignerObject(DrawDesignerObjectEventArgs e)
		{
			if (DrawDesignerObject_ev != null)
				DrawDesignerObject_ev(this, e);
		}

		[Browsable(true), Description("Allows to edit your custom designer object")]
		public event EditDesignerObjectHandler EditDesignerObject
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				EditDesignerObject_ev += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				EditDesignerObject_ev -= value;
			}
		}

		protected virtual void OnEditDesignerObject(EditDesignerObjectEventArgs e)
		{
			if (EditDesignerObject_ev != null)
				EditDesignerObject_ev(this, e);
		}

		[Browsable(true), Description("Occurs if an object is firstly placed on the workspace")]
		public event CreateDesignerObjectHandler CreateDesignerObject
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				CreateDesignerObject_ev += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				CreateDesignerObject_ev -= value;
			}
		}

		protected virtual void OnCreateDesignerObject(CreateDesignerObjectEventArgs e)
		{
			if (CreateDesignerObject_ev != null)
				CreateDesignerObject_ev(this, e);
		}
		#endregion
	}
	#endregion

	#region Event Arguments

	#region DrawDesignerObjectEventArgs
	/// <summary>
	/// Owns a Graphics built from the paint DC, the reference DC and the clip rectangle.
	/// DesignerObject.Show disposes it right after raising the event.
	/// </summary>
	public class DrawDesignerObjectEventArgs : EventArgs, IDisposable
    {
        #region Private Variables
        
		Graphics _Graphics;
        Rectangle _ClipRectangle;

        #endregion

        #region Constructor

		public DrawDesignerObjectEventArgs(nint hDC, nint refhDC, Rectangle clipRectangle)
        {
            _ClipRectangle = clipRectangle;
            // The Graphics is created once, in the constructor, so every handler of one draw call
            // shares the same instance.
            _Graphics = GDIPlusHelper.GetGraphicsFromhDC(hDC, refhDC, clipRectangle);
        }
        #endregion

        #region Methods	

		public void Dispose()
		{
			_Graphics.Dispose();
		}
        #endregion

        #region Properties

        public Graphics Graphics
        {
            get
            {
                return _Graphics;
            }
        }


        public Rectangle ClipRectangle 
        {
            get
            {
                return _ClipRectangle;
            }
        }

        #endregion

    }

	#endregion

	#region EditDesignerObjectEventArgs
	/// <summary>
	/// HasChanged starts false. An edit handler sets it to make Edit report a change to the host.
	/// </summary>
	public class EditDesignerObjectEventArgs : EventArgs
	{
        #region Private Variables
        
		nint _hWnd;
		bool _HasChanged;

        #endregion

        #region Constructor

		public EditDesignerObjectEventArgs(nint hWnd)
        {
			_hWnd = hWnd;
		}
        #endregion

        #region Methods	

		#endregion

        #region Properties

        public System.Windows.Forms.IWin32Window DesignerWindow
        {
            get
            {
                // Each read creates a new wrapper around the same window handle, usable as the
                // owner of a dialog.
                return new DesignerWindow(_hWnd);
            }
        }


		public bool HasChanged 
        {
            get
            {
                return _HasChanged;
            }
			set
			{
				_HasChanged = value;
			}
        }
        #endregion

	}
	#endregion

	#region CreateDesignerObjectEventArgs
	/// <summary>
	/// Carries the parent window that FirstCreation receives from the host.
	/// </summary>
	public class CreateDesignerObjectEventArgs : EventArgs
	{
        #region Private Variables
        
		nint _hWnd;

        #endregion

        #region Constructor

		public CreateDesignerObjectEventArgs(nint hWnd)
        {
			_hWnd = hWnd;
		}
        #endregion

        #region Methods	

		#endregion

        #region Properties

        public System.Windows.Forms.IWin32Window DesignerWindow
        {
            get
            {
                return new DesignerWindow(_hWnd);
            }
        }	
        #endregion

	}

	#endregion

	#endregion

	#region Collections
	/// <summary>
	/// Typed wrapper over CollectionBase. Each typed member casts to or from DesignerObject around
	/// the base list.
	/// </summary>
	public class DesignerObjectCollection : CollectionBase
	{
		#region Add, Contains, CopyTo, IndexOf, Insert, Remove
		public int Add(DesignerObject value)
		{
			// Returns the index at which the object was stored.
			return base.List.Add(value);
		}

		public void AddRange(DesignerObject[] value)
		{
			// Adds the elements in array order, so their indexes follow that order.
			for(int i=0; i<value.Length; i++)
			{
				Add(value[i]);
			}
		}

		public void AddRange(DesignerObjectCollection value)
		{
			for(int i = 0; i < value.Count; i ++)
			{
				Add(value[i]);
			}
		}

		public bool Contains(DesignerObject value)
		{
			return base.List.Contains(value);
		}

		public void CopyTo(DesignerObject[] array, int index)
		{
			base.List.CopyTo(array, index);
		}

		public int IndexOf(DesignerObject value)
		{
			return base.List.IndexOf(value);
		}

		public void Insert(int index, DesignerObject value)
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Hides the base enumerator so that foreach over this collection yields DesignerObject
		/// items.
		/// </summary>
		public new DesignerObjectEnumerator GetEnumerator()
		{
			return new DesignerObjectEnumerator(this);
		}

		public void Remove(DesignerObject value)
		{
			base.List.Remove(value);
		}

		#endregion

		public DesignerObject this[int index]
		{
			get
			{
				// The cast assumes every stored item is a DesignerObject.
				return ((DesignerObject)(base.List[index]));
			}
			set
			{
				base.List[index] = value;
			}
		}

		#region Enumerator

		/// <summary>
		/// Forwards every call to the base list's enumerator; only Current adds a typed cast.
		/// </summary>
		public class DesignerObjectEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			public DesignerObjectEnumerator(DesignerObjectCollection mappings)
			{
				// Keeps the collection the enumerator was created from in temp.
				this.temp = mappings;
				this.baseEnumerator = temp.GetEnumerator();
			}

			public DesignerObject Current
			{
				get
				{
					return ((DesignerObject)(baseEnumerator.Current));
				}
			}

			object System.Collections.IEnumerator.Current 
			{
				get
				{
					return(baseEnumerator.Current);
				}
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// The explicit interface members call the same base methods as the public ones.
			/// </summary>
			bool System.Collections.IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

			void System.Collections.IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}

		#endregion
	}


	#endregion
}
