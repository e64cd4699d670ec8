/*
 * Each case runs OfficeAdapter.exe under mono as a child process in a new temporary folder.
 * OUTLOOK_OUTBOX points at an outbox subfolder. Assertions look at the program's standard output
 * and at how many mail files land in that outbox. The folder is deleted after each case.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace OfficeAdapter.Tests
{
	/// <summary>OfficeAdapter keeps its parse state in static fields, so each case runs the program as its own process.</summary>
	public class OfficeAdapterTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "oa-" + Guid.NewGuid().ToString("N"));
		private string Outbox { get { return Path.Combine(dir, "outbox"); } }

		public OfficeAdapterTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		private string Run(params string[] args)
		{
			string exe = Path.Combine(Path.GetDirectoryName(typeof(OfficeAdapterTests).Assembly.Location), "OfficeAdapter.exe");
			// Every argument is wrapped in double quotes, so values with spaces, such as "/body=
			// World", arrive as one argument.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + String.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = dir;
			info.EnvironmentVariables["OUTLOOK_OUTBOX"] = Outbox;
			using (Process p = Process.Start(info))
			{
				// Output is read to the end before WaitForExit, so a child that fills the pipe
				// cannot block while the test waits.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		private int MailCount()
		{
			// A missing outbox counts as zero mails, since nothing may create it when sending
			// fails.
			return Directory.Exists(Outbox) ? Directory.GetFiles(Outbox).Length : 0;
		}

		[Fact]
		public void MailWithAllFieldsIsSentOnce()
		{
			string attachment = Path.Combine(dir, "report.txt");
			File.WriteAllText(attachment, "x");
			string output = Run("/mail", "/to=a@example.org", "/cc=b@example.org", "/cc=c@example.org", "/bcc=d@example.org", "/head=Report", "/body=Hello", "/body= World", "/file=" + attachment);
			Assert.Contains("Parameterpruefung erfolgt.", output);
			Assert.DoesNotContain("FEHLER", output);
			string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(Outbox)));
			// Repeated /cc values are joined with "; ", and the /body pieces are concatenated, so
			// "Hello" and " World" become "Hello World".
			Assert.Equal("To: a@example.org\nCC: b@example.org; c@example.org\nBCC: d@example.org\nSubject: Report\nAttachment: " + attachment + "\n\nHello World\n", mail);
		}

		[Fact]
		public void NoArgumentsPrintsUsage()
		{
			Assert.StartsWith("ERROR: Keine Argumente gegeben.", Run());
			Assert.Equal(0, MailCount());
		}

		[Fact]
		public void UnknownCommandIsReported()
		{
			// A command other than /mail prints just the error heading and one error line.
			Assert.Equal("FEHLER BEIM EMAIL-VERSAND PER OUTLOOK." + Environment.NewLine + "ERROR: Unbekannter Befehl - /x" + Environment.NewLine, Run("/x"));
		}

		[Theory]
		[InlineData("Mehr als ein Empfänger angegeben", "/to=a@example.org", "/to=b@example.org")]
		[InlineData("Mehr als ein Betreff angegeben.", "/to=a@example.org", "/head=A", "/head=B")]
		[InlineData("Datei nicht gefunden: missing.txt", "/to=a@example.org", "/file=missing.txt")]
		[InlineData("Unbekannter Befehl: /subject=A", "/to=a@example.org", "/subject=A")]
		public void ParseErrorPrintsErrorBlockAndSendsNothing(string error, params string[] args)
		{
			// Each data row's arguments are prefixed with /mail, so every case goes through mail
			// parsing.
			string[] all = new string[args.Length + 1];
			all[0] = "/mail";
			args.CopyTo(all, 1);
			string output = Run(all);
			Assert.StartsWith("FEHLER BEIM EMAIL-VERSAND PER OUTLOOK.", output);
			// The message follows "ERROR:" on its own line, and the output echoes the given
			// parameters.
			Assert.Contains("ERROR:" + Environment.NewLine + error + Environment.NewLine, output);
			Assert.Contains("Parameter: /mail", output);
			Assert.Equal(0, MailCount());
		}
	}
}
