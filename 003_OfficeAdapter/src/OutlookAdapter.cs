/*
 * Creates an Outlook mail item from the class's static recipient, CC and BCC lists, subject,
 * message and attachment paths, then sends it and logs each step to logMsg. CC and BCC entries are
 * joined with "; ", and null lists are skipped.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeAdapter
{
	public static partial class OutlookAdapter
	{
		public static void SendMail()
		{
			logMsg.Add("Outlook Adapter - Email wird erstellt.");
			Outlook.Application app = new Outlook.Application();
			Outlook.MailItem mail = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
			mail.To = receiver;
			if (ccList != null) mail.CC = String.Join("; ", ccList);
			if (bccList != null) mail.BCC = String.Join("; ", bccList);
			mail.Subject = subject;
			mail.Body = message;
			if (attachedFiles != null)
				foreach (string file in attachedFiles)
				{
					mail.Attachments.Add(System.IO.Path.GetFullPath(file));
					logMsg.Add("Anhang hinzugefuegt: " + file);
				}
			mail.Send();
			logMsg.Add("Email an " + receiver + " wurde versendet.");
		}
	}
}
