/*
 * Checks that a ListLabel opens an engine job when constructed and closes it on Dispose, and that
 * its settings survive a language change that reopens the job. It also checks that app.config
 * keys, dialog settings and engine error codes reach the component as expected. The app.config
 * test loads a ConfigProbe in a second application domain, since configuration is fixed per
 * domain.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>Constructing and configuring a ListLabel: its job, options and app.config keys.</summary>
	public class ConfigureTests : TempDirTest
	{
		/// <summary>Runs in an application domain with its own app.config.</summary>
		public class ConfigProbe : MarshalByRefObject
		{
			/// <summary>
			/// Joins the three settings into one string, so the answer crosses the domain boundary
			/// as a plain value.
			/// </summary>
			public string Read()
			{
				using (ListLabel ll = new ListLabel())
					return ll.Language + "|" + ll.Debug + "|" + ll.DebugLogFilePath;
			}
		}

		[Fact]
		public void ConstructorsOpenAJobAndDisposeClosesIt()
		{
			foreach (ListLabel ll in new[] { new ListLabel(LlLanguage.German), new ListLabel(new CultureInfo("de-DE")), new ListLabel(LlLanguage.English, false) })
			{
				Assert.True(ll.Core.Handle >= 1);
				ll.Dispose();
				// A disposed job reports handle -1.
				Assert.Equal(-1, ll.Core.Handle);
			}
			using (ListLabel ll = new ListLabel(LlLanguage.English, true, Dir))
			{
				Assert.Equal(LlDebug.Enabled | LlDebug.LogToFile, ll.Debug);
				Assert.Equal(Dir, ll.DebugLogFilePath);
				Assert.Null(ll.LastDesignerFile);	// no project loaded through the designer yet
				ll.Core.LlDebugOutput("checkpoint");
				// The log lands as debug.log in the folder passed as the log path.
				Assert.Contains("checkpoint", File.ReadAllText(PathOf("debug.log")));
				ll.Debug = LlDebug.Disabled;
			}
		}

		[Fact]
		public void PropertiesRoundTripThroughTheJobAlsoAfterALanguageChange()
		{
			using (ListLabel ll = new ListLabel())
			{
				ll.AutoMultipage = false;
				ll.EMFResolution = 300;
				ll.UseHostprinter = true;
				ll.PreviewZoom = 75;
				int job = ll.Core.Handle;

				ll.Language = LlLanguage.German;

				// The language change opens a new job, and each value set before it must be
				// applied to that job again.
				Assert.NotEqual(job, ll.Core.Handle);
				Assert.Equal(LlLanguage.German, ll.Language);
				Assert.False(ll.AutoMultipage);
				Assert.True(ll.UseHostprinter);
				Assert.Equal(75, ll.PreviewZoom);
				Assert.Equal(300, ll.Core.LlGetOption(LlOption.EmfResolution));
			}
		}

		[Fact]
		public void ACultureStaysWithTheJobUntilALanguageReplacesIt()
		{
			using (ListLabel ll = new ListLabel(new CultureInfo("de-DE")))
			{
				Assert.Equal(1031, ll.Core.LlGetOption(LlOption.LCID));
				ll.MaxRTFVersion = 0x200;
				// Setting an unrelated option must not reset the culture's LCID, which is 1031 for
				// de-DE.
				Assert.Equal(1031, ll.Core.LlGetOption(LlOption.LCID));
				ll.Language = LlLanguage.English;
				Assert.NotEqual(1031, ll.Core.LlGetOption(LlOption.LCID));
			}
		}

		[Fact]
		public void DialogSettingsCombineIntoTheDialogMode()
		{
			using (ListLabel ll = new ListLabel())
			{
				ll.DialogMode = LlDialogMode.DontCare;
				ll.DialogButtons = LlDialogBitmapButton.With_Bitmaps;
				Assert.Equal(0, ll.Core.LlGetDlgboxMode());
				ll.DialogMode = LlDialogMode.Win95;
				ll.DialogButtons = LlDialogBitmapButton.Without_Bitmaps;
				ll.DialogFrame = LlDialogFrame.Alt_1;
				// The expected mode is the three settings' values ORed together.
				Assert.Equal(9 | 0x2000 | 0x1000, ll.Core.LlGetDlgboxMode());
			}
		}

		[Fact]
		public void AppConfigKeysSetLanguageAndDebugLog()
		{
			string config = PathOf("app.config");
			File.WriteAllText(config, "<configuration><appSettings><add key=\"ListLabel Language\" value=\"german\"/>"
				+ "<add key=\"ListLabel EnableDebug\" value=\"1\"/><add key=\"ListLabel DebugLogFilePath\" value=\"" + Dir + "\"/>"
				+ "</appSettings></configuration>");
			// The new domain reads the written file as its configuration and loads the test
			// assembly from the current base folder.
			AppDomain domain = AppDomain.CreateDomain("config", null,
				new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
			try
			{
				ConfigProbe probe = (ConfigProbe)domain.CreateInstanceAndUnwrap(typeof(ConfigProbe).Assembly.FullName, typeof(ConfigProbe).FullName);
				// Debug prints as the flags enum's names joined with a comma.
				Assert.Equal("German|Enabled, LogToFile|" + Dir, probe.Read());
				Assert.Contains("LlJobOpen", File.ReadAllText(PathOf("debug.log")));
			}
			finally
			{
				// Unloading in finally removes the domain even when an assertion fails.
				AppDomain.Unload(domain);
			}
		}

		[Fact]
		public void EngineErrorCodesArriveAsTheirExceptions()
		{
			File.WriteAllText(PathOf("foreign.lst"), "not a layout\n");
			using (ListLabel ll = new ListLabel())
			{
				Assert.Throws<LL_UnknownVariable_Exception>(() => ll.Core.LlGetVariableContents("Nope"));
				// LlPrint with no print job started fails with the job exception.
				Assert.Throws<LL_Printing_Job_Exception>(() => ll.Core.LlPrint());
				Assert.Throws<LL_CfgBadFile_Exception>(() => ll.Print(LlProject.List, PathOf("foreign.lst")));
				Assert.Throws<LL_Bad_Objecttype_Exception>(() => ll.Core.LlDefineLayout(IntPtr.Zero, "", (LlProject)7, PathOf("x.lst")));
			}
		}
	}
}
