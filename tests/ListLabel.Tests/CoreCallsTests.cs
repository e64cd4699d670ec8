/*
 * Checks that LlCore's direct calls answer from what was put into the same job: variable and field
 * contents and types, the walk over defined variables, RTF object text and default project
 * parameters. It also runs the printer setup calls on a list project; these have no assertion, so
 * the test only needs them not to throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>LlCore's other public calls answer from what the job was given.</summary>
	public class CoreCallsTests : TempDirTest
	{
		[Fact]
		public void CallsGiveBackWhatWasSet()
		{
			using (ListLabel ll = new ListLabel())
			{
				LlCore core = ll.Core;
				core.LlDefineVariableStart();
				core.LlDefineVariableExt("Customer", "Anna", LlFieldType.Text);
				core.LlDefineVariableExt("Limit", "250", LlFieldType.Numeric);
				core.LlDefineFieldStart();
				core.LlDefineFieldExt("Amount", "12.5", LlFieldType.Numeric);

				Assert.Equal("Anna", core.LlGetVariableContents("Customer"));
				Assert.Equal(LlFieldType.Numeric, core.LlGetVariableType("Limit"));
				Assert.Equal("12.5", core.LlGetFieldContents("Amount"));
				Assert.Equal(LlFieldType.Numeric, core.LlGetFieldType("Amount"));

				List<string> names = new List<string>();
				// The walk starts at LlEnumGetFirstVar with flags 0 and moves on while the
				// returned position is positive. The assertion expects only the two variables, in
				// the order they were defined, and not the field Amount.
				for (int pos = core.LlEnumGetFirstVar(0); pos > 0; pos = core.LlEnumGetNextEntry(pos, 0))
				{
					string name = "", value = "";
					int handle = 0;
					LlFieldType type = 0;
					core.LlEnumGetEntry(pos, ref name, ref value, ref handle, ref type);
					names.Add(name + "=" + value);
				}
				Assert.Equal(new[] { "Customer=Anna", "Limit=250" }, names);

				int rtf = core.LlRTFCreateObject();
				core.LlRTFSetText(rtf, "{\\rtf1 Hello}");
				Assert.Equal("{\\rtf1 Hello}", core.LlRTFGetText(rtf, LlRTFTextMode.RTF, LlRTFContentMode.Raw));
				core.LlRTFDeleteObject(rtf);

				// LlGetDefaultProjectParameter takes the flags by ref, so they must be an
				// initialized local and not the enum value itself.
				LlProjectParameterFlag flags = LlProjectParameterFlag.Value;
				core.LlSetDefaultProjectParameter("Report.Title", "Sales", LlProjectParameterFlag.Value);
				Assert.Equal("Sales", core.LlGetDefaultProjectParameter("Report.Title", ref flags));

				core.LlPrinterSetup(IntPtr.Zero, LlProject.List, PathOf("r.lst"));
				core.LlSetPrinterToDefault(LlProject.List, PathOf("r.lst"));
			}
		}
	}
}
