namespace evrilix.ListLabel11
{
	/// <summary>
	/// .net Class for sending a mail
	/// </summary>
	public class MailJob
	{
		#region Attributes
		protected int hMailJob;
		protected LlCore m_Core = new LlCore();// The LLCore Object

		protected string sTo;		// das Empfänger-Feld
		protected string sCC;		// das CarbonKopie-Feld
		protected string sBCC;   	// das BlindeCarbonKopie-Feld
		protected string sSubject; 	// die Betreff-Zeile
		protected string sBody; 	// Der Text vom Body
		protected string sBodyHTML; 	// Der body mit HTML Formatierung
		protected string sProvider; 	// Der Mail-Provider (MAPI oder SMTP)

		public System.Collections.ArrayList AttachmentList = new System.Collections.ArrayList();

		// Mail Dialog
		protected bool bShowDialog;	// Mail-Dialog anzeigen?

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor. Open the LS Mail Job
		/// </summary>
		public MailJob()
		{
			// The handle opened here is used by every option call below, so the job is open before
			// any property is set.
			hMailJob = m_Core.LsMailJobOpen(-1);
			// This goes through the setter so the default reaches the engine: the dialog is shown
			// unless turned off.
			ShowDialog = true;
		}

		/// <summary>
		/// Destructor. Close the LS Mail Job
		/// </summary>
		~MailJob()
		{
			Dispose();
		}

		public void Dispose()
		{
			m_Core.LsMailJobClose(hMailJob);
			m_Core.Dispose();

			// This stops the finalizer from closing the job again after an explicit Dispose.
			System.GC.SuppressFinalize(this);
		}

		#endregion

		#region Properties
		/// <summary>
		/// the 'To' mail option
		/// </summary>
		public string To
		{
			get { return sTo; }
			set
			{
				sTo = value;
				// Setters forward the value at once, and getters return the cached copy rather
				// than reading it back from the engine.
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.TO", sTo);
			}
		}
		/// <summary>
		/// the 'CC' mail option
		/// </summary>
		public string CC
		{
			get { return sCC; }
			set
			{
				sCC = value;
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.CC", sCC);
			}
		}
		/// <summary>
		/// the 'BCC' mail option
		/// </summary>
		public string BCC
		{
			get { return sBCC; }
			set
			{
				sBCC = value;
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.BCC", sBCC);
			}
		}
		/// <summary>
		/// the 'Subject' mail options
		/// </summary>
		public string Subject
		{
			get { return sSubject; }
			set
			{
				sSubject = value;
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.Subject", sSubject);
			}
		}
		/// <summary>
		/// the 'Body' mail options
		/// </summary>
		public string Body
		{
			get { return sBody; }
			set
			{
				sBody = value;
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.Body", sBody);
			}
		}

		/// <summary>
		/// the 'BodyHTML' mail options
		/// </summary>
		public string BodyHTML
		{
			get { return sBodyHTML; }
			set
			{
				sBodyHTML = value;
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.Body:text/html", sBodyHTML);
			}
		}

		/// <summary>
		/// the 'Provider' mail options
		/// </summary>
		public string Provider
		{
			get { return sProvider; }
			set
			{
				sProvider = value;
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.Provider", sProvider);
			}
		}

		/// <summary>
		/// the 'ShowDialog' mail options
		/// </summary>
		public bool ShowDialog
		{
			get { return bShowDialog; }
			set
			{
				bShowDialog = value;
				// Options are string-valued, so the flag is sent as "1" or "0".
				m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.ShowDialog",
					bShowDialog ? "1" : "0");
			}
		}
		#endregion

		#region Method
		/// <summary>
		/// Send the mail itself
		/// </summary>
		public void Send()
		{
			// Entries must be strings, or ToArray throws InvalidCastException. Paths are
			// tab-joined, and an empty list sends the empty string.
			string sAttachments = string.Join("\t", (string[])System.Collections.ArrayList.Adapter(AttachmentList).ToArray(typeof(string)));
			m_Core.LsMailSetOptionString(hMailJob, "Export.Mail.AttachmentList", sAttachments);

			// Send it
			m_Core.LsMailSendFile(hMailJob);
		}
		#endregion
	}
}
