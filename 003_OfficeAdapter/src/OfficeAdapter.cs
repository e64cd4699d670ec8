/*
 * Reads command-line switches and, for "/mail", hands them to OutlookAdapter, which gathers
 * recipient, subject, body and attachments into static fields. ParseMailParams must finish before
 * SendMail, since both share that state. Progress and error lines collect in logMsg, which Main
 * prints once at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace OfficeAdapter
{
	class Program
	{
		static void Main(string[] args)
		{
			if (args == null || args.Length == 0)
			{
				// With no arguments only this usage text is printed, and logMsg is never touched.
				Console.WriteLine( "ERROR: Keine Argumente gegeben. Benoetige mindestens Empfaenger und Betreff." + Environment.NewLine
				                 + "Beispiel: OfficeAdapter.exe /mail " +
				                   "/to=service@mailhost.example /bcc=mail1@mailhost.example /cc=mail2@mailhost.example " +
				                   "/cc=mail3@mailhost.example /head=\"Titel\" /body=\"Nachrichtentext .... \" " +
				                   "/file='C:\\Test1.txt\\' /file='C:\\Test2.pdf\\' ");
			}
			else

			if (args[0].Trim() == "/mail")
			{
				try
				{
					// Any throw while parsing skips SendMail and goes straight to the catch below.
					OutlookAdapter.ParseMailParams(args);
					OutlookAdapter.SendMail();
				}
				catch (Exception e)
				{
					// Inserted at index 0 so the failure header comes before the progress lines
					// already logged; every raw argument and the exception details follow it.
					OutlookAdapter.logMsg.Insert(0, "FEHLER BEIM EMAIL-VERSAND PER OUTLOOK.");
					foreach (var arg in args)
						OutlookAdapter.logMsg.Add("Parameter: " + arg);
					OutlookAdapter.logMsg.Add("ERROR:");
					OutlookAdapter.logMsg.Add(e.Message);
					OutlookAdapter.logMsg.Add(e.StackTrace);
				}
				foreach (string m in OutlookAdapter.logMsg)
					Console.WriteLine(m);
			}
			else // unbekannter Befehl
			{
				OutlookAdapter.logMsg.Insert(0, "FEHLER BEIM EMAIL-VERSAND PER OUTLOOK.");
				OutlookAdapter.logMsg.Add("ERROR: Unbekannter Befehl - " + args[0].Trim());
				foreach (string m in OutlookAdapter.logMsg)
					Console.WriteLine(m);
			}
		}
	}

	public static partial class OutlookAdapter
	{
		private static string receiver = "", subject = "", message = "", cmd = "";
		private static List<string> ccList, bccList, attachedFiles;
		public static List<string> logMsg = new List<string>();

		public static void ParseMailParams(string[] args)
		{
			logMsg.Add("Outlook Adapter - Parameterpruefung.");
			foreach (string arg in args)
			{
				string value = arg.Trim();
				cmd = value;
				// The key keeps text up to and including the first "=", so "/head=a=b" gives key
				// "/head=" and subject "a=b". An argument that starts with "=" is not split and
				// falls to default.
				if (value.IndexOf("=") > 0) cmd = value.Substring(0, value.IndexOf("=") + 1);
				switch (cmd)
				{
					case "/mail":
					{
						break;
					}
					case "/to=":
					{
						// Only one recipient is accepted; further addresses go through /cc= or
						// /bcc=.
						if (receiver != "")
							throw new ArgumentException("Mehr als ein Empfänger angegeben");
						receiver = value.Substring("/to=".Length);
						break;
					}
					case "/cc=":
					{
						// The lists are created on first use, so they stay null when no such
						// switch appears.
						if (ccList == null) ccList = new List<string>();
						ccList.Add(value.Substring("/cc=".Length));
						break;
					}
					case "/bcc=":
					{
						if (bccList == null) bccList = new List<string>();
						bccList.Add(value.Substring("/bcc=".Length));
						break;
					}
					case "/head=":
					{
						if (subject != "")
							throw new ArgumentException("Mehr als ein Betreff angegeben.");
						subject = value.Substring("/head=".Length);
						break;
					}
					case "/body=":
					{
						// Repeated /body= values are joined with no separator.
						message += value.Substring("/body=".Length);
						break;
					}
					case "/file=":
					{
						if (attachedFiles == null) attachedFiles = new List<string>();
						// The file's existence is checked during parsing, so a missing file aborts
						// before SendMail is called.
						if (!File.Exists(value.Substring("/file=".Length)))
							throw new FileNotFoundException("Datei nicht gefunden: " + value.Substring("/file=".Length));
						attachedFiles.Add(value.Substring("/file=".Length));
						break;
					}
					default:
					{
						throw new ArgumentException("Unbekannter Befehl: " + value);
					}
				}
			}
			logMsg.Add("Parameterpruefung erfolgt.");
		}
	}
}
