/*
 * Explains why a postcard could not reach the target mailbox, for addresses given as a computer
 * name or a queue manager name. buttonClose carries DialogResult.Cancel and is both AcceptButton
 * and CancelButton, so Enter or Esc closes the modal form with Cancel. The icon comes from the
 * class's resources.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
namespace Postcard
{
	/// <summary>
	/// Summary description for MoreInfoDC.
	/// </summary>
	public class MoreInfoDC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMsg2;
		private System.Windows.Forms.Label labelMsg3;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label labelMsg1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates instance of MoreInfoDC.
		/// </summary>
		public MoreInfoDC()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MoreInfoDC));
			this.labelMsg1 = new System.Windows.Forms.Label();
			this.labelMsg2 = new System.Windows.Forms.Label();
			this.labelMsg3 = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMsg1
			// 
			this.labelMsg1.AccessibleDescription = "Message text 1";
			this.labelMsg1.AccessibleName = "Message text 1";
			this.labelMsg1.Location = new System.Drawing.Point(16, 16);
			this.labelMsg1.Name = "labelMsg1";
			this.labelMsg1.Size = new System.Drawing.Size(328, 40);
			this.labelMsg1.TabIndex = 0;
			this.labelMsg1.Text = "MQI Postcard was unable to contact the target Mailbox to send the postcard.";
			// 
			// labelMsg2
			// 
			this.labelMsg2.AccessibleDescription = "Message text 2";
			this.labelMsg2.AccessibleName = "Message text 2";
			this.labelMsg2.Location = new System.Drawing.Point(16, 56);
			this.labelMsg2.Name = "labelMsg2";
			this.labelMsg2.Size = new System.Drawing.Size(328, 64);
			this.labelMsg2.TabIndex = 1;
			this.labelMsg2.Text = "If you addressed the postcard with a computer name, then Default Configuration ne" +
				"eds to have been installed on the target computer, with the target computer bei" +
				"ng a member of the same default configuration cluster as this computer.";
			// 
			// labelMsg3
			// 
			this.labelMsg3.AccessibleDescription = "Message text 3";
			this.labelMsg3.AccessibleName = "Message text 3";
			this.labelMsg3.Location = new System.Drawing.Point(16, 128);
			this.labelMsg3.Name = "labelMsg3";
			this.labelMsg3.Size = new System.Drawing.Size(320, 88);
			this.labelMsg3.TabIndex = 2;
			this.labelMsg3.Text = "If you addressed the postcard with a queue manager name, then the target queue ma" +
				"nager must be a member of same default configuration cluster as this computer; " +
				"or there must be another WebSphere MQ connection between the target queue manag" +
				"er and the default configuration queue manager on this computer.";
			// 
			// buttonClose
			// 
			this.buttonClose.AccessibleDescription = "Close";
			this.buttonClose.AccessibleName = "Close";
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(264, 224);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			// 
			// MoreInfoDC
			// 
			this.AcceptButton = this.buttonClose;
			this.AccessibleDescription = "More information about being unable to contact the target mailbox";
			this.AccessibleName = "Unable to contact explanation dialog";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(352, 254);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonClose,
																		  this.labelMsg3,
																		  this.labelMsg2,
																		  this.labelMsg1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MoreInfoDC";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebSphere WMQ.NET Postcard Network";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
