/*
 * Shows a received postcard as a dialog with a back (message, sender, receiver, postmark) and a
 * picture front, flipped with the hidden button. The constructor fills the text, records two
 * positions for each movable control in controlLocs, and then picks a layout from the
 * DefaultConfig accessibility settings. In the plain layout the controls become children of the
 * frame picture, which is the JMS or MQI image as chosen by bJMSPostcard. In the screen reader or
 * high-contrast layout all pictures and the flip button are hidden and the controls sit on the
 * form. A change in system colours runs the layout choice again, so bJMSPostcard, bShowPostmark
 * and the sent date and time are kept as fields for later passes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.WMQ;
using System.Resources;
using System.Drawing.Imaging;

namespace Postcard
{
	/// <summary>
	/// Summary description for ShowPostcard.
	/// </summary>
	public class ShowPostcard : System.Windows.Forms.Form
	{
        #region consts

        /// <summary>
        /// Row indexes into controlLocs, one for each control that moves between the form and the
        /// frame picture; the values 0 to 8 match the array's first dimension of 9.
        /// </summary>
        private const int INDEX_LABEL_MESSAGE = 0;
        private const int INDEX_LABEL_FROM_PROMPT = 1;
        private const int INDEX_LABEL_ON_PROMPT = 2;
        private const int INDEX_LABEL_FROM = 3;
        private const int INDEX_LABEL_ON = 4;
        private const int INDEX_LABEL_TO = 5;
        private const int INDEX_LABEL_MAILBOX = 6;
        private const int INDEX_HIDDEN_BUTTON = 7;
        private const int INDEX_LABEL_POSTMARK = 8;

        /// <summary>
        /// Column indexes into controlLocs: TRANSPARENT holds positions relative to the frame
        /// picture, OPAQUE holds the designer's positions on the form.
        /// </summary>
        private const int INDEX_TRANSPARENT = 0;
        private const int INDEX_OPAQUE = 1;

        #endregion consts

        #region Vars
        
        private ctlHiddenButton.HiddenButton hiddenButton;
        private System.Windows.Forms.Label labelMailbox;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.Label labelOn;
        private System.Windows.Forms.Label labelOnPrompt;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.Label labelFromPrompt;
        private System.Windows.Forms.Label labelMessage;
        /// <summary>
        /// These three are Labels that are not in controlLocs and are never reparented, so they
        /// keep their designer positions on the form in every layout.
        /// </summary>
        private System.Windows.Forms.Label textBoxTo;
        private System.Windows.Forms.Label textBoxMailbox;
        private System.Windows.Forms.Label richTextBoxMsg;
        private System.Windows.Forms.PictureBox pictureBoxPCFrameMQI;
        private System.Windows.Forms.PictureBox pictureBoxFrontMQI;
        private System.Windows.Forms.PictureBox pictureBoxPCFrameJMS;
        private System.Windows.Forms.PictureBox pictureBoxFrontJMS;
        /// <summary>
        /// The sent date and time are kept so that a later switch back to the plain layout can
        /// refill the postmark.
        /// </summary>
        protected string strDateSent;
        private ctlPostmark.Postmark labelPostmark;
        protected string strTimeSent;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// 9 by 2 grid of boxed Point values indexed [control, layout]; it is filled once in the
        /// constructor before any control moves, and it is read by AdjustForHighContrastMode.
        /// </summary>
        private Array controlLocs = Array.CreateInstance(typeof(Point), 9, 2);

        #endregion Vars

        /// <summary>
        /// Toggled only by hiddenButton_Click.
        /// </summary>
        protected bool bBackVisible = true; // back of postcard visible first
        /// <summary>
        /// Chooses which pair of pictures, JMS or MQI, forms the card; read by ShowPostcardSide and
        /// AdjustForHighContrastMode.
        /// </summary>
        protected bool bJMSPostcard = false;
        /// <summary>
        /// Starts false, so the postmark stays hidden during the constructor's first layout passes;
        /// it is set from the argument before the postmark is shown.
        /// </summary>
        protected bool bShowPostmark = false;

        /// <summary>
        /// Source of the screen reader and high-contrast settings, queried in the constructor and
        /// on each system colour change.
        /// </summary>
        protected DefaultConfig dfltCfg = new DefaultConfig();

        #region Constructor and Destructor

		/// <summary>
		/// Fills the card from the given strings and lays it out; the postmark appears only when
		/// bShowPostmark is set and neither screen reader nor high-contrast mode is active.
		/// </summary>
		public ShowPostcard(string strMessage, string strSenderNickname, string strSenderMailbox, string strReceiverNickname, string strReceiverMailbox, string strDateSent, string strTimeSent, bool bJMSPostcard, bool bShowPostmark)
		{
            bool screenReaderMode = false;

            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Negating the frame picture's location turns a form coordinate into one relative to
			// that picture: with the frame at (0, -1) the offset is (0, 1), so labelMessage at
			// (24, 47) on the form becomes (24, 48) inside the frame.
			int offsetX = -1 * pictureBoxPCFrameMQI.Location.X;
			int offsetY = -1 * pictureBoxPCFrameMQI.Location.Y;

            // before we move anything lets stash these away in an array
            controlLocs.SetValue(labelMessage.Location, INDEX_LABEL_MESSAGE, INDEX_OPAQUE);
            controlLocs.SetValue(labelFromPrompt.Location, INDEX_LABEL_FROM_PROMPT, INDEX_OPAQUE);
            controlLocs.SetValue(labelOnPrompt.Location, INDEX_LABEL_ON_PROMPT, INDEX_OPAQUE);
            controlLocs.SetValue(labelFrom.Location, INDEX_LABEL_FROM, INDEX_OPAQUE);
            controlLocs.SetValue(labelOn.Location, INDEX_LABEL_ON, INDEX_OPAQUE);
            controlLocs.SetValue(labelTo.Location, INDEX_LABEL_TO, INDEX_OPAQUE);
            controlLocs.SetValue(labelMailbox.Location, INDEX_LABEL_MAILBOX, INDEX_OPAQUE);
            controlLocs.SetValue(hiddenButton.Location, INDEX_HIDDEN_BUTTON, INDEX_OPAQUE);
            controlLocs.SetValue(labelPostmark.Location, INDEX_LABEL_POSTMARK, INDEX_OPAQUE);

            // Labels are drawn on top of PCFrame directly.  Need to move them
            // vertically and horizontally to position on top of PCFrame.

            Point tmpPoint = labelMessage.Location;
            // Point is a struct, so Offset changes only this local copy and the control's own
            // Location is untouched.
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_MESSAGE, INDEX_TRANSPARENT);

            tmpPoint = labelFromPrompt.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_FROM_PROMPT, INDEX_TRANSPARENT);

            tmpPoint = labelOnPrompt.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_ON_PROMPT, INDEX_TRANSPARENT);

            tmpPoint = labelFrom.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_FROM, INDEX_TRANSPARENT);

            tmpPoint = labelOn.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_ON, INDEX_TRANSPARENT);

            tmpPoint = labelTo.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_TO, INDEX_TRANSPARENT);

            tmpPoint = labelMailbox.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_MAILBOX, INDEX_TRANSPARENT);

            tmpPoint = hiddenButton.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_HIDDEN_BUTTON, INDEX_TRANSPARENT);

            tmpPoint = labelPostmark.Location;
            tmpPoint.Offset(offsetX, offsetY);
            controlLocs.SetValue(tmpPoint, INDEX_LABEL_POSTMARK, INDEX_TRANSPARENT);

            // Must be set before ShowPostcardSide, which picks the JMS or MQI pictures from it.
            this.bJMSPostcard = bJMSPostcard ;

            // The first pass shows the back; bShowPostmark is still false here, so the postmark
            // stays hidden until the explicit Show below.
            ShowPostcardSide(true);

            bool HCMode = false;

            // Screen reader mode takes precedence; in that branch HCMode stays false, which is why
            // the postmark test checks both flags.
            if (dfltCfg.IsScreenReaderMode())
            {
                // <HC: Overview of how screen reader mode is interpreted in WMQ.Net Postcard>
                screenReaderMode = true;
                AdjustForScreenReaderMode(true);
            }
            else
            {
                HCMode = dfltCfg.IsHighContrastMode();
                AdjustForHighContrastMode(HCMode);
            }

            // The text is assigned after the layout calls; those calls move and reparent the
            // controls but do not touch their Text.
            richTextBoxMsg.Text = strMessage;
            labelFrom.Text = strSenderNickname;
            labelOn.Text = strSenderMailbox;
            textBoxTo.Text = strReceiverNickname;
            textBoxMailbox.Text = strReceiverMailbox;
            this.bShowPostmark = bShowPostmark;
            this.strDateSent = strDateSent;
            this.strTimeSent = strTimeSent;
            // In the accessible layouts the postmark is left hidden with no date or time; the
            // plain branch of AdjustForHighContrastMode fills it if the layout changes later.
            if (bShowPostmark && !screenReaderMode && !HCMode)
            {
                // only set the postmark if we're showing it
                labelPostmark.Date = strDateSent;
                labelPostmark.Time = strTimeSent;
                labelPostmark.Show();
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are released only on an explicit dispose; base.Dispose runs
			// in both cases.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Constructor and Destructor

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ShowPostcard));
			this.hiddenButton = new ctlHiddenButton.HiddenButton();
			this.labelMailbox = new System.Windows.Forms.Label();
			this.labelTo = new System.Windows.Forms.Label();
			this.labelOn = new System.Windows.Forms.Label();
			this.labelOnPrompt = new System.Windows.Forms.Label();
			this.labelFrom = new System.Windows.Forms.Label();
			this.labelFromPrompt = new System.Windows.Forms.Label();
			this.labelMessage = new System.Windows.Forms.Label();
			this.pictureBoxPCFrameMQI = new System.Windows.Forms.PictureBox();
			this.pictureBoxFrontMQI = new System.Windows.Forms.PictureBox();
			this.textBoxTo = new System.Windows.Forms.Label();
			this.textBoxMailbox = new System.Windows.Forms.Label();
			this.richTextBoxMsg = new System.Windows.Forms.Label();
			this.pictureBoxPCFrameJMS = new System.Windows.Forms.PictureBox();
			this.pictureBoxFrontJMS = new System.Windows.Forms.PictureBox();
			this.labelPostmark = new ctlPostmark.Postmark();
			this.SuspendLayout();
			// 
			// hiddenButton
			// 
			this.hiddenButton.AccessibleDescription = "Button to show the other side of the postcard";
			this.hiddenButton.AccessibleName = "Flip";
			this.hiddenButton.BackColor = System.Drawing.Color.Transparent;
			this.hiddenButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.hiddenButton.Location = new System.Drawing.Point(344, 201);
			this.hiddenButton.Name = "hiddenButton";
			this.hiddenButton.Size = new System.Drawing.Size(40, 38);
			this.hiddenButton.TabIndex = 11;
			this.hiddenButton.Click += new System.EventHandler(this.hiddenButton_Click);
			// 
			// labelMailbox
			// 
			this.labelMailbox.AccessibleDescription = "On mailbox label";
			this.labelMailbox.AccessibleName = "On mailbox";
			this.labelMailbox.Location = new System.Drawing.Point(200, 119);
			this.labelMailbox.Name = "labelMailbox";
			this.labelMailbox.Size = new System.Drawing.Size(24, 16);
			this.labelMailbox.TabIndex = 5;
			this.labelMailbox.Text = "On:";
			// 
			// labelTo
			// 
			this.labelTo.AccessibleDescription = "To label";
			this.labelTo.AccessibleName = "To label";
			this.labelTo.Location = new System.Drawing.Point(200, 63);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(24, 16);
			this.labelTo.TabIndex = 3;
			this.labelTo.Text = "To:";
			// 
			// labelOn
			// 
			this.labelOn.AccessibleDescription = "The sender\'s mailbox";
			this.labelOn.AccessibleName = "On";
			this.labelOn.Location = new System.Drawing.Point(80, 199);
			this.labelOn.Name = "labelOn";
			this.labelOn.Size = new System.Drawing.Size(96, 16);
			this.labelOn.TabIndex = 10;
			this.labelOn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelOnPrompt
			// 
			this.labelOnPrompt.AccessibleDescription = "On prompt";
			this.labelOnPrompt.AccessibleName = "On prompt";
			this.labelOnPrompt.Location = new System.Drawing.Point(24, 199);
			this.labelOnPrompt.Name = "labelOnPrompt";
			this.labelOnPrompt.Size = new System.Drawing.Size(40, 16);
			this.labelOnPrompt.TabIndex = 9;
			this.labelOnPrompt.Text = "On:";
			this.labelOnPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFrom
			// 
			this.labelFrom.AccessibleDescription = "The sender\'s nickname ";
			this.labelFrom.AccessibleName = "From";
			this.labelFrom.Location = new System.Drawing.Point(80, 175);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(96, 16);
			this.labelFrom.TabIndex = 8;
			this.labelFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFromPrompt
			// 
			this.labelFromPrompt.AccessibleDescription = "From label";
			this.labelFromPrompt.AccessibleName = "From label";
			this.labelFromPrompt.Location = new System.Drawing.Point(24, 175);
			this.labelFromPrompt.Name = "labelFromPrompt";
			this.labelFromPrompt.Size = new System.Drawing.Size(40, 16);
			this.labelFromPrompt.TabIndex = 7;
			this.labelFromPrompt.Text = "From:";
			this.labelFromPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMessage
			// 
			this.labelMessage.AccessibleDescription = "Message label";
			this.labelMessage.AccessibleName = "Message label";
			this.labelMessage.Location = new System.Drawing.Point(24, 47);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(56, 16);
			this.labelMessage.TabIndex = 1;
			this.labelMessage.Text = "Message:";
			// 
			// pictureBoxPCFrameMQI
			// 
			this.pictureBoxPCFrameMQI.AccessibleDescription = "Picture of the back of the postcard";
			this.pictureBoxPCFrameMQI.AccessibleName = "Postcard back";
			this.pictureBoxPCFrameMQI.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPCFrameMQI.Image")));
			this.pictureBoxPCFrameMQI.Location = new System.Drawing.Point(0, -1);
			this.pictureBoxPCFrameMQI.Name = "pictureBoxPCFrameMQI";
			this.pictureBoxPCFrameMQI.Size = new System.Drawing.Size(384, 240);
			this.pictureBoxPCFrameMQI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxPCFrameMQI.TabIndex = 17;
			this.pictureBoxPCFrameMQI.TabStop = false;
			this.pictureBoxPCFrameMQI.Visible = false;
			// 
			// pictureBoxFrontMQI
			// 
			this.pictureBoxFrontMQI.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxFrontMQI.Image")));
			this.pictureBoxFrontMQI.Name = "pictureBoxFrontMQI";
			this.pictureBoxFrontMQI.Size = new System.Drawing.Size(384, 240);
			this.pictureBoxFrontMQI.TabIndex = 29;
			this.pictureBoxFrontMQI.TabStop = false;
			this.pictureBoxFrontMQI.Visible = false;
			// 
			// textBoxTo
			// 
			this.textBoxTo.AccessibleDescription = "The nickname the postcard is addressed to";
			this.textBoxTo.AccessibleName = "To";
			this.textBoxTo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBoxTo.Location = new System.Drawing.Point(200, 87);
			this.textBoxTo.Name = "textBoxTo";
			this.textBoxTo.Size = new System.Drawing.Size(160, 20);
			this.textBoxTo.TabIndex = 4;
			// 
			// textBoxMailbox
			// 
			this.textBoxMailbox.AccessibleDescription = "The mailbox the postcard is addressed to";
			this.textBoxMailbox.AccessibleName = "On mailbox";
			this.textBoxMailbox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBoxMailbox.Location = new System.Drawing.Point(200, 143);
			this.textBoxMailbox.Name = "textBoxMailbox";
			this.textBoxMailbox.Size = new System.Drawing.Size(160, 20);
			this.textBoxMailbox.TabIndex = 6;
			// 
			// richTextBoxMsg
			// 
			this.richTextBoxMsg.AccessibleDescription = "Message on the postcard";
			this.richTextBoxMsg.AccessibleName = "Message";
			this.richTextBoxMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.richTextBoxMsg.Location = new System.Drawing.Point(24, 71);
			this.richTextBoxMsg.Name = "richTextBoxMsg";
			this.richTextBoxMsg.Size = new System.Drawing.Size(152, 96);
			this.richTextBoxMsg.TabIndex = 2;
			// 
			// pictureBoxPCFrameJMS
			// 
			this.pictureBoxPCFrameJMS.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPCFrameJMS.Image")));
			this.pictureBoxPCFrameJMS.Name = "pictureBoxPCFrameJMS";
			this.pictureBoxPCFrameJMS.Size = new System.Drawing.Size(384, 240);
			this.pictureBoxPCFrameJMS.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxPCFrameJMS.TabIndex = 33;
			this.pictureBoxPCFrameJMS.TabStop = false;
			this.pictureBoxPCFrameJMS.Visible = false;
			// 
			// pictureBoxFrontJMS
			// 
			this.pictureBoxFrontJMS.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxFrontJMS.Image")));
			this.pictureBoxFrontJMS.Name = "pictureBoxFrontJMS";
			this.pictureBoxFrontJMS.Size = new System.Drawing.Size(384, 240);
			this.pictureBoxFrontJMS.TabIndex = 34;
			this.pictureBoxFrontJMS.TabStop = false;
			this.pictureBoxFrontJMS.Visible = false;
			// 
			// labelPostmark
			// 
			this.labelPostmark.AccessibleDescription = "Postmark";
			this.labelPostmark.AccessibleName = "Postmark";
			this.labelPostmark.BackColor = System.Drawing.Color.Transparent;
			this.labelPostmark.Date = null;
			this.labelPostmark.Location = new System.Drawing.Point(248, 16);
			this.labelPostmark.Name = "labelPostmark";
			this.labelPostmark.Size = new System.Drawing.Size(70, 70);
			this.labelPostmark.TabIndex = 12;
			this.labelPostmark.Time = null;
			// 
			// ShowPostcard
			// 
			this.AccessibleDescription = "Show postcard dialog";
			this.AccessibleName = "Show postcard dialog";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 238);
			this.Controls.Add(this.labelPostmark);
			this.Controls.Add(this.richTextBoxMsg);
			this.Controls.Add(this.textBoxMailbox);
			this.Controls.Add(this.textBoxTo);
			this.Controls.Add(this.hiddenButton);
			this.Controls.Add(this.labelMailbox);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.labelOn);
			this.Controls.Add(this.labelOnPrompt);
			this.Controls.Add(this.labelFrom);
			this.Controls.Add(this.labelFromPrompt);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.pictureBoxPCFrameMQI);
			this.Controls.Add(this.pictureBoxPCFrameJMS);
			this.Controls.Add(this.pictureBoxFrontJMS);
			this.Controls.Add(this.pictureBoxFrontMQI);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ShowPostcard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "WMQ.Net Postcard";
			this.SystemColorsChanged += new System.EventHandler(this.ShowPostcard_SystemColorsChanged);
			this.ResumeLayout(false);

		}
		#endregion


        #region Methods

        /// <summary>
        /// Flips the card; the button is hidden in the accessible layouts, so clicks reach this
        /// only in the plain layout.
        /// </summary>
        private void hiddenButton_Click(object sender, System.EventArgs e)
        {
            bBackVisible = !bBackVisible;
            ShowPostcardSide(bBackVisible);
            
        }

        /// <summary>
        /// Shows the back of the postcard if entering the method with bBack = true, or the front of the postcard
        /// otherwise.
        /// </summary>
        /// <param name="bBack"></param>
        /// <!-- <HC: Overview of how screen reader mode is interpreted in WMQ.Net Postcard> -->
        private void ShowPostcardSide(bool bBack)
        {
            // Only the frame picture of the chosen kind is toggled; the other kind keeps the
            // hidden state set by the designer.
            if (bJMSPostcard) {
                pictureBoxPCFrameJMS.Visible = bBack;
            } else
                pictureBoxPCFrameMQI.Visible = bBack;
 

            labelFrom.Visible = bBack;
            labelFromPrompt.Visible = bBack;
            labelMailbox.Visible = bBack;
            labelMessage.Visible = bBack;
            labelOn.Visible = bBack;
            labelOnPrompt.Visible = bBack;
            labelPostmark.Visible = (bBack && bShowPostmark);  // If we show the back, we also need to see if we're showing postmarks.
            labelTo.Visible = bBack;
            textBoxMailbox.Visible = bBack;
            textBoxTo.Visible = bBack;
            richTextBoxMsg.Visible = bBack;
            // The flip button moves onto whichever picture is now visible, keeping its
            // frame-relative location, so it remains clickable on both sides.
            if (bJMSPostcard) {
                pictureBoxFrontJMS.Visible = !bBack;
                if (bBack)
                    hiddenButton.Parent = pictureBoxPCFrameJMS;
                else
                    hiddenButton.Parent = pictureBoxFrontJMS;
            } else {
                pictureBoxFrontMQI.Visible = !bBack;
                if (bBack)
                    hiddenButton.Parent = pictureBoxPCFrameMQI;
                else
                    hiddenButton.Parent = pictureBoxFrontMQI;
            }
            // Puts the button at the top of the z-order within its new parent, above the labels
            // that share the frame.
            hiddenButton.BringToFront();
        }

        /// <!-- <HC: Overview of how screen reader mode is interpreted in WMQ.Net Postcard> -->
        protected void AdjustForHighContrastMode(bool isHighContrastMode)
        {
            // High-contrast branch: all pictures and the flip button are hidden and every moved
            // control goes back onto the form at its OPAQUE position, so the card shows as plain
            // text on the form background.
            if (isHighContrastMode)
            {
                // The back's labels are shown, also when the card was flipped to its front.
                ShowPostcardSide(true);
                pictureBoxPCFrameJMS.Hide();
                pictureBoxPCFrameMQI.Hide();
                hiddenButton.Hide();
                pictureBoxFrontJMS.Hide();
                pictureBoxFrontMQI.Hide();
                // The parent is set before the Location because Location is measured relative to
                // the parent, so the OPAQUE values land in form coordinates.
                labelMessage.Parent = this;
                // FromArgb(0, c) keeps the red, green and blue of c but sets alpha to 0, making
                // the background fully transparent.
                labelMessage.BackColor = Color.FromArgb(0, labelMessage.BackColor);
                labelMessage.Location = (Point)controlLocs.GetValue(INDEX_LABEL_MESSAGE, INDEX_OPAQUE);
                labelFromPrompt.Parent = this;
                labelFromPrompt.BackColor = Color.FromArgb(0, labelFromPrompt.BackColor);
                labelFromPrompt.Location = (Point)controlLocs.GetValue(INDEX_LABEL_FROM_PROMPT, INDEX_OPAQUE);
                labelOnPrompt.Parent = this;
                labelOnPrompt.BackColor = Color.FromArgb(0, labelOnPrompt.BackColor);
                labelOnPrompt.Location = (Point)controlLocs.GetValue(INDEX_LABEL_ON_PROMPT, INDEX_OPAQUE);
                labelFrom.Parent = this;
                labelFrom.BackColor = Color.FromArgb(0, labelFrom.BackColor);
                labelFrom.Location = (Point)controlLocs.GetValue(INDEX_LABEL_FROM, INDEX_OPAQUE);
                labelOn.Parent = this;
                labelOn.BackColor = Color.FromArgb(0, labelOn.BackColor);
                labelOn.Location = (Point)controlLocs.GetValue(INDEX_LABEL_ON, INDEX_OPAQUE);
                labelTo.Parent = this;
                labelTo.BackColor = Color.FromArgb(0, labelTo.BackColor);
                labelTo.Location = (Point)controlLocs.GetValue(INDEX_LABEL_TO, INDEX_OPAQUE);
                labelMailbox.Parent = this;
                labelMailbox.BackColor = Color.FromArgb(0, labelMailbox.BackColor);
                labelMailbox.Location = (Point)controlLocs.GetValue(INDEX_LABEL_MAILBOX, INDEX_OPAQUE);
                hiddenButton.Parent = this;
                hiddenButton.BackColor = Color.FromArgb(0, hiddenButton.BackColor);
                hiddenButton.Location = (Point)controlLocs.GetValue(INDEX_HIDDEN_BUTTON, INDEX_OPAQUE);
                hiddenButton.ForeColor = Color.FromArgb(0, Color.Transparent);
                labelPostmark.Parent = this;
                labelPostmark.BackColor = Color.FromArgb(0, labelPostmark.BackColor);
                labelPostmark.Location = (Point)controlLocs.GetValue(INDEX_LABEL_POSTMARK, INDEX_OPAQUE);
            }
            else
            {

                // Plain branch: only the frame picture matching bJMSPostcard is shown, then the
                // controls become its children at their TRANSPARENT positions, so the frame image
                // shows behind their transparent backgrounds.
                if (bJMSPostcard)
                {
                    pictureBoxPCFrameJMS.Show();
                }
                else
                {
                    pictureBoxPCFrameMQI.Show();
                }
                hiddenButton.Show();
                // Shows the back side; once the constructor has set bShowPostmark, this call also
                // decides whether the postmark is visible.
                ShowPostcardSide(true);
                // The same parent choice is repeated for each control, so both the parent and the
                // TRANSPARENT offsets follow the frame picture that was shown above.
                labelMessage.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelMessage.BackColor = Color.FromArgb(0, labelMessage.BackColor);
                labelMessage.Location = (Point)controlLocs.GetValue(INDEX_LABEL_MESSAGE, INDEX_TRANSPARENT);
                labelFromPrompt.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelFromPrompt.BackColor = Color.FromArgb(0, labelFromPrompt.BackColor);
                labelFromPrompt.Location = (Point)controlLocs.GetValue(INDEX_LABEL_FROM_PROMPT, INDEX_TRANSPARENT);
                labelOnPrompt.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelOnPrompt.BackColor = Color.FromArgb(0, labelOnPrompt.BackColor);
                labelOnPrompt.Location = (Point)controlLocs.GetValue(INDEX_LABEL_ON_PROMPT, INDEX_TRANSPARENT);
                labelFrom.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelFrom.BackColor = Color.FromArgb(0, labelFrom.BackColor);
                labelFrom.Location = (Point)controlLocs.GetValue(INDEX_LABEL_FROM, INDEX_TRANSPARENT);
                labelOn.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelOn.BackColor = Color.FromArgb(0, labelOn.BackColor);
                labelOn.Location = (Point)controlLocs.GetValue(INDEX_LABEL_ON, INDEX_TRANSPARENT);
                labelTo.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelTo.BackColor = Color.FromArgb(0, labelTo.BackColor);
                labelTo.Location = (Point)controlLocs.GetValue(INDEX_LABEL_TO, INDEX_TRANSPARENT);
                labelMailbox.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelMailbox.BackColor = Color.FromArgb(0, labelMailbox.BackColor);
                labelMailbox.Location = (Point)controlLocs.GetValue(INDEX_LABEL_MAILBOX, INDEX_TRANSPARENT);
                hiddenButton.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                hiddenButton.BackColor = Color.FromArgb(0, hiddenButton.BackColor);
                hiddenButton.Location = (Point)controlLocs.GetValue(INDEX_HIDDEN_BUTTON, INDEX_TRANSPARENT);
                hiddenButton.ForeColor = Color.FromArgb(0, Color.Transparent);
                labelPostmark.Parent = (bJMSPostcard ? pictureBoxPCFrameJMS : pictureBoxPCFrameMQI);
                labelPostmark.BackColor = Color.FromArgb(0, labelPostmark.BackColor);
                labelPostmark.Location = (Point)controlLocs.GetValue(INDEX_LABEL_POSTMARK, INDEX_TRANSPARENT);
                // A card opened in a plain layout gets its postmark's date and time here.
                labelPostmark.Date = strDateSent;
                labelPostmark.Time = strTimeSent;
            }
        }

        /// <!-- <HC: Overview of how screen reader mode is interpreted in WMQ.Net Postcard> -->
        private void ShowPostcard_SystemColorsChanged(object sender, EventArgs e)
        {
            // Runs the layout choice again whenever system colours change, with the constructor's
            // precedence: screen reader mode first, then high contrast.
            if (dfltCfg.IsScreenReaderMode())
            {
                AdjustForScreenReaderMode(true);
            }
            else
                AdjustForHighContrastMode(dfltCfg.IsHighContrastMode());
        }

        /// <!-- <HC: Overview of how screen reader mode is interpreted in WMQ.Net Postcard> -->
        protected void AdjustForScreenReaderMode(bool isScreenReaderMode)
        {
            // Screen reader mode uses the high-contrast layout; the flag is passed through
            // unchanged.
            AdjustForHighContrastMode(isScreenReaderMode);
        }

        #endregion Methods

        
    }
}
