/*
 * Modal notice that the default configuration is incomplete, offering to check it or to close
 * Postcard. Each radio button's change handler writes isCheckDfltCfg, which can still be read
 * after OK closes the form with DialogResult.OK. The control box is hidden, and Enter also presses
 * OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
namespace Postcard
{
	/// <summary>
	/// Summary description for IncompleteDfltCfg.
	/// </summary>
	public class IncompleteDfltCfg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label labelMsg;
		private System.Windows.Forms.GroupBox groupBoxOptions;
		private System.Windows.Forms.RadioButton radioButtonCheck;
		private System.Windows.Forms.RadioButton radioButtonClose;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts true to match radioButtonCheck, which is checked before its handler is attached,
		/// so no event reports the initial selection.
		/// </summary>
		public bool isCheckDfltCfg = true;

		/// <summary>
		/// Creates instance of IncompleteDfltCfg.
		/// </summary>
		public IncompleteDfltCfg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Show Error Icon
			pictureBoxIcon.Image = SystemIcons.Error.ToBitmap();			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is false when reached from the finalizer, and other managed objects must
			// not be touched then.
			if( disposing )
			{
				// components is never assigned in this class, so it stays null and this branch is
				// skipped.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IncompleteDfltCfg));
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.labelMsg = new System.Windows.Forms.Label();
			this.groupBoxOptions = new System.Windows.Forms.GroupBox();
			this.radioButtonClose = new System.Windows.Forms.RadioButton();
			this.radioButtonCheck = new System.Windows.Forms.RadioButton();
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
			this.pictureBoxIcon.Size = new System.Drawing.Size(32, 40);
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
			this.labelMsg.Size = new System.Drawing.Size(320, 32);
			this.labelMsg.TabIndex = 1;
			this.labelMsg.Text = "Your Default Configuration is incomplete, and MQI Postcard cannot work without i" +
				"t.";
			// 
			// groupBoxOptions
			// 
			this.groupBoxOptions.AccessibleDescription = "Options";
			this.groupBoxOptions.AccessibleName = "Options";
			this.groupBoxOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.radioButtonClose,
																						  this.radioButtonCheck});
			this.groupBoxOptions.Location = new System.Drawing.Point(8, 72);
			this.groupBoxOptions.Name = "groupBoxOptions";
			this.groupBoxOptions.Size = new System.Drawing.Size(384, 72);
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
			this.radioButtonClose.Size = new System.Drawing.Size(352, 16);
			this.radioButtonClose.TabIndex = 1;
			this.radioButtonClose.Text = "C&lose WMQ.NET Postcard";
			this.radioButtonClose.CheckedChanged += new System.EventHandler(this.radioButtonClose_CheckedChanged);
			// 
			// radioButtonCheck
			// 
			this.radioButtonCheck.AccessibleDescription = "Select to checkout the Default Configuration";
			this.radioButtonCheck.AccessibleName = "Check Default Configuration";
			this.radioButtonCheck.Checked = true;
			this.radioButtonCheck.Location = new System.Drawing.Point(16, 24);
			this.radioButtonCheck.Name = "radioButtonCheck";
			this.radioButtonCheck.Size = new System.Drawing.Size(352, 16);
			this.radioButtonCheck.TabIndex = 0;
			this.radioButtonCheck.TabStop = true;
			this.radioButtonCheck.Text = "&Check Default Configuration";
			this.radioButtonCheck.CheckedChanged += new System.EventHandler(this.radioButtonCheck_CheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = "OK";
			this.buttonOK.AccessibleName = "OK";
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(328, 152);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 24);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// IncompleteDfltCfg
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = "Default configuration incomplete dialog";
			this.AccessibleName = "Default configuration incomplete dialog";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 184);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonOK,
																		  this.groupBoxOptions,
																		  this.labelMsg,
																		  this.pictureBoxIcon});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "IncompleteDfltCfg";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebSphere WMQ.NET Postcard Network";
			this.groupBoxOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Check the Check Default Configuration radio button.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void radioButtonCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			isCheckDfltCfg = true;
		}
		
		/// <summary>
		/// Check the Close Postcard Network radio button.
		/// </summary>
		/// <param name="sender">standard param</param>
		/// <param name="e">standard param</param>
		private void radioButtonClose_CheckedChanged(object sender, System.EventArgs e)
		{
			isCheckDfltCfg = false;
		}
	}
}
