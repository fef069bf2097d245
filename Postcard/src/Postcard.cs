using System;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;
using IBM.WMQ;
using IBM.WMQ.PCF;

namespace Postcard
{
    /// <summary>
    /// Postcard.Postcard is the main window for the WMQ.NET Postcard program.
    /// </summary>
    public partial class Postcard : System.Windows.Forms.Form
    {
        // Return code constants from CheckIfDfltCfgComplete
        private const Int32 CHECK_RC_OK = 0x00000000;
        private const Int32 CHECK_RC_LOCALONLY = 0x00000001;
        private const Int32 CHECK_RC_CLOSEPOSTCARD = 0x00000002;
        private const Int32 CHECK_RC_NOTCOMPLETE = 0x00000003;

        /// <summary>
        /// Fixed 24-character tag copied byte for byte into the MessageId of every postcard sent
        /// through the MQI path. The trailing space is part of the 24, and SendPostcard and
        /// CloseGetThreads index characters 0 to 23, so a shorter string throws.
        /// </summary>
        public const String POSTCARD_APP = "IBMMQSeriesPostCardData ";
        /// <summary>
        /// Created on first use by either helper below and then shared. Both helpers read and write
        /// UTF-16 little-endian, two bytes per character.
        /// </summary>
        static UnicodeEncoding encoder = null;

        /// <summary>
        /// This returns the array of bytes from the character data contained in the
        /// specified string.
        /// </summary>
        /// <param name="data">
        /// This is the string from which the bytes will be returned.
        /// </param>
        /// <param name="length">This is the allocated length of the data buffer.</param>
        /// <returns>
        /// This returns the specified length data buffer copied and zero padded from the
        /// specified string.
        /// </returns>
        internal static byte[] StringToBuffer(String data, int length)
        {
            // Lazy creation. Nothing here guards two threads arriving at once; each would make its
            // own encoder and one of them would be kept.
            if (encoder == null)
            {
                encoder = new UnicodeEncoding();
            }
            // A new byte array is all zeros, so every byte after the copied characters stays zero.
            // That is the padding the summary promises.
            Byte[] outBuf = new Byte[length];
            // The count passed is in characters, capped at length. Each character becomes two
            // bytes, so the whole string fits only when the buffer holds at least twice its
            // character count.
            encoder.GetBytes(data, 0, (data.Length > length) ? length : data.Length, outBuf, 0);
            return outBuf;
        }

        /// <summary>
        /// This returns the character data from the specified buffer into a string.
        /// </summary>
        /// <param name="data">
        /// This is the buffer that contains the character data.
        /// </param>
        /// <param name="length">This is the allocated length of the data buffer.</param>
        /// <returns>This returns the string from the specified buffer.</returns>
        internal static String BufferToString(Byte[] data, int length)
        {
            if (encoder == null)
            {
                encoder = new UnicodeEncoding();
            }
            // Here length is a byte count. Ten bytes decode to five characters, and any zero
            // padding comes back as '\0' characters rather than being trimmed.
            return encoder.GetString(data, 0, length);
        }

        /// <summary>
        /// Prefixes that mark a list entry as sent or received.
        /// </summary>
        public const String PC_SENT = "sent:";
        public const String PC_RECEIVED = "received:";
        /// <summary>
        /// Written into the version field of every outgoing postcard.
        /// </summary>
        public const int POSTCARD_DATA_VERSION = 1;
        /// <summary>
        /// Message type values stored at POSTCARDDATA_TYPE_OFF. EXIT is put only to wake the
        /// receiving threads so they shut down.
        /// </summary>
        public const int MSG_TYPE_PCARD = 0;
        public const int MSG_TYPE_EXIT = 1;
        public const String POSTCARD_QUEUE = "postcard";
        /// <summary>
        /// Prepended to the nickname in the correlation id when the exit message is meant for the
        /// JMS receiving thread.
        /// </summary>
        public const String JMS_CORRELID_PREFIX = "%MQPC%";
        /// <summary>
        /// These values are used both as ImageList positions and as the kind of each list row. They
        /// must match the order in which the four images are added in the constructor.
        /// </summary>
        public const int INDEX_SENT_MQI = 0;
        public const int INDEX_RCVD_MQI = 1;
        public const int INDEX_SENT_JMS = 2;
        public const int INDEX_RCVD_JMS = 3;
        /// <summary>
        /// Total bytes in the POSTCARDDATA layout. Message is 258 chars (516 bytes), version and
        /// type are 4 each (to 524), eight shorts take 16 (to 540), sender name is 25 chars (50
        /// bytes, to 590), sender computer is 265 chars (530, to 1120), receiver name is 50 bytes
        /// (to 1170) and receiver computer is 530 (to 1700).
        /// </summary>
        public const int POSTCARDDATA_LEN = 1700;
        /// <summary>
        /// Byte offsets into the buffer, matching the field order of POSTCARDDATA. The message
        /// starts at 0, and 258 UTF-16 chars put the version at 516.
        /// </summary>
        public const int POSTCARDDATA_VERSION_OFF = 516;
        public const int POSTCARDDATA_TYPE_OFF = 520;
        /// <summary>
        /// Each time field is a 2-byte little-endian short, so successive offsets step by 2: 524,
        /// 526 and so on up to 538.
        /// </summary>
        public const int POSTCARDDATA_YEAR_OFF = 524;
        public const int POSTCARDDATA_MONTH_OFF = 526;
        public const int POSTCARDDATA_DAYOFWEEK_OFF = 528;
        public const int POSTCARDDATA_DAY_OFF = 530;
        public const int POSTCARDDATA_HOUR_OFF = 532;
        public const int POSTCARDDATA_MINUTE_OFF = 534;
        public const int POSTCARDDATA_SECOND_OFF = 536;
        public const int POSTCARDDATA_MILLISECOND_OFF = 538;
        /// <summary>
        /// The sender name is 25 chars, or 50 bytes, so the sender computer starts at 540 + 50 =
        /// 590.
        /// </summary>
        public const int POSTCARDDATA_SENDERNAME_OFF = 540;
        public const int POSTCARDDATA_SENDERCOMP_OFF = 590;

