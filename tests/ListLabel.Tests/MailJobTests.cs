/*
 * Sends mails through MailJob with the dialog turned off. It reads back what lands in the
 * directory named by the LL_MAIL_OUTBOX environment variable: one text file per sent mail, listing
 * the options that were set. The constructor points the variable at a directory for each test, and
 * Dispose restores the earlier value before the base cleanup.
 */
using System;
using System.IO;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>MailJob: the stand-in writes a sent mail as a text file into LL_MAIL_OUTBOX.</summary>
	public class MailJobTests : TempDirTest
	{
		private readonly string m_Outbox;
		private readonly string m_OldOutbox;

		public MailJobTests()
		{
			m_Outbox = PathOf("outbox");
			m_OldOutbox = Environment.GetEnvironmentVariable("LL_MAIL_OUTBOX");
			Environment.SetEnvironmentVariable("LL_MAIL_OUTBOX", m_Outbox);
		}

		public override void Dispose()
		{
			// Environment variables are process-wide, so without this reset later tests would
			// still write into this test's directory.
			Environment.SetEnvironmentVariable("LL_MAIL_OUTBOX", m_OldOutbox);
			base.Dispose();
		}

		[Fact]
		public void SendWritesOneMailWithExactlyTheValuesSet()
		{
			string report = PathOf("report.txt");
			string data = PathOf("data.csv");
			File.WriteAllText(report, "r");
			File.WriteAllText(data, "d");

			MailJob mail = new MailJob();
			mail.ShowDialog = false;
			mail.To = "anna@example.org";
			mail.CC = "ben@example.org";
			mail.Subject = "Monthly report";
			mail.Body = "Hello Anna";
			mail.AttachmentList.Add(report);
			mail.AttachmentList.Add(data);
			mail.Send();
			mail.Dispose();

			string[] mails = Directory.GetFiles(m_Outbox);
			Assert.Single(mails);
			// Only the options that were set appear, in a fixed order, and the two attachments are
			// joined by a tab.
			Assert.Equal(new string[]
			{
				"#LLSTUB-MAIL 1",
				"Export.Mail.ShowDialog=0",
				"Export.Mail.TO=anna@example.org",
				"Export.Mail.CC=ben@example.org",
				"Export.Mail.Subject=Monthly report",
				"Export.Mail.Body=Hello Anna",
				"Export.Mail.AttachmentList=" + report + "\t" + data,
			}, File.ReadAllLines(mails[0]));
		}

		[Fact]
		public void MissingAttachmentIsRefusedAndNothingIsSent()
		{
			MailJob mail = new MailJob();
			mail.ShowDialog = false;
			mail.To = "anna@example.org";
			mail.AttachmentList.Add(PathOf("missing.pdf"));

			Assert.Throws<LL_Parameter_Exception>(() => mail.Send());
			mail.Dispose();
			// The assertion accepts either a missing outbox directory or an empty one.
			Assert.False(Directory.Exists(m_Outbox) && Directory.GetFiles(m_Outbox).Length > 0);
		}
	}
}
