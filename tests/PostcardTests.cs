/*
 * Drives the Postcard window end to end against queue managers made in the file store. Each test
 * makes its queue managers, opens cards and asserts inside Run callbacks, nesting Run where two
 * windows must be open at once. Dialogs the window opens are answered by handlers registered with
 * Answer, whose returned lists hold each dialog that was met. Private controls and handlers are
 * reached by name through Get, Call and Click. One test puts a raw message as another program
 * would, laying out the card data by the card's offsets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IBM.WMQ;
using Xunit;
using Card = Postcard.Postcard;

namespace Tests
{
	/// <summary>The postcard window's jobs: send, receive, reply, view, flip, about and close.</summary>
	public class PostcardTests : Ui
	{
		[Fact]
		public void PostcardSentToAnotherWindowShowsAsSentThereAndReceivedHere()
		{
			MakeQMgr("QM1");
			MakeQMgr("QM2");
			// Text beyond Latin-1 comes through whole
			Card alice = new Card("алиса", "QM1", false);
			Run(alice, delegate
			{
				Card bob = new Card("bob", "QM2", false);
				Run(bob, delegate
				{
					// Both windows stay open while the card goes from QM1 to QM2, so each can show
					// its own row.
					Send(alice, "hello bob, привет", "bob", "QM2");

					Row(alice, Card.PC_SENT, "hello bob, привет");
					ListViewItem row = Row(bob, Card.PC_RECEIVED, "hello bob, привет");
					Assert.Equal("алиса", row.SubItems[1].Text);
					Assert.Equal("QM1", row.SubItems[2].Text);
					// A card sent by the window itself shows the MQI icon, unlike the bridged card
					// in the next test.
					Assert.Equal(Card.INDEX_RCVD_MQI, row.ImageIndex);

					// A To nickname longer than a correlation id holds is still sent
					var warned = Answer<Form>(delegate(Form f) { if (f.Text == "WMQ.NET Postcard") f.Close(); });
					// 24 characters, the full MQ_CORREL_ID_LENGTH.
					Send(alice, "to a long name", new string('z', 24), "QM2");
					Row(alice, Card.PC_SENT, "to a long name");
					// The handler closes any box with this title, so an empty list means no such
					// warning was shown.
					Assert.Empty(warned.FindAll(f => f.Text == "WMQ.NET Postcard"));
				});
			});
		}

		[Fact]
		public void BridgedCardShowsWithTheJmsIcon()
		{
			MakeQMgr("QM1");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				// Put as another program would: the JMS correlation id and a zero message id
				byte[] data = new byte[Card.POSTCARDDATA_LEN];
				Put(data, 0, "via the bridge");
				Put(data, Card.POSTCARDDATA_SENDERNAME_OFF, "jim");
				Put(data, Card.POSTCARDDATA_SENDERCOMP_OFF, "QMJ");
				DateTime now = DateTime.Now;
				int[] offsets = { Card.POSTCARDDATA_YEAR_OFF, Card.POSTCARDDATA_MONTH_OFF, Card.POSTCARDDATA_DAY_OFF, Card.POSTCARDDATA_HOUR_OFF };
				int[] values = { now.Year, now.Month, now.Day, now.Hour };
				for (int i = 0; i < offsets.Length; i++)
				{
					// Each value is stored as two bytes, low byte first; a value of 300 gives 44
					// then 1.
					data[offsets[i]] = (byte)(values[i] % 256);
					data[offsets[i] + 1] = (byte)(values[i] / 256);
				}
				MQMessage msg = new MQMessage();
				msg.Write(data, data.Length);
				byte[] correlId = new byte[24];
				string id = Card.JMS_CORRELID_PREFIX + "alice";
				for (int i = 0; i < 24; i++)
					correlId[i] = (byte)(i < id.Length ? id[i] : i == id.Length ? 0 : ' ');
				msg.CorrelationId = correlId;
				MQQueueManager qmgr = new MQQueueManager("QM1");
				// The message id keeps the 24 zero bytes that MQMessage starts with.
				qmgr.AccessQueue("postcard", MQC.MQOO_OUTPUT).Put(msg, new MQPutMessageOptions());
				qmgr.Disconnect();

				ListViewItem row = Row(alice, Card.PC_RECEIVED, "via the bridge");
				// The JMS-prefixed correlation id is what sets this card apart from the one in the
				// first test, which shows INDEX_RCVD_MQI.
				Assert.Equal(Card.INDEX_RCVD_JMS, row.ImageIndex);
				Assert.Equal("jim", row.SubItems[1].Text);
			});
		}

		/// <summary>
		/// Writes each character's low byte at offset + 2i and leaves the odd bytes as they are;
		/// "jim" fills offset, offset+2 and offset+4.
		/// </summary>
		static void Put(byte[] data, int offset, string text)
		{
			for (int i = 0; i < text.Length; i++)
				data[offset + i * 2] = (byte)text[i];
		}

		[Fact]
		public void ClosingTheWindowEndsBothReceiveThreads()
		{
			MakeQMgr("QM1");
			Card alice = new Card("alice", "QM1", false);
			// The threads are fetched before Run so that they can still be checked after it
			// returns.
			System.Threading.Thread mqi = Get<System.Threading.Thread>(alice, "oGetMQIThread");
			System.Threading.Thread jms = Get<System.Threading.Thread>(alice, "oGetJMSThread");
			Run(alice, delegate { Assert.True(mqi.IsAlive && jms.IsAlive); });

			// Checked only after Run, both threads must have ended, not merely have been alive
			// while the window was open.
			Assert.False(mqi.IsAlive);
			Assert.False(jms.IsAlive);
			Assert.Empty(Messages("QM1"));
		}

		[Fact]
		public void SendIsEnabledOnlyWhileMessageAndToAreFilled()
		{
			MakeQMgr("QM1");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				Button send = Get<Button>(alice, "buttonSend");
				RichTextBox message = Get<RichTextBox>(alice, "richTextBoxMsg");
				TextBox to = Get<TextBox>(alice, "textBoxTo");
				// Send needs both fields: it stays off with only a message and turns off again
				// when the message is cleared.
				Assert.False(send.Enabled);
				message.Text = "hi";
				Assert.False(send.Enabled);
				to.Text = "bob";
				Assert.True(send.Enabled);
				message.Text = "";
				Assert.False(send.Enabled);
			});
		}

		[Fact]
		public void ReplyFillsToAndOnFromAReceivedRowOnly()
		{
			MakeQMgr("QM1");
			// The longest nickname and a message of over 128 characters come back whole
			string nickname = "alice_wonderland1";
			string message = "note to self" + new string('.', 200);
			Card alice = new Card(nickname, "QM1", false);
			Run(alice, delegate
			{
				// An empty On sends to the user's own mailbox
				Send(alice, message, nickname, "");
				ListViewItem sent = Row(alice, Card.PC_SENT, message);
				ListViewItem received = Row(alice, Card.PC_RECEIVED, message);
				Button reply = Get<Button>(alice, "buttonReply");

				// Reply works only from a received row; it fills To and On with that card's sender
				// and queue manager.
				Select(received);
				Assert.True(reply.Enabled);
				Click(alice, "buttonReply");
				Assert.Equal(nickname, Get<TextBox>(alice, "textBoxTo").Text);
				Assert.Equal("QM1", Get<TextBox>(alice, "textBoxMailbox").Text);

				Select(sent);
				Assert.False(reply.Enabled);
				// The context menu's Popup handler is called directly, as no menu is shown, and
				// must leave Reply disabled for a sent row.
				Call(alice, "contextMenuPostcards_Popup", null, EventArgs.Empty);
				Assert.False(Get<MenuItem>(alice, "menuItemReply").Enabled);
			});
		}

		[Fact]
		public void ComputerNameOnSendsToItsDefaultConfigurationQueueManager()
		{
			MakeQMgr("QM1");
			MakeQMgr("QM_box");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				Card carol = new Card("carol", "QM_box", false);
				Run(carol, delegate
				{
					// The On field gets the computer name "box"; the card reaches carol on QM_box,
					// while alice's sent row keeps "box" as typed.
					Send(alice, "to a computer", "carol", "box");
					Assert.Equal("box", Row(alice, Card.PC_SENT, "to a computer").SubItems[2].Text);
					Row(carol, Card.PC_RECEIVED, "to a computer");
				});
			});
		}

		[Fact]
		public void MailboxThatIsBothComputerAndQueueManagerAsksWhichToUse()
		{
			MakeQMgr("QM1");
			MakeQMgr("box");
			MakeQMgr("QM_box");
			Run(new Card("dave", "QM_box", false), delegate { }); // its postcard queue
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				// "box" is now both a queue manager and the computer behind QM_box, so sending
				// asks once with BothAvail; choosing the queue manager delivers to carol on box.
				Card carol = new Card("carol", "box", false);
				Run(carol, delegate
				{
					var asked = Answer<Postcard.BothAvail>(delegate(Postcard.BothAvail f)
					{
						Get<RadioButton>(f, "radioButtonQMgr").Checked = true;
						Click(f, "buttonOK");
					});
					Send(alice, "which one", "carol", "box");
					Assert.Single(asked);
					Row(carol, Card.PC_RECEIVED, "which one");
				});
			});
		}

		[Fact]
		public void UnreachableMailboxOffersTryAgainAndMoreInfo()
		{
			MakeQMgr("QM1");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				int tries = 0;
				var info = Answer<Postcard.MoreInfoQM>(delegate(Postcard.MoreInfoQM f) { Click(f, "buttonClose"); });
				var asked = Answer<Postcard.NoContact>(delegate(Postcard.NoContact f)
				{
					// The first prompt opens More Info, whose handler closes it, checks that the
					// prompt is still open and tries again; the second cancels, giving two prompts
					// and one info box.
					if (tries++ == 0)
					{
						Click(f, "buttonMoreInfo");
						Assert.True(f.Visible);
						Click(f, "buttonTryAgain");
					}
					else
						Click(f, "buttonCancel");
				});
				Send(alice, "anyone there", "bob", "nowhere");

				Assert.Equal(2, asked.Count);
				Assert.Single(info);
				// A cancelled send adds no row at all, not even a sent one.
				Assert.Empty(List(alice).Items);
			});
		}

		[Fact]
		public void ViewShowsAReceivedCardWithItsPostmarkAndTheHiddenButtonFlipsIt()
		{
			MakeQMgr("QM1");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				Send(alice, "look at me", "alice", "");
				ListViewItem row = Row(alice, Card.PC_RECEIVED, "look at me");
				Select(row);
				Call(alice, "listView1_DoubleClick", null, EventArgs.Empty);
				// The view opened by the double-click handler is the last of the open forms.
				Postcard.ShowPostcard view = (Postcard.ShowPostcard)Application.OpenForms[Application.OpenForms.Count - 1];
				try
				{
					Assert.Equal("look at me", Get<Label>(view, "richTextBoxMsg").Text);
					Assert.Equal("alice", Get<Label>(view, "labelFrom").Text);
					Assert.Equal("QM1", Get<Label>(view, "labelOn").Text);
					ctlPostmark.Postmark postmark = Get<ctlPostmark.Postmark>(view, "labelPostmark");
					// The postmark shows the date and time from columns 4 and 5 of the row.
					Assert.Equal(row.SubItems[4].Text, postmark.Date);
					Assert.Equal(row.SubItems[5].Text, postmark.Time);
					Assert.True(postmark.Visible);

					Get<ctlHiddenButton.HiddenButton>(view, "hiddenButton").PerformClick();
					Assert.True(Get<PictureBox>(view, "pictureBoxFrontMQI").Visible);
					Assert.False(postmark.Visible);
				}
				finally
				{
					// Closed in finally, so a failed assertion does not leave the view open.
					view.Close();
				}
			});
		}

		[Fact]
		public void HiddenButtonFlipsTheCardInTheMainWindow()
		{
			MakeQMgr("QM1");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				PictureBox front = Get<PictureBox>(alice, "pictureBoxFront");
				ctlHiddenButton.HiddenButton flip = Get<ctlHiddenButton.HiddenButton>(alice, "hiddenButton");
				PictureBox back = Get<PictureBox>(alice, "pictureBoxPCFrame");
				// It lies on the card, where the user can click it
				Assert.True(back.ClientRectangle.Contains(flip.Bounds));

				// Each click toggles: the first shows the front and hides the message box, the
				// second hides the front again.
				flip.PerformClick();
				Assert.True(front.Visible);
				Assert.False(Get<RichTextBox>(alice, "richTextBoxMsg").Visible);
				flip.PerformClick();
				Assert.False(front.Visible);
			});
		}

		[Fact]
		public void AboutBoxOpensFromTheContextMenu()
		{
			MakeQMgr("QM1");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				var about = Answer<Postcard.AboutBox>(delegate(Postcard.AboutBox f) { Click(f, "buttonOK"); });
				Get<MenuItem>(alice, "menuItemAbout").PerformClick();
				Assert.Single(about);
			});
		}

		[Fact]
		public void HighContrastOrScreenReaderGivesThePlainLayoutAlsoOnAColourChange()
		{
			MakeQMgr("QM1");
			// Set before the card is made, so it starts with the plain layout: the back picture
			// hidden and labelFrom placed on the form itself.
			Environment.SetEnvironmentVariable("SCREEN_READER", "1");
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate
			{
				PictureBox back = Get<PictureBox>(alice, "pictureBoxPCFrame");
				Label from = Get<Label>(alice, "labelFrom");
				Assert.False(back.Visible);
				Assert.Same(alice, from.Parent);

				Environment.SetEnvironmentVariable("SCREEN_READER", null);
				// Calling OnSystemColorsChanged with the variable cleared gives the picture layout
				// back, with labelFrom moved onto the card's back.
				Call(alice, "OnSystemColorsChanged", EventArgs.Empty);
				Assert.True(back.Visible);
				Assert.Same(back, from.Parent);

				// Turned on while the card shows its front, the back's fields come back
				Get<ctlHiddenButton.HiddenButton>(alice, "hiddenButton").PerformClick();
				Environment.SetEnvironmentVariable("HIGH_CONTRAST", "1");
				Call(alice, "OnSystemColorsChanged", EventArgs.Empty);
				Assert.False(back.Visible);
				Assert.True(Get<RichTextBox>(alice, "richTextBoxMsg").Visible);
			});
		}

		[Fact]
		public void ShowPostcardInHighContrastHidesItsPicturesAndPostmark()
		{
			Environment.SetEnvironmentVariable("HIGH_CONTRAST", "1");
			Postcard.ShowPostcard view = new Postcard.ShowPostcard("hi", "bob", "QM2", "alice", "QM1", "1/2/2026", "3:04 AM", false, true);
			Run(view, delegate
			{
				Assert.False(Get<PictureBox>(view, "pictureBoxPCFrameMQI").Visible);
				// In high contrast the postmark gets no date, so its OnPaint draws nothing.
				Assert.Null(Get<ctlPostmark.Postmark>(view, "labelPostmark").Date);
				Assert.True(Get<Label>(view, "richTextBoxMsg").Visible);

				// Turned on again while the card shows its front, the labels come back
				Environment.SetEnvironmentVariable("HIGH_CONTRAST", null);
				// Turning high contrast off, flipping to the front with the hidden button and
				// turning it on again must bring the message label back, even though the front was
				// showing when the change came.
				Call(view, "OnSystemColorsChanged", EventArgs.Empty);
				Get<ctlHiddenButton.HiddenButton>(view, "hiddenButton").PerformClick();
				Environment.SetEnvironmentVariable("HIGH_CONTRAST", "1");
				Call(view, "OnSystemColorsChanged", EventArgs.Empty);
				Assert.True(Get<Label>(view, "richTextBoxMsg").Visible);
			});
		}
	}
}
