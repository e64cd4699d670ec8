/*
 * Exposes a designer function, a component the report engine queries through ILLXFunction for its
 * name, group, visibility, parameter counts and types, and a tab-separated description built from
 * the type texts for the language chosen through SetOption. Syntax checks, evaluation and
 * parameter auto-complete are each passed on by raising an event with a fresh argument object,
 * then copying what the handler left in it back into the out parameters. Each interface method
 * here returns 0. DesignerFunctionParameter describes one of four fixed parameter slots, and
 * DesignerFunctionCollection is a typed list of functions with its own typed enumerator.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using evrilix.ListLabel11.Design;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// DesignerFunction
	/// </summary>
	[DefaultEvent("EvaluateFunction")]
	[DefaultProperty("FunctionName")]
	[DesignTimeVisible(true)]
	[ToolboxBitmap(typeof(resfinder), "listlabel11.ListLabel.bmp")]
	[ToolboxItem(false)]
	[CLSCompliant(true)]
	public class DesignerFunction : Component, ILLXFunction
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public DesignerFunction()
		{
			// define default parameters
			//
			m_Parameter1 = new DesignerFunctionParameter("Parameter 1");
			// The slots are numbered by their position, so the first is reported as argument 1,
			// the fourth as argument 4.
			m_Parameter2 = new DesignerFunctionParameter("Parameter 2");
			m_Parameter3 = new DesignerFunctionParameter("Parameter 3");
			m_Parameter4 = new DesignerFunctionParameter("Parameter 4");
			// All is the type reported until a designer sets ResultType, and it is the starting
			// ResultType that CheckSyntax and Execute hand to their event handlers.
			m_ResultType = LlParamType.All;
		}

		#endregion Constructors

		#region Private Members

		/// <summary>
		/// The strings start empty rather than null, so GetName, GetGroups and GetDescr hand back
		/// empty text for a function nobody has configured.
		/// </summary>
		private string m_FunctionName = string.Empty;
		private string m_Description = string.Empty;
		private string m_GroupName = string.Empty;
		private bool m_Visible = true;
		/// <summary>
		/// All four slots always exist after construction; MaximumParameters only decides how many
		/// of them GetDescr lists, while GetParaTypes reports all four.
		/// </summary>
		private DesignerFunctionParameter m_Parameter1;
		private DesignerFunctionParameter m_Parameter2;
		private DesignerFunctionParameter m_Parameter3;
		private DesignerFunctionParameter m_Parameter4;
		/// <summary>
		/// Both counts default to 0, so a new function is described as taking no arguments. Each
		/// setter checks only its own 0 to 4 range; nothing ties the minimum to the maximum.
		/// </summary>
		private int m_MinimalParameters;
		private int m_MaximumParameters;
		private LlParamType m_ResultType;

		/// <summary>
		/// Current user language setting
		/// </summary>
		protected LlLanguage Language;

		#endregion Private Members

		#region ILLXFunction Members

		/// <summary>
		/// ILLXFunction.SetLLJob implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.SetLLJob(int /*hLL*/ hLLJob, int /*LLH*/ pLLBase)
		{
			// The job and base handles are ignored; the function needs no engine state of its own.
			return 0;
		}

		/// <summary>
		/// ILLXFunction.SetOption implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.SetOption(int nOption, int nValue)
		{
			// Only the language option is handled. Its value is cast to LlLanguage and stored, and it selects
			// the type texts used by GetParameterTypeText. Every other option is ignored and still
			// returns 0.
			if (nOption == (int)LlxObjectOptions.Language)
				Language = (LlLanguage)nValue;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.GetOption implementation.
		/// </summary>
		/// <returns></returns>
		int ILLXFunction.GetOption(int nOption, out int pnValue)
		{
			// No option is readable; every request gets 0.
			pnValue = 0;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.GetName implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetName(out string pbsName)
		{
			pbsName = FunctionName;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.GetDescr implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetDescr(out string pbsDescr)
		{
			string returnType, parameters;

			// Worked example: FunctionName "Add", ResultType Double, MinimalParameters 1,
			// MaximumParameters 2, both parameters Double, English texts. Slot 1 is required
			// because 1 is not below the minimum, giving "{Numeric}"; slot 2 is optional because 2
			// is below... no, 1 is the minimum, so slot 2 becomes ", [{Numeric}]". The result is
			// "Add({Numeric}, [{Numeric}])", then a tab, "{Numeric}", a tab and the description.
			returnType = "{" + GetParameterTypeText(ResultType) + "}";
			parameters = "";

			// Slot n (1-based) is listed only when MaximumParameters is at least n, and it is
			// wrapped in square brackets as optional when MinimalParameters is below n. Every slot
			// after the first gets a leading ", ", so the list reads correctly as long as slot 1
			// is present.
			if (MaximumParameters >= 1)
			{
				if (MinimalParameters < 1)
					parameters += "[{" + GetParameterTypeText(Parameter1.Type) + "}]";
				else
					parameters += "{" + GetParameterTypeText(Parameter1.Type) + "}";
			}

			if (MaximumParameters >= 2)
			{
				if (MinimalParameters < 2)
					parameters += ", [{" + GetParameterTypeText(Parameter2.Type) + "}]";
				else
					parameters += ", {" + GetParameterTypeText(Parameter2.Type) + "}";
			}

			if (MaximumParameters >= 3)
			{
				if (MinimalParameters < 3)
					parameters += ", [{" + GetParameterTypeText(Parameter3.Type) + "}]";
				else
					parameters += ", {" + GetParameterTypeText(Parameter3.Type) + "}";
			}

			if (MaximumParameters >= 4)
			{
				if (MinimalParameters < 4)
					parameters += ", [{" + GetParameterTypeText(Parameter4.Type) + "}]";
				else
					parameters += ", {" + GetParameterTypeText(Parameter4.Type) + "}";
			}

			// The three tab-separated fields are the call signature, the braced result type and
			// the free-text description. With no parameters the signature is just the name
			// followed by "()".
			pbsDescr = String.Format("{0}({1})\t{2}\t{3}", FunctionName, parameters, returnType, Description);
			return 0;
		}

		/// <summary>
		/// Convert the function type to a string
		/// </summary>
		/// <param name="type">The type to convert</param>
		/// <returns>Searched string</returns>
		protected virtual string GetParameterTypeText(LlParamType type)
		{
			// Both arrays must keep the same order, because the switch below picks entries by
			// index: 0 All, 1 numeric, 2 date, 3 string, 4 bool, 5 drawing, 6 barcode.
			string[] texts;
			// Get the text with the current language
			if (Language == LlLanguage.German)
				texts = new string[] { "Alle", "Numerisch", "Datum", "Text", "Logisch", "Zeichnung", "Barcode" };
			else
				texts = new string[] { "All", "Numeric", "Date", "String", "Bool", "Drawing", "Barcode" };

			// String has no case of its own; it and any value not listed fall to index 3.
			switch (type)
			{
				case LlParamType.Double:
					return texts[1];

				case LlParamType.Date:
					return texts[2];

				case LlParamType.Bool:
					return texts[4];

				case LlParamType.Drawing:
					return texts[5];

				case LlParamType.Barcode:
					return texts[6];

				case LlParamType.All:
					return texts[0];

				default:
					// String is default
					return texts[3];
			}
		}

		/// <summary>
		/// ILLXFunction.GetGroups implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetGroups(out string pbsGroups)
		{
			// The single GroupName is the whole group list handed to the engine.
			pbsGroups = GroupName;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.GetGroupDescr implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetGroupDescr(string /*BSTR*/ bsGroup, out string /*BSTR* v*/ pbsDescr)
		{
			// The requested group name is ignored; the description is always GroupName.
			pbsDescr = GroupName;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.GetParaCount implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetParaCount(out int pnMinParas, out int pnMaxParas)
		{
			// These are the values stored through the range-checked setters, so each lies between
			// 0 and 4.
			pnMinParas = MinimalParameters;
			pnMaxParas = MaximumParameters;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.GetParaTypes implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetParaTypes(out int pnTypeRes, out int pnTypeArg1, out int pnTypeArg2, out int pnTypeArg3,
			out int pnTypeArg4)
		{
			// Enum values are passed as their numeric codes. The types of all four slots are sent
			// even when MaximumParameters is smaller.
			pnTypeRes = (int)ResultType;
			pnTypeArg1 = (int)Parameter1.Type;
			pnTypeArg2 = (int)Parameter2.Type;
			pnTypeArg3 = (int)Parameter3.Type;
			pnTypeArg4 = (int)Parameter4.Type;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.CheckSyntax implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.CheckSyntax(ref string pbsError, out int pnTypeRes, out int pnTypeResLL, ref int pnDecs,
			int nArgs, object varArg1, object varArg2, object varArg3, object varArg4)
		{
			// The handler starts from the configured ResultType and the decimal count the engine
			// passed in, and it may change both.
			CheckFunctionSyntaxEventArgs args =
				new CheckFunctionSyntaxEventArgs(ResultType, pnDecs, nArgs, varArg1, varArg2, varArg3, varArg4);

			OnCheckFunctionSyntax(args);

			// A valid check returns a null error and the chosen type code; an invalid one returns
			// ErrorText and -1 as the type. Without a subscriber IsValid stays true, so the call
			// is accepted with the configured ResultType.
			pbsError = args.IsValid ? null : args.ErrorText;
			pnTypeRes = args.IsValid ? (int)args.ResultType : -1;
			// The engine field type is derived from the handler's ResultType whether or not the
			// check passed.
			pnTypeResLL = (int)GetLlFieldTypeFromParamType(args.ResultType);
			pnDecs = args.DecimalPositions;

			return 0;
		}


		/// <summary>
		/// ILLXFunction.Execute implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.Execute(out object pVarRes, out int pnTypeRes, out int pnTypeResLL, ref int pnDecs,
			int nArgs, object varArg1, object varArg2, object varArg3, object varArg4)
		{
			// Unlike CheckSyntax, there is no failure path here; whatever the handler leaves in
			// the arguments is returned.
			EvaluateFunctionEventArgs args =
				new EvaluateFunctionEventArgs(ResultType, pnDecs, nArgs, varArg1, varArg2, varArg3, varArg4);

			OnEvaluateFunction(args);
			// The result always goes back as a string: null becomes empty, and any other value is
			// formatted by its own ToString, so a handler result of 42 returns "42".
			pVarRes = (args.ResultValue == null ? string.Empty : args.ResultValue.ToString());
			pnTypeRes = (int)args.ResultType;
			pnTypeResLL = (int)GetLlFieldTypeFromParamType(args.ResultType);
			pnDecs = args.DecimalPositions;

			return 0;
		}

		/// <summary>
		/// Convert a LlParamType to LlFieldType
		/// </summary>
		/// <param name="type">LLParamType</param>
		/// <returns>LLFieldType equal to LLParamType</returns>
		protected LlFieldType GetLlFieldTypeFromParamType(LlParamType type)
		{
			// All and String have no branch of their own and both end up as Text, just as in
			// GetParameterTypeText.
			if (type == LlParamType.Barcode)
				return LlFieldType.Barcode;

			if (type == LlParamType.Drawing)
				return LlFieldType.Drawing;

			if (type == LlParamType.Bool)
				return LlFieldType.Boolean;

			if (type == LlParamType.Date)
				return LlFieldType.Date;

			if (type == LlParamType.Double)
				return LlFieldType.Numeric;

			// string is default
			return LlFieldType.Text;
		}

		/// <summary>
		/// ILLXFunction.GetVisibleFlag implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetVisibleFlag(out bool pbVisible)
		{
			pbVisible = Visible;
			return 0;
		}

		/// <summary>
		/// ILLXFunction.GetParaValueHint implementation.
		/// </summary>
		/// <returns>int pnErrcode</returns>
		int ILLXFunction.GetParaValueHint(int nPara, out string /*BSTR* v*/ pbsHint,
			out string /*BSTR* v*/ pbsTabbedList)
		{
			// nPara is zero-based here: 0 gives Parameter1's description and 3 gives Parameter4's.
			// Any other index leaves the hint empty, but the auto-complete event below is still
			// raised with that index.
			pbsHint = string.Empty;

			if (nPara > -1 && nPara <= 3)
				pbsHint = new string[]
					{
						Parameter1.Description, Parameter2.Description,
						Parameter3.Description, Parameter4.Description
					}[nPara];

			ParameterAutoCompleteEventArgs args = new ParameterAutoCompleteEventArgs(nPara);

			OnParameterAutoComplete(args);

			// The handler's values are joined with tabs, so "Yes" and "No" become "Yes\tNo", and a
			// handler that adds nothing, or no handler at all, gives an empty list.
			pbsTabbedList = string.Join("\t", (string[])System.Collections.ArrayList.Adapter(args.Values).ToArray(typeof(string)));
			return 0;
		}

		#endregion ILLXFunction Members

		#region Public Properties

		/// <summary>
		/// Name of the function which is used in the designer functions dropdown and syntax formula check.
		/// </summary>
		[DefaultValue("")]
		[Category("Designer")]
		[Description("Name of the designer function")]
		public string FunctionName
		{
			get { return (m_FunctionName); }
			set { m_FunctionName = value; }
		}

		/// <summary>
		/// Description of the function which is shown in the designer modeless non-modal help window.
		/// </summary>
		[DefaultValue("")]
		[Category("Designer")]
		[Description("Description of the designer function")]
		public string Description
		{
			get { return (m_Description); }
			set { m_Description = value; }
		}

		/// <summary>
		/// Name of the group the function belongs to.
		/// </summary>
		[DefaultValue("")]
		[Category("Designer")]
		[Description("Name of the designer function group")]
		public string GroupName
		{
			get { return (m_GroupName); }
			set { m_GroupName = value; }
		}

		/// <summary>
		/// Determine the visible flag.
		/// </summary>
		[DefaultValue(true)]
		[Category("Designer")]
		[Description("Determines whether the function is visible or hidden")]
		public bool Visible
		{
			get { return (m_Visible); }
			set { m_Visible = value; }
		}

		/// <summary>
		/// Count of minimal parameters
		/// </summary>
		[DefaultValue(0)]
		[Category("Parameters")]
		[Description("Minimal count of parameters")]
		public int MinimalParameters
		{
			get { return (m_MinimalParameters); }
			set
			{
				// Values 0 through 4 inclusive are stored; any other value throws
				// LL_Parameter_Exception and leaves the previous count in place.
				if (value < 0 || value > 4)
					throw (new LL_Parameter_Exception("MinimalParameters must be greater or equal than 0 and smaller than 4"));
				else
					m_MinimalParameters = value;
			}
		}

		/// <summary>
		/// Count of maximal parameters
		/// </summary>
		[DefaultValue(0)]
		[Category("Parameters")]
		[Description("Maximum count of parameters")]
		public int MaximumParameters
		{
			get { return (m_MaximumParameters); }
			set
			{
				// Same 0 through 4 inclusive range as MinimalParameters; the check is done per
				// property only.
				if (value < 0 || value > 4)
					throw (new LL_Parameter_Exception("MaximumParameters must be greater or equal than 0 and smaller than 4"));
				else
					m_MaximumParameters = value;
			}
		}

		/// <summary>
		/// First function parameter
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(DesignerFunctionParameterConverter))]
		[Category("Parameters")]
		[Description("First function parameter")]
		public DesignerFunctionParameter Parameter1
		{
			// Content serialization makes the designer write out the parameter's Type and
			// Description rather than replacing the whole object.
			get { return (m_Parameter1); }
			set { m_Parameter1 = value; }
		}

		/// <summary>
		/// Second function parameter
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(DesignerFunctionParameterConverter))]
		[Category("Parameters")]
		[Description("Second function parameter")]
		public DesignerFunctionParameter Parameter2
		{
			get { return (m_Parameter2); }
			set { m_Parameter2 = value; }
		}

		/// <summary>
		/// Third function parameter
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(DesignerFunctionParameterConverter))]
		[Category("Parameters")]
		[Description("Third function parameter")]
		public DesignerFunctionParameter Parameter3
		{
			get { return (m_Parameter3); }
			set { m_Parameter3 = value; }
		}

		/// <summary>
		/// Fourth function parameter
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(DesignerFunctionParameterConverter))]
		[Category("Parameters")]
		[Description("Fourth function parameter")]
		public DesignerFunctionParameter Parameter4
		{
			get { return (m_Parameter4); }
			set { m_Parameter4 = value; }
		}

		/// <summary>
		/// Function return type
		/// </summary>
		[DefaultValue(LlParamType.All)]
		[Category("Parameters")]
		[Description("Type of the result value")]
		public LlParamType ResultType
		{
			// Read when each syntax check or evaluation starts, as the default a handler may
			// override.
			get { return (m_ResultType); }
			set { m_ResultType = value; }
		}
		#endregion Public Properties

		#region Events
		/// <summary>
		/// Designer function evaluation event
		/// </summary>
		[Description("Event to evaluate the custom designer functions")]
		[Browsable(true)]
		public event EvaluateFunctionHandler EvaluateFunction;

		/// <summary>
		/// Raises the EvaluateFunction event.
		/// Overwrite this in derived classes to customize the handling of EvaluateFunction events.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void OnEvaluateFunction(EvaluateFunctionEventArgs e)
		{
			// Without a subscriber the arguments keep their defaults, so Execute returns an empty
			// string with the configured ResultType.
			if (EvaluateFunction != null) EvaluateFunction(this, e);
		}

		/// <summary>
		/// Designer function evaluation event
		/// </summary>
		[Description("Syntax check before evaluating the custom designer functions")]
		[Browsable(true)]
		public event CheckFunctionSyntaxHandler CheckFunctionSyntax;

		/// <summary>
		/// Raises the CheckFunctionSyntax event.
		/// Overwrite this in derived classes to customize the handling of CheckFunctionSyntax events.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void OnCheckFunctionSyntax(CheckFunctionSyntaxEventArgs e)
		{
			// Without a subscriber IsValid remains true and every call passes the syntax check.
			if (CheckFunctionSyntax != null) CheckFunctionSyntax(this, e);
		}

		/// <summary>
		/// Parameter auto complete event
		/// </summary>
		[Description("Provide auto complete values for function parameters")]
		[Browsable(true)]
		public event ParameterAutoCompleteHandler ParameterAutoComplete;

		/// <summary>
		/// Raises the ParameterAutoComplete event.
		/// Overwrite this in derived classes to customize the handling of ParameterAutoComplete events.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void OnParameterAutoComplete(ParameterAutoCompleteEventArgs e)
		{
			// Without a subscriber the value list stays empty.
			if (ParameterAutoComplete != null) ParameterAutoComplete(this, e);
		}
		#endregion
	}

	/// <summary>
	/// DesignerFunctionParameter
	/// </summary>
	public class DesignerFunctionParameter
	{
		#region Constructors

		/// <summary>
		/// A parameter made this way accepts any type and has an empty hint text.
		/// </summary>
		public DesignerFunctionParameter()
		{
			m_Type = LlParamType.All;
			m_Description = string.Empty;
		}

		public DesignerFunctionParameter(string description)
		{
			m_Type = LlParamType.All;
			m_Description = description;
		}
		#endregion Constructors

		#region Private Members

		private LlParamType m_Type;
		private string m_Description;

		#endregion Private Members

		#region Public Properties

		/// <summary>
		/// Type of the parameter
		/// </summary>
		[DefaultValue(LlParamType.All)]
		[Description("Type of the parameter")]
		public LlParamType Type
		{
			get { return (m_Type); }
			set { m_Type = value; }
		}

		/// <summary>
		/// Description of the parameter
		/// </summary>
		[DefaultValue("")]
		[Description("Description of the parameter")]
		public string Description
		{
			get { return (m_Description); }
			set { m_Description = value; }
		}

		#endregion Public Properties
	}

	#region Designer Function Event Arguments

	/// <summary>
	/// Arguments for evaluation: the engine's argument count and up to four argument values are
	/// read-only, while the result value, result type and decimal count are what the handler sets
	/// and Execute reads back.
	/// </summary>
	public class EvaluateFunctionEventArgs : EventArgs
	{
		#region Constructor

		public EvaluateFunctionEventArgs(LlParamType resultType, int decimalPositions, int parameters,
			object parameter1, object parameter2, object parameter3, object parameter4)
		{
			_ResultType = resultType;
			_DecimalPositions = decimalPositions;
			_Parameters = parameters;
			_Parameter1 = parameter1;
			_Parameter2 = parameter2;
			_Parameter3 = parameter3;
			_Parameter4 = parameter4;
		}

		#endregion

		#region Members

		/// <summary>
		/// Null until a handler sets it; Execute turns null into an empty string.
		/// </summary>
		private object _ResultValue = null;
		private LlParamType _ResultType;
		private int _DecimalPositions;
		private int _Parameters;
		private object _Parameter1;
		private object _Parameter2;
		private object _Parameter3;
		private object _Parameter4;

		#endregion

		#region Public Properties

		public object ResultValue
		{
			get { return this._ResultValue; }
			set { this._ResultValue = value; }
		}

		public LlParamType ResultType
		{
			get { return this._ResultType; }
			set { this._ResultType = value; }
		}

		public int DecimalPositions
		{
			get { return this._DecimalPositions; }
			set { this._DecimalPositions = value; }
		}

		public int Parameters
		{
			get { return this._Parameters; }
		}

		public object Parameter1
		{
			get { return this._Parameter1; }
		}

		public object Parameter2
		{
			get { return this._Parameter2; }
		}

		public object Parameter3
		{
			get { return this._Parameter3; }
		}

		public object Parameter4
		{
			get { return this._Parameter4; }
		}

		#endregion
	}

	/// <summary>
	/// Arguments for a syntax check. They start valid with an empty error text, so a handler only
	/// has to clear IsValid and set ErrorText to reject a call.
	/// </summary>
	public class CheckFunctionSyntaxEventArgs : EventArgs
	{
		#region Constructor

		public CheckFunctionSyntaxEventArgs(LlParamType resultType, int decimalPositions, int parameters,
			object parameter1, object parameter2, object parameter3, object parameter4)
		{
			_IsValid = true;
			_ErrorText = string.Empty;
			_ResultType = resultType;
			_DecimalPositions = decimalPositions;
			_Parameters = parameters;
			_Parameter1 = parameter1;
			_Parameter2 = parameter2;
			_Parameter3 = parameter3;
			_Parameter4 = parameter4;
		}

		#endregion

		#region Members

		private bool _IsValid;
		private string _ErrorText;
		private LlParamType _ResultType;
		private int _DecimalPositions;
		private int _Parameters;
		private object _Parameter1;
		private object _Parameter2;
		private object _Parameter3;
		private object _Parameter4;

		#endregion

		#region Public Properties

		public bool IsValid
		{
			get { return this._IsValid; }
			set { this._IsValid = value; }
		}

		public string ErrorText
		{
			get { return this._ErrorText; }
			set { this._ErrorText = value; }
		}

		public LlParamType ResultType
		{
			get { return this._ResultType; }
			set { this._ResultType = value; }
		}

		public int DecimalPositions
		{
			get { return this._DecimalPositions; }
			set { this._DecimalPositions = value; }
		}

		public int Parameters
		{
			get { return this._Parameters; }
		}

		public object Parameter1
		{
			get { return this._Parameter1; }
		}

		public object Parameter2
		{
			get { return this._Parameter2; }
		}

		public object Parameter3
		{
			get { return this._Parameter3; }
		}

		public object Parameter4
		{
			get { return this._Parameter4; }
		}

		#endregion
	}

	/// <summary>
	/// Carries the zero-based parameter index and a list that the handler fills with suggestions;
	/// GetParaValueHint joins them with tabs.
	/// </summary>
	public class ParameterAutoCompleteEventArgs : EventArgs
	{
		#region Constructor

		public ParameterAutoCompleteEventArgs(int parameterIndex)
		{
			_ParameterIndex = parameterIndex;
			// The list is created here and has no setter, so handlers add to this instance instead
			// of replacing it.
			_Values = new StringCollection();
		}

		#endregion

		#region Members

		private int _ParameterIndex;
		private IList _Values;

		#endregion

		#region Public Properties

		public int ParameterIndex
		{
			get { return this._ParameterIndex; }
			set { this._ParameterIndex = value; }
		}

		public IList Values
		{
			get { return _Values; }
		}

		#endregion
	}

	#endregion Designer Function Event Arguments

	#region DesignerFunctionCollection

	/// <summary>
	/// A typed wrapper around CollectionBase; every member passes through to the inner List with
	/// DesignerFunction as its parameter or result type.
	/// </summary>
	public class DesignerFunctionCollection : System.Collections.CollectionBase
	{
		public DesignerFunction this[int index]
		{
			get { return ((DesignerFunction)List[index]); }
			set { List[index] = value; }
		}

		public int Add(DesignerFunction value)
		{
			return (List.Add(value));
		}

		/// <summary>
		/// Items are added one at a time in array order, and duplicates are kept.
		/// </summary>
		public void AddRange(DesignerFunction[] value)
		{
			for (int i = 0; i < value.Length; i++)
				Add(value[i]);
		}

		public void AddRange(DesignerFunctionCollection value)
		{
			for (int i = 0; i < value.Count; i++)
				Add(value[i]);
		}

		public bool Contains(DesignerFunction value)
		{
			return (List.Contains(value));
		}

		public void CopyTo(DesignerFunction[] array, int index)
		{
			((System.Collections.ICollection)List).CopyTo(array, index);
		}

		public int IndexOf(DesignerFunction value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, DesignerFunction value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Returning the typed enumerator lets foreach yield DesignerFunction without a cast at the
		/// call site.
		/// </summary>
		public DesignerFunctionEnumerator GetEnumerator()
		{
			return new DesignerFunctionEnumerator(this);
		}

		public void Remove(DesignerFunction value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Wraps the collection's own enumerator and casts each item on access; the public and
		/// explicit interface members call the same inner enumerator.
		/// </summary>
		public class DesignerFunctionEnumerator : System.Collections.IEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			System.Collections.IEnumerable temp;

			public DesignerFunctionEnumerator(DesignerFunctionCollection mappings)
			{
				this.temp = mappings;
				this.baseEnumerator = temp.GetEnumerator();
			}

			/// <summary>
			/// The cast succeeds for every item that went in through the typed Add, Insert or
			/// indexer.
			/// </summary>
			public DesignerFunction Current
			{
				get { return ((DesignerFunction)(baseEnumerator.Current)); }
			}

			object System.Collections.IEnumerator.Current
			{
				get { return (baseEnumerator.Current); }
			}

			public bool MoveNext()
			{
				return (baseEnumerator.MoveNext());
			}

			bool System.Collections.IEnumerator.MoveNext()
			{
				return (baseEnumerator.MoveNext());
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
	}

	#endregion
}
