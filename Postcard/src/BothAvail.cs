/*
 * Modal dialog shown when a name matches both a computer and a queue manager, so the user can pick
 * which one is meant. The constructor builds the controls and puts the name into the message.
 * Choosing either radio button enables OK and sets isUseComputer, which the caller reads once the
 * dialog returns DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


namespace Postcard
{
	/// <summary>
	/// Asks whether a name refers to a computer or to a queue manager.
	/// </summary>
	public class BothAvail : System.Windows.Forms.Form 
    {
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label labelBothTargetsAvail;
		private System.Windows.Forms.GroupBox groupBoxDest;
        private System.Windows.Forms.RadioButton radioButtonComp;
        private System.Windows.Forms.RadioButton radioButtonQMgr;
        private System.Windows.Forms.Button buttonOK;
        protected String strTargetName = "";
        /// <summary>
        /// Stays false until a radio button handler runs; true means the computer was chosen, false
        /// means the queue manager.
        /// </summary>
        public bool isUseComputer = false;

		private System.ComponentModel.Container components = null;


		public BothAvail(String strTargetName)
		{
            InitializeComponent();
            this.strTargetName = strTargetName;
            String strMessage = "WMQ.NET Postcard has detected that '%1' is the name of a computer and a queue manager. (AMQ42xx)";
            // Fills the %1 placeholder, so the name QM1 gives "...detected that 'QM1' is the name
            // of...".
            strMessage = strMessage.Replace("%1",strTargetName);
            labelBothTargetsAvail.Text = strMessage;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            ResourceManager resources = new System.Resources.ResourceManager(typeof(BothAvail));
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelBothTargetsAvail = new System.Windows.Forms.Label();
            this.groupBoxDest = new System.Windows.Forms.GroupBox();
            this.radioButtonQMgr = new System.Windows.Forms.RadioButton();
            this.radioButtonComp = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxDest.SuspendLayout();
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
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelBothTargetsAvail
            // 
            this.labelBothTargetsAvail.AccessibleDescription = "Infomation message about selecting the destination";
            this.labelBothTargetsAvail.AccessibleName = "Message";
            this.labelBothTargetsAvail.Location = new System.Drawing.Point(72, 16);
            this.labelBothTargetsAvail.Name = "labelBothTargetsAvail";
            this.labelBothTargetsAvail.Size = new System.Drawing.Size(368, 56);
            this.labelBothTargetsAvail.TabIndex = 1;
            // 
            // groupBoxDest
            // 
            this.groupBoxDest.AccessibleDescription = "Select destination";
            this.groupBoxDest.AccessibleName = "Select destination";
            this.groupBoxDest.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.radioButtonQMgr,
                                                                                        this.radioButtonComp});
            this.groupBoxDest.Location = new System.Drawing.Point(16, 88);
            this.groupBoxDest.Name = "groupBoxDest";
            this.groupBoxDest.Size = new System.Drawing.Size(424, 80);
            this.groupBoxDest.TabIndex = 2;
            this.groupBoxDest.TabStop = false;
            this.groupBoxDest.Text = "Select Destination:";
            // 
            // radioButtonQMgr
            // 
            this.radioButtonQMgr.AccessibleDescription = "Select if the destination is a queue manager name";
            this.radioButtonQMgr.AccessibleName = "Queue manager mailbox";
            this.radioButtonQMgr.Location = new System.Drawing.Point(16, 48);
            this.radioButtonQMgr.Name = "radioButtonQMgr";
            this.radioButtonQMgr.Size = new System.Drawing.Size(392, 16);
            this.radioButtonQMgr.TabIndex = 1;
            this.radioButtonQMgr.Text = "&Queue manager mailbox";
            this.radioButtonQMgr.CheckedChanged += new System.EventHandler(this.radioButtonQMgr_CheckedChanged);
            // 
            // radioButtonComp
            // 
            this.radioButtonComp.AccessibleDescription = "Select if the destination is a computer name";
            this.radioButtonComp.AccessibleName = "Computer (default configuration mailbox)";
            this.radioButtonComp.Location = new System.Drawing.Point(16, 24);
            this.radioButtonComp.Name = "radioButtonComp";
            this.radioButtonComp.Size = new System.Drawing.Size(392, 16);
            this.radioButtonComp.TabIndex = 0;
            this.radioButtonComp.Text = "&Computer (default configuration mailbox)";
            this.radioButtonComp.CheckedChanged += new System.EventHandler(this.radioButtonComp_CheckedChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = "OK";
            this.buttonOK.AccessibleName = "OK";
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(368, 184);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(72, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            // 
            // BothAvail
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = "Select destination dialog";
            this.AccessibleName = "Select destination dialog";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(450, 216);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.buttonOK,
                                                                           this.groupBoxDest,
                                                                           this.labelBothTargetsAvail,
                                                                           this.pictureBoxIcon});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BothAvail";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WebSphere WMQ.NET Postcard Network";
            this.groupBoxDest.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void radioButtonComp_CheckedChanged(object sender, System.EventArgs e)
        {
            // OK starts disabled, so it cannot close the dialog until one of these handlers has
            // run.
            buttonOK.Enabled = true;
            isUseComputer = true;
        }

        private void radioButtonQMgr_CheckedChanged(object sender, System.EventArgs e)
        {
            buttonOK.Enabled = true;
            isUseComputer = false;
        }


    }
}
