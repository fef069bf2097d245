using System;
using System.Windows.Forms;
namespace Postcard
{
	/// <summary>
	/// Starts the application.
	/// </summary>
	public class main
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread for dialogs and
		/// COM-based controls.
		/// </summary>
		[STAThread]

		static void Main() 
		{
			// Make sure user is authorised to use WebSphere MQ
			DefaultConfig dfltCfg = new DefaultConfig();
			// The DefaultConfig constructor has already run the authority check, so no dialog
			// opens for a user who is not authorised.
			if (!dfltCfg.isAuthorised)
			{
				MessageBox.Show("Unable to run WMQ.NET Postcard because you do not have authority to use WebSphere MQ. You must be in the Administators group, in the mqm group, or logged in with the SYSTEM ID to use WebSphere MQ. (AMQ42xx)", "MQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			// show sign-on dialog box
			SignOn InputDialog = new SignOn();

			// The postcard window opens only when sign-on ends with OK; any other result ends the
			// program.
			if (InputDialog.ShowDialog() == DialogResult.OK)
            {
				try
				{
					// run application
					Postcard iForm = new Postcard(InputDialog.Nickname, InputDialog.Mailbox, InputDialog.isMailboxDfltCfg);
					iForm.ShowDialog();
				}
				catch
				{
					// Swallow all exceptions
				}
			}
		}
	}
}
