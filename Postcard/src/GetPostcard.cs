/*
 * Receives postcards from the postcard queue of an IBM MQ queue manager and passes each one to the
 * Postcard object for display. Both receive loops connect to the queue manager named by the stored
 * mailbox and open the queue for input. They then block on Get until a card arrives whose
 * correlation ID is built from the stored nickname. Each body is read as a fixed-length record and
 * split at fixed offsets into message text, sender nickname, sender computer and a send time, then
 * added to the received list with a mail beep. A card of the exit type ends a loop, after which
 * the queue manager is disconnected.
 */
using System;
using IBM.WMQ;
using System.Runtime.InteropServices;

namespace Postcard
{
	public class GetPostcard
	{
		#region Constants
		/// <summary>
		/// Win32 PlaySound flag values; only SND_ALIAS, SND_NODEFAULT and SND_ASYNC are combined
		/// below, to play a named system sound without waiting for it.
		/// </summary>
		private const int SND_SYNC = 0x0000;
		private const int SND_ASYNC = 0x0001;
		private const int SND_NODEFAULT = 0x0002;
		private const int SND_MEMORY = 0x0004;
		private const int SND_LOOP = 0x0008;
		private const int SND_NOSTOP = 0x0010;
		private const int SND_NOWAIT = 0x00002000;
		private const int SND_ALIAS = 0x00010000;
		private const int SND_ALIAS_ID =  0x00110000;
		private const int SND_FILENAME =  0x00020000;
		private const int SND_RESOURCE =  0x00040004;
		#endregion

		#region Data Members
		/// <summary>
		/// Imported from the Windows multimedia library; with SND_ALIAS the string names a
		/// registered system sound rather than a file, and IntPtr.Zero is passed for hmod.
		/// </summary>
		[DllImport("winmm.dll")]
		private static extern bool PlaySound(string pszSound, IntPtr hmod, uint fdwSound);
		/// <summary>
		/// Set only by the constructor: the nickname selects which cards are received through the
		/// correlation ID, the mailbox is the queue manager name to connect to, and postcard
		/// receives each decoded card.
		/// </summary>
		protected string strSourceNickname;
		protected string  strSourceMailbox;
		protected Postcard postcard;
		#endregion

		#region constructor
		public GetPostcard(string strSrcNickname, string strSrcMailbox,  Postcard pcard)
		{
			strSourceNickname = strSrcNickname;
			strSourceMailbox = strSrcMailbox;
			postcard = pcard;
		}
		#endregion

