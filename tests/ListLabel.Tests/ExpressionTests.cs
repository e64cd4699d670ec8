/*
 * Evaluates expressions in three ways: against a ListLabel's variables and fields, against a plain
 * dictionary through ExpressionEvaluator, and through External$, which the Evaluate event answers.
 * It checks the types of the results and the engine's error texts. No temp directory is needed.
 */
using System;
using System.Collections;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Expressions the engine evaluates: EvaluateExpression, ExpressionEvaluator and External$.</summary>
	public class ExpressionTests
	{
		[Fact]
		public void EvaluateExpressionGivesTypedValuesComputedFromTheVariables()
		{
			using (ListLabel ll = new ListLabel())
			{
				ll.Variables.Add("Qty", 41);
				ll.Variables.Add("Name", "Zoë");
				ll.Variables.Add("Paid", true);
				ll.Variables.Add("Due", new DateTime(2024, 3, 1));

				// Numbers come back as double, so 41 + 1 gives 42.0. Adding a number to a string
				// appends the number's text.
				Assert.Equal(42.0, ll.EvaluateExpression("Qty + 1", false));
				Assert.Equal("Zoë: 41", ll.EvaluateExpression("Name + \": \" + Qty", false));
				Assert.Equal(true, ll.EvaluateExpression("Paid", false));
				Assert.Equal("2024-03-01", ll.EvaluateExpression("Due", false));	// Mono reads no VT_DATE: a date comes as its text
			}
		}

		[Fact]
		public void FieldsAreNamesOnlyWhenIncluded()
		{
			using (ListLabel ll = new ListLabel())
			{
				ll.Fields.Add("Price", 2.5);

				// With true, fields count as identifiers. With false, Price is unknown and the
				// message quotes the engine's text.
				Assert.Equal(2.5, ll.EvaluateExpression("Price", true));
				LL_Expression_Exception e = Assert.Throws<LL_Expression_Exception>(() => ll.EvaluateExpression("Price", false));
				Assert.Equal("Expression invalid: \"Unknown identifier: Price\"", e.Message);
			}
		}

		[Fact]
		public void ExpressionEvaluatorEvaluatesTheDictionarysVariables()
		{
			// The Hashtable keys become variable names; 50667 + 1 comes back as the double
			// 50668.0.
			ExpressionEvaluator evaluator = new ExpressionEvaluator(new Hashtable { { "City", "Köln" }, { "Zip", 50667 } });

			Assert.Equal("Köln", evaluator.Evaluate("City"));
			Assert.Equal(50668.0, evaluator.Evaluate("Zip + 1"));
		}

		[Fact]
		public void InvalidExpressionThrowsWithTheEngineText()
		{
			using (ListLabel ll = new ListLabel())
			{
				LL_Expression_Exception e = Assert.Throws<LL_Expression_Exception>(() => ll.EvaluateExpression("\"open", false));
				// The engine's text is quoted after "Expression invalid: " and reports position 1.
				Assert.Equal("Expression invalid: \"Syntax error at 1: missing \"\"", e.Message);
			}
		}

		[Fact]
		public void EvaluateEventAnswersExternal()
		{
			using (ListLabel ll = new ListLabel())
			{
				// The handler returns the contents uppercased, with "!" when e.Evaluate is set;
				// the expected "ABC!" shows it is set here. Setting HasError makes the evaluation
				// throw, and LlExprError then gives "External$(" plus the contents, "): " and the
				// error text.
				ll.Evaluate += (s, e) =>
				{
					if (e.Contents == "fail")
					{
						e.HasError = true;
						e.ErrorText = "no such key";
					}
					else
						e.NewValue = e.Contents.ToUpper() + (e.Evaluate ? "!" : "?");
				};

				Assert.Equal("ABC!", ll.EvaluateExpression("External$(\"abc\")", false));
				Assert.Throws<LL_Bad_Expression_Exception>(() => ll.EvaluateExpression("External$(\"fail\")", false));
				Assert.Equal("External$(fail): no such key", ll.Core.LlExprError());
			}
		}
	}
}
