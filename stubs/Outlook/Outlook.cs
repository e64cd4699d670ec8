// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which no package
// registry here serves. It holds only the members OfficeAdapter calls. Send() does not reach a
// mail server: it writes the mail (To, CC, BCC, Subject, the body and each attachment's path) as
// a text file into the folder named by the environment variable OUTLOOK_OUTBOX (default "outbox"
// in the current folder), one new file per mail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlItemType
	{
		olMailItem = 0
	}

	public class Application
	{
		public object CreateItem(OlItemType itemType)
		{
			if (itemType != OlItemType.olMailItem)
				throw new NotSupportedException("Only mail items are supported: " + itemType);
			return new MailItem();
		}
	}

	public class Attachments
	{
		internal readonly List<string> Paths = new List<string>();

		public object Add(object source)
		{
			string path = Path.GetFullPath((string)source);
			if (!File.Exists(path))
				throw new FileNotFoundException("Attachment not found: " + path);
			Paths.Add(path);
			return path;
		}
	}

	public class MailItem
	{
		private readonly Attachments attachments = new Attachments();

		public string To { get; set; }
		public string CC { get; set; }
		public string BCC { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }
		public Attachments Attachments { get { return attachments; } }

		public void Send()
		{
			if (String.IsNullOrEmpty(To) && String.IsNullOrEmpty(CC) && String.IsNullOrEmpty(BCC))
				throw new InvalidOperationException("The mail has no recipient.");
			string outbox = Environment.GetEnvironmentVariable("OUTLOOK_OUTBOX");
			if (String.IsNullOrEmpty(outbox))
				outbox = "outbox";
			Directory.CreateDirectory(outbox);
			StringBuilder text = new StringBuilder();
			text.Append("To: ").Append(To).Append('\n');
			text.Append("CC: ").Append(CC).Append('\n');
			text.Append("BCC: ").Append(BCC).Append('\n');
			text.Append("Subject: ").Append(Subject).Append('\n');
			foreach (string path in attachments.Paths)
				text.Append("Attachment: ").Append(path).Append('\n');
			text.Append('\n').Append(Body).Append('\n');
			string file = Path.Combine(outbox, "mail-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt");
			File.WriteAllText(file, text.ToString(), new UTF8Encoding(false));
		}
	}
}