		#region Methods
		// Methods
			public void GetMQIPostcardThread()
			{
				// Runs until an exit card arrives or Get or Read throws; length and parse errors
				// only show a warning, and the loop then waits for the next card.
				MQQueueManager mqm;
				MQQueue queue;
				MQMessage inMessage;
				MQGetMessageOptions gmo;			
				string sourceNickname;
				int ix;
				bool keepLooping = true;
				try
				{
					mqm = new MQQueueManager(strSourceMailbox);
					try
					{
						// FAIL_IF_QUIESCING makes calls on the queue fail rather than wait while
						// the queue manager is shutting down.
						queue = mqm.AccessQueue(Postcard.POSTCARD_QUEUE, MQC.MQOO_INPUT_AS_Q_DEF + MQC.MQOO_FAIL_IF_QUIESCING);
						inMessage = new MQMessage();
						// CCSID 1200 is UTF-16; with MQGMO_CONVERT below, Get converts the body to
						// two bytes per character, which the 516-byte, 258-character text field
						// relies on.
						inMessage.CharacterSet = 1200;
						gmo = new MQGetMessageOptions();
						gmo.Options = MQC.MQGMO_WAIT + MQC.MQGMO_CONVERT;
						// The wait interval defaults to zero; unlimited, Get waits for the next card.
						gmo.WaitInterval = MQC.MQWI_UNLIMITED;
						sourceNickname = strSourceNickname;
						// Correlation ID layout: the nickname's characters cut to one byte each, a
						// zero byte, then spaces to the full length; for nickname abc the field is
						// a, b, c, 0 and then spaces. The nickname must be shorter than the field,
						// or the index runs past its end.
						byte[] corrStr = new byte[MQC.MQ_CORREL_ID_LENGTH];
						for (ix = 0;ix < sourceNickname.Length ;ix++)
							corrStr[ix] = (byte) sourceNickname[ix];
						corrStr[ix] = 0;
						ix++;
						for(;ix < MQC.MQ_CORREL_ID_LENGTH ;ix++)
							corrStr[ix] = (byte) ' ';
						inMessage.CorrelationId = corrStr;
						// Copies the first MQ_MSG_ID_LENGTH characters of POSTCARD_APP, so that
						// string must be at least this long; under the default match options Get
						// returns only messages whose message and correlation IDs both match.
						byte[] msgIdStr = new byte[MQC.MQ_MSG_ID_LENGTH]; 
						for (ix = 0;ix < MQC.MQ_MSG_ID_LENGTH ;ix++)
							msgIdStr[ix] = (byte) Postcard.POSTCARD_APP[ix];
						inMessage.MessageId = msgIdStr; 
						while (keepLooping)
						{
							try
							{
								// Blocks until a matching message arrives; the same MQMessage
								// object is reused for every card.
								queue.Get(inMessage, gmo); 
								try
								{
									byte[] buffer = inMessage.Read(Postcard.POSTCARDDATA_LEN);
									// A card of the wrong length is reported and skipped, and the
									// loop goes on to the next Get.
									if(buffer.Length != Postcard.POSTCARDDATA_LEN)
										System.Windows.Forms.MessageBox.Show("Postcard with invalid length received: expected length "+Postcard.POSTCARDDATA_LEN+", received length "+buffer.Length,"WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
									else
									{
										// message type byte - MSG_TYPE_EXIT means close postcard do not display
										byte msgType = buffer[Postcard.POSTCARDDATA_TYPE_OFF];
										// An exit card ends the loop without being displayed,
										// which leads on to Disconnect.
										if (msgType == Postcard.MSG_TYPE_EXIT)
										{
											keepLooping = false;
										}
										else
										{
											//first 516 bytes (258 chars) are the message
											try
											{
												// The text is taken from the start of the buffer,
												// 516 bytes long.
												string message = Postcard.BufferToString(buffer, 516);
												// next 50 bytes (25 chars) are the sender's nickname
												byte[] senderNicknameBytes = new byte[50];
												// The nickname is read from offset 540 and the
												// computer from 590, not right after the message.
												for(ix = 0;ix < 50;ix++)
													senderNicknameBytes[ix] = buffer[Postcard.POSTCARDDATA_SENDERNAME_OFF + ix];
												string senderNickname = Postcard.BufferToString(senderNicknameBytes, 50);
												// next 265 bytes are the sender's computer
												byte[] senderComputerBytes = new byte[265];
												for(ix = 0;ix < 265;ix++)
													senderComputerBytes[ix] = buffer[Postcard.POSTCARDDATA_SENDERCOMP_OFF + ix];
												string senderComputer = Postcard.BufferToString(senderComputerBytes, 265);
												// Each field is a 16-bit value, low byte first.
												// Bytes 12 and 0 give 12, and 1 and 2 give 513.
												// The day of the week (bytes 528 and 529) is not read.
												int year = buffer[Postcard.POSTCARDDATA_YEAR_OFF] + buffer[Postcard.POSTCARDDATA_YEAR_OFF + 1] * 256;
												int month = buffer[Postcard.POSTCARDDATA_MONTH_OFF] + buffer[Postcard.POSTCARDDATA_MONTH_OFF + 1] * 256;
												int day = buffer[Postcard.POSTCARDDATA_DAY_OFF] + buffer[Postcard.POSTCARDDATA_DAY_OFF + 1] * 256;
												int hour = buffer[Postcard.POSTCARDDATA_HOUR_OFF] + buffer[Postcard.POSTCARDDATA_HOUR_OFF + 1] * 256;
												int minute = buffer[Postcard.POSTCARDDATA_MINUTE_OFF] + buffer[Postcard.POSTCARDDATA_MINUTE_OFF + 1] * 256;
												int second = buffer[Postcard.POSTCARDDATA_SECOND_OFF] + buffer[Postcard.POSTCARDDATA_SECOND_OFF + 1] * 256;
												// Out-of-range parts, such as month 0, make the
												// DateTime constructor throw; the catch below
												// reports that and skips the card. Hour bytes 17 and
												// 0 give hour 17.
												System.DateTime dtSent = new System.DateTime(year,month,day,hour,minute,second);
												// Add received postcard to list
												postcard.AddPostcardToList(Postcard.INDEX_RCVD_MQI,Postcard.PC_RECEIVED,senderNickname, senderComputer, message,dtSent.ToShortDateString(),dtSent.ToShortTimeString());
												// Beeps once the card is listed; ASYNC returns at
												// once, and NODEFAULT plays nothing if the MailBeep
												// alias has no sound.
												PlaySound("MailBeep",IntPtr.Zero,SND_ALIAS | SND_NODEFAULT | SND_ASYNC);
											}	
											catch
											{
												// Also reached for a bad send time or a failed
												// string conversion; the loop continues with the
												// next Get.
												System.Windows.Forms.MessageBox.Show("AddPostcardToList failed","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
		
		
											}
		
									
										}
									}

								}
								catch
								{
									System.Windows.Forms.MessageBox.Show ("Failed to read message from the 'postcard' queue","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
									// A Read failure stops the loop, unlike a length or parse
									// failure.
									keepLooping = false;
								}
		
		
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show ("Failed to get message from the 'postcard' queue","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								// A Get failure stops the loop, for example when the queue manager
								// is quiescing.
								keepLooping = false; 
							}
		
						}
					}
					catch
					{
						// Reached for any exception while opening the queue or building the IDs;
						// execution then falls through to Disconnect.
						System.Windows.Forms.MessageBox.Show ("There is no 'postcard' queue on this queue manager","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
				
					// Runs after the loop ends or after the queue-open failure above, closing the
					// connection made at the start.
					mqm.Disconnect(); 
				}
				catch
				{
					// Reached when the connection to the queue manager named by strSourceMailbox
					// cannot be made, and also if Disconnect throws.
					System.Windows.Forms.MessageBox.Show("This queue manager does not exist","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
			/// <summary>
			/// Same receive loop as GetMQIPostcardThread, except that the correlation ID is
			/// prefixed with JMS_CORRELID_PREFIX, the message ID is reset on each pass, and cards
			/// are listed under INDEX_RCVD_JMS.
			/// </summary>
			public void GetJMSPostcardThread()
			{
			
				MQQueueManager mqm;
				MQQueue queue;
				MQMessage inMessage;
				MQGetMessageOptions gmo;			
				string sourceNickname;
				int ix;
				bool keepLooping = true;
				try
				{
					mqm = new MQQueueManager(strSourceMailbox);
					try
					{
						queue = mqm.AccessQueue(Postcard.POSTCARD_QUEUE, MQC.MQOO_INPUT_AS_Q_DEF + MQC.MQOO_FAIL_IF_QUIESCING);
						inMessage = new MQMessage();
						inMessage.CharacterSet = 1200;
						gmo = new MQGetMessageOptions();
						gmo.Options = MQC.MQGMO_WAIT + MQC.MQGMO_CONVERT;
						gmo.WaitInterval = MQC.MQWI_UNLIMITED;
						// The prefix and nickname together must be shorter than the correlation
						// ID, since a zero byte is written after them.
						sourceNickname = Postcard.JMS_CORRELID_PREFIX;
						sourceNickname += strSourceNickname;
						byte[] corrStr = new byte[MQC.MQ_CORREL_ID_LENGTH];
						for (ix = 0;ix < sourceNickname.Length ;ix++)
							corrStr[ix] = (byte) sourceNickname[ix];
						corrStr[ix] = 0;
						ix++;
						for(;ix < MQC.MQ_CORREL_ID_LENGTH ;ix++)
							corrStr[ix] = (byte) ' ';
						inMessage.CorrelationId = corrStr; 
						while (keepLooping)
						{
							// Get writes the returned message's ID into MessageId, so the field is
							// set to all zero bytes again before every Get rather than once before
							// the loop.
							byte[] msgIdStr = new byte[MQC.MQ_MSG_ID_LENGTH]; 
							for (ix = 0;ix < MQC.MQ_MSG_ID_LENGTH ;ix++)
								msgIdStr[ix] = 0x00;
							inMessage.MessageId = msgIdStr; 
							try
							{
								queue.Get(inMessage, gmo); 
								try
								{
									byte[] buffer = inMessage.Read(Postcard.POSTCARDDATA_LEN);
									if(buffer.Length != Postcard.POSTCARDDATA_LEN)
										System.Windows.Forms.MessageBox.Show("Postcard with invalid length received: expected length "+Postcard.POSTCARDDATA_LEN+", received length "+buffer.Length,"WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
									else
									{
										// message type byte - MSG_TYPE_EXIT means close postcard do not display
										byte msgType = buffer[Postcard.POSTCARDDATA_TYPE_OFF];
										if (msgType == Postcard.MSG_TYPE_EXIT)
										{
											// An exit card ends this loop as well, without
											// display.
											keepLooping = false;
										}
										else
										{
											//first 516 bytes (258 chars) are the message
											try
											{
												string message = Postcard.BufferToString(buffer, 516);
												// next 50 bytes (25 chars) are the sender's nickname
												byte[] senderNicknameBytes = new byte[50];
												for(ix = 0;ix < 50;ix++)
													senderNicknameBytes[ix] = buffer[Postcard.POSTCARDDATA_SENDERNAME_OFF + ix];
												string senderNickname = Postcard.BufferToString(senderNicknameBytes, 50);
												// next 265 bytes are the sender's computer
												byte[] senderComputerBytes = new byte[265];
												for(ix = 0;ix < 265;ix++)
													senderComputerBytes[ix] = buffer[Postcard.POSTCARDDATA_SENDERCOMP_OFF + ix];
												string senderComputer = Postcard.BufferToString(senderComputerBytes, 265);
												int year = buffer[Postcard.POSTCARDDATA_YEAR_OFF] + buffer[Postcard.POSTCARDDATA_YEAR_OFF + 1] * 256;
												int month = buffer[Postcard.POSTCARDDATA_MONTH_OFF] + buffer[Postcard.POSTCARDDATA_MONTH_OFF + 1] * 256;
												int day = buffer[Postcard.POSTCARDDATA_DAY_OFF] + buffer[Postcard.POSTCARDDATA_DAY_OFF + 1] * 256;
												int hour = buffer[Postcard.POSTCARDDATA_HOUR_OFF] + buffer[Postcard.POSTCARDDATA_HOUR_OFF + 1] * 256;
												int minute = buffer[Postcard.POSTCARDDATA_MINUTE_OFF] + buffer[Postcard.POSTCARDDATA_MINUTE_OFF + 1] * 256;
												int second = buffer[Postcard.POSTCARDDATA_SECOND_OFF] + buffer[Postcard.POSTCARDDATA_SECOND_OFF + 1] * 256;
												// Bad date fields throw here and are reported by the
												// catch below; the card is skipped and the loop
												// continues.
												System.DateTime dtSent = new System.DateTime(year,month,day,hour,minute,second);
												// Add received postcard to list
												postcard.AddPostcardToList(Postcard.INDEX_RCVD_JMS,Postcard.PC_RECEIVED,senderNickname, senderComputer, message,dtSent.ToShortDateString(),dtSent.ToShortTimeString());
												PlaySound("MailBeep",IntPtr.Zero,	SND_ALIAS | SND_NODEFAULT | SND_ASYNC);
											}	
											catch
											{
												System.Windows.Forms.MessageBox.Show("AddPostcardToList failed","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
		
		
											}
		
									
										}
									}

								}
								catch
								{
									System.Windows.Forms.MessageBox.Show ("Failed to read message from the 'postcard' queue","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
									// As in the MQI loop, a Read failure ends receiving.
									keepLooping = false;
								}
		
		
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show ("Failed to get message from the 'postcard' queue","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								keepLooping = false; 
							}
		
						}
					}
					catch
					{
						System.Windows.Forms.MessageBox.Show ("There is no 'postcard' queue on this queue manager","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
				
					// Disconnect follows the end of the loop or a queue-open failure.
					mqm.Disconnect(); 
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("This queue manager does not exist","WMQ.NET Postcard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
	
		#endregion

	}
}