        /// <summary>
        /// Describes the fixed binary layout of a postcard message. The sender builds the buffer by
        /// hand from the _OFF constants, so any change to a field size here must be reflected in
        /// those offsets and in POSTCARDDATA_LEN.
        /// </summary>
        protected internal struct POSTCARDDATA
        {
            /// <summary>
            /// 258 chars take 516 bytes, which is why POSTCARDDATA_VERSION_OFF is 516.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129 * 2)] // MQ_MSG_DATA_LEN/2
            char[] Message;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1 * 4)] // 4 byte integer
            byte[] lVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1 * 4)] // 4 byte integer
            byte[] lMsgType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 byte short
            ushort[] TimeSentYear;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 byte short
            ushort[] TimeSentMonth;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 byte short
            ushort[] TimeSentDayOfWeek;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 byte short
            ushort[] TimeSentDay;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 byte short
            ushort[] TimeSentHour;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 byte short
            ushort[] TimeSentMinute;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 byte short
            ushort[] TimeSentSecond;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] // 2 short
            ushort[] TimeSentMillisecond;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
            char[] SenderName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 265)]
            char[] SenderComputer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
            char[] ReceiverName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 265)]
            char[] ReceiverComputer;
        };

        // Index constants of labels in controlLocs
        private const int INDEX_LABEL_MESSAGE = 0;
        private const int INDEX_LABEL_FROM_PROMPT = 1;
        private const int INDEX_LABEL_ON_PROMPT = 2;
        private const int INDEX_LABEL_FROM = 3;
        private const int INDEX_LABEL_ON = 4;
        private const int INDEX_LABEL_TO = 5;
        private const int INDEX_LABEL_MAILBOX = 6;
        private const int INDEX_HIDDEN_BUTTON = 7;

        // Index constants of front and back pictures in controlLocs
        private const int INDEX_TRANSPARENT = 0;
        private const int INDEX_OPAQUE = 1;

        private Container components = null;

        private System.Windows.Forms.PictureBox pictureBoxPCFrame;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.RichTextBox richTextBoxMsg;
        private System.Windows.Forms.Label labelFromPrompt;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.Label labelOn;
        private System.Windows.Forms.Label labelOnPrompt;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.TextBox textBoxTo;
        private System.Windows.Forms.TextBox textBoxMailbox;
        private System.Windows.Forms.Label labelMailbox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private ctlHiddenButton.HiddenButton hiddenButton;
        private System.Windows.Forms.PictureBox pictureBoxFront;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ContextMenu contextMenuPostcards;
        private System.Windows.Forms.MenuItem menuItemReply;
        private System.Windows.Forms.MenuItem menuItemView;
        private System.Windows.Forms.ContextMenu contextMenuMain;
        private System.Windows.Forms.MenuItem menuItemAbout;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonReply;
        private System.Windows.Forms.Button buttonSend;

        protected string strSourceNickname;
        protected string strSourceMailbox;
        protected string strDisplaySourceMailbox;
        protected bool isSourceMailboxDfltCfg;

        protected GetPostcard oGetPostcard;
        protected Thread oGetMQIThread;
        protected Thread oGetJMSThread;

        protected int iListIndex = 0;
        protected bool isBackVisible = true;
        /// <summary>
        /// Saved positions for the eight movable controls, indexed [INDEX_LABEL_* or
        /// INDEX_HIDDEN_BUTTON, INDEX_TRANSPARENT or INDEX_OPAQUE]. The opaque column holds
        /// positions relative to the form. The transparent column holds positions relative to
        /// pictureBoxPCFrame.
        /// </summary>
        private Array controlLocs = Array.CreateInstance(typeof(Point), 8, 2);
        protected bool isLocalOnlyMode = false;
        protected bool isThreadsCreated = false;
        protected DefaultConfig dfltCfg = new DefaultConfig();
        protected string strSelectedNickname;
        protected string strSelectedMailbox;
        protected string strClusterName = null;
        protected string strCompNamePadded = null;
        protected string strCompName = null;
        protected string strMQQMName = null;
        protected string strMQDAIQMName = null;
        private System.Windows.Forms.PictureBox pictureBoxRcvdJms;
        private System.Windows.Forms.PictureBox pictureBoxSentJms;
        private System.Windows.Forms.PictureBox pictureBoxRcvdMqi;
        private System.Windows.Forms.PictureBox pictureBoxSentMqi;

        /// <summary>
        /// Delegate signatures for adding list rows and sub-items from another thread through
        /// Invoke.
        /// </summary>
        public delegate ListViewItem delegateAdd(String aString);
        public delegate ListViewItem.ListViewSubItem delegateAddSubItem(String aString);

        /// <summary>
        /// This constructor takes in a nickname and a mailbox (queue manager),
        /// creates the form with the initial values and adjusts the dynamic text for widget
        /// accessibility.
        /// It also spawns off threads to monitor the 'postcard' queue for arriving postcards.
        /// </summary>
        /// <param name="Nickname">User's nickname to show on postcards.</param>
        /// <param name="Mailbox">User's mailbox to show on postcards.</param>
        /// <param name="isMailboxDfltCfg">
        /// True if the source mailbox is the queue manager (default configuration mailbox), false
        /// otherwise.
        /// </param>
        public Postcard(String Nickname, String Mailbox, bool isMailboxDfltCfg)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Ensure full-row selection
            listView1.FullRowSelect = true;

            // Create an image list for the postcards ListView
            ResourceManager resources = new ResourceManager(typeof(Postcard));

            // The order of these four images fixes the image indexes. img1 to img4 become
            // INDEX_SENT_MQI, INDEX_RCVD_MQI, INDEX_SENT_JMS and INDEX_RCVD_JMS, which later
            // identify each row's kind.
            Image img1 = (Bitmap)resources.GetObject("pictureBoxSentMqi.Image");
            Image img2 = (Bitmap)resources.GetObject("pictureBoxRcvdMqi.Image");
            Image img3 = (Bitmap)resources.GetObject("pictureBoxSentJms.Image");
            Image img4 = (Bitmap)resources.GetObject("pictureBoxRcvdJms.Image");

            imageList = new System.Windows.Forms.ImageList();
            imageList.ImageSize = new System.Drawing.Size(16, 16);
            // White pixels in the icons are drawn as transparent.
            imageList.TransparentColor = System.Drawing.Color.White;

            imageList.Images.Add(img1);
            imageList.Images.Add(img2);
            imageList.Images.Add(img3);
            imageList.Images.Add(img4);

            // Set the ListView imagelist
            listView1.SmallImageList = imageList;

            // Retrieve the host computer name
            dfltCfg.GetTCPIPInfo(out strClusterName,
                                 out strCompNamePadded,
                                 out strCompName,
                                 out strMQQMName,
                                 out strMQDAIQMName);

            // Set the initial labels
            strSourceNickname = Nickname;
            strSourceMailbox = Mailbox;
            isSourceMailboxDfltCfg = isMailboxDfltCfg;

            // For the default configuration queue manager, the host computer name is shown as the
            // mailbox instead of the queue manager name. Sent postcards carry this display name in
            // the sender-computer field.
            if (isSourceMailboxDfltCfg)
            {
                strDisplaySourceMailbox = strCompName;
            }
            else
            {
                strDisplaySourceMailbox = strSourceMailbox;
            }

            labelFrom.Text = Nickname;
            labelOn.Text = strDisplaySourceMailbox;

            // Set the main window title
            this.Text += " - ";
            this.Text += strSourceNickname;
            this.Text += " on ";
            this.Text += strDisplaySourceMailbox;

            // Adjust the dynamic text for accessibility
            int xFrame = -pictureBoxPCFrame.Location.X;
            int yFrame = -pictureBoxPCFrame.Location.Y;

            // The designer positions are recorded here before AdjustForHighContrastMode moves any
            // control, so both layouts can be restored later.
            controlLocs.SetValue(labelMessage.Location, INDEX_LABEL_MESSAGE, INDEX_OPAQUE);
            controlLocs.SetValue(labelFromPrompt.Location, INDEX_LABEL_FROM_PROMPT, INDEX_OPAQUE);
            controlLocs.SetValue(labelOnPrompt.Location, INDEX_LABEL_ON_PROMPT, INDEX_OPAQUE);
            controlLocs.SetValue(labelFrom.Location, INDEX_LABEL_FROM, INDEX_OPAQUE);
            controlLocs.SetValue(labelOn.Location, INDEX_LABEL_ON, INDEX_OPAQUE);
            controlLocs.SetValue(labelTo.Location, INDEX_LABEL_TO, INDEX_OPAQUE);
            controlLocs.SetValue(labelMailbox.Location, INDEX_LABEL_MAILBOX, INDEX_OPAQUE);
            controlLocs.SetValue(hiddenButton.Location, INDEX_HIDDEN_BUTTON, INDEX_OPAQUE);

            Point ptTemp = labelMessage.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_LABEL_MESSAGE, INDEX_TRANSPARENT);

            ptTemp = labelFromPrompt.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_LABEL_FROM_PROMPT, INDEX_TRANSPARENT);

            ptTemp = labelOnPrompt.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_LABEL_ON_PROMPT, INDEX_TRANSPARENT);

            ptTemp = labelFrom.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_LABEL_FROM, INDEX_TRANSPARENT);

            ptTemp = labelOn.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_LABEL_ON, INDEX_TRANSPARENT);

            ptTemp = labelTo.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_LABEL_TO, INDEX_TRANSPARENT);

            ptTemp = labelMailbox.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_LABEL_MAILBOX, INDEX_TRANSPARENT);

            ptTemp = hiddenButton.Location;
            ptTemp.Offset(xFrame, yFrame);
            controlLocs.SetValue(ptTemp, INDEX_HIDDEN_BUTTON, INDEX_TRANSPARENT);

            // Screen-reader mode forces the plain layout whether or not high contrast is on.
            if (dfltCfg.IsScreenReaderMode())
            {
                AdjustForScreenReaderMode(true);
            }
            else
            {
                AdjustForHighContrastMode(dfltCfg.IsHighContrastMode());
            }

            // At this point we are ready to check if the default configuration is
            // complete.
            int iStatus = CheckIfDfltCfgComplete(true);

            if (iStatus == CHECK_RC_CLOSEPOSTCARD)
            {
                // Throwing from the constructor is how the form refuses to open. The caller is
                // expected to catch this.
                throw new System.Exception("Postcard closed");
            }

            // Loop trying to access the queue manager mailbox until successful.
            // If unsuccessful offer to start it up.
            bool repeat = true;
            // Becomes true once the user has agreed to start the queue manager. A second failed
            // connection then ends startup instead of asking again, so the loop runs at most
            // twice.
            bool first = false;

            while (repeat)
            {
                repeat = false;

                MQQueueManager oSrcQMgr = null;

                try
                {
                    oSrcQMgr = new IBM.WMQ.MQQueueManager(strSourceMailbox);
                    // The connection is only a probe that the queue manager is reachable. It is
                    // closed straight away.
                    oSrcQMgr.Disconnect();
                }
                catch
                {
                    if (!first)
                    {
                        // Must select to start the queue manager
                        StartQMgr oStartQMgrForm = new StartQMgr(strSourceMailbox);
                        oStartQMgrForm.ShowDialog(this);

                        if (oStartQMgrForm.isStartQMgr)
                        {
                            // Start the queue manager
                            StartQueueManager(strSourceMailbox);
                            // Then repeat the connection to the queue manager to verify
                            first = true;
                            repeat = true;
                        }
                        else
                        {
                            throw new System.Exception("Postcard closed");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Failed to access your mailbox queue manager",
                                        "WMQ.NET Postcard",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);

                        throw new System.Exception("Postcard closed");
                    }
                }
            }

            // Create the 'postcard' queue if it doesn't already exist
            EnsurePostcardQueueExists(strSourceMailbox);

            // Start the GetMQI thread
            oGetPostcard = new GetPostcard(strSourceNickname, strSourceMailbox, this);
            oGetMQIThread = new Thread(new ThreadStart(oGetPostcard.GetMQIPostcardThread));
            oGetMQIThread.Name = "GetMQIthread";
            oGetMQIThread.Start();

            // Loop, wait for the thread to start
            while (!oGetMQIThread.IsAlive) ;

            // Start the GetJMS thread
            oGetJMSThread = new Thread(new ThreadStart(oGetPostcard.GetJMSPostcardThread));
            oGetJMSThread.Name = "GetJMSthread";
            oGetJMSThread.Start();

            // Loop, wait for the thread to start
            while (!oGetJMSThread.IsAlive) ;

            // Guards both Dispose and Postcard_Closing. These touch the thread objects only after
            // this is set.
            isThreadsCreated = true;

            // Set the focus to the message where the user can start typing
            richTextBoxMsg.Focus();
        }

        /// <summary>
        /// This override of the base class's Dispose method shuts down the
        /// GetPostcard threads.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Abort and Join are reached only when both threads were created. If the
                // constructor threw first, the thread fields were never set.
                if (isThreadsCreated)
                {
                    // Postcard_Closing has already put exit messages for both threads. Abort then
                    // Join makes sure they are gone before the form's components are disposed.
                    oGetMQIThread.Abort();
                    oGetMQIThread.Join();

                    oGetJMSThread.Abort();
                    oGetJMSThread.Join();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Postcard));
            this.pictureBoxPCFrame = new System.Windows.Forms.PictureBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.richTextBoxMsg = new System.Windows.Forms.RichTextBox();
            this.labelFromPrompt = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelOn = new System.Windows.Forms.Label();
            this.labelOnPrompt = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.textBoxTo = new System.Windows.Forms.TextBox();
            this.textBoxMailbox = new System.Windows.Forms.TextBox();
            this.labelMailbox = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuPostcards = new System.Windows.Forms.ContextMenu();
            this.menuItemReply = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonReply = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.hiddenButton = new ctlHiddenButton.HiddenButton();
            this.pictureBoxFront = new System.Windows.Forms.PictureBox();
            this.contextMenuMain = new System.Windows.Forms.ContextMenu();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.pictureBoxRcvdJms = new System.Windows.Forms.PictureBox();
            this.pictureBoxSentJms = new System.Windows.Forms.PictureBox();
            this.pictureBoxRcvdMqi = new System.Windows.Forms.PictureBox();
            this.pictureBoxSentMqi = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxPCFrame
            // 
            this.pictureBoxPCFrame.AccessibleDescription = "Picture of the back of the postcard";
            this.pictureBoxPCFrame.AccessibleName = "Postcard back";
            this.pictureBoxPCFrame.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPCFrame.Image")));
            this.pictureBoxPCFrame.Location = new System.Drawing.Point(16, 16);
            this.pictureBoxPCFrame.Name = "pictureBoxPCFrame";
            this.pictureBoxPCFrame.Size = new System.Drawing.Size(384, 240);
            this.pictureBoxPCFrame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxPCFrame.TabIndex = 0;
            this.pictureBoxPCFrame.TabStop = false;
            // 
            // labelMessage
            // 
            this.labelMessage.AccessibleDescription = "Message label";
            this.labelMessage.AccessibleName = "Message label";
            this.labelMessage.Location = new System.Drawing.Point(40, 64);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(56, 16);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "&Message:";
            // 
            // richTextBoxMsg
            // 
            this.richTextBoxMsg.AccessibleDescription = "Message to send on the postcard";
            this.richTextBoxMsg.AccessibleName = "Message";
            this.richTextBoxMsg.Location = new System.Drawing.Point(40, 88);
            this.richTextBoxMsg.MaxLength = 256;
            this.richTextBoxMsg.Name = "richTextBoxMsg";
            this.richTextBoxMsg.Size = new System.Drawing.Size(152, 96);
            this.richTextBoxMsg.TabIndex = 2;
            this.richTextBoxMsg.Text = "";
            this.richTextBoxMsg.TextChanged += new System.EventHandler(this.richTextBoxMsg_TextChanged);
            // 
            // labelFromPrompt
            // 
            this.labelFromPrompt.AccessibleDescription = "From label";
            this.labelFromPrompt.AccessibleName = "From label";
            this.labelFromPrompt.Location = new System.Drawing.Point(40, 192);
            this.labelFromPrompt.Name = "labelFromPrompt";
            this.labelFromPrompt.Size = new System.Drawing.Size(40, 16);
            this.labelFromPrompt.TabIndex = 7;
            this.labelFromPrompt.Text = "From:";
            this.labelFromPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFrom
            // 
            this.labelFrom.AccessibleDescription = "The nickname that this postcard will be from";
            this.labelFrom.AccessibleName = "From";
            this.labelFrom.Location = new System.Drawing.Point(96, 192);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(96, 16);
            this.labelFrom.TabIndex = 8;
            this.labelFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelOn
            // 
            this.labelOn.AccessibleDescription = "The mailbox that this postcard will be sent from";
            this.labelOn.AccessibleName = "On";
            this.labelOn.Location = new System.Drawing.Point(96, 216);
            this.labelOn.Name = "labelOn";
            this.labelOn.Size = new System.Drawing.Size(96, 16);
            this.labelOn.TabIndex = 10;
            this.labelOn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelOnPrompt
            // 
            this.labelOnPrompt.AccessibleDescription = "On label";
            this.labelOnPrompt.AccessibleName = "On label";
            this.labelOnPrompt.Location = new System.Drawing.Point(40, 216);
            this.labelOnPrompt.Name = "labelOnPrompt";
            this.labelOnPrompt.Size = new System.Drawing.Size(40, 16);
            this.labelOnPrompt.TabIndex = 9;
            this.labelOnPrompt.Text = "On:";
            this.labelOnPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTo
            // 
            this.labelTo.AccessibleDescription = "To label";
            this.labelTo.AccessibleName = "To label";
            this.labelTo.Location = new System.Drawing.Point(216, 80);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(32, 16);
            this.labelTo.TabIndex = 3;
            this.labelTo.Text = "&To:";
            this.labelTo.Click += new System.EventHandler(this.labelTo_Click);
            // 
            // textBoxTo
            // 
            this.textBoxTo.AccessibleDescription = "The nickname to receive this postcard";
            this.textBoxTo.AccessibleName = "To";
            this.textBoxTo.Location = new System.Drawing.Point(216, 104);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(160, 20);
            this.textBoxTo.TabIndex = 4;
            this.textBoxTo.Text = "";
            this.textBoxTo.TextChanged += new System.EventHandler(this.textBoxTo_TextChanged);
            // 
            // textBoxMailbox
            // 
            this.textBoxMailbox.AccessibleDescription = "The mailbox where this postcard will be sent";
            this.textBoxMailbox.AccessibleName = "On mailbox";
            this.textBoxMailbox.Location = new System.Drawing.Point(216, 160);
            this.textBoxMailbox.Name = "textBoxMailbox";
            this.textBoxMailbox.Size = new System.Drawing.Size(160, 20);
            this.textBoxMailbox.TabIndex = 6;
            this.textBoxMailbox.Text = "";
            // 
            // labelMailbox
            // 
            this.labelMailbox.AccessibleDescription = "On mailbox label";
            this.labelMailbox.AccessibleName = "On mailbox label";
            this.labelMailbox.Location = new System.Drawing.Point(216, 136);
            this.labelMailbox.Name = "labelMailbox";
            this.labelMailbox.Size = new System.Drawing.Size(32, 16);
            this.labelMailbox.TabIndex = 5;
            this.labelMailbox.Text = "&On:";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = "Postcards sent and received";
            this.groupBox1.AccessibleName = "Postcards sent and received";
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {this.listView1});
            this.groupBox1.Location = new System.Drawing.Point(16, 272);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 128);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Postcards sent and received";
            // 
            // listView1
            // 
            this.listView1.AccessibleDescription = "List of postcards sent and received";
            this.listView1.AccessibleName = "Postcard list";
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1,
                                                                                     this.columnHeader2,
                                                                                     this.columnHeader3,
                                                                                     this.columnHeader4,
                                                                                     this.columnHeader5,
                                                                                     this.columnHeader6});
            this.listView1.ContextMenu = this.contextMenuPostcards;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(16, 16);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(352, 96);
            this.listView1.TabIndex = 12;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Postcard";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Nickname";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Location";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Message";
            this.columnHeader4.Width = 200;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Date";
            this.columnHeader5.Width = 0;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Time";
            this.columnHeader6.Width = 0;
            // 
            // contextMenuPostcards
            // 
            this.contextMenuPostcards.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemReply,
                                                                                              this.menuItemView});
            this.contextMenuPostcards.Popup += new System.EventHandler(this.contextMenuPostcards_Popup);
            // 
            // menuItemReply
            // 
            this.menuItemReply.Index = 0;
            this.menuItemReply.Text = "&Reply...";
            this.menuItemReply.Click += new System.EventHandler(this.menuItemReply_Click);
            // 
            // menuItemView
            // 
            this.menuItemView.DefaultItem = true;
            this.menuItemView.Index = 1;
            this.menuItemView.Text = "&View...";
            this.menuItemView.Click += new System.EventHandler(this.menuItemView_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.AccessibleDescription = "Button for displaying help about WMQ.NET Postcard";
            this.buttonHelp.AccessibleName = "Help";
            this.buttonHelp.Enabled = false;
            this.buttonHelp.Location = new System.Drawing.Point(328, 416);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(72, 24);
            this.buttonHelp.TabIndex = 16;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleDescription = "Button to close WMQ.NET Postcard";
            this.buttonClose.AccessibleName = "Close";
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(248, 416);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(72, 24);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "&Close";
            // 
            // buttonReply
            // 
            this.buttonReply.AccessibleDescription = "Button to fill the address fields of the postcard ready to reply";
            this.buttonReply.AccessibleName = "Reply";
            this.buttonReply.Enabled = false;
            this.buttonReply.Location = new System.Drawing.Point(168, 416);
            this.buttonReply.Name = "buttonReply";
            this.buttonReply.Size = new System.Drawing.Size(72, 24);
            this.buttonReply.TabIndex = 14;
            this.buttonReply.Text = "&Reply...";
            this.buttonReply.Click += new System.EventHandler(this.buttonReply_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.AccessibleDescription = "Button to send the postcard";
            this.buttonSend.AccessibleName = "Send";
            this.buttonSend.Enabled = false;
            this.buttonSend.Location = new System.Drawing.Point(88, 416);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(72, 24);
            this.buttonSend.TabIndex = 13;
            this.buttonSend.Text = "&Send";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // hiddenButton
            // 
            this.hiddenButton.AccessibleDescription = "The button used to turn the postcard over";
            this.hiddenButton.AccessibleName = "Flip";
            this.hiddenButton.BackColor = System.Drawing.Color.Transparent;
            this.hiddenButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hiddenButton.Location = new System.Drawing.Point(360, 218);
            this.hiddenButton.Name = "hiddenButton";
            this.hiddenButton.Size = new System.Drawing.Size(40, 38);
            this.hiddenButton.TabIndex = 16;
            this.hiddenButton.Click += new System.EventHandler(this.hiddenButton_Click);
            // 
            // pictureBoxFront
            // 
            this.pictureBoxFront.AccessibleDescription = "Picture on the front of the postcard";
            this.pictureBoxFront.AccessibleName = "Postcard front";
            this.pictureBoxFront.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxFront.Image")));
            this.pictureBoxFront.Location = new System.Drawing.Point(16, 16);
            this.pictureBoxFront.Name = "pictureBoxFront";
            this.pictureBoxFront.Size = new System.Drawing.Size(384, 240);
            this.pictureBoxFront.TabIndex = 17;
            this.pictureBoxFront.TabStop = false;
            this.pictureBoxFront.Visible = false;
            // 
            // contextMenuMain
            // 
            this.contextMenuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemAbout});
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.DefaultItem = true;
            this.menuItemAbout.Index = 0;
            this.menuItemAbout.Text = "&About WMQ.NET Postcard...";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // pictureBoxRcvdJms
            // 
            this.pictureBoxRcvdJms.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxRcvdJms.Image")));
            this.pictureBoxRcvdJms.Location = new System.Drawing.Point(248, 40);
            this.pictureBoxRcvdJms.Name = "pictureBoxRcvdJms";
            this.pictureBoxRcvdJms.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxRcvdJms.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxRcvdJms.TabIndex = 18;
            this.pictureBoxRcvdJms.TabStop = false;
            this.pictureBoxRcvdJms.Visible = false;
            // 
            // pictureBoxSentJms
            // 
            this.pictureBoxSentJms.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSentJms.Image")));
            this.pictureBoxSentJms.Location = new System.Drawing.Point(264, 40);
            this.pictureBoxSentJms.Name = "pictureBoxSentJms";
            this.pictureBoxSentJms.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxSentJms.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxSentJms.TabIndex = 19;
            this.pictureBoxSentJms.TabStop = false;
            this.pictureBoxSentJms.Visible = false;
            // 
            // pictureBoxRcvdMqi
            // 
            this.pictureBoxRcvdMqi.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxRcvdMqi.Image")));
            this.pictureBoxRcvdMqi.Location = new System.Drawing.Point(248, 56);
            this.pictureBoxRcvdMqi.Name = "pictureBoxRcvdMqi";
            this.pictureBoxRcvdMqi.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxRcvdMqi.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxRcvdMqi.TabIndex = 20;
            this.pictureBoxRcvdMqi.TabStop = false;
            this.pictureBoxRcvdMqi.Visible = false;
            // 
            // pictureBoxSentMqi
            // 
            this.pictureBoxSentMqi.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSentMqi.Image")));
            this.pictureBoxSentMqi.Location = new System.Drawing.Point(264, 56);
            this.pictureBoxSentMqi.Name = "pictureBoxSentMqi";
            this.pictureBoxSentMqi.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxSentMqi.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxSentMqi.TabIndex = 21;
            this.pictureBoxSentMqi.TabStop = false;
            this.pictureBoxSentMqi.Visible = false;
            // 
            // Postcard
            // 
            this.AcceptButton = this.buttonSend;
            this.AccessibleDescription = "WMQ.NET Postcard main window";
            this.AccessibleName = "WMQ.NET Postcard";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(416, 454);
            this.ContextMenu = this.contextMenuMain;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {this.pictureBoxSentMqi,
                                                                       this.pictureBoxRcvdMqi,
                                                                       this.pictureBoxSentJms,
                                                                       this.pictureBoxRcvdJms,
                                                                       this.hiddenButton,
                                                                       this.buttonHelp,
                                                                       this.groupBox1,
                                                                       this.textBoxMailbox,
                                                                       this.labelMailbox,
                                                                       this.textBoxTo,
                                                                       this.labelTo,
                                                                       this.labelOn,
                                                                       this.labelOnPrompt,
                                                                       this.labelFrom,
                                                                       this.labelFromPrompt,
                                                                       this.richTextBoxMsg,
                                                                       this.labelMessage,
                                                                       this.pictureBoxPCFrame,
                                                                       this.buttonClose,
                                                                       this.buttonReply,
                                                                       this.buttonSend,
                                                                       this.pictureBoxFront});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Postcard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "WMQ.NET Postcard";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Postcard_Closing);
            this.SystemColorsChanged += new System.EventHandler(this.Postcard_SystemColorsChanged);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This send postcard handler verifies if both the target computer and target queue manager
        /// exist in which case it offers a selection of which to use.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSend_Click(object sender, System.EventArgs e)
        {
            // Both mappings are attempted on every pass. A computer-style name and a
            // queue-manager-style name can both resolve, and the user then chooses between them.
            bool isTargetMailboxComputer = false;
            bool isTargetMailboxQMgr = false;
            bool repeat = true;

            MQQueueManager oSrcQMgr;
            MQQueue oTargetQueueComputer, oTargetQueueQMgr;
            String strTargetMailbox;
            String strMappedTargetMailbox;

            //
            // Get the target mailbox from the form
            //
            strTargetMailbox = textBoxMailbox.Text;

            // If the target mailbox field is null the initial label text is used
            // that initially matches the source machine name.
            if (strTargetMailbox.Length == 0)
            {
                strTargetMailbox = strDisplaySourceMailbox;
            }

            // We will just retry instead of retrying recursively.
            try
            {
                // One connection serves all retries. It is disconnected after the loop, whatever
                // path the loop took.
                oSrcQMgr = new IBM.WMQ.MQQueueManager(strSourceMailbox);

                try
                {
                    // This loop is resumed if the user clicks the 'Try Again' button on the
                    // 'Nobody Home' dlg box.
                    while (repeat)
                    {
                        repeat = false;

                        // See if target is the equivalent of a COMPUTER mailbox
                        // Map to a queue with the name of the target computer prefixed by 'QM_'.
                        isTargetMailboxComputer = MapTargetMailboxAsComputer(oSrcQMgr, strTargetMailbox, out oTargetQueueComputer, out strMappedTargetMailbox);

                        // See if target is the equivalent of a QMGR mailbox.
                        isTargetMailboxQMgr = MapTargetMailboxAsQMgr(oSrcQMgr, strTargetMailbox, out oTargetQueueQMgr);

                        if (isTargetMailboxComputer && isTargetMailboxQMgr)
                        {
                            // Then offer the user a selection to use either.
                            BothAvail oBothAvailForm = new BothAvail(strTargetMailbox);

                            // Cancelling the choice sends nothing and does not retry.
                            if (oBothAvailForm.ShowDialog(this) == DialogResult.OK)
                            {
                                if (oBothAvailForm.isUseComputer)
                                {
                                    // Use the MQI equivalent of a COMPUTER mailbox
                                    SendPostcard(oTargetQueueComputer, strTargetMailbox);
                                }
                                else
                                {
                                    // Use the MQI equivalent of a QMGR mailbox
                                    SendPostcard(oTargetQueueQMgr, strTargetMailbox);
                                }
                            }
                        }
                        else if (isTargetMailboxComputer)
                        {
                            // Use the MQI equivalent of a COMPUTER mailbox
                            SendPostcard(oTargetQueueComputer, strTargetMailbox);
                        }
                        else if (isTargetMailboxQMgr)
                        {
                            // Use the MQI equivalent of a QMGR mailbox
                            SendPostcard(oTargetQueueQMgr, strTargetMailbox);
                        }
                        else
                        {
                            // Unable to determine the queues, perhaps the remote mailbox is not there.
                            NoContact oNoContactForm = new NoContact(isSourceMailboxDfltCfg, strTargetMailbox);

                            // Retry rebuilds both mappings from scratch, because the remote side
                            // may have come up meanwhile.
                            if (oNoContactForm.ShowDialog(this) == DialogResult.Retry)
                            {
                                repeat = true;
                            }
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("There is no 'postcard' queue on this queue manager",
                                    "WMQ.NET Postcard",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }

                oSrcQMgr.Disconnect();
            }
            catch
            {
                MessageBox.Show("Failed to access your mailbox queue manager",
                                "WMQ.NET Postcard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            // Re-evaluated because the message text is cleared just below. The TextChanged handler
            // then runs again anyway.
            CheckIfEnableSend();

            // Blank out the message with the user ready to type in another one
            richTextBoxMsg.Text = "";

            // Set the focus to the message where the user can start typing
            richTextBoxMsg.Focus();
        }

        /// <summary>
        /// This ensures that the postcard queue exists. It opens a message
        /// agent that gets a list of queues and if 'postcard' queue is
        /// not in the list it is created.
        /// </summary>
        /// <param name="strQMgrName">
        /// User's queue manager that is queried to see if the 'postcard' queue exists.
        /// </param>
        private void EnsurePostcardQueueExists(String strQMgrName)
        {
            try
            {
                bool isPostcardQueueExist = false;

                // PCF commands are answered by the queue manager's command server. If it is not
                // running, Send throws and the outer catch leaves the queue unchecked.
                PCFMessageAgent oPCFAgent = new PCFMessageAgent(strQMgrName);
                PCFMessage oPCFMessageSend = new PCFMessage(IBM.WMQ.PCF.CMQCFC.MQCMD_INQUIRE_Q_NAMES);
                PCFMessage[] oPCFMessageReply;

                // This filters the inquiry on the queue name and on local queues only. The reply
                // is still scanned, because a filter can match more names than one.
                oPCFMessageSend.AddParameter(IBM.WMQ.PCF.CMQC.MQCA_Q_NAME, POSTCARD_QUEUE);
                oPCFMessageSend.AddParameter(IBM.WMQ.PCF.CMQC.MQIA_Q_TYPE, IBM.WMQ.PCF.CMQC.MQQT_LOCAL);
                oPCFMessageReply = oPCFAgent.Send(oPCFMessageSend);

                // Only the first reply message is read. If the reply array is empty, this throws
                // and the outer catch treats it as a silent failure.
                String[] QNames = oPCFMessageReply[0].GetStringListParameterValue(IBM.WMQ.PCF.CMQCFC.MQCACF_Q_NAMES);

                for (int i = 0; i < QNames.Length; i++)
                {
                    // Queue names come back blank-padded to a fixed width. Without the trim,
                    // "postcard" would never compare equal.
                    QNames[i] = QNames[i].Trim();
                    if (QNames[i] == POSTCARD_QUEUE)
                    {
                        isPostcardQueueExist = true;
                    }
                }

                // If it doesn't already exist create it
                if (!isPostcardQueueExist)
                {
                    try
                    {
                        // The queue is created with default attributes apart from name and type.
                        PCFMessage oPCFMessageSend1 = new PCFMessage(IBM.WMQ.PCF.CMQCFC.MQCMD_CREATE_Q);
                        oPCFMessageSend1.AddParameter(IBM.WMQ.PCF.CMQC.MQCA_Q_NAME, POSTCARD_QUEUE);
                        oPCFMessageSend1.AddParameter(IBM.WMQ.PCF.CMQC.MQIA_Q_TYPE, IBM.WMQ.PCF.CMQC.MQQT_LOCAL);
                        oPCFAgent.Send(oPCFMessageSend1);
                    }
                    catch
                    {
                        // This could fail because the 'postcard' queue is already dynamically
                        // defined by the user as a QLOCAL.
                    }
                }

                oPCFAgent.Disconnect();
            }
            catch
            {
                // This could fail because the PCF command server is not running.
            }
        }

        /// <summary>
        /// This maps the target mailbox specified as a 'computer' name. It accesses the 'postcard'
        /// queue on the queue manager named 'QM_' concatenated with the target mailbox name. If
        /// this queue cannot be accessed the function returns false and null. The caller must
        /// close this queue.
        /// </summary>
        /// <param name="QMgr">This is the caller's queue manager that is checked.</param>
        /// <param name="strTargetMailbox">
        /// This is the the client specified target mailbox whose mapped semantic is queue manager
        /// or computer.
        /// </param>
        /// <param name="Queue">
        /// This is the return queue that is the mapped target. The caller must close it.
        /// </param>
        /// <param name="strMappedTargetMailbox">
        /// This is the mapped target computer name that has the 'QM_' proxy prefixed to it.
        /// </param>
        /// <returns>True if this a mailbox of computer name semantic, false otherwise.</returns>
        private bool MapTargetMailboxAsComputer(MQQueueManager QMgr,
                                                String strTargetMailbox,
                                                out MQQueue Queue,
                                                out String strMappedTargetMailbox)
        {
            bool isComputerMailbox = false;

            // Set first so that Queue is null whenever the method returns false.
            Queue = null;

            // A computer mailbox is always mapped to a QM_.
            strMappedTargetMailbox = DefaultConfig.msoQMPREFIX;
            strMappedTargetMailbox = strMappedTargetMailbox + strTargetMailbox;
            strMappedTargetMailbox = dfltCfg.ValidateMQName(strMappedTargetMailbox);

            try
            {
                // The fourth argument names the remote queue manager. Success shows only that the
                // open was accepted through the local definitions, not that the remote side is
                // running.
                Queue = QMgr.AccessQueue(POSTCARD_QUEUE,
                                         MQC.MQOO_OUTPUT | MQC.MQOO_FAIL_IF_QUIESCING,
                                         strMappedTargetMailbox,
                                         null,
                                         null);

                isComputerMailbox = true;
            }
            catch
            {
                isComputerMailbox = false;
            }

            return isComputerMailbox;
        }

        /// <summary>
        /// This maps the target mailbox specified as a 'queue manager' name. It accesses the
        /// 'postcard' queue on the queue manager named by the target mailbox. If this queue
        /// cannot be accessed the function returns false and null. The caller must close this
        /// queue.
        /// </summary>
        /// <param name="QMgr">This is the caller's queue manager that is checked.</param>
        /// <param name="strTargetMailbox">
        /// This is the the client specified target mailbox whose mapped semantic is queue manager
        /// or computer.
        /// </param>
        /// <param name="Queue">
        /// This is the return queue that is the mapped target. The caller must close it.
        /// </param>
        /// <returns>True if this a mailbox of queue manager name semantic, false otherwise.</returns>
        private bool MapTargetMailboxAsQMgr(MQQueueManager QMgr,
                                            String strTargetMailbox,
                                            out MQQueue Queue)
        {
            bool isQMgrMailbox = false;

            Queue = null;

            try
            {
                // Same open as the computer mapping, but the name is used exactly as typed.
                Queue = QMgr.AccessQueue(POSTCARD_QUEUE,
                                         MQC.MQOO_OUTPUT | MQC.MQOO_FAIL_IF_QUIESCING,
                                         strTargetMailbox,
                                         null,
                                         null);

                isQMgrMailbox = true;
            }
            catch
            {
                // If this queue cannot be accessed it might mean a QALIAS is defined that pointed
                // to an unavailable remote queue manager.
                isQMgrMailbox = false;
            }

            return isQMgrMailbox;
        }

        /// <summary>
        /// This sends the postcard whose mailbox has already been successfully mapped and accessed.
        /// It serializes the postcard fields into a fixed layout byte buffer that forms the message.
        /// </summary>
        /// <param name="Queue">
        /// This is the mapped and accessed MQQueue object to the mapped postcard queue.
        /// </param>
        private bool SendPostcard(MQQueue Queue, String strTargetMailbox)
        {
            bool isPostcardPut = false;
            MQMessage msg;
            MQPutMessageOptions pmo;
            // The message is copied one char per two bytes, low byte first, as UTF-16. The text
            // box MaxLength of 256 keeps the text inside the 258-char message field.
            String strMsg = richTextBoxMsg.Text;
            String strTargetAppID = textBoxTo.Text;
            int i;

            msg = new MQMessage();

            // Format the postcard fields into a byte array and copy it into the message

            Byte[] bytes = new Byte[POSTCARDDATA_LEN];

            for (i = 0; i < strMsg.Length; i++)
            {
                // The character at index 3 lands in bytes 6 and 7.
                bytes[i * 2] = (byte)strMsg[i];
                bytes[i * 2 + 1] = (byte)(strMsg[i] >> 8);
            }

            // Written in the same UTF-16 form starting at byte 540. Only 25 chars fit before the
            // sender-computer field at 590.
            for (i = 0; i < strSourceNickname.Length; i++)
            {
                bytes[POSTCARDDATA_SENDERNAME_OFF + (i * 2)] = (byte)strSourceNickname[i];
                bytes[POSTCARDDATA_SENDERNAME_OFF + (i * 2) + 1] = (byte)(strSourceNickname[i] >> 8);
            }

            // The display name is sent, not the queue manager name, so receivers see the computer
            // name for default-configuration users.
            for (i = 0; i < strDisplaySourceMailbox.Length; i++)
            {
                bytes[POSTCARDDATA_SENDERCOMP_OFF + (i * 2)] =
                       (byte)strDisplaySourceMailbox[i];
            }

            // lVersion = 1;
            bytes[POSTCARDDATA_VERSION_OFF] = Convert.ToByte(POSTCARD_DATA_VERSION % 256);

            // lMsgType = 0;
            bytes[POSTCARDDATA_TYPE_OFF] = Convert.ToByte(MSG_TYPE_PCARD);

            DateTime dtSent = DateTime.Now;

            // Little-endian short, low byte first. A millisecond value of 999 is stored as 231
            // then 3.
            bytes[POSTCARDDATA_YEAR_OFF] = Convert.ToByte(dtSent.Year % 256);
            bytes[POSTCARDDATA_YEAR_OFF + 1] = Convert.ToByte(dtSent.Year / 256);

            bytes[POSTCARDDATA_MONTH_OFF] = Convert.ToByte(dtSent.Month % 256);
            bytes[POSTCARDDATA_MONTH_OFF + 1] = Convert.ToByte(dtSent.Month / 256);

            // DayOfWeek runs from 0 for Sunday to 6, so one byte holds it and the high byte is
            // zero.
            bytes[POSTCARDDATA_DAYOFWEEK_OFF] = Convert.ToByte(dtSent.DayOfWeek);
            bytes[POSTCARDDATA_DAYOFWEEK_OFF + 1] = 0;

            bytes[POSTCARDDATA_DAY_OFF] = Convert.ToByte(dtSent.Day % 256);
            bytes[POSTCARDDATA_DAY_OFF + 1] = Convert.ToByte(dtSent.Day / 256);

            bytes[POSTCARDDATA_HOUR_OFF] = Convert.ToByte(dtSent.Hour % 256);
            bytes[POSTCARDDATA_HOUR_OFF + 1] = Convert.ToByte(dtSent.Hour / 256);

            bytes[POSTCARDDATA_MINUTE_OFF] = Convert.ToByte(dtSent.Minute % 256);
            bytes[POSTCARDDATA_MINUTE_OFF + 1] = Convert.ToByte(dtSent.Minute / 256);

            bytes[POSTCARDDATA_SECOND_OFF] = Convert.ToByte(dtSent.Second % 256);
            bytes[POSTCARDDATA_SECOND_OFF + 1] = Convert.ToByte(dtSent.Second / 256);

            bytes[POSTCARDDATA_MILLISECOND_OFF] = Convert.ToByte(dtSent.Millisecond % 256);
            bytes[POSTCARDDATA_MILLISECOND_OFF + 1] = Convert.ToByte(dtSent.Millisecond / 256);

            msg.Write(bytes, POSTCARDDATA_LEN);

            pmo = new MQPutMessageOptions();
            // The put is made under syncpoint. No commit or backout appears in this method.
            pmo.Options |= MQC.MQPMO_SYNCPOINT;

            // Set the correlid in the message object to the 24 byte form of the user's nick
            // Layout: nickname bytes, one zero byte, then spaces up to 24. "Bob" gives B, o, b, 0
            // and then 20 bytes of 32.
            Byte[] nickby = new Byte[MQC.MQ_CORREL_ID_LENGTH]; // Names up to 23 + 1 null terminator
            for (i = 0; i < Math.Min(strTargetAppID.Length, MQC.MQ_CORREL_ID_LENGTH - 1); i++)
            {
                nickby[i] = (byte)strTargetAppID[i];
            }

            // After the loop, i equals the nickname length, so the zero goes right after the last
            // character. A nickname of 24 or more chars is cut to its first 23, so i is 23.
            nickby[i] = 0;
            i++;

            for (; i < MQC.MQ_CORREL_ID_LENGTH; i++)
            {
                nickby[i] = 32;
            }

            msg.CorrelationId = nickby;

            // Set the messageid in the message object to the constant value
            Byte[] appidby = new Byte[MQC.MQ_MSG_ID_LENGTH]; // Up to 23 bytes + 1 null terminator
            // Copies the 24 characters of POSTCARD_APP as single bytes.
            for (i = 0; i < MQC.MQ_MSG_ID_LENGTH; i++)
            {
                appidby[i] = Convert.ToByte(POSTCARD_APP[i]);
            }

            msg.MessageId = appidby;

            msg.Persistence = CMQC.MQPER_PERSISTENT;
            msg.Format = CMQC.MQFMT_STRING;
            // Code page 1200 is UTF-16. This matches the two-bytes-per-character layout of the
            // buffer.
            msg.CharacterSet = 1200; // UTF-16

            // Send the message
            try
            {
                Queue.Put(msg, pmo);
                isPostcardPut = true;

                // The card is added to the list only after the put succeeds. It shows the nickname
                // and mailbox as typed, not the mapped queue manager.
                AddPostcardToList(INDEX_SENT_MQI,
                                  PC_SENT,
                                  strTargetAppID,
                                  strTargetMailbox,
                                  strMsg,
                                  dtSent.ToShortDateString(),
                                  dtSent.ToShortTimeString());
            }
            catch
            {
                MessageBox.Show("Failed to put message to the 'postcard' queue",
                                "WMQ.NET Postcard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            // No caller in this file uses the result.
            return isPostcardPut;
        }

        /// <summary>
        /// This is the reply button call back. It actually just calls the inner routine that
        /// handles such a request from either the button or the listview context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonReply_Click(object sender, System.EventArgs e)
        {
            ReplyToPostcard();
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// This handler checks when the message text is changed and updates the state of the
        /// send button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void richTextBoxMsg_TextChanged(object sender, System.EventArgs e)
        {
            CheckIfEnableSend();
        }

        /// <summary>
        /// This handler checks when the recipient text is changed and updates the state of the
        /// send button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxTo_TextChanged(object sender, System.EventArgs e)
        {
            CheckIfEnableSend();
        }

        /// <summary>
        /// This enables the send button only when both a message and a recipient are entered.
        /// </summary>
        private void CheckIfEnableSend()
        {
            // Don't enable the send buttons if there is no text
            if ((richTextBoxMsg.Text.Length == 0) || (textBoxTo.Text.Length == 0))
            {
                buttonSend.Enabled = false;
            }
            else
            {
                buttonSend.Enabled = true;
            }
        }

        /// <summary>
        /// This starts the specified queue manager with the strmqm command line command. It waits
        /// a further 6 seconds to allow the QMgr to finish starting up.
        /// </summary>
        /// <param name="strQMgrName">
        /// This is the queue manager name to give the start to.
        /// </param>
        private void StartQueueManager(String strQMgrName)
        {
            int iWaitDialog = 0;
            // %1 is replaced with the queue manager name for the wait dialog title.
            String strWaitTitle = "Starting queue manager '%1'.";
            strWaitTitle = strWaitTitle.Replace("%1", strQMgrName);
            String strWaitMain = "Please wait.";
            String strWaitBelow = "WebSphere WMQ.NET Postcard Network";

            iWaitDialog = dfltCfg.DisplayWaitDialog(strWaitTitle,
                                                    strWaitMain,
                                                    strWaitBelow);

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.EnableRaisingEvents = true;
            p.StartInfo.FileName = "strmqm";
            // Embedded quotes are removed and the name is wrapped in quotes. The name then reaches
            // strmqm as a single argument, and a null name becomes an empty one.
            p.StartInfo.Arguments = "\"" + (strQMgrName ?? "").Replace("\"", "") + "\"";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.ErrorDialog = false;
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // strmqm has to be found on the PATH. If it cannot be started, Start throws and the
            // wait dialog is never destroyed.
            p.Start();

            // Wait for the start command to finish
            p.WaitForExit();

            // Give the queue manager a chance to start
            Thread.Sleep(6000);

            dfltCfg.DestroyWaitDialog(iWaitDialog);
        }

        /// <summary>
        /// This puts special messages to the GetPostcard threads instructing them to shut down.
        /// </summary>
        private void CloseGetThreads()
        {
            MQQueueManager QMgr;
            MQQueue Queue;
            MQMessage oMsgResponse;
            MQPutMessageOptions pmoResponse;
            // Exit messages are addressed to this user's own nickname on the user's own mailbox.
            // They land on the same queue the threads are reading.
            String strTargetAppID = strSourceNickname;
            String strTargetMailbox = strSourceMailbox;
            int i;

            // Get back in touch with the queue manager thru which we received the postcard
            try
            {
                QMgr = new IBM.WMQ.MQQueueManager(strSourceMailbox);

                try
                {
                    // Open the postcards queue, we will unblock the thread with an exit msg
                    Queue = QMgr.AccessQueue(POSTCARD_QUEUE,
                                             MQC.MQOO_OUTPUT | MQC.MQOO_FAIL_IF_QUIESCING,
                                             strTargetMailbox,
                                             null,
                                             null);

                    // One exit message is sent per living thread. A thread that has already ended
                    // gets none, so nothing is left behind for it on the queue.
                    if (oGetMQIThread.IsAlive)
                    {
                        // Create the return msg object
                        oMsgResponse = new MQMessage();

                        Byte[] bytes = new Byte[POSTCARDDATA_LEN];
                        // Only the type byte is set. The rest of the buffer is zeros, so it has no
                        // text, sender or time.
                        bytes[POSTCARDDATA_TYPE_OFF] = Convert.ToByte(MSG_TYPE_EXIT);
                        oMsgResponse.Write(bytes, POSTCARDDATA_LEN);

                        pmoResponse = new MQPutMessageOptions();
                        pmoResponse.Options |= MQC.MQPMO_SYNCPOINT;

                        // Set the correlid in the message object to the 24 byte
                        // form of the user's nickname
                        // MQ will determine who to send this to by this value 
                        strTargetAppID = strSourceNickname;
                        Byte[] nickby = new Byte[MQC.MQ_CORREL_ID_LENGTH]; // Nicknames up to 23 + 1 null terminator
                        for (i = 0; i < strTargetAppID.Length; i++)
                        {
                            nickby[i] = (byte)strTargetAppID[i];
                        }

                        // Ensure a null terminator
                        nickby[i] = 0;
                        i++;

                        for (; i < MQC.MQ_CORREL_ID_LENGTH; i++)
                        {
                            nickby[i] = 32;
                        }

                        oMsgResponse.CorrelationId = nickby;

                        // Set the messageid in the message object to the constant value
                        Byte[] appidby = new Byte[MQC.MQ_MSG_ID_LENGTH]; // Up to 23 bytes + 1 null terminator
                        for (i = 0; i < MQC.MQ_MSG_ID_LENGTH; i++)
                        {
                            appidby[i] = Convert.ToByte(POSTCARD_APP[i]);
                        }
                        oMsgResponse.MessageId = appidby;

                        oMsgResponse.Persistence = CMQC.MQPER_PERSISTENT;
                        oMsgResponse.Format = CMQC.MQFMT_STRING;

                        oMsgResponse.CharacterSet = 1200; // UTF-16

                        // Send the message
                        try
                        {
                            Queue.Put(oMsgResponse, pmoResponse);
                        }
                        catch
                        {
                            MessageBox.Show("Failed to put message to the 'postcard' queue",
                                            "WMQ.NET Postcard",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }

                    if (oGetJMSThread.IsAlive)
                    {
                        // Create the return msg object
                        oMsgResponse = new MQMessage();

                        Byte[] bytes = new Byte[POSTCARDDATA_LEN];
                        bytes[POSTCARDDATA_TYPE_OFF] = Convert.ToByte(MSG_TYPE_EXIT);
                        oMsgResponse.Write(bytes, POSTCARDDATA_LEN);

                        pmoResponse = new MQPutMessageOptions();
                        pmoResponse.Options |= MQC.MQPMO_SYNCPOINT;

                        // Set the correlid in the message object to the 24 byte
                        // form of the user's nickname including the JMS prefix.
                        // MQ will determine who to send this to by this value
                        strTargetAppID = JMS_CORRELID_PREFIX;
                        strTargetAppID = strTargetAppID + strSourceNickname;
                        Byte[] nickby = new Byte[MQC.MQ_CORREL_ID_LENGTH]; // Nicknames up to 23 + 1 null terminator
                        for (i = 0; i < strTargetAppID.Length; i++)
                        {
                            nickby[i] = (byte)strTargetAppID[i];
                        }

                        // Ensure a null terminator
                        nickby[i] = 0;
                        i++;

                        for (; i < MQC.MQ_CORREL_ID_LENGTH; i++)
                        {
                            nickby[i] = 32;
                        }

                        oMsgResponse.CorrelationId = nickby;

                        // Set the messageid in the message object to the constant value
                        Byte[] appidby = new Byte[MQC.MQ_MSG_ID_LENGTH]; // Up to 23 bytes + 1 null terminator
                        // Unlike the MQI exit message, the message id is all zeros rather than
                        // POSTCARD_APP.
                        for (i = 0; i < MQC.MQ_MSG_ID_LENGTH; i++)
                        {
                            appidby[i] = 0;
                        }
                        oMsgResponse.MessageId = appidby;

                        oMsgResponse.Persistence = CMQC.MQPER_PERSISTENT;
                        oMsgResponse.Format = CMQC.MQFMT_STRING;

                        oMsgResponse.CharacterSet = 1200; // UTF-16

                        // Send the message
                        try
                        {
                            Queue.Put(oMsgResponse, pmoResponse);
                        }
                        catch
                        {
                            MessageBox.Show("Failed to put message to the 'postcard' queue",
                                            "WMQ.NET Postcard",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("There is no 'postcard' queue on this queue manager",
                                    "WMQ.NET Postcard",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }

                // Reached only when the connection succeeded, even if opening the queue failed.
                QMgr.Disconnect();
            }
            catch
            {
                MessageBox.Show("This queue manager does not exist",
                                "WMQ.NET Postcard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// This checks for a change in selection of list items, and determines if the sent or
        /// received postcards have been hit for updating the reply command state.
        /// </summary>
        /// <param name="sender">Standard sender parameter.</param>
        /// <param name="e">Standard event arguments.</param>
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListView.SelectedIndexCollection indices;
            bool isReplyEnable;
            int imgIndex;

            indices = this.listView1.SelectedIndices;

            // MultiSelect is false, so this runs at most once. With nothing selected, the Reply
            // button keeps its previous state.
            foreach (int i in indices)
            {
                isReplyEnable = false;
                imgIndex = listView1.Items[i].ImageIndex;

                // The image index doubles as the row kind. Only received cards can be replied to.
                switch (imgIndex)
                {
                    case INDEX_RCVD_MQI:
                    case INDEX_RCVD_JMS:
                        isReplyEnable = true;
                        break;
                    default:
                        break;
                }

                // Sub-item 1 is the nickname and sub-item 2 the location, following the column
                // order.
                strSelectedNickname = listView1.Items[i].SubItems[1].Text;
                strSelectedMailbox = listView1.Items[i].SubItems[2].Text;

                buttonReply.Enabled = isReplyEnable;
            }
        }

        /// <summary>
        /// This turns the postcard over, toggling between the back and the front side.
        /// ASSUMPTION:
        /// The zorder of the pictureBoxPCFrame object must also be before the rest of
        /// the controls in the TabOrder. In this way the rest of the controls appear in
        /// front of the pictureBoxPCFrame and can thus display on top of it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hiddenButton_Click(object sender, System.EventArgs e)
        {
            // Pressing down turns the card over
            isBackVisible = !isBackVisible;
            ShowPostcardSide(isBackVisible);
        }

        /// <summary>
        /// bBack true shows the writable back with its fields. False shows only the front picture.
        /// </summary>
        private void ShowPostcardSide(bool bBack)
        {
            pictureBoxPCFrame.Visible = bBack;
            labelFrom.Visible = bBack;
            labelFromPrompt.Visible = bBack;
            labelMailbox.Visible = bBack;
            labelMessage.Visible = bBack;
            labelOn.Visible = bBack;
            labelOnPrompt.Visible = bBack;
            labelTo.Visible = bBack;
            textBoxMailbox.Visible = bBack;
            textBoxTo.Visible = bBack;
            richTextBoxMsg.Visible = bBack;

            pictureBoxFront.Visible = !bBack;

            if (bBack)
            {
                // The flip button is moved onto whichever picture is showing, so it stays visible
                // on both sides. BringToFront keeps it above its new parent's other children.
                hiddenButton.Parent = pictureBoxPCFrame;
            }
            else
            {
                hiddenButton.Parent = pictureBoxFront;
            }

            hiddenButton.BringToFront();
        }

        /// <summary>
        /// This shows the selected list item as a pseudo postcard in its own window.
        /// </summary>
        private void ShowSelectedPostcard()
        {
            ListView.SelectedIndexCollection indices;
            bool isJMSPostcard, isReceived;
            int imgIndex;
            String strNickname;
            String strPlace;
            String strMessage;
            String strDate;
            String strTime;

            indices = this.listView1.SelectedIndices;

            foreach (int i in indices)
            {
                isJMSPostcard = false;
                isReceived = false;

                imgIndex = listView1.Items[i].ImageIndex;

                // ShowPostcard draws JMS cards on the JMS pictures and gives received cards a
                // postmark. INDEX_SENT_MQI leaves both false.
                switch (imgIndex)
                {
                    case INDEX_SENT_JMS:
                        isJMSPostcard = true;
                        break;
                    case INDEX_RCVD_JMS:
                        isJMSPostcard = true;
                        isReceived = true;
                        break;
                    case INDEX_RCVD_MQI:
                        isReceived = true;
                        break;
                    case INDEX_SENT_MQI:
                        break;
                }

                // Sub-items 4 and 5 are the date and time columns. Their width is 0, so they are
                // hidden in the list but still hold values.
                strNickname = listView1.Items[i].SubItems[1].Text;
                strPlace = listView1.Items[i].SubItems[2].Text;
                strMessage = listView1.Items[i].SubItems[3].Text;
                strDate = listView1.Items[i].SubItems[4].Text;
                strTime = listView1.Items[i].SubItems[5].Text;

                // Each view opens as its own modeless window.
                ShowPostcard oShowPostcard = new ShowPostcard(strMessage,
                                           strNickname,
                                           strPlace,
                                           strSourceNickname,
                                           strSourceMailbox,
                                           strDate,
                                           strTime,
                                           isJMSPostcard,
                                           isReceived);
                oShowPostcard.Show();
            }
        }

        /// <summary>
        /// This is the worker routine that handles a reply request from either the menu item or
        /// the context menu.
        /// </summary>
        private void ReplyToPostcard()
        {
            // Uses the nickname and mailbox recorded by the last selection change or context menu
            // popup. With nothing selected yet, these are null.
            textBoxTo.Text = strSelectedNickname;
            textBoxMailbox.Text = strSelectedMailbox;

            // Set the focus to the message where the user can start typing
            this.richTextBoxMsg.Focus();
        }

        /// <summary>
        /// This is the double-click handler for the listview group. It causes the
        /// postcard view frame to be seen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            ShowSelectedPostcard();
        }

        /// <summary>
        /// This terminates any worker threads that have been started. The special message is
        /// delivered to each thread which causes its destruction. The two messages are identical
        /// except for the destination nickname in the correlid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Postcard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (isThreadsCreated)
            {
                // The exit messages are put while the form is closing. Dispose then aborts and
                // joins the threads.
                CloseGetThreads();
            }
        }

        /// <summary>
        /// This is the View item click handler that shows the selected postcard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemView_Click(object sender, System.EventArgs e)
        {
            ShowSelectedPostcard();
        }

        /// <summary>
        /// This is the Reply item click hander that is extended to handle the full-row selection
        /// of the list view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemReply_Click(object sender, System.EventArgs e)
        {
            ReplyToPostcard();
        }

        /// <summary>
        /// This enables the context menu items according to the selected postcard whenever the
        /// popup is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuPostcards_Popup(object sender, System.EventArgs e)
        {
            bool isSelected = false;
            bool isReplyEnable = false;
            bool isViewEnable = true;

            // If nothing was selected then don't enable any menu items
            ListView.SelectedIndexCollection indices = this.listView1.SelectedIndices;
            int imgIndex;

            // The last row seen sets the reply target. This is at most one row, since MultiSelect
            // is false.
            foreach (int i in indices)
            {
                isSelected = true;

                imgIndex = listView1.Items[i].ImageIndex;

                switch (imgIndex)
                {
                    case INDEX_RCVD_MQI:
                    case INDEX_RCVD_JMS:
                        isReplyEnable = true;
                        break;
                    default:
                        break;
                }

                strSelectedNickname = listView1.Items[i].SubItems[1].Text;
                strSelectedMailbox = listView1.Items[i].SubItems[2].Text;
            }

            // With no selection, both items are disabled.
            if (!isSelected)
            {
                isViewEnable = false;
                isReplyEnable = false;
            }

            menuItemReply.Enabled = isReplyEnable;
            menuItemView.Enabled = isViewEnable;
        }

        /// <summary>
        /// This shows the 'About Postcard' dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemAbout_Click(object sender, System.EventArgs e)
        {
            AboutBox oAboutBox = new AboutBox();

            oAboutBox.ShowDialog(this);
        }

        /// <summary>
        /// This function checks if the default configuration has been set when the mailbox is
        /// the default configuration queue manager. If it is not complete the user is offered
        /// dialogs to complete it, continue in local only mode or close.
        /// </summary>
        /// <returns>Returns one of the CHECK_RC_ codes.</returns>
        private int CheckIfDfltCfgComplete(bool isShowDialogs)
        {
            // Non-default mailboxes skip every check and always return CHECK_RC_OK.
            int iCheckRC = CHECK_RC_OK;
            bool isInLoop = true;

            if (isSourceMailboxDfltCfg) // Only if the mailbox is the default queue manager
            {
                // Refresh the default config status
                dfltCfg.UpdateDefaultConfigurationStatus();

                // Check the default configuration state
                int iState = dfltCfg.State;

                if (iState != DefaultConfig.STATE_INSTALLED_OK)
                {
                    if (isShowDialogs)
                    {
                        // The loop ends only when the configuration becomes complete, the user
                        // chooses local-only, or the user closes. Each pass that stays in the loop
                        // refreshes the state at the bottom.
                        while (isInLoop)
                        {
                            if (iState == DefaultConfig.STATE_INSTALLED_OK)
                            {
                                // The user has configured the default queue manager
                                isInLoop = false;
                                iCheckRC = CHECK_RC_OK;
                            }
                            else
                            {
                                // We need to detect the specific qmgr problem
                                switch (dfltCfg.Status)
                                {
                                    case (int)DefaultConfig.PROBLEM.PROBLEM_QMGR_DOWN:
                                    case (int)DefaultConfig.PROBLEM.PROBLEM_QMGR_NOT_EXIST:
                                    case (int)DefaultConfig.PROBLEM.PROBLEM_WMQ_NOT_INSTALLED:
                                        // Exit condition 1: send and receive do not work
                                        if (isLocalOnlyMode)
                                        {
                                            iCheckRC = CHECK_RC_LOCALONLY;
                                            isInLoop = false;
                                        }
                                        else
                                        {
                                            //We have a problem with the queue manager
                                            //
                                            //Bring up a dialog to tell the user about the qmgr
                                            //problem, but we can allow local sends and receives
                                            PartialDfltCfg oPartialDfltCfgForm = new PartialDfltCfg();
                                            oPartialDfltCfgForm.ShowDialog(this);

                                            if (oPartialDfltCfgForm.isCheckDfltCfg)
                                            {
                                                dfltCfg.DisplayDefaultConfigurationDialog();
                                            }
                                            else
                                            {
                                                // Exit condition 2: local only
                                                // The user only wishes the local portions to work.
                                                isInLoop = false;
                                                // Local-only mode locks the mailbox field to the
                                                // user's own display mailbox. Sends then only ever
                                                // go there.
                                                isLocalOnlyMode = true;

                                                // In this mode you don't need to key in a mailbox
                                                // You can only send and receive with the
                                                // local_machine_name as the mailbox
                                                textBoxMailbox.Enabled = false;
                                                textBoxMailbox.Text = strDisplaySourceMailbox;

                                                // Local-only is reported as OK here.
                                                // CHECK_RC_LOCALONLY is returned only on later
                                                // checks.
                                                iCheckRC = CHECK_RC_OK;
                                            }
                                        }
                                        break;

                                    default:
                                        IncompleteDfltCfg oIncompleteDfltCfgForm = new IncompleteDfltCfg();
                                        oIncompleteDfltCfgForm.ShowDialog(this);

                                        if (oIncompleteDfltCfgForm.isCheckDfltCfg)
                                        {
                                            // they've chosen to config, bring up the new app
                                            dfltCfg.DisplayDefaultConfigurationDialog();
                                        }
                                        else  // they've just hit the close button or exit dfltcfg
                                        {
                                            isInLoop = false;
                                            // send and receive do not work, close the postcard.
                                            iCheckRC = CHECK_RC_CLOSEPOSTCARD;
                                        }
                                        break;
                                }
                            }

                            // Refresh the default config state view
                            if (isInLoop)
                            {
                                dfltCfg.UpdateDefaultConfigurationStatus();
                                iState = dfltCfg.State;
                            }
                        }
                    }
                    else
                    {
                        // Not show dialogs
                        iCheckRC = CHECK_RC_NOTCOMPLETE;
                    }
                }
            }

            return iCheckRC;
        }

        /// <summary>
        /// This handles the system colour change event.
        /// </summary>
        /// <param name="sender">Standard sender parameter.</param>
        /// <param name="e">Standard event arguments.</param>
        private void Postcard_SystemColorsChanged(object sender, System.EventArgs e)
        {
            // Same choice as in the constructor. It runs again whenever system colours change,
            // because high contrast can be switched while the program runs.
            if (dfltCfg.IsScreenReaderMode())
            {
                AdjustForScreenReaderMode(true);
            }
            else
            {
                AdjustForHighContrastMode(dfltCfg.IsHighContrastMode());
            }
        }

        /// <summary>
        /// This adjusts the GUI to look plain. Accessibility screen readers access the window
        /// control names.
        /// </summary>
        /// <param name="isScreenReaderMode">True if screen reader, false otherwise.</param>
        protected void AdjustForScreenReaderMode(bool isScreenReaderMode)
        {
            // Screen-reader mode uses the same plain layout as high contrast.
            AdjustForHighContrastMode(isScreenReaderMode);
        }

        /// <summary>
        /// This adjusts the GUI to look appropriate when in high contrast mode. Colours like
        /// transparent are avoided.
        /// </summary>
        /// <param name="isHighContrastMode">True if high contrast, false otherwise.</param>
        protected void AdjustForHighContrastMode(bool isHighContrastMode)
        {
            if (isHighContrastMode)
            {
                // In high contrast mode we hide the pictureBoxes, reset the
                // label backgound color and the hidden button foreground colors
                // and absolutely position the controls.

                // Show the back's fields, also when the card was flipped to its front
                ShowPostcardSide(true);

                // Hide the pictureboxes
                pictureBoxPCFrame.Hide();
                hiddenButton.Hide();
                pictureBoxFront.Hide();

                // Label the controls to their absolute places
                labelMessage.Parent = this;
                // FromArgb with alpha 0 keeps the RGB but makes the background fully transparent.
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
            }
            else
            {
                // Restore the pictureboxes
                pictureBoxPCFrame.Show();
                // The flip button is shown again, but the front picture is left to
                // ShowPostcardSide below.
                hiddenButton.Show();

                // Restore the back side of the postcard
                ShowPostcardSide(true);

                // Label the controls to their transparent places
                labelMessage.Parent = pictureBoxPCFrame;
                labelMessage.BackColor = Color.FromArgb(0, labelMessage.BackColor);
                labelMessage.Location = (Point)controlLocs.GetValue(INDEX_LABEL_MESSAGE, INDEX_TRANSPARENT);

                labelFromPrompt.Parent = pictureBoxPCFrame;
                labelFromPrompt.BackColor = Color.FromArgb(0, labelFromPrompt.BackColor);
                labelFromPrompt.Location = (Point)controlLocs.GetValue(INDEX_LABEL_FROM_PROMPT, INDEX_TRANSPARENT);

                labelOnPrompt.Parent = pictureBoxPCFrame;
                labelOnPrompt.BackColor = Color.FromArgb(0, labelOnPrompt.BackColor);
                labelOnPrompt.Location = (Point)controlLocs.GetValue(INDEX_LABEL_ON_PROMPT, INDEX_TRANSPARENT);

                labelFrom.Parent = pictureBoxPCFrame;
                labelFrom.BackColor = Color.FromArgb(0, labelFrom.BackColor);
                labelFrom.Location = (Point)controlLocs.GetValue(INDEX_LABEL_FROM, INDEX_TRANSPARENT);

                labelOn.Parent = pictureBoxPCFrame;
                labelOn.BackColor = Color.FromArgb(0, labelOn.BackColor);
                labelOn.Location = (Point)controlLocs.GetValue(INDEX_LABEL_ON, INDEX_TRANSPARENT);

                labelTo.Parent = pictureBoxPCFrame;
                labelTo.BackColor = Color.FromArgb(0, labelTo.BackColor);
                labelTo.Location = (Point)controlLocs.GetValue(INDEX_LABEL_TO, INDEX_TRANSPARENT);

                labelMailbox.Parent = pictureBoxPCFrame;
                labelMailbox.BackColor = Color.FromArgb(0, labelMailbox.BackColor);
                labelMailbox.Location = (Point)controlLocs.GetValue(INDEX_LABEL_MAILBOX, INDEX_TRANSPARENT);

                hiddenButton.Parent = pictureBoxPCFrame;
                hiddenButton.BackColor = Color.FromArgb(0, hiddenButton.BackColor);
                hiddenButton.Location = (Point)controlLocs.GetValue(INDEX_HIDDEN_BUTTON, INDEX_TRANSPARENT);
                hiddenButton.ForeColor = Color.FromArgb(0, Color.Transparent);
            }
        }

        private void labelTo_Click(object sender, EventArgs e)
        {
            
        }
    }
}
