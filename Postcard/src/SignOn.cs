using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Postcard
{
	/// <summary>
	/// Asks for the user's nickname and for the mailbox (queue manager) that postcards are sent
	/// from and delivered to.
	/// </summary>
	public class SignOn : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelNickname;
		private System.Windows.Forms.TextBox textBoxNickname;
		private System.Windows.Forms.GroupBox groupBoxMailbox;
		private System.Windows.Forms.RadioButton radioButtonDfltCfg;
		private System.Windows.Forms.RadioButton radioButtonQMgr;
		private System.Windows.Forms.TextBox textBoxQMgr;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts true to match radioButtonDfltCfg, which the designer marks as checked, so reading
		/// the field without touching the options gives the default configuration mailbox.
		/// </summary>
		public bool isMailboxDfltCfg = true;

		/// <summary>
		/// Filled in when OK is clicked; empty until then.
		/// </summary>
		private String strNickname = "";
		private String strMailbox = "";

		/// <summary>
		/// Creates instance of SignOn.
		/// </summary>
		public SignOn()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The nickname entered, without leading or trailing blanks. Valid after OK.
		/// </summary>
		public String Nickname
		{
			get
			{
				return strNickname;
			}
		}

		/// <summary>
		/// The queue manager name of the chosen mailbox. Valid after OK.
		/// </summary>
		public String Mailbox
		{
			get
			{
				return strMailbox;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false the call comes from the finalizer, and the managed
			// components must not be touched then.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelNickname = new System.Windows.Forms.Label();
			this.textBoxNickname = new System.Windows.Forms.TextBox();
			this.groupBoxMailbox = new System.Windows.Forms.GroupBox();
			this.textBoxQMgr = new System.Windows.Forms.TextBox();
			this.radioButtonQMgr = new System.Windows.Forms.RadioButton();
			this.radioButtonDfltCfg = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxMailbox.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelNickname
			// 
			this.labelNickname.AccessibleDescription = "Nickname label";
			this.labelNickname.AccessibleName = "Nickname label";
			this.labelNickname.Location = new System.Drawing.Point(16, 19);
			this.labelNickname.Name = "labelNickname";
			this.labelNickname.Size = new System.Drawing.Size(104, 16);
			this.labelNickname.TabIndex = 0;
			this.labelNickname.Text = "Your &nickname:";
			// 
			// textBoxNickname
			// 
			this.textBoxNickname.AccessibleDescription = "The nickname to show on the postcards you send";
			this.textBoxNickname.AccessibleName = "Your nickname";
			this.textBoxNickname.Location = new System.Drawing.Point(128, 16);
			this.textBoxNickname.MaxLength = 17;
			this.textBoxNickname.Name = "textBoxNickname";
			this.textBoxNickname.Size = new System.Drawing.Size(160, 20);
			this.textBoxNickname.TabIndex = 1;
			this.textBoxNickname.Text = "";
			this.textBoxNickname.TextChanged += new System.EventHandler(this.textBoxNickname_TextChanged);
			// 
			// groupBoxMailbox
			// 
			this.groupBoxMailbox.AccessibleDescription = "Select your mailbox";
			this.groupBoxMailbox.AccessibleName = "Select your mailbox";
			this.groupBoxMailbox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.textBoxQMgr,
																						  this.radioButtonQMgr,
																						  this.radioButtonDfltCfg});
			this.groupBoxMailbox.Location = new System.Drawing.Point(8, 48);
			this.groupBoxMailbox.Name = "groupBoxMailbox";
			this.groupBoxMailbox.Size = new System.Drawing.Size(384, 104);
			this.groupBoxMailbox.TabIndex = 2;
			this.groupBoxMailbox.TabStop = false;
			this.groupBoxMailbox.Text = "Your Mailbox:";
			// 
			// textBoxQMgr
			// 
			this.textBoxQMgr.AccessibleDescription = "The name of the queue manager to use as your mailbox";
			this.textBoxQMgr.AccessibleName = "Queue manager name";
			this.textBoxQMgr.Enabled = false;
			this.textBoxQMgr.Location = new System.Drawing.Point(36, 70);
			this.textBoxQMgr.MaxLength = 48;
			this.textBoxQMgr.Name = "textBoxQMgr";
			this.textBoxQMgr.Size = new System.Drawing.Size(332, 20);
			this.textBoxQMgr.TabIndex = 2;
			this.textBoxQMgr.Text = "";
			this.textBoxQMgr.TextChanged += new System.EventHandler(this.textBoxQMgr_TextChanged);
			// 
			// radioButtonQMgr
			// 
			this.radioButtonQMgr.AccessibleDescription = "Select to use the queue manager named below as your mailbox";
			this.radioButtonQMgr.AccessibleName = "Queue manager mailbox";
			this.radioButtonQMgr.Location = new System.Drawing.Point(16, 48);
			this.radioButtonQMgr.Name = "radioButtonQMgr";
			this.radioButtonQMgr.Size = new System.Drawing.Size(352, 16);
			this.radioButtonQMgr.TabIndex = 1;
			this.radioButtonQMgr.Text = "&Queue manager mailbox:";
			this.radioButtonQMgr.CheckedChanged += new System.EventHandler(this.radioButtonQMgr_CheckedChanged);
			// 
			// radioButtonDfltCfg
			// 
			this.radioButtonDfltCfg.AccessibleDescription = "Select to use the default configuration mailbox on this computer";
			this.radioButtonDfltCfg.AccessibleName = "Default configuration mailbox";
			this.radioButtonDfltCfg.Checked = true;
			this.radioButtonDfltCfg.Location = new System.Drawing.Point(16, 24);
			this.radioButtonDfltCfg.Name = "radioButtonDfltCfg";
			this.radioButtonDfltCfg.Size = new System.Drawing.Size(352, 16);
			this.radioButtonDfltCfg.TabIndex = 0;
			this.radioButtonDfltCfg.TabStop = true;
			this.radioButtonDfltCfg.Text = "&Default Configuration mailbox on this computer";
			this.radioButtonDfltCfg.CheckedChanged += new System.EventHandler(this.radioButtonDfltCfg_CheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = "OK";
			this.buttonOK.AccessibleName = "OK";
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(256, 160);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 24);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = "Cancel";
			this.buttonCancel.AccessibleName = "Cancel";
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(328, 160);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(64, 24);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// SignOn
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = "Enter your nickname and select your mailbox";
			this.AccessibleName = "Sign on dialog";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 192);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.groupBoxMailbox,
																		  this.textBoxNickname,
																		  this.labelNickname});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "SignOn";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebSphere WMQ.NET Postcard Network";
			this.groupBoxMailbox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Check the default configuration mailbox radio button.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void radioButtonDfltCfg_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on uncheck as well as check, so the state is read rather than
			// assumed; the result then does not depend on which button's event runs last.
			isMailboxDfltCfg = radioButtonDfltCfg.Checked;
			textBoxQMgr.Enabled = !isMailboxDfltCfg;
			CheckIfEnableOK();
		}

		/// <summary>
		/// Check the queue manager mailbox radio button.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void radioButtonQMgr_CheckedChanged(object sender, System.EventArgs e)
		{
			isMailboxDfltCfg = !radioButtonQMgr.Checked;
			textBoxQMgr.Enabled = !isMailboxDfltCfg;
			if (radioButtonQMgr.Checked)
			{
				textBoxQMgr.Focus();
			}
			CheckIfEnableOK();
		}

		private void textBoxNickname_TextChanged(object sender, System.EventArgs e)
		{
			CheckIfEnableOK();
		}

		private void textBoxQMgr_TextChanged(object sender, System.EventArgs e)
		{
			CheckIfEnableOK();
		}

		/// <summary>
		/// This enables the OK button only when a nickname is entered and, for a queue manager
		/// mailbox, the queue manager's name too.
		/// </summary>
		private void CheckIfEnableOK()
		{
			if (textBoxNickname.Text.Trim().Length == 0)
			{
				buttonOK.Enabled = false;
			}
			else if (radioButtonQMgr.Checked && (textBoxQMgr.Text.Trim().Length == 0))
			{
				buttonOK.Enabled = false;
			}
			else
			{
				buttonOK.Enabled = true;
			}
		}

		/// <summary>
		/// Records the nickname and mailbox for the caller. The dialog then closes with
		/// DialogResult.OK, which the button carries.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			strNickname = textBoxNickname.Text.Trim();

			if (isMailboxDfltCfg)
			{
				// The default configuration mailbox is its queue manager
				DefaultConfig dfltCfg = new DefaultConfig();
				strMailbox = dfltCfg.GetQueueManagerName();
			}
			else
			{
				strMailbox = textBoxQMgr.Text.Trim();
			}
		}
	}
}
