using System.Collections;
using System.Windows.Forms;
namespace evrilix.ListLabel11 {
	/// <summary>
	/// A simple class for evaluating expressions in a dynamic way.
	/// </summary>
	public class ExpressionEvaluator {
		private ListLabel Ll;
		/// <summary>
		/// Creates a new instance of ExpressionEvaluator
		/// </summary>
		public ExpressionEvaluator() {
			// Each evaluator owns its own ListLabel instance, so variables set on one evaluator
			// are never visible to another.
			Ll = new ListLabel();
		}
		/// <summary>
		/// Creates a new instance of ExpressionEvaluator with preset variables
		/// </summary>
		/// <param name="variables">Dictionary with variables</param>
		public ExpressionEvaluator(IDictionary variables) {
			Ll = new ListLabel();
			// Variables reads through Ll, so Ll must be created before the dictionary is copied
			// in.
			Variables.AddFromDictionary(variables);
		}
		/// <summary>
		/// Enables access to the variable dictionary
		/// </summary>
		/// <value>The variable collection</value>
		public VariableCollection Variables {
			get {
				return Ll.Variables;
			}
		}
		/// <summary>
		/// Evaluates the value of a variable
		/// </summary>
		/// <param name="expression">The name of the variable</param>
		/// <returns>An object of the evaluted variable</returns>
		public object Evaluate(string expression) {
			return Ll.EvaluateExpression(expression, false);
		}
	}
}
