using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Postcard
{
	/// <summary>
	/// Tells the user that the target mailbox could not be contacted to send the postcard, and
	/// offers to try again.
	/// </summary>
	public class NoContact : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label labelMsg;
		private System.Windows.Forms.Button buttonTryAgain;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonMoreInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Chooses which explanation More Info shows: the default configuration one or the
		/// queue manager one.
		/// </summary>
		private bool isSourceMailboxDfltCfg;

		/// <summary>
		/// Creates instance of NoContact. InitializeComponent must run first so the label exists.
		/// </summary>
		/// <param name="isSourceMailboxDfltCfg">
		/// True if the user's own mailbox is the default configuration queue manager.
		/// </param>
		/// <param name="strTargetMailbox">the mailbox the postcard was addressed to</param>
		public NoContact(bool isSourceMailboxDfltCfg, String strTargetMailbox)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.isSourceMailboxDfltCfg = isSourceMailboxDfltCfg;

			//Show Warning Icon
			pictureBoxIcon.Image = SystemIcons.Warning.ToBitmap();

			String strMessage = "WMQ.NET Postcard could not contact '%1' to send the postcard. (AMQ42xx)";
			strMessage = strMessage.Replace("%1",strTargetMailbox);
			labelMsg.Text = strMessage;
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
			this.buttonTryAgain = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonMoreInfo = new System.Windows.Forms.Button();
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
			this.labelMsg.Size = new System.Drawing.Size(320, 56);
			this.labelMsg.TabIndex = 1;
			this.labelMsg.Text = "WMQ.NET Postcard could not contact the target mailbox to send the postcard.";
			this.labelMsg.UseMnemonic = false;
			// 
			// buttonTryAgain
			// 
			this.buttonTryAgain.AccessibleDescription = "Try to send the postcard again";
			this.buttonTryAgain.AccessibleName = "Try Again";
			this.buttonTryAgain.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonTryAgain.Location = new System.Drawing.Point(168, 80);
			this.buttonTryAgain.Name = "buttonTryAgain";
			this.buttonTryAgain.Size = new System.Drawing.Size(72, 24);
			this.buttonTryAgain.TabIndex = 2;
			this.buttonTryAgain.Text = "&Try Again";
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = "Cancel";
			this.buttonCancel.AccessibleName = "Cancel";
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(248, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonMoreInfo
			// 
			this.buttonMoreInfo.AccessibleDescription = "Show more information about being unable to contact the target mailbox";
			this.buttonMoreInfo.AccessibleName = "More Info";
			this.buttonMoreInfo.Location = new System.Drawing.Point(328, 80);
			this.buttonMoreInfo.Name = "buttonMoreInfo";
			this.buttonMoreInfo.Size = new System.Drawing.Size(72, 24);
			this.buttonMoreInfo.TabIndex = 4;
			this.buttonMoreInfo.Text = "&More Info";
			this.buttonMoreInfo.Click += new System.EventHandler(this.buttonMoreInfo_Click);
			// 
			// NoContact
			// 
			this.AcceptButton = this.buttonTryAgain;
			this.AccessibleDescription = "Unable to contact the target mailbox";
			this.AccessibleName = "Unable to contact dialog";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(408, 112);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonMoreInfo,
																		  this.buttonCancel,
																		  this.buttonTryAgain,
																		  this.labelMsg,
																		  this.pictureBoxIcon});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "NoContact";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebSphere WMQ.NET Postcard Network";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the explanation that matches the user's own mailbox. NoContact stays open, since
		/// the button has no DialogResult.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void buttonMoreInfo_Click(object sender, System.EventArgs e)
		{
			if (isSourceMailboxDfltCfg)
			{
				MoreInfoDC oMoreInfoDCForm = new MoreInfoDC();
				oMoreInfoDCForm.ShowDialog(this);
				oMoreInfoDCForm.Dispose();
			}
			else
			{
				MoreInfoQM oMoreInfoQMForm = new MoreInfoQM();
				oMoreInfoQMForm.ShowDialog(this);
				oMoreInfoQMForm.Dispose();
			}
		}
	}
}
