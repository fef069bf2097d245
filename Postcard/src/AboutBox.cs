/*
 * An about dialog whose text is fixed in InitializeComponent, except labelOS, which the
 * constructor fills with the running Windows name and version. The icon image and the form icon
 * come from the form's resources. buttonOK is both the accept and the cancel button and carries
 * DialogResult.OK, so Enter and Escape both act as that button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
namespace Postcard
{
	/// <summary>
	/// Summary description for AboutBox.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each control field is created and placed by InitializeComponent; only labelOS is written
		/// again afterwards.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Label labelLine;
		private System.Windows.Forms.GroupBox groupBoxAdditional;
		private System.Windows.Forms.Label labelProgram;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.Label labelTrademarks;
		private System.Windows.Forms.Label labelOSPrompt;
		private System.Windows.Forms.Label labelOS;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and the check in Dispose skips
		/// it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Builds the dialog first, then fills labelOS; the order matters because labelOS is null
		/// until InitializeComponent has run.
		/// </summary>
		public AboutBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Get the OS details
			OperatingSystem OSInfo = Environment.OSVersion;
			// Only Major and Minor are read here; the full Version, with its build and revision
			// parts, is still shown in the label below.
			Version OSVersion = OSInfo.Version;
			int iOSMajor = OSVersion.Major;
			int iOSMinor= OSVersion.Minor;
			// Only Major and Minor choose the name. Any Major above 5, or 5 with a Minor above 1,
			// falls to the last branch.
			String strOSName;
			// Major =  4 for NT4
			// Major =  5, Minor = 0 for Win2000
			// Major =  5, Minor = 1 for WinXP
			if (iOSMajor < 5)
			{
				// Any Major below 5, for example 4.0, lands here whatever its Minor.
				strOSName = "Windows NT";
			}
			else if ( (iOSMajor == 5) && (iOSMinor == 0) )
			{
				strOSName = "Windows 2000";
			}
			else if ( (iOSMajor == 5) && (iOSMinor == 1) )
			{
				strOSName = "Windows XP";
			}
			else 
			{
				strOSName = "Windows 2003 Server";
			}
			// For Major 5, Minor 1 this reads "Windows XP  (5.1.x.y)": two spaces, then the full
			// four-part version.
			labelOS.Text = strOSName;
			// Text is set four times in a row, each time to the longer string, all before the
			// constructor returns.
			labelOS.Text += "  (";
			labelOS.Text += OSVersion.ToString();
			labelOS.Text += ")";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// From the finalizer only the base class runs; the designer container is disposed only
			// on explicit disposal.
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
            ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutBox));
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelLine = new System.Windows.Forms.Label();
            this.groupBoxAdditional = new System.Windows.Forms.GroupBox();
            this.labelOS = new System.Windows.Forms.Label();
            this.labelOSPrompt = new System.Windows.Forms.Label();
            this.labelTrademarks = new System.Windows.Forms.Label();
            this.labelCompany = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelProgram = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxAdditional.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.AccessibleDescription = "Picture of a postcard";
            this.pictureBoxIcon.AccessibleName = "Postcard icon";
            this.pictureBoxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxIcon.Image")));
            this.pictureBoxIcon.Location = new System.Drawing.Point(16, 16);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelProduct
            // 
            this.labelProduct.AccessibleDescription = "Product name";
            this.labelProduct.AccessibleName = "Product name";
            this.labelProduct.Location = new System.Drawing.Point(80, 16);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(312, 16);
            this.labelProduct.TabIndex = 1;
            this.labelProduct.Text = "IBM WebSphere MQ for Windows";
            // 
            // labelCopyright
            // 
            this.labelCopyright.AccessibleDescription = "Copyright";
            this.labelCopyright.AccessibleName = "Copyright";
            this.labelCopyright.Location = new System.Drawing.Point(80, 48);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(312, 56);
            this.labelCopyright.TabIndex = 2;
            this.labelCopyright.Text = "Licensed Materials - Property of IBM 5724-B41 (C) Copyright IBM Corp. 2002. All r" +
                "ights reserved. US Government Users Restricted Rights-Use, duplication or disclo" +
                "sure restricted by GSA ADP Schedule Contract with IBM Corp. ";
            // 
            // labelLine
            // 
            this.labelLine.AccessibleDescription = "Divider line";
            this.labelLine.AccessibleName = "Divider line";
            this.labelLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelLine.Location = new System.Drawing.Point(0, 112);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(512, 2);
            this.labelLine.TabIndex = 3;
            // 
            // groupBoxAdditional
            // 
            this.groupBoxAdditional.AccessibleDescription = "Additional information";
            this.groupBoxAdditional.AccessibleName = "Additional information";
            this.groupBoxAdditional.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.labelOS,
																							  this.labelOSPrompt,
																							  this.labelTrademarks,
																							  this.labelCompany,
																							  this.labelVersion,
																							  this.labelProgram});
            this.groupBoxAdditional.Location = new System.Drawing.Point(8, 128);
            this.groupBoxAdditional.Name = "groupBoxAdditional";
            this.groupBoxAdditional.Size = new System.Drawing.Size(496, 216);
            this.groupBoxAdditional.TabIndex = 4;
            this.groupBoxAdditional.TabStop = false;
            this.groupBoxAdditional.Text = "Additional Information";
            // 
            // labelOS
            // 
            this.labelOS.AccessibleDescription = "Operating system details";
            this.labelOS.AccessibleName = "Operating system details";
            this.labelOS.Location = new System.Drawing.Point(48, 184);
            this.labelOS.Name = "labelOS";
            this.labelOS.Size = new System.Drawing.Size(424, 16);
            this.labelOS.TabIndex = 5;
            // 
            // labelOSPrompt
            // 
            this.labelOSPrompt.AccessibleDescription = "Operating system label";
            this.labelOSPrompt.AccessibleName = "Operating system label";
            this.labelOSPrompt.Location = new System.Drawing.Point(24, 160);
            this.labelOSPrompt.Name = "labelOSPrompt";
            this.labelOSPrompt.Size = new System.Drawing.Size(448, 16);
            this.labelOSPrompt.TabIndex = 4;
            this.labelOSPrompt.Text = "Operating System -";
            // 
            // labelTrademarks
            // 
            this.labelTrademarks.AccessibleDescription = "Trademarks";
            this.labelTrademarks.AccessibleName = "Trademarks";
            this.labelTrademarks.Location = new System.Drawing.Point(24, 96);
            this.labelTrademarks.Name = "labelTrademarks";
            this.labelTrademarks.Size = new System.Drawing.Size(448, 32);
            this.labelTrademarks.TabIndex = 3;
            this.labelTrademarks.Text = "IBM, MQSeries amd WebSphere are registered trademarks of International Business M" +
                "achines Corporation";
            // 
            // labelCompany
            // 
            this.labelCompany.AccessibleDescription = "Company";
            this.labelCompany.AccessibleName = "Company";
            this.labelCompany.Location = new System.Drawing.Point(24, 72);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(448, 16);
            this.labelCompany.TabIndex = 2;
            this.labelCompany.Text = "IBM Corporation";
            // 
            // labelVersion
            // 
            this.labelVersion.AccessibleDescription = "Program version";
            this.labelVersion.AccessibleName = "Program version";
            this.labelVersion.Location = new System.Drawing.Point(24, 48);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(448, 16);
            this.labelVersion.TabIndex = 1;
            this.labelVersion.Text = "SupportPac MA7P";
            // 
            // labelProgram
            // 
            this.labelProgram.AccessibleDescription = "Program name";
            this.labelProgram.AccessibleName = "Program name";
            this.labelProgram.Location = new System.Drawing.Point(24, 24);
            this.labelProgram.Name = "labelProgram";
            this.labelProgram.Size = new System.Drawing.Size(448, 16);
            this.labelProgram.TabIndex = 0;
            this.labelProgram.Text = "WebSphere WMQ.NET Postcard Application";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = "OK";
            this.buttonOK.AccessibleName = "OK";
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(448, 16);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(56, 24);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = "About WMQ.NET Postcard";
            this.AccessibleName = "About dialog";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(512, 350);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonOK,
																		  this.groupBoxAdditional,
																		  this.labelLine,
																		  this.labelCopyright,
																		  this.labelProduct,
																		  this.pictureBoxIcon});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About WMQ.NET Postcard";
            this.groupBoxAdditional.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
