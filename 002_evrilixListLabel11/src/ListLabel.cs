using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using evrilix.ListLabel11.Design;
using Microsoft.Win32;
using System.Web;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Threading;
using System.Globalization;
using System.Security;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// The component wrapper class for the List &amp; Label control.
	/// </summary>
	[System.ComponentModel.DefaultEvent("DefineFields")]
	[ToolboxBitmap(typeof(resfinder), "listlabel11.ListLabel.bmp")]
	[DesignTimeVisibleAttribute(true)]
	[Designer(typeof(ListLabelDesigner))]
	[CLSCompliant(true)]
	[DesignerCategoryAttribute("Component")]
	[ToolboxItem(true)]
	[DefaultProperty("DataSource")]
	public class ListLabel : System.ComponentModel.Component, IDesignerFunctionEnumeration, IDesignerObjectEnumeration
	{
		/// <summary>
		/// Category attribute whose display names are German when the current UI language is DEU;
		/// for every other language, or any category not listed, it returns null and the base class
		/// shows the English category name unchanged.
		/// </summary>
		protected class LlCategoryAttribute : CategoryAttribute
		{
			public LlCategoryAttribute(string category) : base(category)
			{
			}

			protected override string GetLocalizedString(string value)
			{
				string lang = System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName;
				if (lang == "DEU")
				{
					switch (value)
					{
						case CategoryPrintDesign:
							return "Print & Design Methoden";
						case CategoryDesigner:
							// The designer category keeps its English name in German as well.
							return CategoryDesigner;
						case CategoryPreview:
							return "Vorschau";
						case CategoryPrint:
							return "Druck";
						case CategoryRepres:
							return "Ersetzungscodes";
						case CategoryConfigurations:
							return "Konfigurationen";
						case CategoryData:
							return "Daten";
					}
					return null;
				}
				return null;
			}

		}

		private const string CategoryPrintDesign = "Print & Design methods";
		private const string CategoryDesigner = "Designer";
		private const string CategoryPreview = "Preview";
		private const string CategoryPrint = "Print";
		private const string CategoryRepres = "Representation Codes";
		private const string CategoryConfigurations = "Configurations";
		private const string CategoryData = "Data";

		/// <summary>
		/// OBJ_ENHMETAFILE in DRAWOBJECT.lpcsData.
		/// </summary>
		protected const int OBJ_ENHMETAFILE = 13;// OBJ_ENHMETAFILE in DRAWOBJECT.lpcsData.
		/// <summary>
		/// OBJ_BITMAP in DRAWOBJECT.lpcsData.
		/// </summary>
		protected const int OBJ_BITMAP = 7;// OBJ_BITMAP in DRAWOBJECT.lpcsData.

		/// <summary>
		/// Retrieves the handle of the active window.
		/// </summary>
		[DllImport("user32", EntryPoint = "GetActiveWindow", ExactSpelling = true)] 
		[SuppressUnmanagedCodeSecurity]
		private static extern int GetActiveWindow();

		// used to access the core functionality of list & label.
		/// <summary>
		/// The internal List &amp; Label callback handler.
		/// </summary>
		protected LlCallbackHandler m_cb;
		private bool m_EnableCallbacks;
		internal Hashtable UserObjects = new Hashtable();
		internal Hashtable UserObjectsDialogs = new Hashtable();
		private object m_PreviewControl;

		private DesignerFunctionCollection m_DesignerFunctions;
		private DesignerObjectCollection m_DesignerObjects;

		private FieldCollection m_Fields;
		private VariableCollection m_Variables;
		private ChartFieldCollection m_ChartFields;

		/// <summary>
		/// The List &amp; Label core object.
		/// </summary>
		protected LlCore m_Core;
		private bool IsAutoDefineMode;
		private object m_DataSource;
		private string m_DataMember = string.Empty;
		private string m_AutoDesignerFile = string.Empty;

		////// Events
		#region Events

		// Datacontrol - AutoEvents
		/// <summary>
		/// Occurs when a field is declared to List &amp; Label the databound mode. The parameters are supplied By Reference so that they could be modified.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("This event will be called when a field is declared to List & Label the databound mode. The parameters are supplied By Reference so that they could be modified.")]
		public event AutoDefineElementHandler AutoDefineField;

		/// <summary>
		/// Occurs when a variable is declared to List &amp; Label the databound mode. The parameters are supplied By Reference so that they could be modified.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("This event will be called when a variable is declared to List & Label the databound mode. The parameters are supplied By Reference so that they could be modified.")]
		public event AutoDefineElementHandler AutoDefineVariable;

		/// <summary>
		/// Occurs when a new table line is about to begin in the databound mode.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Will be called when a new table line is about to begin in the databound mode. Useful to define additional fields that could even be virtual (not from the database).")]
		public event AutoDefineNewLineHandler AutoDefineNewLine;

		/// <summary>
		/// Occurs when a new page is about to begin in the databound mode.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Will be called when a new page is about to begin in the databound mode. Useful to define additional variables that could even be virtual (not from the database).")]
		public event AutoDefineNewPageHandler AutoDefineNewPage;

		/// <summary>
		/// Occurs when a table is declared in the databound mode.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Will be called when a sort order is declared in the databound mode. Useful to suppress the table or give it an alternative name.")]
		public event AutoDefineDataItemHandler AutoDefineTable;

		/// <summary>
		/// Occurs when a sort order is declared in the databound mode.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Will be called when a sort order is declared in the databound mode. Useful to suppress the sort order or give it an alternative name.")]
		public event AutoDefineDataItemHandler AutoDefineTableSortOrder;

		/// <summary>
		/// Occurs when a data relation is declared in the databound mode.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Will be called when a data relation is declared in the databound mode. Useful to suppress the relation or give it an alternative name.")]
		public event AutoDefineDataItemHandler AutoDefineTableRelation;


		/// <summary>
		///  Occurs if List &amp; Label needs variable definitions.
		/// </summary>
		[LlCategoryAttribute(CategoryPrintDesign), DescriptionAttribute("This event is called by the methods Print or Design. All variables should be defined here.")]
		public event DefineVariablesHandler DefineVariables;

		/// <summary>
		///  Occurs if List &amp; Label needs field definitions.
		/// </summary>
		[LlCategoryAttribute(CategoryPrintDesign), DescriptionAttribute("This event is called by the methods Print or Design for list typed projects. All fields should be defined here.")]
		public event DefineFieldsHandler DefineFields;

		/// <summary>
		/// This event is called after the print job has been started, to allow print options to be set.
		/// </summary>
		[LlCategoryAttribute(CategoryPrintDesign), DescriptionAttribute("This event is called by the methods Print or Design for allowing any Options to be set after LlPrint[WithBox]Start.")]
		public event DefinePrintOptionsHandler DefinePrintOptions;

		/// <summary>
		/// This event is called by List &amp; Label if help is requested.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("This event can be used to provide an external help system.")]
		public event ShowHelpHandler ShowHelp;

		/// <summary>
		/// This event is called whenever List &amp; Label changes a menu.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("This event can be used by the application to control which menu items and buttons are available in the designer. The event is called when List & Label changes a menu, i.e. more often than CmndModifyMenu.")]
		public event EnableMenuHandler EnableMenu;

		/// <summary>
		/// This event is called by List &amp; Label when it creates a menu.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("This event can be used by the application to disable menu items and toolbar buttons. It is called whenever List & Label creates a menu.")]
		public event ModifyMenuHandler ModifyMenu;

		/// <summary>
		/// This event is called by List &amp; Label when a menu item in the designer is selected.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("This event is triggered, if a menu item or toolbar button was clicked in the designer.")]
		public event SelectMenuHandler SelectMenu;

		/// <summary>
		/// This event is called by List &amp; Label to change/ modify the toolbar buttons in the real data preview toolbar.
		/// </summary>
		[LlCategoryAttribute(CategoryPreview), DescriptionAttribute("This event is used to query the status of the toolbar buttons in the real data preview.")]
		public event ViewerButtonStateHandler ViewerButtonState;

		/// <summary>
		/// This event is called by List &amp; Label if a button was clicked in the real data preview.
		/// </summary>
		[LlCategoryAttribute(CategoryPreview), DescriptionAttribute("This event is called by List & Label if a button was clicked in the real-data-preview.")]
		public event ViewerButtonClickedHandler ViewerButtonClicked;
		
		/// <summary>
		/// This event is called by List &amp; Label to display a help text for the variable expression dialog or the column names dialog.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("This event can be used by the application to provide description texts for a variable or field.")]
		public event VariableHelpTextHandler VariableHelpText;

		/// <summary>
		/// This event is called if an expression error was detected.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event is called if an expression error was detected within a project.")]
		public event ExpressionErrorHandler ExpressionError;

		/// <summary>
		/// This event is called if the last record passed to the "LlPrint..."-methods did not match the filter condition.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event is called if the last record passed to List & Label was not printed because it did not match the filter condition.")]
		public event FailsFilterHandler FailsFilter;

		/// <summary>
		/// This event is called at the beginning of a print with a standard printer DC.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event allows the host application to modify the printer DC.")]
		public event ChangeDCPropertiesCreateHandler ChangeDCPropertiesCreate;

		/// <summary>
		/// This event is called at the beginning of each printpage with a standard printer DC.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event allows the host application to modify the printer DC.")]
		public event ChangeDCPropertiesPageHandler ChangeDCPropertiesPage;
		
		/// <summary>
		/// This event is called at the beginning of each printjob with a standard printer DC.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event allows the host application to modify the printer DC.")]
		public event ChangeDCPropertiesDocHandler ChangeDCPropertiesDoc;

		/// <summary>
		/// This event is called by List &amp; Label to inform the host application about time consuming operations.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("A message from List & Label that a possibly time consuming operation with the objects will be performed.")]
		public event InfoMeterHandler InfoMeter;

		/// <summary>
		/// This event is called by List &amp; Label to query the color of a table line.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event can be used to modify the colouring of table lines, e.g. colour every second line. It is triggered if the property TableColoring is set to COLORING_PROGRAM or COLORING_DONTCARE.")]
		public event DrawTableLineHandler DrawTableLine;

		/// <summary>
		/// This event is called by List &amp; Label to query the color of an individual cell. 
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event can be used to modify the colouring of table fields. It is triggered if TableColoring is set to COLORING_PROGRAM or COLORING_DONTCARE.")]
		public event DrawTableFieldHandler DrawTableField;

		/// <summary>
		/// This event is called if something is to be drawn on a label or card.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event can be used by the application to provide additional drawings on label- or card-projects. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event.")]
		public event DrawProjectHandler DrawProject;

		/// <summary>
		/// This event is called when something is to be drawn on a standard paged list.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event can be used by the application to provide additional drawings on a page.")]
		public event DrawPageHandler DrawPage;

		/// <summary>
		/// This event is called if something is to be drawn by the application.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event can be used by the application to influence the output of a certain object. The application itself can draw into the object rectangle or hide the object. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event. ")]
		public event DrawObjectHandler DrawObject;

		/// <summary>
		/// This event is called by List &amp; Label to request device contexts.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event allows the application to provide one or two device contexts to use with the designer and for printing.")]
		public event HostPrinterHandler HostPrinter;

		/// <summary>
		/// This event is called by List &amp; Label if the contents of an expression consists exclusively of the function External$.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("Asks the application for the interpretation of the contents of the function External$ in an expression.")]
		public event EvaluateHandler Evaluate;

		/// <summary>
		/// This event is called by List &amp; Label if user objects are be configured.
		/// </summary>
		[Category("Designer"), DescriptionAttribute("This event asks the program to provide an object specific dialog for an user object. This dialog should provide settings for the object parameters. It is only called for variables/fields declared as LL_DRAWING_USEROBJ_DLG. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event.")]
		public event EditUserObjectHandler EditUserObject;

		/// <summary>
		/// This event is called by List &amp; Label if user objects are to be drawn.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event is called to provide drawing routines for an user object. Important: No List & Label method resulting in output (e.g. LlPrint) may be called within the event.")]
		public event DrawUserObjectHandler DrawUserObject;

		/// <summary>
		/// This event is called after every print job status change to inform the program about the current jobstatus.
		/// </summary>
		[LlCategoryAttribute(CategoryPrint), DescriptionAttribute("This event informs the application about the progress of the print job. For status codes, see JOB_STATUS_XXX constants in the Windows API documentation.")]
		public event PrintJobInfoHandler PrintJobInfo;

		/// <summary>
		/// Converts a number in the form DDMMYYYY into a date.
		/// </summary>
		/// <param name="myDate">The number.</param>
		/// <returns></returns>
		protected DateTime JulianToDate(double myDate)
		{
			// The value is padded to eight digits and read as DDMMYYYY: two digits of day, two of
			// month, four of year. Padding keeps single-digit days in place, since a seven-digit
			// number gains a leading zero.
			string s = myDate.ToString("00000000");
			return new DateTime(int.Parse(s.Substring(4,4)), int.Parse(s.Substring(2,2)), int.Parse(s.Substring(0,2)));
		}

		/// <summary>
		/// Single entry point for every notification from the core. The message number picks the
		/// event. Most cases read a native struct from lParam, raise the event and copy the struct
		/// back with StructureToPtr, so handler changes reach the core. Messages with no subscribed
		/// handler, and unknown numbers, return 0.
		/// </summary>
		private int GeneralLlCallback(short nMsg, IntPtr lParam, int lUserParam)
		{
			switch (nMsg)
			{
				case 0: // draw user object
					// Runs when either the general event or a per-name handler exists, so
					// registered user objects draw even without a DrawUserObject subscriber.
					if (DrawUserObject != null || UserObjects.Count > 0)
					{
						LlDrawUserObj drawobj = (LlDrawUserObj)Marshal.PtrToStructure(lParam, typeof(LlDrawUserObj));
						DrawUserObjectEventArgs e = new DrawUserObjectEventArgs(drawobj);
						// Per-name handlers are keyed by the lower-cased object name and take
						// precedence over the general event; a name with no entry falls through to
						// OnDrawUserObject.
						if (UserObjects.Contains(e.Name.ToLower()))
						{
							DrawUserObjectHandler d = (DrawUserObjectHandler)UserObjects[e.Name.ToLower()];
							d(this, e);
						}
						else
						{
							OnDrawUserObject(e);
						}
						// Pending drawing is flushed before the struct is written back and the
						// args are disposed, so the output is complete when control returns to the
						// core.
						e.Graphics.Flush();
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
						e.Dispose();
					}
					break;

				case 1: // edit user object
					// Same lookup rule as drawing: a dialog handler registered for the lower-cased
					// name wins over the general EditUserObject event.
					if (EditUserObject != null || UserObjectsDialogs.Count > 0)
					{
						LlEditUserObj edit = (LlEditUserObj) Marshal.PtrToStructure(lParam, typeof(LlEditUserObj));
						EditUserObjectEventArgs e = new EditUserObjectEventArgs(edit);
						if (UserObjectsDialogs.Contains(e.Name.ToLower()))
						{
							EditUserObjectHandler d = (EditUserObjectHandler)UserObjectsDialogs[e.Name.ToLower()];
							d(this, e);
						}
						else
						{
							OnEditUserObject(e);
						}
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
					}
					break;

				case 10: // draw table line
					if (DrawTableLine != null)
					{
						DrawTableLineEventArgs e = new DrawTableLineEventArgs((LlTableLine) Marshal.PtrToStructure(lParam, typeof(LlTableLine)));
						OnDrawTableLine( e);
						e.Dispose();
					}
					break;

				case 11: // draw table field
					if (DrawTableField != null)
					{
						DrawTableFieldEventArgs e = new DrawTableFieldEventArgs((LlTableField) Marshal.PtrToStructure(lParam, typeof(LlTableField)));
						OnDrawTableField(e);
						e.Dispose();
					}
					break;

				case 12: // evaluate
					if (Evaluate != null)
					{
						EvaluateEventArgs e = new EvaluateEventArgs((LlExtFct) Marshal.PtrToStructure(lParam, typeof(LlExtFct)));
						OnEvaluate(e);
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
					}
					break;

				case 20: // draw object
					if (DrawObject != null)
					{
						DrawObjectEventArgs e = new DrawObjectEventArgs((LlObject) Marshal.PtrToStructure(lParam, typeof(LlObject)));
						OnDrawObject(e);
						// Read before the args are disposed; 1 tells the core to hide the object,
						// 0 lets it draw.
						int retVal = (e.HideObject?1:0);
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
						e.Dispose();
						return retVal;
					}
					break;

				case 21: // draw page
					if (DrawPage != null)
					{
						DrawPageEventArgs e = new DrawPageEventArgs((LlPage) Marshal.PtrToStructure(lParam, typeof(LlPage)));
						OnDrawPage(e);
						e.Dispose();
					}
					break;

				case 22: // draw project
					if (DrawProject != null)
					{
						DrawProjectEventArgs e = new DrawProjectEventArgs((LlProjectStruct) Marshal.PtrToStructure(lParam, typeof(LlProjectStruct)));
						OnDrawProject(e);
						e.Dispose();
					}
					break;

				case 30: // show help
					if (ShowHelp != null)
					{
						// lParam packs two values: the high word becomes the help type and the low
						// word the second argument. For example, 0x00030005 gives type 3 and value
						// 5.
						ShowHelpEventArgs e = new ShowHelpEventArgs((LlHelpType)GetHIWORD((int)lParam), GetLOWORD((int)lParam), new DesignerWindow());
						OnShowHelp( e);
						return e.IsProcessed ? 1 : 0;
					}
					break;

				case 31: // enable menu
					if (EnableMenu != null)
					{
						EnableMenuEventArgs e = new EnableMenuEventArgs(lParam, new DesignerWindow());
						OnEnableMenu( e);
					}
					break;

				case 32: // modify menu
					if (ModifyMenu != null)
					{
						ModifyMenuEventArgs e = new ModifyMenuEventArgs(lParam,new DesignerWindow());
						OnModifyMenu( e);
					}
					break;

				case 33: // select menu
					if (SelectMenu != null)
					{
						SelectMenuEventArgs e = new SelectMenuEventArgs((int)lParam, new DesignerWindow());
						OnSelectMenu(e);
						return (e.IsProcessed? 1:0);
					}
					break;

				case 34: // viewer button state
					if (ViewerButtonState != null)
					{
						// Here the high word is the button id and the low word its current state;
						// the handler's State is returned as the new state.
						ViewerButtonStateEventArgs e = new ViewerButtonStateEventArgs(GetHIWORD((int)lParam), (LlViewerButtonState)GetLOWORD((int)lParam), new ViewerWindow());
						OnViewerButtonState(e);
						return (int)e.State;
					}
					break;

				case 38: // viewer button clicked
					if (ViewerButtonClicked != null)
					{
						ViewerButtonClickedEventArgs e = new ViewerButtonClickedEventArgs((int)lParam, new ViewerWindow());
						OnViewerButtonClicked(e);
						return (e.IsProcessed? 1:0);
					}
					break;

				case 51: // expression error
					if (ExpressionError != null)
					{
						ExpressionErrorEventArgs e = new ExpressionErrorEventArgs(Marshal.PtrToStringAnsi(lParam));
						OnExpressionError( e);
					}
					break;

				case 35: // variable help text
					if (VariableHelpText != null)
					{
						VariableHelpTextEventArgs e = new VariableHelpTextEventArgs(Marshal.PtrToStringAnsi(lParam));
						OnVariableHelpText( e);
						// The help text is copied into CoTaskMem as ANSI and its address is
						// returned. The allocation is handed over and is never freed in this
						// class.
						return (int)Marshal.StringToCoTaskMemAnsi(e.HelpText);
					}
					break;

				// Only raised when a record is rejected by a filter; the event carries no data.
				case 1000: // fails filter
					if (FailsFilter != null)
					{
							OnFailsFilter(new EventArgs());
					}
					break;

				case 37: // info meter
					if (InfoMeter != null)
					{
						InfoMeterEventArgs e = new InfoMeterEventArgs((LlMeterInfo)Marshal.PtrToStructure(lParam, typeof(LlMeterInfo)));
						OnInfoMeter(e);
					}
					break;

				case 40: // host printer
					if (HostPrinter != null)
					{
						HostPrinterEventArgs e = new HostPrinterEventArgs((LlPrinter) Marshal.PtrToStructure(lParam, typeof(LlPrinter)));
						OnHostPrinter(e);
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
						// The handler's ResultValue becomes the callback result, after the edited
						// printer struct has been copied back.
						return e.ResultValue;
					}
					break;

				case 52: // change DC properties (create)
					if (ChangeDCPropertiesCreate != null)
					{
						ChangeDCPropertiesCreateEventArgs e = new ChangeDCPropertiesCreateEventArgs((LlPrinter)Marshal.PtrToStructure(lParam, typeof(LlPrinter)));
						OnChangeDCPropertiesCreate(e);
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
					}
					break;

				case 53: // change DC properties (document)
					if (ChangeDCPropertiesDoc != null)
					{
						ChangeDCPropertiesDocEventArgs e = new ChangeDCPropertiesDocEventArgs((LlPrinter)Marshal.PtrToStructure(lParam, typeof(LlPrinter)));
						OnChangeDCPropertiesDoc(e);
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
					}
					break;

				case 54: // change DC properties (page)
					if (ChangeDCPropertiesPage != null)
					{
						ChangeDCPropertiesPageEventArgs e = new ChangeDCPropertiesPageEventArgs((LlPrinter)Marshal.PtrToStructure(lParam, typeof(LlPrinter)));
						OnChangeDCPropertiesPage(e);
						Marshal.StructureToPtr(e.CallbackData,lParam, true);
					}
					break;
				case 58: // print job info
					if (PrintJobInfo != null)
					{
						PrintJobInfoEventArgs e = new PrintJobInfoEventArgs((LlPrintJobInfo) Marshal.PtrToStructure(lParam, typeof(LlPrintJobInfo)));
						OnPrintJobInfo(e);
					}
					break;
			}
			return 0;
		}

		/// <summary>
		/// Raises the DefineVariables event.
		/// </summary>
		protected virtual void OnDefineVariables(DefineElementsEventArgs e)
		{
			if (DefineVariables != null)
				DefineVariables(this, e);
		}

		/// <summary>
		/// Raises the DefineFields event.
		/// </summary>
		protected virtual void OnDefineFields(DefineElementsEventArgs e)
		{
			if (DefineFields != null)
				DefineFields(this, e);
		}

		/// <summary>
		/// Raises the DefinePrintOptions event.
		/// </summary>
		protected virtual void OnDefinePrintOptions(EventArgs e)
		{
			if (DefinePrintOptions != null)
				DefinePrintOptions(this, e);
		}

		/// <summary>
		/// Raises the FailsFilter event.
		/// </summary>
		protected virtual void OnFailsFilter(EventArgs e)
		{
			if (FailsFilter != null)
				FailsFilter(this, e);
		}

		/// <summary>
		/// Raises the DrawUserObject event.
		/// </summary>
		protected virtual void OnDrawUserObject(DrawUserObjectEventArgs e)
		{
			if (DrawUserObject != null)
				DrawUserObject(this, e);
		}

		/// <summary>
		/// Raises the EditUserObject event.
		/// </summary>
		protected virtual void OnEditUserObject(EditUserObjectEventArgs e)
		{
			if (EditUserObject != null)
				EditUserObject(this, e);
		}

		/// <summary>
		/// Raises the ShowHelp event.
		/// </summary>
		protected virtual void OnShowHelp(ShowHelpEventArgs e)
		{
			if (ShowHelp != null)
				ShowHelp(this, e);
		}

		/// <summary>
		/// Raises the EnableMenu event.
		/// </summary>
		protected virtual void OnEnableMenu(EnableMenuEventArgs e)
		{
			if (EnableMenu != null)
				EnableMenu(this, e);
		}

		/// <summary>
		/// Raises the ModifyMenu event.
		/// </summary>
		protected virtual void OnModifyMenu(ModifyMenuEventArgs e)
		{
			if (ModifyMenu != null)
				ModifyMenu(this, e);
		}

		/// <summary>
		/// Raises the SelectMenu event.
		/// </summary>
		protected virtual void OnSelectMenu(SelectMenuEventArgs e)
		{
			if (SelectMenu != null)
				SelectMenu(this, e);
		}

		/// <summary>
		/// Raises the ViewerButtonState event.
		/// </summary>
		protected virtual void OnViewerButtonState(ViewerButtonStateEventArgs e)
		{
			if (ViewerButtonState != null)
				ViewerButtonState(this, e);
		}

		/// <summary>
		/// Raises the ViewerButtonClicked event.
		/// </summary>
		protected virtual void OnViewerButtonClicked(ViewerButtonClickedEventArgs e)
		{
			if (ViewerButtonClicked != null)
				ViewerButtonClicked(this, e);
		}

		/// <summary>
		/// Raises the VariableHelpText event.
		/// </summary>
		protected virtual void OnVariableHelpText(VariableHelpTextEventArgs e)
		{
			if (VariableHelpText != null)
				VariableHelpText(this, e);
		}

		/// <summary>
		/// Raises the ExpressionError event.
		/// </summary>
		protected virtual void OnExpressionError(ExpressionErrorEventArgs e)
		{
			if (ExpressionError != null)
				ExpressionError(this, e);
		}

		/// <summary>
		/// Raises the Evaluate event.
		/// </summary>
		protected virtual void OnEvaluate(EvaluateEventArgs e)
		{
			if (Evaluate != null)
				Evaluate(this, e);
		}

		/// <summary>
		/// Raises the ChangeDCPropertiesCreate event.
		/// </summary>
		protected virtual void OnChangeDCPropertiesCreate(ChangeDCPropertiesCreateEventArgs e)
		{
			if (ChangeDCPropertiesCreate != null)
				ChangeDCPropertiesCreate(this, e);
		}

		/// <summary>
		/// Raises the ChangeDCPropertiesPage event.
		/// </summary>
		protected virtual void OnChangeDCPropertiesPage(ChangeDCPropertiesPageEventArgs e)
		{
			if (ChangeDCPropertiesPage != null)
				ChangeDCPropertiesPage(this, e);
		}

		/// <summary>
		/// Raises the ChangeDCPropertiesDoc event.
		/// </summary>
		protected virtual void OnChangeDCPropertiesDoc(ChangeDCPropertiesDocEventArgs e)
		{
			if (ChangeDCPropertiesDoc != null)
				ChangeDCPropertiesDoc(this, e);
		}

		/// <summary>
		/// Raises the InfoMeter event.
		/// </summary>
		protected virtual void OnInfoMeter(InfoMeterEventArgs e)
		{
			if (InfoMeter != null)
				InfoMeter(this, e);
		}

		/// <summary>
		/// Raises the PrintJobInfo event.
		/// </summary>
		protected virtual void OnPrintJobInfo(PrintJobInfoEventArgs e)
		{
			if (PrintJobInfo != null)
				PrintJobInfo(this, e);
		}

		/// <summary>
		/// Raises the DrawTableLine event.
		/// </summary>
		protected virtual void OnDrawTableLine(DrawTableLineEventArgs e)
		{
			if (DrawTableLine != null)
				DrawTableLine(this, e);
		}

		/// <summary>
		/// Raises the DrawTableField event.
		/// </summary>
		protected virtual void OnDrawTableField(DrawTableFieldEventArgs e)
		{
			if (DrawTableField != null)
				DrawTableField(this, e);
		}

		/// <summary>
		/// Raises the DrawProject event.
		/// </summary>
		protected virtual void OnDrawProject(DrawProjectEventArgs e)
		{
			if (DrawProject != null)
				DrawProject(this, e);
		}

		/// <summary>
		/// Raises the DrawPage event.
		/// </summary>
		protected virtual void OnDrawPage(DrawPageEventArgs e)
		{
			if (DrawPage != null)
				DrawPage(this, e);
		}

		/// <summary>
		/// Raises the DrawObject event.
		/// </summary>
		protected virtual void OnDrawObject(DrawObjectEventArgs e)
		{
			if (DrawObject != null)
				DrawObject(this, e);
		}

		/// <summary>
		/// Raises the HostPrinter event.
		/// </summary>
		protected virtual void OnHostPrinter(HostPrinterEventArgs e)
		{
			if (HostPrinter != null)
				HostPrinter(this, e);
		}

		/// <summary>
		/// Raises the AutoDefineVariable event.
		/// </summary>
		protected virtual void OnAutoDefineVariable(AutoDefineElementEventArgs e)
		{
			if (AutoDefineVariable != null)
				AutoDefineVariable(this, e);
		}

		/// <summary>
		/// Raises the AutoDefineField event.
		/// </summary>
		protected virtual void OnAutoDefineField(AutoDefineElementEventArgs e)
		{
			if (AutoDefineField != null)
				AutoDefineField(this, e);
		}

		/// <summary>
		/// Raises the AutoDefineTable event.
		/// </summary>
		protected virtual void OnAutoDefineTable(AutoDefineDataItemEventArgs e)
		{
			if (AutoDefineTable != null)
				AutoDefineTable(this, e);
		}

		/// <summary>
		/// Raises the AutoDefineTableRelation event.
		/// </summary>
		protected virtual void OnAutoDefineTableRelation(AutoDefineDataItemEventArgs e)
		{
			if (AutoDefineTableRelation != null)
				AutoDefineTableRelation(this, e);
		}

		/// <summary>
		/// Raises the AutoDefineTableSortOrder event.
		/// </summary>
		protected virtual void OnAutoDefineTableSortOrder(AutoDefineDataItemEventArgs e)
		{
			if (AutoDefineTableSortOrder != null)
				AutoDefineTableSortOrder(this, e);
		}

		/// <summary>
		/// Raises the AutoDefineNewLine event.
		/// </summary>
		protected virtual void OnAutoDefineNewLine(AutoDefineNewLineEventArgs e)
		{
			if (AutoDefineNewLine != null)
				AutoDefineNewLine(this, e);
		}

		/// <summary>
		/// Raises the AutoDefineNewPage event.
		/// </summary>
		protected virtual void OnAutoDefineNewPage(AutoDefineNewPageEventArgs e)
		{
			if (AutoDefineNewPage != null)
				AutoDefineNewPage(this, e);
		}
		#endregion

		/// <summary>
		/// The default constructor.
		/// </summary>
		public ListLabel()
		{
			// All constructors funnel into Init; the parameterless one uses the field default for
			// the language, which is LlLanguage.Default.
			Init(m_Language, null, true, null);
		}

		/// <summary>
		/// Constructs a new List &amp; Label control with the specified language.
		/// </summary>
		/// <param name="language"></param>
		public ListLabel(LlLanguage language)
		{
			Init(language, null, true, null);
		}

		/// <summary>
		/// Constructs a new List &amp; Label control with the specified language and enables or disables callback event calling.
		/// </summary>
		/// <param name="language">The List &amp; Label language.</param>
		/// <param name="enableCallbacks">Enables or disables the callback events.</param>
		public ListLabel(LlLanguage language, bool enableCallbacks)
		{
			Init(language, null, enableCallbacks, null);
		}

		/// <summary>
		/// Constructs a new List &amp; Label control with the specified language and enables or disables callback event calling.
		/// </summary>
		/// <param name="language">The List &amp; Label language.</param>
		/// <param name="enableCallbacks">Enables or disables the callback events.</param>
		/// <param name="debugLogFilePath">A path to an existing debug log file folder. If not supplied, the debug log will not be written.</param>
		public ListLabel(LlLanguage language, bool enableCallbacks, string debugLogFilePath)
		{
			Init(language, null, enableCallbacks, debugLogFilePath);
		}

		/// <summary>
		/// Constructs a new List &amp; Label control with the specified culture.
		/// </summary>
		/// <param name="culture">The culture settings used by List &amp; Label.</param>
		public ListLabel(CultureInfo culture)
		{
			Init(LlLanguage.Default, culture, true, null);
		}

		/// <summary>
		/// Constructs a new List &amp; Label control with the specified culture, enables or disables callback event calling.
		/// </summary>
		/// <param name="culture">The culture settings used by List &amp; Label.</param>
		/// <param name="enableCallbacks">Enables or disables the callback events.</param>
		public ListLabel(CultureInfo culture, bool enableCallbacks)
		{
			Init(LlLanguage.Default, culture, enableCallbacks, null);
		}

		/// <summary>
		/// Constructs a new List &amp; Label control with the specified culture, enables or disables callback event calling.
		/// </summary>
		/// <param name="culture">The culture settings used by List &amp; Label.</param>
		/// <param name="enableCallbacks">Enables or disables the callback events.</param>
		/// <param name="debugLogFilePath">A path to an existing debug log file folder. If not supplied, the debug log will not be written.</param>
		public ListLabel(CultureInfo culture, bool enableCallbacks, string debugLogFilePath)
		{
			Init(LlLanguage.Default, culture, enableCallbacks, debugLogFilePath);
		}

		/// <summary>
		/// Inits this instance.
		/// </summary>
		/// <param name="language">The language.</param>
		/// <param name="culture">The culture.</param>
		/// <param name="enableCallbacks">if set to <c>true</c> [enable callbacks].</param>
		/// <param name="debugLogFilePath">The debug log file path.</param>
		protected void Init(LlLanguage language, CultureInfo culture, bool enableCallbacks, string debugLogFilePath)
		{

			if (m_Core == null)
				m_Core = new LlCore(this);

			// Logging starts disabled and is only switched on by the application settings or by an
			// explicit debugLogFilePath.
			Debug = LlDebug.Disabled;

			string path = System.Configuration.ConfigurationSettings.AppSettings["ListLabel DebugLogFilePath"];
			if (path != null)
			{
				Core.LlSetOptionString(LlOptionString.LogFilePath, path);
			}

			// Only the exact value "1" enables logging; log-to-file is added only when a log path
			// was configured too.
			string EnableLogging = System.Configuration.ConfigurationSettings.AppSettings["ListLabel EnableDebug"];
			if (EnableLogging != null)
			{
				if (EnableLogging == "1")
				{
					if (path != null)
						Debug = LlDebug.Enabled | LlDebug.LogToFile;
					else
						Debug = LlDebug.Enabled;
				}
			}

			// The configured language is only used when the caller asked for Default. An
			// unparsable name silently falls back to Default.
			if (language == LlLanguage.Default)
			{
				string lang = System.Configuration.ConfigurationSettings.AppSettings["ListLabel Language"];
				if (lang != null)
				{
					try
					{
						language = (LlLanguage) Enum.Parse(typeof(LlLanguage), lang, true);
					}
					catch
					{
						language = LlLanguage.Default;
					}
				}
			}

			// An explicit path overrides the configured path and always turns on file logging.
			if (debugLogFilePath != null)
			{
				Core.LlSetOptionString(LlOptionString.LogFilePath, debugLogFilePath);
				Debug = LlDebug.Enabled | LlDebug.LogToFile;
			}

			// With a culture, the job is opened by LCID and m_Language keeps its previous value; the
			// culture is kept so that reopening the job (Language setter) opens it by LCID again.
			m_Culture = culture;
			if (culture != null)
				Core.LlJobOpenLCID(culture.LCID);
			else
			{
				m_Language = language;
			Core.LlJobOpen((int)language);
			}

			UpdateDlgboxMode();

			m_EnableCallbacks = enableCallbacks;
			if (m_EnableCallbacks)
			{
				// The delegate is kept in a field so it stays reachable for as long as the native
				// side holds the callback pointer; a delegate held only by native code can be
				// collected.
				m_cb = new LlCallbackHandler(GeneralLlCallback);
				Core.LlSetNotificationCallback( m_cb);
				// int.MaxValue sets every mask bit, so all notification types are delivered.
				Core.LlSetOption( LlOption.CallbackMask, int.MaxValue);
			}

			m_Fields = new FieldCollection(this);
			m_Variables = new VariableCollection(this);
			m_ChartFields = new ChartFieldCollection(this);
			m_DesignerFunctions = new DesignerFunctionCollection();
			m_DesignerObjects = new DesignerObjectCollection();

			// set default values
			LicensingInfo = "";
			ProjectPassword = "";
			HelpAvailable = true;
			AutoMultipage = true;
			SpaceOptimization = true;
			VarsCaseSensitive = false;
			MaxRTFVersion = 0x0300;
			XlatVarNames = true;
			CreateInfo = true;
			AddVarsToFields = false;
			ConvertCRLF = false;
			DelayTableHeader = true;
			EMFResolution =0;
			MultipleTableLines = true;
			NewExpressions = LlNewExpressions.Formula;
			NoNoTableCheck = false;
			NoParameterCheck = false;
			OfnDialogExplorer = true;
			SortVariables = true;
			StorageSystem = LlStorageSystem.SingleFile;
			SupportPageBreak = true;
			TableColoring = LlTableColoring.ListLabel;
			UseBarcodeSizes = false;
			UseHostprinter = false;
			InterCharSpacing = false;
			IncludeFontDescent = false;
			UseChartFields = false;
			EnableCallbacks = enableCallbacks;
			Dialog3DText = LlDialog3DText.Texts_2D;
			CompressStorage = true;
			PreviewZoom = 100;
			TabStops = LlTabStop.Delete;
			DialogButtons = LlDialogBitmapButton.Without_Bitmaps;
			DialogFrame = LlDialogFrame.Standard;
			DialogMode = LlDialogMode.Office2003;
			NoPrintJobSupervision = false;
		}

		~ListLabel()
		{
			// Needed to dispose the child objects before the unmanaged stuff gets released
			Dispose(false);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="evrilix.ListLabel11.ListLabel"/>
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		///		<b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
		///	</param>
		protected override void Dispose(bool disposing)
		{	
			if (m_Fields != null)
				m_Fields.Dispose();

			if (m_Variables != null)
			m_Variables.Dispose();

			if (m_ChartFields != null)
			m_ChartFields.Dispose();

			if (m_Core != null)
				if (m_Core.Handle != -1)
				{

					if (m_EnableCallbacks)
				{
						m_Core.LlSetNotificationCallback(null);
					}
					
					m_Core.Dispose();
				}

			// Call the base class dispose functionality
			base.Dispose(disposing);

			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Updates the LLXBase.
		/// </summary>
		protected internal void UpdateLLXBase()
		{
			Core.LlSetOption(LlOption.LLXInterface, 0);
			if (m_DesignerFunctions.Count > 0 || m_DesignerObjects.Count > 0)
			{
				// Increase internal refcount of this instance
				IntPtr pIUnknown = Marshal.GetIUnknownForObject(this);
				Core.LlSetOption(LlOption.LLXInterface, (int)pIUnknown );
				Marshal.Release(pIUnknown);
				// at the end or when disposing, the interface will be released by the core
			}
		}

		/// <summary>
		/// Removes the LLXBase.
		/// </summary>
		protected internal void RemoveLLXBase()
		{
			Core.LlSetOption(LlOption.LLXInterface, 0);
		}

		private DataSet m_oDataSet = null;
		private DataViewManager m_oDataViewManager = null;
		private string m_sLicensingInfo = "";
		private string m_sProjectPassword = "";
		private LlLanguage m_Language = LlLanguage.Default;
		private CultureInfo m_Culture;


		private int m_MaxRTFVersion = 0x300;
		private bool m_bAdvancedDataBinding = true;

		private LlDialog3DText m_Dialog3DText = LlDialog3DText.Texts_2D;
		private LlDialogBitmapButton m_DialogButtons = LlDialogBitmapButton.Without_Bitmaps;
		private LlDialogFrame m_DialogFrame = LlDialogFrame.Standard;
		private LlDialogMode m_DialogMode = LlDialogMode.Office2003;
		private LlDebug m_Debug = LlDebug.Disabled;
		private Hashtable m_ExportOptions = new Hashtable();

		/// <summary>
		/// Converts a date into an OLE automation date value.
		/// </summary>
		/// <param name="myDate">The date.</param>
		/// <returns></returns>
		protected double DateToJulian(DateTime myDate)
		{
			DateTime oleEpoch = new DateTime(1899, 12, 30, 0, 0, 0);
			DateTime dateOnly = new DateTime(myDate.Year, myDate.Month, myDate.Day, 0, 0, 0);
			TimeSpan diff = dateOnly - oleEpoch;
			TimeSpan timeOfDay = myDate - dateOnly;
			return (diff.TotalDays + (timeOfDay.TotalSeconds / 86400));
		}

		/// <summary>
		/// Relations already followed by the current DefineData walk; cleared at recursion level 0
		/// so each top-level row starts fresh.
		/// </summary>
		StringCollection m_VisitedRelations = new StringCollection();

		/// <summary>
		/// Updates the dialog box mode.
		/// </summary>
		protected void UpdateDlgboxMode()
		{
			int uiStyle;
			int dlgboxMode = 10;
			switch (m_DialogMode)
			{
				// The two named styles use base value 10 plus a UI style id. Any other mode passes
				// its own enum value as the base and UI style 0. For example, Office2003 gives UI
				// style 1 and 10 OR frame, 3D-text and button flags.
				case LlDialogMode.Visual_Studio_2005:
					uiStyle = 2;
					break;

				case LlDialogMode.Office2003:
					uiStyle = 1;
					break;
					
				default:
                    uiStyle = 0;
					dlgboxMode = (int) m_DialogMode;
					break;
			}

			dlgboxMode = dlgboxMode | (int) m_DialogFrame | (int) m_Dialog3DText | (int) m_DialogButtons;

			Core.LlSetDlgboxMode(dlgboxMode);
			Core.LlSetOption(LlOption.UIStyle, uiStyle);

		}

		/// <summary>
		/// Gets the high order word.
		/// </summary>
		/// <param name="Value">The value.</param>
		/// <returns></returns>
		private int GetHIWORD(int Value)
		{
			// The mask keeps the result in 0..0xFFFF after the shift; for example, 0x12345678
			// gives 0x1234.
			return (((Value >> 16) & 0xffff));
		}

		/// <summary>
		/// Gets the low order word.
		/// </summary>
		/// <param name="Value">The value.</param>
		/// <returns></returns>
		private int GetLOWORD(int Value)
		{
			// For example, 0x12345678 gives 0x5678.
			return ((Value & 0xffff));
		}


		/// <summary>
		/// Determines the running application type.
		/// </summary>
		/// <returns>Returns true if the running application is a web application.</returns>
		protected bool IsRunningInWebApp()
		{
			// A current HttpContext is taken as the sign of a web application; dialogs are
			// suppressed or refused in that case.
			if (HttpContext.Current != null)
				return true;
			else
				return false;
		}


		#region Print, Design and Project
			/// <summary>
			/// The low four bits of LlProject hold the base type; higher bits are extra flags such
			/// as FileAlsoNew or NoNameInTitle, which are ignored for the comparison.
			/// </summary>
			private bool VerifyProjectType(LlProject projectFlag, LlProject projectFlagToCheck){
			return ((projectFlag & (LlProject)0x0f) == projectFlagToCheck);
			}

		private LlBoxType m_AutoBoxType = LlBoxType.NormalMeter;


		/// <summary>
		/// Launches the List &amp; Label designer for the current datasource and table.
		/// </summary>
		/// <remarks>
		/// The default project type is a file based report. To change the project type, use the
		/// <see cref="evrilix.ListLabel11.ListLabel.AutoProjectType"/> property or use
		/// the overloaded <see cref="evrilix.ListLabel11.ListLabel.Design(LlProject)"/>.
		/// </remarks>
		public void Design()
		{
			// With a data source, the Auto* properties supply the defaults; without one, a list
			// project that may be created new is assumed.
			if (m_DataSource != null)
				Design(AutoFileAlsoNew ? AutoProjectType | LlProject.FileAlsoNew : AutoProjectType);
			else
				Design(LlProject.List | LlProject.FileAlsoNew);
		}

		/// <summary>
		/// Launches the List &amp; Label designer for the current datasource and table.
		/// </summary>
		/// <param name="projectType">Project type for the new project.</param>
		public void Design(LlProject projectType)
		{
			if (m_DataSource != null)
				Design(AutoDialogTitle, projectType, AutoDesignerFile, AutoShowSelectFile);
			else
				Design(null, projectType, String.Empty, true);
		}

		/// <summary>
		/// Launches the List &amp; Label designer for the current datasource and table.
		/// </summary>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		public void Design(LlProject projectType, string projectFile)
		{
			if (m_DataSource != null)
				Design(AutoDialogTitle, projectType, projectFile, AutoShowSelectFile);
			else
				Design(null, projectType, projectFile, false);
		}

		/// <summary>
		/// Launches the List &amp; Label designer for the current datasource and table.
		/// </summary>
		/// <param name="designerTitle">Title of the designer.</param>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		public void Design(string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			this.Design(null, (IntPtr)GetActiveWindow(), designerTitle, projectType, projectFile, showFileSelect);
		}

		/// <summary>
		/// Launches the List &amp; Label designer for the current datasource and table.
		/// </summary>
		/// <param name="userData">A user-defined object that can be retrived within the CallBack function.</param>
		/// <param name="owner">Parent window.</param>
		/// <param name="designerTitle">Title of the designer.</param>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		public void Design(object userData, IWin32Window owner, string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			this.Design(userData, owner.Handle, designerTitle, projectType, projectFile, showFileSelect);
		}


		/// <summary>
		/// Launches the List &amp; Label designer for the current datasource and table.
		/// </summary>
		/// <param name="userData">A user-defined object that can be retrived within the CallBack function.</param>
		/// <param name="designerTitle">Title of the designer.</param>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		/// <param name="windowHandle"></param>
		public void Design(object userData, IntPtr windowHandle, string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			// AutoProjectType is switched to the requested type for the duration, because the
			// auto-define handlers read it to decide between variables and fields. It is restored
			// in finally even if the designer throws.
			LlProject savedAutoProjectType = AutoProjectType;
			AutoProjectType = projectType;
			try
			{
				if (m_DataSource != null)
				{
					AutoDesign(designerTitle, projectType, projectFile, showFileSelect);
				}
				else
				{
					SimpleDesign(userData, windowHandle, designerTitle, projectType, projectFile, showFileSelect);
				}
			}
			catch(System.Exception e)
			{
				throw (e);
			}
			finally
			{
				AutoProjectType = savedAutoProjectType;
			}
		}

		/// <summary>
		/// Launches the List &amp; Label designer for the current datasource and table. The behavior is controlled by the various AutomaticXXX properties.
		/// </summary>
		/// <param name="windowHandle"></param>
		/// <param name="userData">A user-defined object that can be retrived within the CallBack function.</param>
		/// <param name="designerTitle">Title of the designer.</param>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		protected virtual void SimpleDesign(object userData, IntPtr windowHandle, string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			// The designer is refused outright in web applications.
			if (IsRunningInWebApp())
				throw new LL_NoWebDesigner_Exception("The Designer is not available in web applications. Make sure to deploy predefined projects or a Winforms application for design.");

			LlProject savedProjectType = projectType;
			
			int nProgressPercent = 0;
			bool bIsLastRecord = false;

			if (designerTitle == null)
			{
				// The default title is the designer category name.
				designerTitle = CategoryDesigner;
			}

			if (showFileSelect)
			{
				// The file dialog may replace projectFile with the user's choice.
				Core.LlSelectFileDlgTitleEx( windowHandle, designerTitle, projectType, ref projectFile);
			}

			// Reduced to the bare base type, because the extra flags must not reach
			// LlDefineLayout. NoNameInTitle is then added back from the saved value.
			if ((projectType & (LlProject)0x0f) == LlProject.Label)
			{
				projectType = LlProject.Label;
			}
			else if ((projectType & (LlProject)0x0f) == LlProject.Card)
			{
				projectType = LlProject.Card;
			}
			else if ((projectType & (LlProject)0x0f) == LlProject.List)
			{
				projectType = LlProject.List;
			}

			if ((savedProjectType & LlProject.NoNameInTitle) == LlProject.NoNameInTitle)
			{
				projectType = projectType | LlProject.NoNameInTitle;
			}

			// Variables are defined before fields, and the progress and last-record values from
			// the first event seed the second.
			ChartFields.Clear();
			Variables.Clear();

			DefineElementsEventArgs e = new DefineElementsEventArgs(userData, true, nProgressPercent, bIsLastRecord, false);

			if (IsAutoDefineMode)
			{
				OnAutoDefineVariables(e);
			}
			else
			{
				OnDefineVariables(e);
			}

			nProgressPercent = e.ProgressPercent;
			bIsLastRecord = e.IsLastRecord;

			Fields.Clear();

			e = new DefineElementsEventArgs(userData, true, nProgressPercent, bIsLastRecord, false);

			if (IsAutoDefineMode)
			{
				OnAutoDefineFields(e);
			}
			else
			{
				OnDefineFields(e);
			}

			nProgressPercent = e.ProgressPercent;
			bIsLastRecord = e.IsLastRecord;

			// Launch the List & Label's designer... 
			Core.LlDefineLayout(windowHandle, designerTitle, projectType, projectFile);

		}


		/// <summary>
		/// Sets the export options for internal use.
		/// </summary>
		protected void SetExportOptions()
		{
			string target = String.Empty;
			if (ExportOptions.Contains("Export.Target")) 
			{
				target = ExportOptions["Export.Target"].ToString();
				Core.LlPrintSetOptionString(LlPrintOptionString.Export, target);
			}

			foreach(string key in ExportOptions.Keys)
			{
					string val = ExportOptions[key] as string;
					if (val != null && key != null && key.Length != 0 && key != "Export.Target")
					Core.LlXSetParameter(LlExtensionType.Export, target, key, val);
			}

			// set quiet mode for web apps
			if (IsRunningInWebApp() && target != "PRV")
				Core.LlXSetParameter(LlExtensionType.Export, target, "Export.Quiet", "1");
		}
		
		/// <summary>
		/// Launches the printing engine in simple mode.
		/// </summary>
		/// <param name="windowHandle"></param>
		/// <param name="userData">A user-defined object that can be retrived within the CallBack function.</param>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		/// <param name="printMode">Print mode.</param>
		/// <param name="boxType">Box type.</param>
		/// <param name="showPrintOptions"></param>
		/// <param name="dialogTitle"></param>
		/// <param name="tempPath"></param>
		protected virtual void SimplePrint(object userData, LlProject projectType, string projectFile,bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			bool bCanceled = false;
			bool bResetProjectState = false;
			int nProgressPercent = 0;
			bool bIsLastRecord = false;
			bool bPreview= (printMode == LlPrintMode.Preview);
			string sPreviewFile = "";
			// The current values are saved because list printing forces both options to 1; they
			// are restored after LlPrintEnd.
			bool bAutoMP = (Convert.ToInt32(Core.LlGetOption(LlOption.AutoMultiPage))==1);
			bool bDelayHeader = (Convert.ToInt32(Core.LlGetOption(LlOption.DelayTableHeader))==1);

			int nAutoDefinePage = 0;
			int nAutoDefineRecordCount = 0;

			// The record count is only known for a DataTable or DataView; for other sources it
			// stays 0 and progress comes from the event handlers.
			if (IsAutoDefineMode && AdvancedDataBinding)
			{
				if (DataSource is DataTable)
				{
					DataTable	dt = DataSource as DataTable;
					nAutoDefineRecordCount = dt.Rows.Count;
				}
				else if (DataSource is DataView)
				{
					DataView	dv = DataSource as DataView;
					nAutoDefineRecordCount = dv.Count;
				}
			}

			// The preview control is cleared before printing so it never shows the previous run's
			// output.
			if (printMode == LlPrintMode.PreviewControl) 
			{
				PrintPreviewControl ppc = PreviewControl as PrintPreviewControl;
				if (ppc != null)
				{
					// reset the PrintPreviewControl
					if (ppc.Document != null)
					{
						ppc.Document.Dispose();
					}
				}
				else
				{
					ListLabelPreviewControl llPreviewControl = PreviewControl as ListLabelPreviewControl;
					if (llPreviewControl != null)
					{
						llPreviewControl.FileName = "";
					}
				}

			}
			
			if (showFileSelect && !IsRunningInWebApp())
			{
				Core.LlSelectFileDlgTitleEx(windowHandle, dialogTitle, projectType, ref projectFile );
			}
			if ((projectType & (LlProject)0x0f) == LlProject.Label)
			{
				projectType = LlProject.Label;
			}
			else if ((projectType & (LlProject)0x0f) == LlProject.Card)
			{
				projectType = LlProject.Card;
			}
			else if ((projectType & (LlProject)0x0f) == LlProject.List)
			{
				projectType = LlProject.List;
			}
			// Stored after the file dialog, which may have changed the name.
			m_Core.FileNamePendingPrint = projectFile;

			// Label and card projects take only variables; fields are defined and printed only for
			// lists.
			bool bOnlyVariables = (projectType == LlProject.Label || projectType == LlProject.Card);

			ChartFields.Clear();
			Variables.Clear();
			
			DefineElementsEventArgs e = new DefineElementsEventArgs(userData, true, nProgressPercent, bIsLastRecord, false);

			if (IsAutoDefineMode)
			{
				OnAutoDefineVariables(e);
			}
			else
			{
				OnDefineVariables(e);
			}

			nProgressPercent = e.ProgressPercent;

			// only clear for regular reports
			if (!bOnlyVariables)
			{
				Fields.Clear();

				e = new DefineElementsEventArgs(userData, true, nProgressPercent, bIsLastRecord, false);

				if (IsAutoDefineMode)
				{
					OnAutoDefineFields(e);
				}
				else
				{
					OnDefineFields(e);
				}
				nProgressPercent = e.ProgressPercent;
			}

			// In a web application a project file must be given, because no file dialog can be
			// shown.
			if (IsRunningInWebApp() && projectFile == "")
				throw new LL_CfgNotFound_Exception("Make sure to set the AutoDesignerFile property to the project of your choice!");

			//--			Init print job 

			Core.LlPrintWithBoxStart(projectType, projectFile, printMode, boxType, windowHandle, dialogTitle);

			// show copies in box 
			int nCopies = 1;

			// In a web application there must be either export options or a DefinePrintOptions
			// handler to set a destination.
			if (IsRunningInWebApp() && ExportOptions.Count == 0 && DefinePrintOptions == null)
			{
				Core.LlPrintEnd(0);
				throw new LL_NoDestination_Exception("No destination error - make sure to add \"Export.File\", \"Export.Target\" and \"Export.Path\" to the ExportOptions enumeration!");
			}

			//--			sets additional export options 
			SetExportOptions();


			// Raised after the job starts and the export options are set, so handlers can override
			// them.
			OnDefinePrintOptions(System.EventArgs.Empty);

			if (showPrintOptions && !IsRunningInWebApp())
			{
				if (bOnlyVariables)
				{
					// For labels and cards, the copies entered in the dialog are read back and the
					// printer copy count is reset to 1; the loop below repeats LlPrint instead.
					// For example, 3 copies means each record is printed three times.
					Core.LlPrintSetOption(LlPrintOption.Copies, nCopies);
				}
				else
				{
					Core.LlPrintSetOption(LlPrintOption.Dialog_OnlyPrinterCopies, 1);
				}

				Core.LlPrintOptionsDialog(windowHandle, dialogTitle);


				Core.LlPrintSetOption(LlPrintOption.StartPage, 1);
				
				// Destination 2 from the options dialog is treated as preview; for the preview
				// control, the mode already decides.
				if (printMode != LlPrintMode.PreviewControl)
					bPreview = (Core.LlPrintGetOption(LlPrintOption.Dialog_Destination) == (int)LlDestination.Preview);
				
				if (bOnlyVariables)
				{
					nCopies = Core.LlPrintGetOption(LlPrintOption.Copies);
					Core.LlPrintSetOption(LlPrintOption.Copies, 1);
				}
				else if (Core.LlPrintGetOption(LlPrintOption.Copies_Supported) == 0)
				{
					Core.LlPrintSetOption(LlPrintOption.Copies, 1);
				}
			}
			
			string sPrinterName="", sPrinterPort="";
			Core.LlPrintGetPrinterInfo(ref sPrinterName, ref sPrinterPort);

			string sPrintBoxInfo = sPrinterName;
			
			if (bPreview || printMode == LlPrintMode.PreviewControl)
			{
				// Save the projectFile name, it gets overwritten
				sPreviewFile = projectFile;
				Core.LlPreviewSetTempPath(tempPath);
			}

			// One pass per record: define variables, update the progress box, then print the
			// record once per copy.
			if (bOnlyVariables)
			{
				// labels/cards
				while (!bIsLastRecord)
				{
					e = new DefineElementsEventArgs(userData, false, nProgressPercent, bIsLastRecord, false);
					if (IsAutoDefineMode)
					{
						OnAutoDefineVariables(e);
					}
					else
					{
						OnDefineVariables(e);
					}
					nAutoDefinePage++;
					// With a known record count, progress is computed here. For example, 50 of 200
					// records gives 25 percent. Otherwise the handler's value is used.
					if (IsAutoDefineMode && AdvancedDataBinding && nAutoDefineRecordCount > 0)
						nProgressPercent = Convert.ToInt32((double) nAutoDefinePage / nAutoDefineRecordCount * 100) ; 
					else
						nProgressPercent = e.ProgressPercent;

					bIsLastRecord = e.IsLastRecord;

					// Clamped to 0..100; 0 leaves the progress box untouched.
					if (nProgressPercent < 0)
						nProgressPercent = 0;
					if (nProgressPercent > 100)
						nProgressPercent = 100;

					if (nProgressPercent != 0)
					{
						// set progress and info also in variable/card context
						Core.LlPrintSetBoxText(sPrintBoxInfo, nProgressPercent);
					}

					for( int i = nCopies; i >  0 ; i--)
					{
						// LlPrint is repeated until it returns true.
						while (!Core.LlPrint())
						{
						}
					}
				}
			}
			else
			{
				// regular lists
				bool bRestart = false;

				// Forced on for the list loop; the originals are restored after LlPrintEnd.
				Core.LlSetOption(LlOption.AutoMultiPage, 1);
				Core.LlSetOption(LlOption.DelayTableHeader, 1);

				// The outer loop starts a page group with variables; the inner loop feeds one
				// field row per pass.
				while (bRestart && bIsLastRecord == true && !bCanceled || ! bIsLastRecord && !bCanceled)
				{
					// When restarting, the pending variables and fields are kept as they are; no
					// new record is requested.
					if (! bRestart)
					{
						e = new DefineElementsEventArgs(userData, false, nProgressPercent, bIsLastRecord, false);
						if (IsAutoDefineMode)
						{
							OnAutoDefineVariables(e);
						}
						else
						{
							OnDefineVariables(e);
						}
						nProgressPercent = e.ProgressPercent;
						bIsLastRecord = e.IsLastRecord;
					}

					bCanceled = false;
					try
					{
						do
						{
						} while (! Core.LlPrint());
					}
					catch(LL_CannotCreateTempFile_Exception)
					{
						throw new LL_CannotCreateTempFile_Exception("No sufficient rights to create a file. When printing to export, make sure you have assigned sufficient rights to Export.Path and Export.File");
					}

					while (bRestart && bIsLastRecord == true && !bCanceled || !bIsLastRecord && !bCanceled)
					{
						if (! bRestart)
						{
							e = new DefineElementsEventArgs(userData, false, nProgressPercent, bIsLastRecord, bResetProjectState
						);
							if (IsAutoDefineMode)
							{
								OnAutoDefineFields(e);
							}
							else
							{
								OnDefineFields(e);
							}

							nAutoDefinePage++;
							if (IsAutoDefineMode && AdvancedDataBinding && nAutoDefineRecordCount > 0)
								nProgressPercent = Convert.ToInt32((double) nAutoDefinePage / nAutoDefineRecordCount * 100) ; 
							else
								nProgressPercent = e.ProgressPercent;

							bIsLastRecord = e.IsLastRecord;
							bResetProjectState = e.ResetProjectState;
						}

						if (nProgressPercent < 0)
							nProgressPercent = 0;
						if (nProgressPercent > 100)
							nProgressPercent = 100;

						if (nProgressPercent != 0)
						{
							// set progress and info also in label/card context
							Core.LlPrintSetBoxText(sPrintBoxInfo, nProgressPercent);
						}

						// A -998 result breaks out with bRestart set. The outer loop then calls
						// LlPrint again and resubmits the same row without raising the define
						// events.
						bCanceled = (Core.LlPrintFields() == (int)LlError.LL_WRN_REPEAT_DATA);

						if (! bRestart)
						{
							try
							{
								// Chart rows are declared only for newly defined rows, and any
								// failure there is ignored.
								if (UseChartFields)
									Core.LlPrintDeclareChartRow(LlDeclareChartRow.ForObjects);
							}
							catch
							{
							}
						}

						if (bCanceled)
						{
							bRestart = true;
							bCanceled = false;
							break;
						}
						else
						{
							bRestart = false;
						}

						// Reset 'bResetProjectState' in record user data to true, if you want to modify
						// table column widths dynamically via LlPrintSetColumnXXX, or you can use 
						// LlPrintSetColumnContents() to change the actual table row data to be printed
						// later.
						if (bResetProjectState && !bIsLastRecord)
						{
							do
							{
							} while (Core.LlPrintFieldsEnd() == (int)LlError.LL_WRN_REPEAT_DATA);

							Core.LlPrintResetProjectState();

							e = new DefineElementsEventArgs(userData, false, nProgressPercent, bIsLastRecord, false);
							if (IsAutoDefineMode)
							{
								OnAutoDefineVariables(e);
							}
							else
							{
								OnDefineVariables(e);
							}
								do
								{
								} while (! Core.LlPrint());

							bResetProjectState = false;
						}
					}
				}
				// Remaining rows are flushed; -998 results are retried until the table end
				// completes.
				do
				{
				} while (Core.LlPrintFieldsEnd() == (int)LlError.LL_WRN_REPEAT_DATA);  

			}

			// Finish the print job here
			Core.LlPrintEnd();

			// reset auto multipage and delay header options to original definitions
			Core.LlSetOption(LlOption.AutoMultiPage, bAutoMP ? 1: 0);
			Core.LlSetOption(LlOption.DelayTableHeader, bDelayHeader ? 1: 0);

			//--			Preview 
			if (bPreview)
			{
				// The preview file is shown and then deleted.
				Core.LlPreviewDisplay(sPreviewFile, tempPath, windowHandle);
				Core.LlPreviewDeleteFiles(sPreviewFile, tempPath);
			}
			if (printMode == LlPrintMode.PreviewControl)
			{
				// The preview file name is the project name with an .ll extension, moved into
				// tempPath when one is given. For example, project C:\r\a.lst with tempPath D:\t
				// gives D:\t\a.ll.
				string sLlFile = Path.ChangeExtension( projectFile, ".ll");
				if (tempPath != "")
				{
					string fileName = Path.GetFileName(sLlFile);
					sLlFile = Path.Combine(tempPath, fileName);
				}

				// Each supported preview target type gets the file; any other object is left
				// untouched.
				if (PreviewControl != null)
				{
					PrintPreviewControl ppc = PreviewControl as PrintPreviewControl;
					if (ppc != null)
					{
						ppc.Document = new ListLabelDocument(new PreviewFile(sLlFile, true));
					}
					PrintPreviewDialog ppd = PreviewControl as PrintPreviewDialog;
					if (ppd != null)
					{
						ppd.Document = new ListLabelDocument(new PreviewFile(sLlFile, true));
					}
					ListLabelDocument llDocument = PreviewControl as ListLabelDocument;
					if (llDocument != null)
					{
						llDocument.PreviewFile = new PreviewFile(sLlFile, true);
					}
					ListLabelPreviewControl llPreviewControl = PreviewControl as ListLabelPreviewControl;
					if ((llPreviewControl != null))
					{
						llPreviewControl.FileName = sLlFile;
					}
				}
			}
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		public void Print()
		{
			if (m_DataSource != null)
				Print(AutoProjectType);
			else
				Print(LlProject.List);
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		/// <param name="projectType">Project type for the new project.</param>
		public void Print(LlProject projectType)
		{
			if (m_DataSource != null)
				Print(projectType, AutoDesignerFile, AutoShowSelectFile);
			else
				Print(projectType, "", true);
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		public void Print(LlProject projectType, string projectFile)
		{
			if (m_DataSource != null)
				Print(projectType, projectFile, AutoShowSelectFile);
			else
				Print(projectType, projectFile, false);
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		public void Print(LlProject projectType, string projectFile, bool showFileSelect)
		{
			if (m_DataSource != null)
				Print(projectType, projectFile, showFileSelect, AutoDestination);
			else
				Print(projectType, projectFile, showFileSelect, LlPrintMode.Export);
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		/// <param name="printMode">Printmode for the report.</param>
		public void Print(LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode)
		{
			// With a data source, the Auto* properties fill in box type, title and whether the
			// options dialog is shown; without one, a wait box, an empty title and the options
			// dialog are used. The owner is the currently active window.
			if (m_DataSource != null)
				Print(null, projectType, projectFile, showFileSelect, printMode, AutoBoxType, (IntPtr)GetActiveWindow(), AutoDialogTitle, AutoShowPrintOptions, Core.TempPath);
			else
				Print(null, projectType, projectFile, showFileSelect, printMode, LlBoxType.Normalwait, (IntPtr)GetActiveWindow(), "", true, Core.TempPath);
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		/// <param name="userData">A user-defined object that can be retrived within the CallBack function.</param>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		/// <param name="printMode">Printmode for the report.</param>
		/// <param name="boxType">Box type for the report.</param>
		/// <param name="owner">Parent window.</param>
		/// <param name="dialogTitle">Title of the dialog box.</param>
		/// <param name="showPrintOptions">If true, a print options dialog will be shown.</param>
		/// <param name="tempPath">Temporary path for file selection.</param>
		public void Print(object userData, LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IWin32Window owner, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			Print(userData, projectType, projectFile, showFileSelect, printMode, boxType, owner.Handle, dialogTitle, showPrintOptions, tempPath);
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		/// <param name="printMode">Printmode for the report.</param>
		/// <param name="boxType">Box type for the report.</param>
		/// <param name="dialogTitle">Title of the dialog box.</param>
		/// <param name="showPrintOptions">If true, a print options dialog will be shown.</param>
		/// <param name="tempPath">Temporary path for file selection.</param>
		public void Print(LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			Print(null, projectType, projectFile, showFileSelect, printMode, boxType, (IntPtr)GetActiveWindow(), dialogTitle, showPrintOptions, tempPath);
		}

		/// <summary>
		/// Launches the printing engine.
		/// </summary>
		/// <param name="userData">A user-defined object that can be retrived within the CallBack function.</param>
		/// <param name="projectType">Project type for the new project.</param>
		/// <param name="projectFile">Filename of the project file to use.</param>
		/// <param name="showFileSelect">If true, a save/ open file dialog will be shown.</param>
		/// <param name="printMode">Printmode for the report.</param>
		/// <param name="boxType">Box type for the report.</param>
		/// <param name="windowHandle"></param>
		/// <param name="dialogTitle">Title of the dialog box.</param>
		/// <param name="showPrintOptions">If true, a print options dialog will be shown.</param>
		/// <param name="tempPath">Temporary path for file selection.</param>
		public void Print(object userData, LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			// Same temporary override of AutoProjectType as in Design, restored in finally.
			LlProject savedAutoProjectType = AutoProjectType;
			AutoProjectType = projectType;
			try
			{
				if (m_DataSource != null)
				{
					AutoPrint(projectType, projectFile, showFileSelect, printMode, boxType, windowHandle, dialogTitle, showPrintOptions, tempPath);
				}
				else
				{
					SimplePrint(userData, projectType, projectFile, showFileSelect, printMode, boxType, windowHandle, dialogTitle, showPrintOptions, tempPath);
				}
			}
			catch (System.Exception ex)
			{
				throw (ex);
			}
			finally
			{
				AutoProjectType = savedAutoProjectType;
			}
		}

		/// <summary>
		/// Evaluates a List &amp; Label expression.
		/// </summary>
		/// <param name="expression">The expression.</param>
		/// <param name="includeFields">if set to <c>true</c> fields may be used in the expression.</param>
		/// <returns>The result of the expression.</returns>
		public object EvaluateExpression(string expression, bool includeFields)
		{
			// A parse result of 0 means the expression is invalid, and the core's error text goes
			// into the exception. A valid handle is freed right after evaluation.
			int expr = Core.LlExprParse(expression, includeFields);
			if (expr != 0)
			{
				object result = Core.LlExprEvaluateVar(expr);
				Core.LlExprFree(expr);
				return result;
			}
			throw new LL_Expression_Exception(String.Format("Expression invalid: \"{0}\"", Core.LlExprError()));
		}
		#endregion

		#region Properties

		/// <summary>
		/// Allows to add custom designer functions.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DescriptionAttribute("Allows to add custom designer funtions."), Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
		public DesignerFunctionCollection DesignerFunctions
		{
			get
			{
				return m_DesignerFunctions;
			}
		}

		/// <summary>
		/// Allows to add custom designer objects.
		/// </summary>
		[Editor(typeof(CollectionEditor), typeof(UITypeEditor)), DescriptionAttribute("Allows to add custom designer objects."), LlCategoryAttribute(CategoryDesigner), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DesignerObjectCollection DesignerObjects
		{
			get
			{
				return m_DesignerObjects;
			}
		}

		/// <summary>
		/// The control that receives the preview.
		/// </summary>
		[DescriptionAttribute("Set the ListLabelDocument control."), LlCategoryAttribute(CategoryPrint), Editor(typeof(PreviewControlEditor), typeof(UITypeEditor))]
		public object PreviewControl
		{
			get
			{
				return m_PreviewControl;
			}
			set
			{
				m_PreviewControl = value;
			}
		}

		/// <summary>
		/// Access to the internal List &amp; Label core methods.
		/// </summary>
		[DescriptionAttribute("Access to the internal List & Label core methods."), Browsable(false)]
		public LlCore Core
		{
			get
			{
				return m_Core;
			}
		}

		/// <summary>
		/// Sets the license information.
		/// </summary>
		[Browsable(true), DescriptionAttribute("Sets your personal license information. Important: Has to be set before redistribution."), LlCategoryAttribute(CategoryConfigurations), DefaultValue("")]
		public string LicensingInfo
		{
			get
			{
				return m_sLicensingInfo;
			}
			set
			{
				// Written to the core first, then cached, so the Language setter can restore it
				// after reopening the job.
				Core.LlSetOptionString(LlOptionString.LicensingInfo, value);
				m_sLicensingInfo = value;
			}
		}

		/// <summary>
		/// Sets a password for encryption of the project files.
		/// </summary>
		[LlCategoryAttribute(CategoryConfigurations), Browsable(true), DefaultValue(""), DescriptionAttribute("Sets a password for encryption of the project files")]
		public string ProjectPassword
		{
			get
			{
				return m_sProjectPassword;
			}
			set
			{
				Core.LlSetOptionString(LlOptionString.ProjectPassword, value);
				m_sProjectPassword = value;
			}
		}

		/// <summary>
		/// Access and add fields.
		/// </summary>
		[Browsable(false), DescriptionAttribute("Access and add fields")]
		public FieldCollection Fields
		{
			get
			{
				return m_Fields;
			}
		}

		/// <summary>
		/// Access and add variables.
		/// </summary>
		[DescriptionAttribute("Access and add variables"), Browsable(false)]
		public VariableCollection Variables
		{
			get
			{
				return m_Variables;
			}
		}

		/// <summary>
		/// Access and add chart fields.
		/// </summary>
		[DescriptionAttribute("Access and add chart fields"), Browsable(false)]
		public ChartFieldCollection ChartFields
		{
			get
			{
				return m_ChartFields;
			}
		}

		/// <summary>
		/// Sets the language for the configuration dialogs. Changing it reopens the job and restores all options.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("Sets the language for the configuration dialogs."), Localizable(true), DefaultValue(LlLanguage.Default)]
		public LlLanguage Language
		{
			get
			{
				return m_Language;
			}
			// The job is closed and reopened with the new language. Every core-backed option lives
			// in the job, so all of them are read before closing and written back afterwards, and
			// the callback is registered again.
			set
			{
				// A language set in place of the current one replaces the culture the job was
				// opened with.
				if (value != m_Language)
					m_Culture = null;
				m_Language = value;
				bool isJobOpen = !(Core.Handle == -1);

				string licensingInfo = LicensingInfo;
				string projectPassword = ProjectPassword;
				bool helpAvailable = HelpAvailable;
				bool autoMultipage = AutoMultipage;
				bool spaceOptimization = SpaceOptimization;
				bool varsCaseSensitive = VarsCaseSensitive;
				bool xlatVarNames = XlatVarNames;
				bool noPrintJobSupervision = NoPrintJobSupervision;
				bool createInfo = CreateInfo;
				bool addVarsToFields = AddVarsToFields;
				bool convertCRLF = ConvertCRLF;
				bool delayTableHeader = DelayTableHeader;
				int emfResolution = EMFResolution;
				bool multipleTableLines = MultipleTableLines;
				LlNewExpressions newExpressions = NewExpressions;
				bool noNoTableCheck = NoNoTableCheck;
				bool noParameterCheck = NoParameterCheck;
				bool ofnDialogExplorer = OfnDialogExplorer;
				bool sortVariables = SortVariables;
				LlStorageSystem storageSystem = StorageSystem;
				bool supportPageBreak = SupportPageBreak;
				LlTableColoring tableColoring = TableColoring;
				bool useBarcodeSizes = UseBarcodeSizes;
				bool useHostprinter = UseHostprinter;
				bool interCharSpacing = InterCharSpacing;
				bool includeFontDescent = IncludeFontDescent;
				bool useChartFields = UseChartFields;
				bool enableCallbacks = EnableCallbacks;
				LlDialog3DText dialog3DText = Dialog3DText;
				bool compressStorage = CompressStorage;
				int previewZoom = PreviewZoom;
				LlTabStop tabStops = TabStops;
				LlDialogBitmapButton dialogButtons = DialogButtons;
				LlDialogFrame dialogFrame = DialogFrame;
				LlDialogMode dialogMode = DialogMode;

				if (isJobOpen)
				{
					// The callback is unregistered before the job closes so no notification
					// arrives during the switch.
					if (m_EnableCallbacks)
					{
						Core.LlSetNotificationCallback(null);
					}
					Core.LlJobClose();
				}

				// The RTF version is applied before LlJobOpen, which is why MaxRTFVersion needs a
				// full reopen to take effect.
				Core.LlSetOption(LlOption.MaxRtfVersion, m_MaxRTFVersion);
				if (m_Culture != null)
					Core.LlJobOpenLCID(m_Culture.LCID);
				else
					Core.LlJobOpen((int)Language);

				if (isJobOpen)
				{
					LicensingInfo = licensingInfo;
					ProjectPassword = projectPassword;
					HelpAvailable = helpAvailable;
					AutoMultipage = autoMultipage;
					SpaceOptimization = spaceOptimization;
					VarsCaseSensitive = varsCaseSensitive;
					XlatVarNames = xlatVarNames;
					CreateInfo = createInfo;
					AddVarsToFields = addVarsToFields;
					ConvertCRLF = convertCRLF;
					DelayTableHeader = delayTableHeader;
					EMFResolution = emfResolution;
					MultipleTableLines = multipleTableLines;
					NewExpressions = newExpressions;
					NoNoTableCheck = noNoTableCheck;
					NoParameterCheck = noParameterCheck;
					OfnDialogExplorer = ofnDialogExplorer;
					SortVariables = sortVariables;
					StorageSystem = storageSystem;
					SupportPageBreak = supportPageBreak;
					TableColoring = tableColoring;
					UseBarcodeSizes = useBarcodeSizes;
					UseHostprinter = useHostprinter;
					InterCharSpacing = interCharSpacing;
					IncludeFontDescent = includeFontDescent;
					UseChartFields = useChartFields;
					EnableCallbacks = enableCallbacks;
					Dialog3DText = dialog3DText;
					CompressStorage = compressStorage;
					PreviewZoom = previewZoom;
					TabStops = tabStops;
					DialogButtons = dialogButtons;
					DialogFrame = dialogFrame;
					DialogMode = dialogMode;
					NoPrintJobSupervision = noPrintJobSupervision;
				}

				UpdateDlgboxMode();
				Core.LlSetDebug(m_Debug);

				if (m_EnableCallbacks)
				{
					m_cb = new LlCallbackHandler(GeneralLlCallback);
					Core.LlSetNotificationCallback(m_cb);
					Core.LlSetOption(LlOption.CallbackMask, int.MaxValue);
				}
			}
		}

		/// <summary>
		/// Allows to disable the callbacks/ events.
		/// </summary>
		[DefaultValue(true), DescriptionAttribute("Allows to disable the List & Label callbacks/ events for performance purposes."), LlCategoryAttribute(CategoryConfigurations)]
		public bool EnableCallbacks
		{
			get
			{
				return m_EnableCallbacks;
			}
			// Only stores the flag; registration happens in Init and on a language change.
			set
			{
				m_EnableCallbacks = value;
			}
		}

		/// <summary>
		/// Sets the debug mode.
		/// </summary>
		[DefaultValue(LlDebug.Disabled), DescriptionAttribute("Sets the debug mode. You may link multiple options like \"LlDebug.Enabled | LlDebug.LogToFile\"."), LlCategoryAttribute(CategoryConfigurations)]
		public LlDebug Debug
		{
			get
			{
				return m_Debug;
			}
			set
			{
				Core.LlSetDebug(value);
				m_Debug = value;
			}
		}

		/// <summary>
		/// Sets the log file's path.
		/// </summary>
		[LlCategoryAttribute(CategoryConfigurations), DescriptionAttribute("Sets the log file's path if log to file is enabled (Debug = LlDebug.Enabled | LlDebug.LogToFile."), Browsable(false)]
		public string DebugLogFilePath
		{
			get
			{
				// Any error reading the option yields null; a null assignment is stored as an
				// empty string.
				try
				{
					return Core.LlGetOptionString(LlOptionString.LogFilePath);
				}
				catch
				{
					return null;
				}
			}
			set
			{
				string path = value != null ? value : string.Empty;
				Core.LlSetOptionString(LlOptionString.LogFilePath, path);
			}
		}

		/// <summary>
		/// Determines whether button texts are displayed in 3D-style or not.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("Determines whether button texts are displayed in 3D-style or not."), DefaultValue(LlDialog3DText.Texts_2D)]
		public LlDialog3DText Dialog3DText
		{
			get
			{
				return m_Dialog3DText;
			}
			set
			{
				m_Dialog3DText = value;
				UpdateDlgboxMode();
			}
		}

		/// <summary>
		/// Determines whether buttons are displayed with bitmaps or not.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DefaultValue(LlDialogBitmapButton.Without_Bitmaps), DescriptionAttribute("Determines whether button are displayed with bitmaps or not.")]
		public LlDialogBitmapButton DialogButtons
		{
			get
			{
				return m_DialogButtons;
			}
			set
			{
				m_DialogButtons = value;
				UpdateDlgboxMode();
			}
		}

		/// <summary>
		/// Sets different frame styles for dialogs.
		/// </summary>
		[DescriptionAttribute("Sets different frame styles for List & Label dialogs."), DefaultValue(LlDialogFrame.Standard), LlCategoryAttribute(CategoryDesigner)]
		public LlDialogFrame DialogFrame
		{
			get
			{
				return m_DialogFrame;
			}
			set
			{
				m_DialogFrame = value;
				UpdateDlgboxMode();
			}
		}

		/// <summary>
		/// Sets the dialog box style.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DefaultValue(LlDialogMode.Office2003), DescriptionAttribute(" Sets the dialog box style for List & Label.")]
		public LlDialogMode DialogMode
		{
			get
			{
				return m_DialogMode;
			}
			set
			{
				m_DialogMode = value;
				UpdateDlgboxMode();
			}
		}

		/// <summary>
		/// If true, variables are also displayed in field select dialogs.
		/// </summary>
		[DescriptionAttribute("If true, variables are also displayed in field select dialogs."), LlCategoryAttribute(CategoryDesigner), DefaultValue(false)]
		public bool AddVarsToFields
		{
			get
			{
				// Boolean options are stored in the core as 0 or 1; only 1 reads back as true.
				return Core.LlGetOption(LlOption.AddVarsToFields) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.AddVarsToFields, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Page breaks are handled automatically.
		/// </summary>
		[DefaultValue(true), DescriptionAttribute("Page breaks are handled automatically by List & Label. The user is still informed about page breaks."), LlCategoryAttribute(CategoryPrint)]
		public bool AutoMultipage
		{
			get
			{
				return Core.LlGetOption(LlOption.AutoMultiPage) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.AutoMultiPage, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// The preview files are stored in a compressed format.
		/// </summary>
		[DefaultValue(false), LlCategoryAttribute(CategoryPreview), DescriptionAttribute("The preview files are stored in a compressed format.")]
		public bool CompressStorage
		{
			get
			{
				return Core.LlGetOption(LlOption.CompressStorage) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.CompressStorage, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// CR-LF combinations in field and variable contents are changed to LF.
		/// </summary>
		[DescriptionAttribute("CR-LF combinations in field and variable contents are changed to LF. This setting prevents doubled line feeds."), LlCategoryAttribute(CategoryPrint), DefaultValue(false)]
		public bool ConvertCRLF
		{
			get
			{
				return Core.LlGetOption(LlOption.ConvertCRLF) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.ConvertCRLF, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Adds creation information to the project file.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("If this property is set to TRUE, informations about the creation are being added to the project file. This information contains e.g. the date and List & Label DLL version info."), DefaultValue(true)]
		public bool CreateInfo
		{
			get
			{
				return Core.LlGetOption(LlOption.SetCreationInfo) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.SetCreationInfo, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// The table header is only printed if data for the table is supplied.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("If this property is set to TRUE the header of a table will only be printed if data for the table is supplied."), DefaultValue(true)]
		public bool DelayTableHeader
		{
			get
			{
				return Core.LlGetOption(LlOption.DelayTableHeader) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.DelayTableHeader, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Sets the resolution for the temporary metafile.
		/// </summary>
		[DescriptionAttribute("Sets the resolution for the temporary metafile, which is created during print to preview, printer or file, to 1/n mm."), LlCategoryAttribute(CategoryPrint), DefaultValue(0)]
		public int EMFResolution
		{
			get
			{
				return Core.LlGetOption(LlOption.EmfResolution);
			}
			set
			{
				Core.LlSetOption(LlOption.EmfResolution, value);
			}
		}

		/// <summary>
		/// Sets the code of the expression separator character.
		/// </summary>
		[LlCategoryAttribute(CategoryRepres), DefaultValue(164), DescriptionAttribute("Sets the code of the character that is used to divide an expression in multiple lines in the expression wizard. This value might have to be set when using List & Label in foreign languages or character sets.")]
		public int ExpressionSeparator
		{
			get
			{
				return Core.LlGetOption(LlOption.ExpressionSeparatorRepresentationCode);
			}
			set
			{
				Core.LlSetOption(LlOption.ExpressionSeparatorRepresentationCode, value);
			}
		}

		/// <summary>
		/// Determines whether to show help buttons or not.
		/// </summary>
		[DescriptionAttribute("Determines whether to show help buttons or not."), LlCategoryAttribute(CategoryDesigner), DefaultValue(true)]
		public bool HelpAvailable
		{
			get
			{
				return Core.LlGetOption(LlOption.HelpAvailable) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.HelpAvailable, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// The font descent is added to the line height.
		/// </summary>
		[DefaultValue(false), DescriptionAttribute("When using fonts with extreme descent the descent is added to the line height."), LlCategoryAttribute(CategoryPrint)]
		public bool IncludeFontDescent
		{
			get
			{
				return Core.LlGetOption(LlOption.IncludeFontDescent) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.IncludeFontDescent, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Varies the spacing between characters for justified text.
		/// </summary>
		[DescriptionAttribute("When using justified text the spacing between the individual characters can be varied. This yields a more harmonic justification."), LlCategoryAttribute(CategoryPrint), DefaultValue(false)]
		public bool InterCharSpacing
		{
			get
			{
				return Core.LlGetOption(LlOption.InterCharSpacing) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.InterCharSpacing, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Character code of the 'line break lock' character.
		/// </summary>
		[DefaultValue(3), DescriptionAttribute("Character code of the character that represents a 'line break lock' in the designer. This value might have to be set when using List & Label in foreign languages or character sets."), LlCategoryAttribute(CategoryRepres)]
		public int LockNextChar
		{
			get
			{
				return Core.LlGetOption(LlOption.LockNextCharRepresentationCode);
			}
			set
			{
				Core.LlSetOption(LlOption.LockNextCharRepresentationCode, value);
			}
		}

		/// <summary>
		/// The maximum RTF control version to use. Setting it reopens the job.
		/// </summary>
		[DescriptionAttribute("List & Label uses the Windows RTF control. As there are different versions of this control, List & Label has to know which version to use. With this property you provide the maximum version number for List & Label to use.\nHEX0100: Version 1.0\nHEX0200: Version 2.0\n"), DefaultValue(0x300), LlCategoryAttribute(CategoryPrint)]
		public int MaxRTFVersion
		{
			get
			{
				return m_MaxRTFVersion;
			}
			set
			{
				m_MaxRTFVersion = value;
				// Assigning Language to itself reopens the job so the new RTF version is applied.
				Language = Language;
			}
		}

		/// <summary>
		/// Sets the smallest length unit.
		/// </summary>
		[DefaultValue(LlUnits.Millimeter_1_10), LlCategoryAttribute(CategoryPrint), DescriptionAttribute("Sets the smallest length unit used by List & Label.")]
		public LlUnits Unit
		{
			get
			{
				return (LlUnits)Core.LlGetOption(LlOption.Units);
			}
			set
			{
				Core.LlSetOption(LlOption.Units, (int)value);
			}
		}

		/// <summary>
		/// Determines whether tables can contain multiple line definitions or not.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DefaultValue(true), DescriptionAttribute("Determines whether tables can contain multiple line definitions or not.")]
		public bool MultipleTableLines
		{
			get
			{
				return Core.LlGetOption(LlOption.MultipleTableLines) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.MultipleTableLines, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Determines what expression mode is used.
		/// </summary>
		[DescriptionAttribute("Determines what expression mode is used."), LlCategoryAttribute(CategoryDesigner), DefaultValue(LlNewExpressions.Formula)]
		public LlNewExpressions NewExpressions
		{
			get
			{
				return (LlNewExpressions)Core.LlGetOption(LlOption.NewExpressions);
			}
			set
			{
				Core.LlSetOption(LlOption.NewExpressions, (int)value);
			}
		}

		/// <summary>
		/// Omits the check for a table in list projects.
		/// </summary>
		[DefaultValue(false), DescriptionAttribute("If a LL_PROJECT_TABLE typed project is loaded, List & Label usually checks for a table and returns an error if there is none. If this option is set to TRUE, the check is ommited."), LlCategoryAttribute(CategoryPrint)]
		public bool NoNoTableCheck
		{
			get
			{
				return Core.LlGetOption(LlOption.NoNoTableCheck) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.NoNoTableCheck, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Switches off the parameter check.
		/// </summary>
		[DescriptionAttribute("List & Label usually checks all function parameters for validity. You may switch off this check by setting this property to TRUE. This can  provide a higher printing speed."), LlCategoryAttribute(CategoryPrint), DefaultValue(false)]
		public bool NoParameterCheck
		{
			get
			{
				return Core.LlGetOption(LlOption.NoParameterCheck) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.NoParameterCheck, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Explorer style file dialogs are used.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DefaultValue(true), DescriptionAttribute("Windows 95 file dialogs (explorer style) are used.")]
		public bool OfnDialogExplorer
		{
			get
			{
				return Core.LlGetOption(LlOption.OpenFileDialog_Explorer) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.OpenFileDialog_Explorer, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Representation character for the 'phantom space'.
		/// </summary>
		[DescriptionAttribute("This option is used to select the representation character for the 'phantom space'. A 'phantom space' is used to mark the position in a word where a line break may occur. This value might have to be set when using List & Label in foreign languages or character sets."), LlCategoryAttribute(CategoryRepres), DefaultValue(2)]
		public int PhantomSpace
		{
			get
			{
				return Core.LlGetOption(LlOption.PhantomspaceRepresentationCode);
			}
			set
			{
				Core.LlSetOption(LlOption.PhantomspaceRepresentationCode, value);
			}
		}

		/// <summary>
		/// The dimension and position of the preview window.
		/// </summary>
		[DefaultValue(typeof(Rectangle), "-1,-1,1,1"), LlCategoryAttribute(CategoryPreview), DescriptionAttribute("The dimension and position of the window at the last call of the preview.")]
		public Rectangle PreviewRectangle
		{
			// Reads four separate core options; the default -1,-1,1,1 is only the designer default
			// value.
			get
			{
				int left = Core.LlGetOption(LlOption.Preview_RectLeft);
				int top = Core.LlGetOption(LlOption.Preview_RectTop);
				int width = Core.LlGetOption(LlOption.Preview_RectWidth);
				int height = Core.LlGetOption(LlOption.Preview_RectHeight);
				return new Rectangle(left, top, width, height);
			}
			set
			{
				Core.LlSetOption(LlOption.Preview_RectLeft, value.Left);
				Core.LlSetOption(LlOption.Preview_RectTop, value.Top);
				Core.LlSetOption(LlOption.Preview_RectWidth, value.Width);
				Core.LlSetOption(LlOption.Preview_RectHeight, value.Height);
			}
		}

		/// <summary>
		/// Initial real data preview zoom factor in percents.
		/// </summary>
		[DefaultValue(100), LlCategoryAttribute(CategoryPreview), DescriptionAttribute("Initial real data preview zoom factor in percents.")]
		public int PreviewZoom
		{
			get
			{
				return Core.LlGetOption(LlOption.Preview_Zoom_Percent);
			}
			set
			{
				Core.LlSetOption(LlOption.Preview_Zoom_Percent, value);
			}
		}

		/// <summary>
		/// Fields and variables are ordered alphabetically in the selection dialogs.
		/// </summary>
		[DescriptionAttribute("Fields and variables are ordered alphabetically in the selection dialogs."), LlCategoryAttribute(CategoryDesigner), DefaultValue(true)]
		public bool SortVariables
		{
			get
			{
				return Core.LlGetOption(LlOption.SortVariables) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.SortVariables, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Multiple blanks in text are optimized.
		/// </summary>
		[DescriptionAttribute("If set to TRUE, multiple blanks in text are optimized. The property affects only texts created afterwards."), DefaultValue(true), LlCategoryAttribute(CategoryDesigner)]
		public bool SpaceOptimization
		{
			get
			{
				return Core.LlGetOption(LlOption.SpaceOptimization) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.SpaceOptimization, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Determines the storage method for preview data.
		/// </summary>
		[LlCategoryAttribute(CategoryPreview), DescriptionAttribute("Determines whether the uses the old (multiple files) or new (single file) method to store data for preview."), DefaultValue(LlStorageSystem.SingleFile)]
		public LlStorageSystem StorageSystem
		{
			get
			{
				return (LlStorageSystem)Core.LlGetOption(LlOption.StorageSystem);
			}
			set
			{
				Core.LlSetOption(LlOption.StorageSystem, (int)value);
			}
		}

		/// <summary>
		/// Determines whether the 'page break' check box is shown.
		/// </summary>
		[DescriptionAttribute("Determines whether the 'page break' check box is shown and can be checked by the user."), DefaultValue(true), LlCategoryAttribute(CategoryDesigner)]
		public bool SupportPageBreak
		{
			get
			{
				return Core.LlGetOption(LlOption.SupportPagebreak) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.SupportPagebreak, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Sets the table coloring mode.
		/// </summary>
		[DefaultValue(LlTableColoring.ListLabel), DescriptionAttribute("This property sets the table coloring mode."), LlCategoryAttribute(CategoryPrint)]
		public LlTableColoring TableColoring
		{
			get
			{
				return (LlTableColoring)Core.LlGetOption(LlOption.TableColoring);
			}
			set
			{
				Core.LlSetOption(LlOption.TableColoring, (int)value);
			}
		}

		/// <summary>
		/// Sets the character representing the tab.
		/// </summary>
		[DescriptionAttribute("This property sets the char representing the tab."), LlCategoryAttribute(CategoryRepres), DefaultValue(247)]
		public int Tab
		{
			get
			{
				return Core.LlGetOption(LlOption.TabRepresentationCode);
			}
			set
			{
				Core.LlSetOption(LlOption.TabRepresentationCode, value);
			}
		}

		/// <summary>
		/// Determines what to do with tabulators.
		/// </summary>
		[DefaultValue(LlTabStop.Delete), LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("Determines what to do with tabulators.")]
		public LlTabStop TabStops
		{
			get
			{
				return (LlTabStop)Core.LlGetOption(LlOption.TabStops);
			}
			set
			{
				Core.LlSetOption(LlOption.TabStops, (int)value);
			}
		}

		/// <summary>
		/// Sets the code of the text quote character.
		/// </summary>
		[LlCategoryAttribute(CategoryRepres), DescriptionAttribute("Sets the code of the character that is used to embrace text saved in the project file. Thus this character may not occur in the normal text.This value might have to be set when using List & Label in foreign languages or character sets."), DefaultValue(1)]
		public int TextQuote
		{
			get
			{
				return Core.LlGetOption(LlOption.TextquoteRepresentationCode);
			}
			set
			{
				Core.LlSetOption(LlOption.TextquoteRepresentationCode, value);
			}
		}

		/// <summary>
		/// Barcode bars are printed according to the respective standard.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DefaultValue(false), DescriptionAttribute("If this Proberty is set to TRUE, the sizes of the barcode bars are printed according to the respective standard.")]
		public bool UseBarcodeSizes
		{
			get
			{
				return Core.LlGetOption(LlOption.UseBarcodeSizes) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.UseBarcodeSizes, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Data is supplied to charting objects via the Chart-API.
		/// </summary>
		[DescriptionAttribute("If this Property is set to TRUE, the data is supplied to charting objects via the Chart-API. If set to NO, chart objects and table objects are sharing the same data."), LlCategoryAttribute(CategoryDesigner), DefaultValue(false)]
		public bool UseChartFields
		{
			get
			{
				return Core.LlGetOption(LlOption.UseChartFields) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.UseChartFields, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Enables the host application to offer its own printer DC.
		/// </summary>
		[DescriptionAttribute("Enables the host application to offer its own printer DC and override the List & Label printing managment in this way. If this option is set to TRUE, the Hostprinter event is triggered."), DefaultValue(false), LlCategoryAttribute(CategoryPrint)]
		public bool UseHostprinter
		{
			get
			{
				return Core.LlGetOption(LlOption.UseHostprinter) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.UseHostprinter, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Variable and field names are treated case sensitive.
		/// </summary>
		[LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("If set to TRUE, variable and field names are treated case sensitive."), DefaultValue(false)]
		public bool VarsCaseSensitive
		{
			get
			{
				return Core.LlGetOption(LlOption.VarsCaseSensitive) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.VarsCaseSensitive, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Symbol characters in variable and field names are transformed to underscores.
		/// </summary>
		[DefaultValue(true), LlCategoryAttribute(CategoryDesigner), DescriptionAttribute("Symbol-characters in variable- and fieldnames are transformed automatically to underscores \"_\".")]
		public bool XlatVarNames
		{
			get
			{
				return Core.LlGetOption(LlOption.XlatVarnames) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.XlatVarnames, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Suppresses spooler supervision for print out.
		/// </summary>
		[DefaultValue(false), LlCategoryAttribute(CategoryPrint), DescriptionAttribute("Suppress spooler supervision for print out.")]
		public bool NoPrintJobSupervision
		{
			get
			{
				return Core.LlGetOption(LlOption.NoPrintJobSupervision) == 1;
			}
			set
			{
				Core.LlSetOption(LlOption.NoPrintJobSupervision, Convert.ToInt32(value));
			}
		}

		/// <summary>
		/// Enables or disables the advanced databinding mode.
		/// </summary>
		[DescriptionAttribute("Can be used to enable the legacy databinding mode. Compatibility option only."), DefaultValue(true), Browsable(true), LlCategoryAttribute(CategoryData)]
		public bool AdvancedDataBinding
		{
			get
			{
				return m_bAdvancedDataBinding;
			}
			set
			{
				m_bAdvancedDataBinding = value;
			}
		}

		/// <summary>
		/// Export options hashtable.
		/// </summary>
		[LlCategoryAttribute(CategoryData), Browsable(false), DescriptionAttribute("Export options hashtable.")]
		public Hashtable ExportOptions
		{
			get
			{
				return m_ExportOptions;
			}
		}
		#endregion

		#region Private / Protected functions

		/// <summary>
		/// Prints every row of a view and returns the last core result. -996 means the core wants a
		/// child table: the child view comes from the relation the core names, with the manager's
		/// filter and the core's sort order, and is printed one level deeper. The table is always
		/// ended with LlPrintFieldsEnd, even when the view is empty.
		/// </summary>
		private int PrintDataView(DataView view, int Level, int CurrentTableNo, string sPrintBoxInfo)
		{
			int retVal = 0;

			if (view.Count != 0)
			{
				// Each root table gets an equal share of the progress bar. For example, with 2
				// root tables, record 10 of 40 in table 2 gives 50 + 12 = 62, since 12.5 rounds to
				// even. Only level 0 updates the box.
				int nPercentPerRootTable = 100 / Core.LlPrintDbGetRootTableCount();
				int nTotalRecordsThisTable = view.Count;

				IEnumerator myEnumerator = view.GetEnumerator();
				myEnumerator.Reset();

				int nRecordCount = 0;
				while (myEnumerator.MoveNext())
				{
					DataRowView CurrentRow = (DataRowView)myEnumerator.Current;
					DefineData(CurrentRow.Row, Level);

					if (Level == 0)
					{
						int nProgress = nPercentPerRootTable * (CurrentTableNo - 1) + System.Convert.ToInt32((double)nRecordCount / nTotalRecordsThisTable * nPercentPerRootTable);
						Core.LlPrintSetBoxText(sPrintBoxInfo, nProgress);

					}

					OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(false));
					retVal = Core.LlPrintFields();

					// A -998 result starts a new page, with the new-page and new-line events, and
					// resubmits the row until it is accepted.
					while (retVal == (int)LlError.LL_WRN_REPEAT_DATA)
					{
						OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
						Core.LlPrint();
						OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(false));
						retVal = Core.LlPrintFields();
					}

					// Printing stops once the start page passes the last page.
					if (Core.LlPrintGetOption(LlPrintOption.StartPage) > Core.LlPrintGetOption(LlPrintOption.LastPage))
					{
						break;
					}

					while (retVal == -996)
					{
						DataView cview = CurrentRow.CreateChildView(m_oDataSet.Relations[Core.LlPrintDbGetCurrentTableRelation()]);
						if (cview == null)
						{
							LLException.CheckReturn(-55);
						}

						// set the filter from the orginal view
						if (m_oDataViewManager != null)
							cview.RowFilter = m_oDataViewManager.DataViewSettings[cview.Table.TableName].RowFilter;

						string strSort = Core.LlPrintDbGetCurrentTableSortOrder();
						if (strSort != null && strSort.Length != 0)
						{
							cview.Sort = strSort;
						}

						retVal = PrintDataView(cview, Level + 1, 0, sPrintBoxInfo);
					}

					nRecordCount++;

					if (nRecordCount > nTotalRecordsThisTable)
						break;
				}
			}

			retVal = Core.LlPrintFieldsEnd();

			while (retVal == (int)LlError.LL_WRN_REPEAT_DATA)
			{
				OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				retVal = Core.LlPrintFieldsEnd();
			}
			return retVal;
		}

		/// <summary>
		/// Defines the data.
		/// </summary>
		/// <param name="Row">The row.</param>
		/// <param name="Level">The level.</param>
		private void DefineData(DataRow Row, int Level)
		{
			DefineData(Row, string.Empty, Level, 0);
		}

		/// <summary>
		/// Defines the data.
		/// </summary>
		/// <param name="Row">The row.</param>
		/// <param name="Prefix">The prefix.</param>
		/// <param name="Level">The level.</param>
		/// <param name="RecursionLevel">The recursion level.</param>
		private void DefineData(DataRow Row, string Prefix, int Level, int RecursionLevel)
		{
			// Defines a row's columns and, recursively, its parent rows reached through relations.
			// A parent table is walked only if the project uses fields or variables under its
			// prefix, which avoids defining unused data.
			if (RecursionLevel == 0)
			{
				m_VisitedRelations.Clear();
			}

			if ((Prefix != null && Prefix.Length > 0) || 
				Core.LlPrintIsFieldUsed(Row.Table.TableName + "*") ||
				Core.LlPrintIsVariableUsed(Row.Table.TableName + "*"))
			{
				// Level 0 rows become variables only in AsVariables mode; everything else becomes
				// fields.
				if (Level != 0 || (Level == 0 && AutoMasterMode != LlAutoMasterMode.AsVariables))
				{
					if (Prefix == null || Prefix.Length == 0)
					{
						Fields.AddFromDataRow(Row, AutoDefineField);
					}
					else
					{
						Fields.AddFromDataRow(Row, Prefix, AutoDefineField);
					}
				}
				else if (Level == 0 && AutoMasterMode == LlAutoMasterMode.AsVariables)
				{
					if (Prefix == null || Prefix.Length == 0)
					{
						Variables.AddFromDataRow(Row, AutoDefineVariable);

					}
					else
					{
						Variables.AddFromDataRow(Row, Prefix, AutoDefineVariable);
					}
				}

				foreach (DataRelation Relation in m_oDataSet.Relations)
				{
					if (Row.Table.TableName == Relation.ChildTable.TableName)
					{
						string relationName = Relation.ChildTable.TableName + "." + Relation.ChildColumns[0].ColumnName + "@" + Relation.ParentTable.TableName + "." + Relation.ParentColumns[0].ColumnName;

						if (m_VisitedRelations.Contains(relationName))
						{
							continue;
						}

						m_VisitedRelations.Add(relationName);
						string label;
						
						if (Prefix == null || Prefix.Length == 0)
							label = relationName + ":";
						else if (! Prefix.EndsWith(":"))
							label = Prefix + "." + Relation.ChildColumns[0].ColumnName + "@" + Relation.ParentTable.TableName + "." + Relation.ParentColumns[0].ColumnName + ":";
						else
							label = Prefix + Relation.ChildTable.TableName + "." + Relation.ChildColumns[0].ColumnName + "@" + Relation.ParentTable.TableName + "." + Relation.ParentColumns[0].ColumnName + ":";

						if (Core.LlPrintIsFieldUsed(label + "*") || Core.LlPrintIsVariableUsed(label + "*"))
						{
							DataRow parentRow = Row.GetParentRow(Relation);
							// A child row without a parent gets a blank schema row, so the
							// parent's fields are still declared.
							if (parentRow == null)
							{
								parentRow = GetSchemaRow( Relation.ParentTable);
							}
							DefineData(parentRow, label, Level, RecursionLevel + 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the schema row.
		/// </summary>
		/// <param name="dt">The dt.</param>
		/// <returns></returns>
		protected DataRow GetSchemaRow(DataTable dt)
		{
			return dt.NewRow();
		}

		/// <summary>
		/// Passes the data structure to List &amp; Label.
		/// </summary>
		protected virtual void PassDataStructure()
		{
			Core.LlDbAddTable((string)null);

			// DataViewManager?
			if (DataSource is DataViewManager)
			{
				DataViewManager manager = DataSource as DataViewManager;
				m_oDataSet = manager.DataSet;
				m_oDataViewManager = manager;
			}
			else if (DataSource is DataSet)
			{
				m_oDataSet = DataSource as DataSet;
				m_oDataViewManager = null;
			}

			if (DataMember == null || DataMember.Length == 0)
			{
				foreach (DataTable dt in m_oDataSet.Tables)
				{
					AutoDefineDataItemEventArgs e = new AutoDefineDataItemEventArgs(dt.TableName, dt.TableName, "");
					OnAutoDefineTable(e);

					if (e.Suppress == false)
					{
						Core.LlDbAddTable(dt.TableName, e.DisplayName);

						if (m_oDataViewManager == null)
						{
							// One sample row, or a blank schema row for an empty table, declares
							// the column names and types.
							if (dt.Rows.Count != 0)
							{
								DefineData(dt.DefaultView[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(dt), 1);
							}
						}
						else
						{
							DataView view = m_oDataViewManager.CreateDataView(dt);
							if (view.Count != 0)
							{
								DefineData(view[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(view.Table), 1);
							}
						}

						foreach (DataColumn column in dt.Columns)
						{
							// Each column yields an ascending and a descending sort order, shown
							// as "Col [+]" and "Col [-]". Handlers may suppress or rename either.
							AutoDefineDataItemEventArgs se = new AutoDefineDataItemEventArgs(dt.TableName, column.ColumnName + " ASC", column.ColumnName + " [+]");
							OnAutoDefineTableSortOrder(se);

							if (se.Suppress == false)
							{
								Core.LlDbAddTableSortOrder(dt.TableName, se.Name, se.DisplayName);
							}

							se = new AutoDefineDataItemEventArgs(dt.TableName, column.ColumnName + " DESC", column.ColumnName + " [-]");
							OnAutoDefineTableSortOrder(se);

							if (se.Suppress == false)
							{
								Core.LlDbAddTableSortOrder(dt.TableName, se.Name, se.DisplayName);
							}
						}
					}
				}

				foreach (DataRelation relation in m_oDataSet.Relations)
				{
					AutoDefineDataItemEventArgs e = new AutoDefineDataItemEventArgs("", relation.RelationName, "");
					OnAutoDefineTableRelation(e);

					if (e.Suppress == false)
					{
						Core.LlDbAddTableRelation(relation.ChildTable.TableName, relation.ParentTable.TableName, relation.RelationName, e.DisplayName);
					}
				}
			}
			else
			{
				// An unknown DataMember raises the core error for code -55.
				if (m_oDataSet.Tables[DataMember] == null) { LLException.CheckReturn(-55); }

				AutoDefineDataItemEventArgs e = new AutoDefineDataItemEventArgs(DataMember, DataMember, "");
				OnAutoDefineTable(e);

				if (e.Suppress == false)
				{
					Core.LlDbAddTable(DataMember, e.DisplayName);

					if (AutoMasterMode == LlAutoMasterMode.AsVariables)
					{
						Core.LlDbSetMasterTable(DataMember);
					}

					DataTable dt = m_oDataSet.Tables[DataMember];

					if (m_oDataViewManager == null)
					{
						if (dt.DefaultView.Count != 0)
						{
							DefineData(dt.DefaultView[0].Row, 0);
						}
						else
						{
							DefineData(GetSchemaRow(dt), 0);
						}
					}
					else
					{
						DataView view = m_oDataViewManager.CreateDataView(dt);
						if (view.Count != 0)
						{
							DefineData(view[0].Row, 0);
						}
						else
						{
							DefineData(GetSchemaRow(view.Table), 0);
						}
					}

					foreach (DataColumn column in dt.Columns)
					{
						AutoDefineDataItemEventArgs se = new AutoDefineDataItemEventArgs(dt.TableName, column.ColumnName + " ASC", column.ColumnName + " [+]");
						OnAutoDefineTableSortOrder(se);

						if (se.Suppress == false)
						{
							Core.LlDbAddTableSortOrder(dt.TableName, se.Name, se.DisplayName);
						}

						se = new AutoDefineDataItemEventArgs(dt.TableName, column.ColumnName + " DESC", column.ColumnName + " [-]");
						OnAutoDefineTableSortOrder(se);

						if (se.Suppress == false)
						{
							Core.LlDbAddTableSortOrder(dt.TableName, se.Name, se.DisplayName);
						}
					}
				}
				
				DefineChildTables(m_oDataSet.Tables[DataMember]);
			}
		}

		/// <summary>
		/// Defines the child tables.
		/// </summary>
		/// <param name="dt">The dt.</param>
		protected virtual void DefineChildTables(DataTable dt)
		{
			// Tracks child tables already declared, so a table reached through several relations
			// from the same parent is declared once.
			ArrayList defined = new ArrayList();
			foreach (DataRelation relation in dt.ChildRelations)
			{
				if (! defined.Contains(relation.ChildTable.TableName))
				{
					defined.Add(relation.ChildTable.TableName);

					AutoDefineDataItemEventArgs e = new AutoDefineDataItemEventArgs(relation.ChildTable.TableName, relation.ChildTable.TableName, "");
					OnAutoDefineTable(e);

					if (e.Suppress == false)
					{
						Core.LlDbAddTable(relation.ChildTable.TableName, e.DisplayName);

						if (m_oDataViewManager == null)
						{
							if (relation.ChildTable.DefaultView.Count != 0)
							{
								DefineData(relation.ChildTable.DefaultView[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(relation.ChildTable), 1);
							}
						}
						else
						{
							DataView view = m_oDataViewManager.CreateDataView(relation.ChildTable);
							if (view.Count != 0)
							{
								DefineData(view[0].Row, 1);
							}
							else
							{
								DefineData(GetSchemaRow(view.Table), 1);
							}
						}

						foreach (DataColumn column in relation.ChildTable.Columns)
						{
							AutoDefineDataItemEventArgs se = new AutoDefineDataItemEventArgs(relation.ChildTable.TableName, column.ColumnName + " ASC", column.ColumnName + " [+]");
							OnAutoDefineTableSortOrder(se);

							if (se.Suppress == false)
							{
								Core.LlDbAddTableSortOrder(relation.ChildTable.TableName, se.Name, se.DisplayName);
							}

							se = new AutoDefineDataItemEventArgs(relation.ChildTable.TableName, column.ColumnName + " DESC", column.ColumnName + " [-]");
							OnAutoDefineTableSortOrder(se);

							if (se.Suppress == false)
							{
								Core.LlDbAddTableSortOrder(relation.ChildTable.TableName, se.Name, se.DisplayName);
							}
						}

						AutoDefineDataItemEventArgs re = new AutoDefineDataItemEventArgs("", relation.RelationName, "");
						OnAutoDefineTableRelation(re);

						if (re.Suppress == false)
						{
							Core.LlDbAddTableRelation(relation.ChildTable.TableName, relation.ParentTable.TableName, relation.RelationName, re.DisplayName);
						}
						DefineChildTables(m_oDataSet.Tables[relation.ChildTable.TableName]);
					}
				}
			}
		}

		/// <summary>
		/// Automatics the design.
		/// </summary>
		/// <param name="designerTitle">The designer title.</param>
		/// <param name="projectType">Type of the project.</param>
		/// <param name="projectFile">The project file.</param>
		/// <param name="showFileSelect">if set to <c>true</c> [show file select].</param>
		protected virtual void AdvancedAutoDesign(string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			// Design path for DataSet sources with a master mode: the structure is declared, then
			// the designer opens as a list project.
			if (IsRunningInWebApp())
				throw new LL_NoWebDesigner_Exception("The Designer is not available in web applications. Make sure to deploy predefined projects or a Winforms application for design.");


			PassDataStructure();

			string sProjectFile = projectFile;

			if (showFileSelect)
			{
				Core.LlSelectFileDlgTitleEx((IntPtr) GetActiveWindow(), designerTitle, projectType, ref sProjectFile);
			}

			OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(true));
			OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(true));

			Core.LlDefineLayout((IntPtr) GetActiveWindow(), designerTitle, LlProject.List, sProjectFile);
		}


		/// <summary>
		/// Automatics the print.
		/// </summary>
		/// <param name="projectFile">The project file.</param>
		/// <param name="showFileSelect">if set to <c>true</c> [show file select].</param>
		/// <param name="printMode">The print mode.</param>
		/// <param name="boxType">Type of the box.</param>
		/// <param name="windowHandle">Parent window.</param>
		/// <param name="dialogTitle">The dialog title.</param>
		/// <param name="showPrintOptions">if set to <c>true</c> [show print options].</param>
		/// <param name="tempPath">The temp path.</param>
		protected virtual void AdvancedAutoPrint(string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			bool bPreview = (printMode == LlPrintMode.Preview);
			int nTotalRecords = 0;

			if (tempPath != null)
				Core.LlPreviewSetTempPath(tempPath);

			// DataViewManager?
			if (DataSource is DataViewManager)
			{
				DataViewManager manager = DataSource as DataViewManager;
				m_oDataSet = manager.DataSet;
				m_oDataViewManager = manager;
			}
			else if (DataSource is DataSet)
			{
				m_oDataSet = DataSource as DataSet;
				m_oDataViewManager = null;
			}

			if (printMode == LlPrintMode.PreviewControl) 
			{
				PrintPreviewControl ppc = PreviewControl as PrintPreviewControl;
				if (ppc != null)
				{
					// reset the PrintPreviewControl
					if (ppc.Document != null)
					{
						ppc.Document.Dispose();
					}
				}
				else
				{
					ListLabelPreviewControl llPreviewControl = PreviewControl as ListLabelPreviewControl;


					if (llPreviewControl != null)
					{
						llPreviewControl.FileName = "";
					}
				}
			}

			string sProjectFile = projectFile;
			bool bAsVariables = (AutoMasterMode == LlAutoMasterMode.AsVariables);
			int nCurrentRecord = 0;

			// database init
			System.Collections.IEnumerator rowEnumMaster=null;
			DataTable dtMaster = null;
			DataRowView myRowMaster=null;

			if (DataMember != null && DataMember.Length != 0)
			{
				dtMaster = m_oDataSet.Tables[DataMember];

				if (m_oDataViewManager == null)
				{
					rowEnumMaster = dtMaster.DefaultView.GetEnumerator();
					// The record count is used only for progress in the AsVariables loop.
					nTotalRecords = dtMaster.DefaultView.Count;
				}
				else
				{
					// use the dataview manager to create the dataview
					DataView view = m_oDataViewManager.CreateDataView(dtMaster);
					rowEnumMaster = view.GetEnumerator();
					nTotalRecords = view.Count;
				}
			}

			if (showFileSelect && !IsRunningInWebApp())
			{
				Core.LlSelectFileDlgTitleEx((IntPtr)GetActiveWindow(), dialogTitle, LlProject.List, ref sProjectFile);
			}
			m_Core.FileNamePendingPrint = sProjectFile;

			PassDataStructure();

			OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(true));
			OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(true));

			//--			Init print job 
			if (IsRunningInWebApp() && projectFile == "")
				throw new LL_CfgNotFound_Exception("Make sure to set the AutoDesignerFile property to the project of your choice!");

			Core.LlPrintWithBoxStart(LlProject.List, sProjectFile, printMode, boxType, (IntPtr)GetActiveWindow(), dialogTitle);

			if (IsRunningInWebApp() && ExportOptions.Count == 0 && DefinePrintOptions == null)
			{
				Core.LlPrintEnd(0);
				throw new LL_NoDestination_Exception("No destination error - make sure to add \"Export.File\", \"Export.Target\" and \"Export.Path\" to the ExportOptions enumeration!");
			}

			//--			sets additional export options 
			SetExportOptions();

			OnDefinePrintOptions(System.EventArgs.Empty);

			if (showPrintOptions && !IsRunningInWebApp())
			{
				Core.LlPrintSetOption(LlPrintOption.Dialog_OnlyPrinterCopies, 1);

				Core.LlPrintOptionsDialog((IntPtr)GetActiveWindow(), dialogTitle); 

				Core.LlPrintSetOption(LlPrintOption.StartPage, 1);
				// destination might be others than print folders
				if (printMode != LlPrintMode.PreviewControl)
					bPreview = (Core.LlPrintGetOption(LlPrintOption.Dialog_Destination) == (int)LlDestination.Preview);
			}
			
			string sPrinterName="", sPrinterPort="";
			Core.LlPrintGetPrinterInfo(ref sPrinterName, ref sPrinterPort);

			string sPrintBoxInfo;
			if (dialogTitle == null || dialogTitle.Length == 0)
				sPrintBoxInfo = sPrinterName;
			else
				sPrintBoxInfo = dialogTitle;
			
			// For 1st table
			if (bPreview || printMode == LlPrintMode.PreviewControl)
			{
				Core.LlPreviewSetTempPath(tempPath);
			}

			if (bAsVariables)
			{
				// AsVariables needs a DataMember for the master rows, and at least one row.
				if (rowEnumMaster == null)
				{
					throw new LL_NoData_Exception("Please choose a data member when setting AutoMasterMode to AsVariables.");
				}

				rowEnumMaster.Reset();
				if (! rowEnumMaster.MoveNext())
				{
					throw new LL_NoData_Exception("Database contains no data or is not accessible.");
				}

				myRowMaster = (DataRowView)rowEnumMaster.Current;
				DefineData(myRowMaster.Row, 0);

			}

			// With master rows as variables, the tables start one level down.
			int Level = bAsVariables ? 1 : 0;
			OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));

			try
			{
				// Each failed LlPrint starts a new page, with the new-page event raised again.
				while (! Core.LlPrint())
				{
					OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				}
			}
			catch(LL_CannotCreateTempFile_Exception)
			{
				throw new LL_CannotCreateTempFile_Exception("No sufficient rights to create a file. When printing to export, make sure you have assigned sufficient rights to Export.Path and Export.File");
			}

			//--			For all Pages 
			while (Core.LlPrintGetOption(LlPrintOption.StartPage) <= Core.LlPrintGetOption(LlPrintOption.LastPage))
			{
				int CurrentTableNo = 0;
				if (Core.LlPrintDbGetRootTableCount() != 0)
				{
					int retVal;
					do
					{
						// The core names the table to print next; an unknown name raises the core
						// error for code -55.
						DataTable dt = m_oDataSet.Tables[Core.LlPrintDbGetCurrentTable()];

						if (dt == null) { LLException.CheckReturn(-55); }

						DataView view;
						// In AsVariables mode, a table tied to a relation prints only the current
						// master row's children.
						if (bAsVariables && Core.LlPrintDbGetCurrentTableRelation() != string.Empty)
						{
							view = myRowMaster.CreateChildView(m_oDataSet.Relations[Core.LlPrintDbGetCurrentTableRelation()]);

							if (view == null) { LLException.CheckReturn(-55); }

							// set the filter from the orginal view
							if (m_oDataViewManager != null)
								view.RowFilter = m_oDataViewManager.DataViewSettings[view.Table.TableName].RowFilter;
						}
						else
						{
							// use the dataview manager to create the dataview
							if (m_oDataViewManager == null)
								view = dt.DefaultView;
							else
								view = m_oDataViewManager.CreateDataView(dt);
						}

						string strSort = Core.LlPrintDbGetCurrentTableSortOrder();
						if (strSort != null && strSort.Length != 0)
						{
							view.Sort = strSort;
						}

						CurrentTableNo++;
						// The next root table follows while PrintDataView returns -996.
						retVal = PrintDataView(view, Level, CurrentTableNo, sPrintBoxInfo);
					} while (retVal == -996);
				}

				if (!bAsVariables)
				{
					break;
				}

				nCurrentRecord++;
				bool HasMore = rowEnumMaster.MoveNext();

				if (! HasMore || nCurrentRecord > nTotalRecords )
					break;


				myRowMaster = (DataRowView)rowEnumMaster.Current;
				// For example, master 3 of 12 gives 25 percent.
				int nProgress = Convert.ToInt32((double)nCurrentRecord / nTotalRecords * 100);
				Core.LlPrintSetBoxText(sPrintBoxInfo, nProgress);
				Core.LlPrintResetProjectState();
				DefineData(myRowMaster.Row, 0);

				OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				while (! Core.LlPrint())
				{
					OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(false));
				}
			}

			// Finish the print job here
			Core.LlPrintEnd(0);

			// show preview  
			if (bPreview)
			{
				Core.LlPreviewDisplay(sProjectFile, tempPath, (IntPtr)GetActiveWindow());
				Core.LlPreviewDeleteFiles(sProjectFile, tempPath);
			}
			if (printMode == LlPrintMode.PreviewControl)
			{
				string sLlFile = Path.ChangeExtension( sProjectFile, ".ll");
				if (tempPath != "")
				{
					string fileName = Path.GetFileName(sLlFile);
					sLlFile = Path.Combine(tempPath, fileName);
				}

				if (PreviewControl != null)
				{
					PrintPreviewControl ppc = PreviewControl as PrintPreviewControl;
					if (ppc != null)
					{
						ppc.Document = new ListLabelDocument(new PreviewFile(sLlFile, true));
					}
					PrintPreviewDialog ppd = PreviewControl as PrintPreviewDialog;
					if (ppd != null)
					{
						ppd.Document = new ListLabelDocument(new PreviewFile(sLlFile, true));
					}
					ListLabelDocument llDocument = PreviewControl as ListLabelDocument;
					if (llDocument != null)
					{
						llDocument.PreviewFile = new PreviewFile(sLlFile, true);
					}
					ListLabelPreviewControl llPreviewControl = PreviewControl as ListLabelPreviewControl;
					if ((llPreviewControl != null))
					{
						llPreviewControl.FileName = sLlFile;
					}
				}

			}
		}
		#endregion

		/// <summary>
		/// Contains the dataset that is connected with the List &amp; Label Databinding.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("The DataSet used for DataBinding."), Editor(typeof (DataSourceEditor), typeof (UITypeEditor)), DefaultValue(null)]
		public object DataSource
		{
			get
			{
				return m_DataSource;
			}
			set
			{
				m_DataSource = value;
			}
		}


		/// <summary>
		/// Contains the tablename that should be used for List &amp; Label databinding.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("The DataMember (TableName) used for DataBinding."), DefaultValue(""), Editor(typeof (DataMemberEditor), typeof (UITypeEditor))]
		public string DataMember
		{
			get
			{
				return m_DataMember;
			}
			set
			{
				m_DataMember = value;
			}
		}


		private bool m_AutoFileAlsoNew = true;
		private bool m_AutoShowPrintOptions = true;
		private bool m_AutoShowSelectFile = true;
		
		/// <summary>
		/// Contains the filename of the List &amp; Label project file, if not empty the designer will be launched with this file.
		/// </summary>
		/// <remarks>This property is mainly for web applications witch can only use predefined projects but is also needed for predefined projects under Windows.</remarks>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Filename of the List & Label project file."), DefaultValue(""), Editor(typeof (DesignerFileEditor), typeof (UITypeEditor))]
		public string AutoDesignerFile
		{
			get
			{
				return m_AutoDesignerFile;
			}
			set
			{
				m_AutoDesignerFile = value;
			}
		}


		private LlPrintMode m_AutoDestination = LlPrintMode.Preview;

		///<summary>
		/// Contains the printmode for List &amp; Label automatic printings. Not applicable from web-apps.
		/// </summary>
		/// <remarks>This property is mainly for web applications witch can only use predefined destinations but is also needed for predefined presets under Windows.</remarks>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Sets the print destination for the databound mode."), DefaultValue(LlPrintMode.Preview)]
		public LlPrintMode AutoDestination
		{
			get
			{
				return m_AutoDestination;
			}
			set
			{
				m_AutoDestination = value;
			}
		}

		private string m_AutoDialogTitle = "";

		/// <summary>
		/// Contains the dialog title for the List &amp; Label automatic printings. Not applicable from web-apps.
		/// </summary>
		/// <remarks>This property is mainly for web applications witch can only use predefined destinations but is also needed for predefined presets under Windows.</remarks>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Sets the title for the printoptions dialog in databound mode."), DefaultValue("")]
		public string AutoDialogTitle
		{
			get
			{
				return m_AutoDialogTitle;
			}

			set
			{
				m_AutoDialogTitle = value;
			}
		}


		/// <summary>
		/// Contains the boxtype for automatic printings.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Sets the progress box type for the databound mode."), DefaultValue(LlBoxType.NormalMeter)]
		public LlBoxType AutoBoxType
		{
			get
			{
				return m_AutoBoxType;
			}
			set
			{
				m_AutoBoxType = value;
			}
		}


		private LlAutoMasterMode m_AutoMasterMode = LlAutoMasterMode.None;

		/// <summary>
		/// Contains the "mode" for the Master/Detail - print.
		/// </summary>
		/// <remarks>Use this to control how to print datarelations.</remarks>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Sets the \"mode\" for the Master/Detail - print."), DefaultValue(LlAutoMasterMode.None)]
		public LlAutoMasterMode AutoMasterMode
		{
			get
			{
				return m_AutoMasterMode;
			}
			set
			{
				m_AutoMasterMode = value;
			}
		}


		private LlProject m_AutoProjectType = LlProject.List;

		/// <summary>
		/// Contains the type of a List &amp; Label project to create.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("List & Label project type, for the databound mode."), DefaultValue(LlProject.List)]
		public LlProject AutoProjectType
		{
			get
			{
				return m_AutoProjectType;
			}
			set
			{
				m_AutoProjectType = value;
				// The FileAlsoNew flag can only turn AutoFileAlsoNew on, never off. The stored
				// type keeps only the base project type.
				if ((m_AutoProjectType & LlProject.FileAlsoNew) == LlProject.FileAlsoNew)
				{
					AutoFileAlsoNew = true;
				}

				if ((m_AutoProjectType & (LlProject)0x0f) == LlProject.Label)
				{
					m_AutoProjectType = LlProject.Label;
				}
				else if ((m_AutoProjectType & (LlProject)0x0f) == LlProject.Card)
				{
					m_AutoProjectType = LlProject.Card;
				}
				else if ((m_AutoProjectType & (LlProject)0x0f) == LlProject.List)
				{
					m_AutoProjectType = LlProject.List;
				}
			}
		}

		/// <summary>
		/// Contains the flag to allow List &amp; Label to create a new project file.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Determines if it is allowed to create a new project file in databound mode."), DefaultValue(true)]
		public bool AutoFileAlsoNew
		{
			get
			{
				return m_AutoFileAlsoNew;
			}
			set
			{
				m_AutoFileAlsoNew = value;
			}
		}

		/// <summary>
		/// Contains the flag to display the print options dialog.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Determines if the the print-options dialog should be displayed in databound mode."), DefaultValue(true)]
		public bool AutoShowPrintOptions
		{
			get
			{
				return m_AutoShowPrintOptions;
			}
			set
			{
				m_AutoShowPrintOptions = value;
			}
		}

		/// <summary>
		/// Contains the flag to display the designer file selection.
		/// </summary>
		[LlCategoryAttribute(CategoryData), DescriptionAttribute("Determines if a file selection dialog should be displayed in databound mode."), DefaultValue(true)]
		public bool AutoShowSelectFile
		{
			get
			{
				return m_AutoShowSelectFile;
			}
			set
			{
				m_AutoShowSelectFile = value;
			}
		}


		/// <summary>
		/// Contains the last designer file retrived from the registry.
		/// </summary>
		[Browsable(false)]
		public string LastDesignerFile
		{
			get
			{
				// Registry items are only written if projectfile is empty
				string keyname = String.Format("Software\\evrilix\\SOLLAREX\\{0}", Process.GetCurrentProcess().ProcessName);
				using (RegistryKey lastUsedFilesKey = Registry.CurrentUser.OpenSubKey(keyname))
				{
					if (lastUsedFilesKey == null)
						return null;
					object lastFile = lastUsedFilesKey.GetValue("LastFile");
					return lastFile != null ? lastFile.ToString() : null;
				}
			}
		}

		/// <summary>
		/// Sets the data binding.
		/// </summary>
		/// <param name="dataSource">The data source.</param>
		/// <param name="dataMember">The data member.</param>
		public virtual void SetDataBinding(object dataSource, string dataMember)
		{
			DataSource = dataSource;
			DataMember = dataMember;
		}

		/// <summary>
		/// Defines the bound data.
		/// </summary>
		protected virtual void DefineBoundData()
		{
			// Only outside design mode and with both a data source and a data member.
			if (base.DesignMode == false && m_DataMember != null && m_DataMember.Length != 0 && m_DataSource != null)
			{
				int nProgressPercent = 0; 
				int userData = 0;
				bool bIsLastRecord = false;
				DefineElementsEventArgs e;
				InitDataBinding(DesignMode);

				ChartFields.Clear();
				Variables.Clear();

				e = new DefineElementsEventArgs(userData, true, nProgressPercent, bIsLastRecord, false);
				OnAutoDefineVariables(e);

				Fields.Clear();

				e = new DefineElementsEventArgs(userData, true, nProgressPercent, bIsLastRecord, false);
				OnAutoDefineFields(e);
			}
		}

		/// <summary>
		/// Automatics the design.
		/// </summary>
		/// <param name="designerTitle">The designer title.</param>
		/// <param name="projectType">Type of the project.</param>
		/// <param name="projectFile">The project file.</param>
		/// <param name="showFileSelect">if set to <c>true</c> [show file select].</param>
		protected virtual void AutoDesign(string designerTitle, LlProject projectType, string projectFile, bool showFileSelect)
		{
			Fields.Clear();
			Variables.Clear();

			try
			{
				if (AdvancedDataBinding)
				{
					if (DataSource is DataSet && VerifyProjectType(projectType, LlProject.List))
					{
						if (AutoMasterMode != LlAutoMasterMode.None)
						{
							AdvancedAutoDesign(designerTitle, projectType, projectFile, showFileSelect);
							Core.LlDbAddTable((string)null);
						}
						else
						{
							IsAutoDefineMode = true;
							InitDataBinding(true);
							SimpleDesign(null, (IntPtr)GetActiveWindow(), designerTitle, projectType, projectFile, showFileSelect);
						}
					}
					else if (DataSource is DataViewManager && VerifyProjectType(projectType, LlProject.List))
					{
						if (AutoMasterMode != LlAutoMasterMode.None)
						{
							AdvancedAutoDesign(designerTitle, projectType, projectFile, showFileSelect);
							Core.LlDbAddTable((string)null);
						}
						else
						{
							IsAutoDefineMode = true;
							InitDataBinding(true);
							SimpleDesign(null, (IntPtr)GetActiveWindow(), designerTitle, projectType, projectFile, showFileSelect);
						}
					}
					else
					{
						IsAutoDefineMode = true;
						InitDataBinding(true);
						SimpleDesign(null, (IntPtr)GetActiveWindow(), designerTitle, projectType, projectFile, showFileSelect);
					}
				}
				else
				{
					IsAutoDefineMode = true;
					InitDataBinding(true);
					SimpleDesign(null, (IntPtr)GetActiveWindow(), designerTitle, projectType, projectFile, showFileSelect);
				}
			}
			finally
			{
				IsAutoDefineMode = false;
			}

		}
		
		/// <summary>
		/// Automatics the print.
		/// </summary>
		/// <param name="projectType">Type of the project.</param>
		/// <param name="projectFile">The project file.</param>
		/// <param name="showFileSelect">if set to <c>true</c> [show file select].</param>
		/// <param name="printMode">The print mode.</param>
		/// <param name="boxType">Type of the box.</param>
		/// <param name="windowHandle">Parent window.</param>
		/// <param name="dialogTitle">The dialog title.</param>
		/// <param name="showPrintOptions">if set to <c>true</c> [show print options].</param>
		/// <param name="tempPath">The temp path.</param>
		protected virtual void AutoPrint(LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode, LlBoxType boxType, IntPtr windowHandle, string dialogTitle, bool showPrintOptions, string tempPath)
		{
			// IsAutoDefineMode routes the define calls inside SimplePrint to the bound data; it is
			// reset in finally.
			try
			{
				IsAutoDefineMode = true;
				LlProject projectTypeSaved = projectType;
				if (AdvancedDataBinding)
				{
					if (DataSource is DataSet && VerifyProjectType(projectType, LlProject.List))
					{
						if (AutoMasterMode != LlAutoMasterMode.None)
						{
							AdvancedAutoPrint(projectFile, showFileSelect, printMode, boxType, windowHandle, dialogTitle, showPrintOptions, tempPath);
							Core.LlDbAddTable((string)null);
						}
						else
						{
							InitDataBinding(false);
							SimplePrint(null, projectTypeSaved, projectFile, showFileSelect, printMode, boxType, windowHandle, null, showPrintOptions, tempPath);
						}
					}
					else if (DataSource is DataViewManager && VerifyProjectType(projectType, LlProject.List))
					{
						if (AutoMasterMode != LlAutoMasterMode.None)
						{
							AdvancedAutoPrint(projectFile, showFileSelect, printMode, boxType, windowHandle, dialogTitle, showPrintOptions, tempPath);
							Core.LlDbAddTable((string)null);
						}
						else
						{
							InitDataBinding(false);
							SimplePrint(null, projectTypeSaved, projectFile, showFileSelect, printMode, boxType, windowHandle, null, showPrintOptions, tempPath);
						}
					}
					else
					{
						InitDataBinding(false);
						SimplePrint(null, projectTypeSaved, projectFile, showFileSelect, printMode, boxType, windowHandle, null, showPrintOptions, tempPath);
					}
				}
				else
				{
					InitDataBinding(false);
					SimplePrint(null, projectTypeSaved, projectFile, showFileSelect, printMode, boxType, windowHandle, null, showPrintOptions, tempPath);
				}
			}
			finally
			{
				IsAutoDefineMode = false;
			}
		}
		
		/// <summary>
		/// Defines a schema element (field or variable).
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="asFields">if set to <c>true</c> [as fields].</param>
		public void DefineSchemaElement(string name, Type dataType, bool asFields)
		{
			// Placeholder values only signal the type: now for dates, false for booleans, 0 for
			// numbers, and an empty string for anything else.
			object val;

			if (dataType == typeof(DateTime))
				val = DateTime.Now;
			else if (dataType == typeof(bool))
				val = false;
			else if (dataType == typeof(Int16) || dataType == typeof(Int32) || dataType == typeof(Int64) || dataType == typeof(Single) || dataType == typeof(Double) || dataType == typeof(Decimal))
				val = 0;
			else
				val = string.Empty;

			if (asFields)
				Fields.Add(name, val);
			else
				Variables.Add(name, val);
		}

		/// <summary>
		/// Inits the data binding.
		/// </summary>
		/// <param name="isDesignMode">if set to <c>true</c> [is design mode].</param>
		private void InitDataBinding(bool isDesignMode)
		{
			// Positions the master enumerator on the first record. An empty source throws, except
			// in design mode.
			m_MasterSource = new LlDataSource(DataSource, DataMember);
			m_MasterSourceEnumerator = (LlDataSourceEnumerator)m_MasterSource.GetEnumerator();
			if (! m_MasterSourceEnumerator.MoveNext() && ! isDesignMode)
				throw new LL_NoData_Exception("Database contains no data or is not accessible.");
		}

		private LlDataSource m_MasterSource;
		private LlDataSourceEnumerator m_MasterSourceEnumerator;

		private void OnAutoDefineVariables(DefineElementsEventArgs e)
		{
			OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
			// For labels and cards, each call defines the current master record and then advances;
			// the last record is flagged when no further record exists.
			if (AutoProjectType == LlProject.Card || AutoProjectType == LlProject.Label)
			{
				DefineMasterRow(e.IsDesignMode, false, e.ProgressPercent);
				if (! e.IsDesignMode)
				{
					e.IsLastRecord = ! m_MasterSourceEnumerator.MoveNext();
				}
			}
			else if (AutoMasterMode == LlAutoMasterMode.AsVariables)
			{
				DefineMasterRow(e.IsDesignMode, false, e.ProgressPercent);
			}
		}

		private void OnAutoDefineFields(DefineElementsEventArgs e)
		{
			OnAutoDefineNewLine(new AutoDefineNewLineEventArgs(e.IsDesignMode));

			if (!(DataSource is DataSet))
			{
				DefineMasterRow(e.IsDesignMode, true, e.ProgressPercent);
			}
			else
			{
				switch (AutoMasterMode)
				{
					case LlAutoMasterMode.None:
						DefineMasterRow(e.IsDesignMode, true, e.ProgressPercent);
						break;
					case LlAutoMasterMode.AsFields:
						DefineMasterRow(e.IsDesignMode, true, e.ProgressPercent);
						DefineDetailRows(e.IsDesignMode, true, e.ProgressPercent);
						break;
					case LlAutoMasterMode.AsVariables:

						// In AsVariables mode, the current master's detail rows become fields. If
						// another master follows, the table is flushed and ended, the project
						// state is reset, the next master's variables are printed, and its details
						// are defined by a recursive call.
						DefineDetailRows(e.IsDesignMode, true, e.ProgressPercent);
						if (! e.IsDesignMode)
						{
							bool bMoveNext = m_MasterSourceEnumerator.MoveNext();

							if (bMoveNext)
							{
								// Print now to have pagebreaks finished 
								while (Core.LlPrintFields() == (int)LlError.LL_WRN_REPEAT_DATA)
								{
									OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
									Core.LlPrint();
								}

								while (Core.LlPrintFieldsEnd() == (int)LlError.LL_WRN_REPEAT_DATA)
								{
									OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
								}

								Core.LlPrintResetProjectState();
								OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));

								OnAutoDefineVariables(new DefineElementsEventArgs(e.UserData, e.IsDesignMode, e.ProgressPercent, e.IsDesignMode, false));
								while (! Core.LlPrint())
								{
									OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(e.IsDesignMode));
								}
									
								DefineElementsEventArgs ffe = new DefineElementsEventArgs(e.UserData, e.IsDesignMode, e.ProgressPercent, e.IsDesignMode, false);
								OnAutoDefineFields(ffe);
								e.IsLastRecord = ffe.IsLastRecord;
							}
							else
							{
								e.IsLastRecord = !bMoveNext;
							}
						}
						break;
				}
			}
			// In the other modes, each call advances to the next master record.
			if (!e.IsDesignMode && (AutoMasterMode == LlAutoMasterMode.AsFields || AutoMasterMode == LlAutoMasterMode.None))
			{
				e.IsLastRecord = !m_MasterSourceEnumerator.MoveNext();
			}
		}

		private void DefineMasterRow(bool isDesignMode, bool asFields, int progressPercent)
		{
			// Advanced binding yields a real DataRow to copy; otherwise the record and its parent
			// records are defined item by item.
			DataRow Row = AdvancedDataBinding ? m_MasterSourceEnumerator.GetCurrentRow(isDesignMode) : null;

			if (Row != null)
			{
				if (asFields && AutoProjectType == LlProject.List)
				{
					Fields.AddFromDataRow(Row, Row.Table.TableName, AutoDefineField);
				}
				else
				{
					Variables.AddFromDataRow(Row, Row.Table.TableName, AutoDefineVariable);
				}
			}
			else
			{
				LlDataRecord myRecord = (LlDataRecord)m_MasterSourceEnumerator.Current;
				DefineRecord(isDesignMode, asFields, myRecord, progressPercent);
				LlDataSource parentsrc = myRecord.GetParentRows();
				if (parentsrc != null)
				{
					foreach (LlDataRecord parentrecord in parentsrc)
					{
						DefineRecord(isDesignMode, asFields, parentrecord, progressPercent);
					}
				}
			}
		}

		/// <summary>
		/// Two passes over one level of detail records. The first pass checks whether any record
		/// has children. If one does, the second pass only recurses instead of printing rows. The
		/// last record of each level is left defined but not printed, for the caller to submit.
		/// </summary>
		private void RecursivelyDefineDetailRows(bool isDesignMode, bool asFields, int progressPercent, LlDataSource DetailSource)
		{
			bool bPrint = true;

			if (DetailSource != null)
			{
				LlDataSourceEnumerator DetailEnum = (LlDataSourceEnumerator)DetailSource.GetEnumerator();

				// 1st pass: collect data
				bool bMoveNext = DetailEnum.MoveNext();
				while (bMoveNext)
				{
					// Fill List & Label lists
					DefineRecord(isDesignMode, true, (LlDataRecord)DetailEnum.Current, progressPercent);

					LlDataRecord myRecord = (LlDataRecord)DetailEnum.Current;
					LlDataSource src = myRecord.GetChildRows();

					// If a detail row has children then we have to 'NOT' print in 2. pass. Instead we have to
					//  recurse into the children
					if (src != null && src.GetEnumerator().MoveNext())
					{
						bPrint = false;
					}

					bMoveNext = DetailEnum.MoveNext();					
				}

				// 2nd pass: render data
				DetailEnum = (LlDataSourceEnumerator)DetailSource.GetEnumerator();
				bMoveNext = DetailEnum.MoveNext();
				while (bMoveNext)
				{
					LlDataRecord myRecord = (LlDataRecord)DetailEnum.Current;
					LlDataSource src = myRecord.GetChildRows();

					// Recurse into children
					if (src != null)
					{
						RecursivelyDefineDetailRows(isDesignMode, asFields, progressPercent, src);
					}
					
					DefineRecord(isDesignMode, true, (LlDataRecord)DetailEnum.Current, progressPercent);
						
					bMoveNext = DetailEnum.MoveNext();
					
					if (! isDesignMode && bMoveNext)
					{
						if (bPrint)
						{
							while (Core.LlPrintFields() == (int)LlError.LL_WRN_REPEAT_DATA)
							{
								OnAutoDefineNewPage(new AutoDefineNewPageEventArgs(isDesignMode));
								Core.LlPrint();
							}
						}
					}
				}
			}
		}

		private void DefineDetailRows(bool isDesignMode, bool asFields, int progressPercent)
		{
			LlDataRecord myRecord = (LlDataRecord)m_MasterSourceEnumerator.Current;
			LlDataSource src = myRecord.GetChildRows();
			RecursivelyDefineDetailRows( isDesignMode, asFields, progressPercent, src);
		}

		private void DefineRecord(bool isDesignMode, bool asFields, LlDataRecord record, int progressPercent)
		{
			// Suppressed items are skipped. Fields also get LL.TableName, taken from the prefix
			// with its dots removed; for example, "Orders." gives "Orders".
			foreach (LlDataItem dataItem in record)
			{
				string tablename;
				if (asFields)
				{
					if (AutoDefineField != null)
					{
						AutoDefineElementEventArgs e = new AutoDefineElementEventArgs(isDesignMode, dataItem.Name, dataItem.Value, 0);
						OnAutoDefineField(e);
						if (e.Suppress == false)
						{
							Fields.Add(record.Prefix + e.Name, e.Value);
							progressPercent = e.ProgressPercent;
						}
					}
					else
					{
						Fields.Add(record.Prefix + dataItem.Name, dataItem.Value);
					}
					tablename = record.Prefix.Replace(".", string.Empty);
					Fields.Add("LL.TableName", tablename);
				}
				else
				{
					if (AutoDefineVariable != null)
					{
						AutoDefineElementEventArgs e = new AutoDefineElementEventArgs(isDesignMode, dataItem.Name, dataItem.Value, 0);
						OnAutoDefineVariable(e);
						if (e.Suppress == false)
						{
							Variables.Add(record.Prefix + e.Name, e.Value);
							progressPercent = e.ProgressPercent;
						}
					}
					else
					{
						Variables.Add(record.Prefix + dataItem.Name, dataItem.Value);
					}
				}
			}
		}

		private DesignerFunctionCollection.DesignerFunctionEnumerator m_DesignerFunctionEnumerator;
		private DesignerObjectCollection.DesignerObjectEnumerator m_DesignerObjectEnumerator;

		#region IDesignerFunctionEnumeration Member

		/// <summary>
		/// Hands out one function per call regardless of size. At the end it returns a count of 0
		/// and drops the enumerator, so the next call starts from the beginning.
		/// </summary>
		void IDesignerFunctionEnumeration.Next(int size, out object functions, out int count)
		{
			if (m_DesignerFunctionEnumerator == null)
				m_DesignerFunctionEnumerator = DesignerFunctions.GetEnumerator();

			if (m_DesignerFunctionEnumerator.MoveNext())
			{
				functions = m_DesignerFunctionEnumerator.Current;
				count = 1;
			}
			else
			{
				functions = null;
				count = 0;
				m_DesignerFunctionEnumerator = null;
			}
		}

		void IDesignerFunctionEnumeration.Skip(int value)
		{
			throw new NotSupportedException();
		}

		void IDesignerFunctionEnumeration.Reset()
		{
			throw new NotSupportedException();
		}

		IDesignerFunctionEnumeration IDesignerFunctionEnumeration.Clone()
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IDesignerObjectEnumeration Member

		/// <summary>
		/// Same one-per-call scheme for designer objects; the enumerator restarts after the end is
		/// reported.
		/// </summary>
		void IDesignerObjectEnumeration.Next(int size, out object functions, out int count)
		{
			if (m_DesignerObjectEnumerator == null)
				m_DesignerObjectEnumerator = DesignerObjects.GetEnumerator();

			if (m_DesignerObjectEnumerator.MoveNext())
			{
				functions = m_DesignerObjectEnumerator.Current;
				count = 1;
			}
			else
			{
				functions = null;
				count = 0;
				m_DesignerObjectEnumerator =null;
			}
		}

		void IDesignerObjectEnumeration.Skip(int value)
		{
			throw new NotSupportedException();
		}

		void IDesignerObjectEnumeration.Reset()
		{
			throw new NotSupportedException();
		}

		IDesignerObjectEnumeration IDesignerObjectEnumeration.Clone()
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
