using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Postcard
{
	/// <summary>
	/// Tells the user that the mailbox's queue manager cannot be reached, and asks whether to
	/// start it or to close WMQ.NET Postcard.
	/// </summary>
	public class StartQMgr : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label labelMsg;
		private System.Windows.Forms.GroupBox groupBoxOptions;
		private System.Windows.Forms.RadioButton radioButtonStart;
		private System.Windows.Forms.RadioButton radioButtonClose;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts true to match radioButtonStart, which the designer marks as checked, so reading
		/// the field without touching the options gives the start choice.
		/// </summary>
		public bool isStartQMgr = true;

		/// <summary>
		/// Creates instance of StartQMgr. The name is only shown in the message and the start
		/// option. InitializeComponent must run first so the controls exist.
		/// </summary>
		/// <param name="strQMgrName">name of the mailbox's queue manager</param>
		public StartQMgr(String strQMgrName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Show Warning Icon
			pictureBoxIcon.Image = SystemIcons.Warning.ToBitmap();

			String strMessage = "WMQ.NET Postcard cannot reach queue manager '%1', which holds your mailbox. The queue manager might not be running. (AMQ42xx)";
			strMessage = strMessage.Replace("%1",strQMgrName);
			labelMsg.Text = strMessage;

			String strStart = "&Start queue manager '%1'";
			strStart = strStart.Replace("%1",strQMgrName);
			radioButtonStart.Text = strStart;
			radioButtonStart.AccessibleName = strStart.Replace("&","");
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
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.labelMsg = new System.Windows.Forms.Label();
			this.groupBoxOptions = new System.Windows.Forms.GroupBox();
			this.radioButtonClose = new System.Windows.Forms.RadioButton();
			this.radioButtonStart = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxIcon
			// 
			this.pictureBoxIcon.AccessibleDescription = "Message icon";
			this.pictureBoxIcon.AccessibleName = "Message icon";
			this.pictureBoxIcon.Location = new System.Drawing.Point(16, 16);
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxIcon.TabIndex = 0;
			this.pictureBoxIcon.TabStop = false;
			// 
			// labelMsg
			// 
			this.labelMsg.AccessibleDescription = "Message text";
			this.labelMsg.AccessibleName = "Message text";
			this.labelMsg.Location = new System.Drawing.Point(64, 16);
			this.labelMsg.Name = "labelMsg";
			this.labelMsg.Size = new System.Drawing.Size(368, 48);
			this.labelMsg.TabIndex = 1;
			this.labelMsg.Text = "WMQ.NET Postcard cannot reach the queue manager that holds your mailbox.";
			this.labelMsg.UseMnemonic = false;
			// 
			// groupBoxOptions
			// 
			this.groupBoxOptions.AccessibleDescription = "Options";
			this.groupBoxOptions.AccessibleName = "Options";
			this.groupBoxOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.radioButtonClose,
																						  this.radioButtonStart});
			this.groupBoxOptions.Location = new System.Drawing.Point(8, 72);
			this.groupBoxOptions.Name = "groupBoxOptions";
			this.groupBoxOptions.Size = new System.Drawing.Size(424, 72);
			this.groupBoxOptions.TabIndex = 2;
			this.groupBoxOptions.TabStop = false;
			this.groupBoxOptions.Text = "Options:";
			// 
			// radioButtonClose
			// 
			this.radioButtonClose.AccessibleDescription = "Select to close WMQ.NET Postcard";
			this.radioButtonClose.AccessibleName = "Close WMQ.NET Postcard";
			this.radioButtonClose.Location = new System.Drawing.Point(16, 48);
			this.radioButtonClose.Name = "radioButtonClose";
			this.radioButtonClose.Size = new System.Drawing.Size(392, 16);
			this.radioButtonClose.TabIndex = 1;
			this.radioButtonClose.Text = "C&lose WMQ.NET Postcard";
			this.radioButtonClose.CheckedChanged += new System.EventHandler(this.radioButtonClose_CheckedChanged);
			// 
			// radioButtonStart
			// 
			this.radioButtonStart.AccessibleDescription = "Select to start the queue manager that holds your mailbox";
			this.radioButtonStart.AccessibleName = "Start queue manager";
			this.radioButtonStart.Checked = true;
			this.radioButtonStart.Location = new System.Drawing.Point(16, 24);
			this.radioButtonStart.Name = "radioButtonStart";
			this.radioButtonStart.Size = new System.Drawing.Size(392, 16);
			this.radioButtonStart.TabIndex = 0;
			this.radioButtonStart.TabStop = true;
			this.radioButtonStart.Text = "&Start queue manager";
			this.radioButtonStart.CheckedChanged += new System.EventHandler(this.radioButtonStart_CheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = "OK";
			this.buttonOK.AccessibleName = "OK";
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(368, 152);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 24);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// StartQMgr
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = "Mailbox queue manager unavailable dialog";
			this.AccessibleName = "Mailbox queue manager unavailable dialog";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 184);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonOK,
																		  this.groupBoxOptions,
																		  this.labelMsg,
																		  this.pictureBoxIcon});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "StartQMgr";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebSphere WMQ.NET Postcard Network";
			this.groupBoxOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Check the Start queue manager radio button.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void radioButtonStart_CheckedChanged(object sender, System.EventArgs e)
		{
			// The caller reads this field, not the radio buttons, once the dialog has closed.
			// CheckedChanged fires on uncheck as well as check, so the state is read rather than
			// assumed.
			isStartQMgr = radioButtonStart.Checked;
		}
		
		/// <summary>
		/// Check the Close Postcard radio button.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void radioButtonClose_CheckedChanged(object sender, System.EventArgs e)
		{
			isStartQMgr = !radioButtonClose.Checked;
		}
	}
}
