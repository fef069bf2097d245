/*
 * Tests how the program starts up by driving its real forms through the Ui base class. Each test
 * gets a fresh store, and queue managers are made there as folders, optionally started with the
 * strmqm stub. Dialogs that the code under test opens are answered by Answer's timers, which poll
 * the open forms. The Postcard constructor is expected to throw when the user declines a dialog.
 * Run shows a card modally, closes it and waits for its receive threads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Postcard;
using Xunit;
using Card = Postcard.Postcard;

namespace Tests
{
	/// <summary>Starting the program: authority, sign-on, the default configuration and the mailbox.</summary>
	public class StartupTests : Ui
	{
		/// <summary>
		/// Changes the effective user id of the process through libc; a return of 0 means success.
		/// </summary>
		[DllImport("libc")]
		static extern int seteuid(uint euid);

		[Fact]
		public void UserWithoutAuthorityGetsTheWarningAndTheProgramEnds()
		{
			new Form().Dispose(); // the display is opened as root
			var warned = Answer<Form>(delegate(Form f) { if (f.Text == "MQ.NET Postcard") f.Close(); });
			var signOn = Answer<SignOn>(delegate(SignOn f) { Click(f, "buttonCancel"); });
			// Main is not public, so it is reached through reflection.
			MethodInfo main = typeof(main).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			Assert.Equal(0, seteuid(65534)); // nobody, not in mqm
			try
			{
				main.Invoke(null, null);
			}
			finally
			{
				// Runs in finally so the effective user is restored even if Main throws, and
				// Dispose can still delete the store.
				seteuid(0);
			}
			Assert.Single(warned.FindAll(f => f.Text == "MQ.NET Postcard"));
			Assert.Empty(signOn);
			// Once the user is restored, authority is granted again, so the refusal came only from
			// the lowered user.
			Assert.True(new DefaultConfig().isAuthorised);
		}

		[Fact]
		public void SignOnGivesTheDefaultConfigurationOrTheNamedQueueManager()
		{
			SignOn dflt = new SignOn();
			Run(dflt, delegate
			{
				// OK stays disabled until a nickname is typed.
				Assert.False(Get<Button>(dflt, "buttonOK").Enabled);
				Get<TextBox>(dflt, "textBoxNickname").Text = "alice";
				Click(dflt, "buttonOK");
			});
			Assert.Equal(DialogResult.OK, dflt.DialogResult);
			Assert.Equal("alice", dflt.Nickname);
			// DfltCfgQMgr is "QM_" plus the host name with other characters made underscores: host
			// "my-pc" gives "QM_my_pc".
			Assert.Equal(DfltCfgQMgr, dflt.Mailbox);
			Assert.True(dflt.isMailboxDfltCfg);

			SignOn named = new SignOn();
			Run(named, delegate
			{
				Get<TextBox>(named, "textBoxNickname").Text = "bob";
				Get<RadioButton>(named, "radioButtonQMgr").Checked = true;
				// Choosing a named queue manager disables OK again until a name is entered.
				Assert.False(Get<Button>(named, "buttonOK").Enabled);
				Get<TextBox>(named, "textBoxQMgr").Text = "QM2";
				Click(named, "buttonOK");
			});
			Assert.Equal("QM2", named.Mailbox);
			Assert.False(named.isMailboxDfltCfg);
		}

		[Fact]
		public void DefaultConfigurationStateFollowsItsQueueManager()
		{
			DefaultConfig cfg = new DefaultConfig();
			Assert.Equal(DefaultConfig.STATE_NOTINSTALLED, cfg.State);
			// Creates the folder without running strmqm, so the queue manager exists but is down.
			MakeQMgr(DfltCfgQMgr, false);
			cfg.UpdateDefaultConfigurationStatus();
			Assert.Equal(DefaultConfig.STATE_INSTALLED_BAD, cfg.State);
			Assert.Equal((int)DefaultConfig.PROBLEM.PROBLEM_QMGR_DOWN, cfg.Status);
			MakeQMgr(DfltCfgQMgr);
			cfg.UpdateDefaultConfigurationStatus();
			Assert.Equal(DefaultConfig.STATE_INSTALLED_OK, cfg.State);
		}

		[Fact]
		public void IncompleteDefaultConfigurationIsCreatedOnCheckAndTheWindowShowsTheComputer()
		{
			// The default choice is kept, so OK creates and starts the default queue manager
			// inside the Card constructor.
			var asked = Answer<IncompleteDfltCfg>(delegate(IncompleteDfltCfg f) { Click(f, "buttonOK"); });
			Card alice = new Card("alice", DfltCfgQMgr, true);
			Assert.Single(asked);
			Assert.True(IsRunning(DfltCfgQMgr));
			Run(alice, delegate
			{
				Assert.Equal(System.Net.Dns.GetHostName(), Get<Label>(alice, "labelOn").Text);
			});
		}

		[Fact]
		public void IncompleteDefaultConfigurationClosedEndsThePostcard()
		{
			Answer<IncompleteDfltCfg>(delegate(IncompleteDfltCfg f)
			{
				Get<RadioButton>(f, "radioButtonClose").Checked = true;
				Click(f, "buttonOK");
			});
			Assert.ThrowsAny<Exception>(() => new Card("alice", DfltCfgQMgr, true));
			// Declining leaves no queue manager folder behind in the store.
			Assert.False(Directory.Exists(Path.Combine(Store, DfltCfgQMgr)));
		}

		[Fact]
		public void StoppedDefaultConfigurationOffersCheckOrThisComputerOnly()
		{
			MakeQMgr(DfltCfgQMgr, false);
			// The delegate captures this variable, so setting it at 127 changes the answer for the
			// second card without another answerer.
			bool localOnly = true;
			var partial = Answer<PartialDfltCfg>(delegate(PartialDfltCfg f)
			{
				Get<RadioButton>(f, "radioButtonLocal").Checked = localOnly;
				Click(f, "buttonOK");
			});
			var start = Answer<StartQMgr>(delegate(StartQMgr f)
			{
				Get<RadioButton>(f, "radioButtonClose").Checked = true;
				Click(f, "buttonOK");
			});
			// This computer only, but its mailbox's queue manager is still down and stays so
			Assert.ThrowsAny<Exception>(() => new Card("alice", DfltCfgQMgr, true));
			Assert.Single(partial);
			Assert.Single(start);

			localOnly = false;
			Card alice = new Card("alice", DfltCfgQMgr, true);
			Assert.True(IsRunning(DfltCfgQMgr));
			Run(alice, delegate { });
		}

		[Fact]
		public void StoppedMailboxIsStartedWithStrmqmOrThePostcardCloses()
		{
			MakeQMgr("QM1", false);
			var refused = Answer<StartQMgr>(delegate(StartQMgr f)
			{
				Get<RadioButton>(f, "radioButtonClose").Checked = true;
				Click(f, "buttonOK");
			});
			Assert.ThrowsAny<Exception>(() => new Card("alice", "QM1", false));
			Assert.Single(refused);
		}

		[Fact]
		public void StartingTheMailboxQueueManagerOpensTheWindow()
		{
			MakeQMgr("QM1", false);
			var started = Answer<StartQMgr>(delegate(StartQMgr f) { Click(f, "buttonOK"); });
			Card alice = new Card("alice", "QM1", false);
			Assert.Single(started);
			Assert.True(IsRunning("QM1"));
			Run(alice, delegate { });
		}

		[Fact]
		public void StartingOnAQueueManagerWithoutAPostcardQueueCreatesIt()
		{
			MakeQMgr("QM1");
			// MakeQMgr starts the queue manager but gives it no postcard queue folder.
			Assert.False(Directory.Exists(Path.Combine(Store, "QM1", "queues", "postcard")));
			Card alice = new Card("alice", "QM1", false);
			Run(alice, delegate { });
			// The Card constructor creates the postcard queue folder.
			Assert.True(Directory.Exists(Path.Combine(Store, "QM1", "queues", "postcard")));
		}
	}
}
