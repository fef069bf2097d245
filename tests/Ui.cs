using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Drives the program's forms as a user would: a fresh store for each test, queue managers made
	/// with mkdir and strmqm, forms shown modally as main.cs shows them, and dialogs answered
	/// through their own controls.
	/// </summary>
	public class Ui : IDisposable
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		static readonly string Repo = FindRepo();
		readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();
		public readonly string Store = Path.Combine(Path.GetTempPath(), "postcard-" + Guid.NewGuid().ToString("N"));

		public Ui()
		{
			Directory.CreateDirectory(Store);
			Environment.SetEnvironmentVariable("MQ_DATA_PATH", Store);
			Environment.SetEnvironmentVariable("HIGH_CONTRAST", null);
			Environment.SetEnvironmentVariable("SCREEN_READER", null);
			string bin = Path.Combine(Repo, "stubs", "bin");
			string path = Environment.GetEnvironmentVariable("PATH");
			if (!path.StartsWith(bin))
				Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
		}

		public void Dispose()
		{
			foreach (System.Windows.Forms.Timer timer in timers)
				timer.Dispose();
			Directory.Delete(Store, true);
		}

		static string FindRepo()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "stubs", "bin", "strmqm")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			return dir;
		}

		public static string DfltCfgQMgr
		{
			get { return System.Text.RegularExpressions.Regex.Replace("QM_" + System.Net.Dns.GetHostName(), "[^A-Za-z0-9./_%]", "_"); }
		}

		/// <summary>Makes queue manager name as a user does, and starts it unless told not to.</summary>
		public void MakeQMgr(string name, bool start = true)
		{
			Directory.CreateDirectory(Path.Combine(Store, name));
			if (start)
				Process.Start(new ProcessStartInfo("strmqm", name) { UseShellExecute = false }).WaitForExit();
		}

		public bool IsRunning(string name)
		{
			return File.Exists(Path.Combine(Store, name, "running"));
		}

		public string[] Messages(string qmgr)
		{
			return Directory.GetFiles(Path.Combine(Store, qmgr, "queues", "postcard"), "*.msg");
		}

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, Any).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		public static void Click(Form form, string button)
		{
			Get<Button>(form, button).PerformClick();
		}

		/// <summary>Pumps the UI thread until cond holds; false after ten seconds.</summary>
		public static bool PumpUntil(Func<bool> cond)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!cond())
			{
				if (watch.ElapsedMilliseconds > 10000)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// Shows the form modally, runs steps once it is shown and then closes it, as the user's
		/// Close button does. A postcard window's receive threads are then waited for.
		/// </summary>
		public static void Run(Form form, Action steps)
		{
			Exception failure = null;
			form.Shown += delegate
			{
				try { steps(); }
				catch (Exception e) { failure = e; }
				finally { form.Close(); }
			};
			form.ShowDialog();
			if (form is Postcard.Postcard)
			{
				// Pumped, not joined: a thread may still be handing a row to the list
				Thread mqi = Get<Thread>(form, "oGetMQIThread");
				Thread jms = Get<Thread>(form, "oGetJMSThread");
				if (!PumpUntil(() => !mqi.IsAlive && !jms.IsAlive))
				{
					// Disposing would abort them; left in the background, they let the run end
					mqi.IsBackground = jms.IsBackground = true;
					Assert.True(false, "the receive threads did not end");
				}
			}
			form.Dispose();
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		/// <summary>
		/// Answers each form of type T that opens from now on; the list holds those that opened.
		/// </summary>
		public List<T> Answer<T>(Action<T> answer) where T : Form
		{
			List<T> seen = new List<T>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				List<Form> open = new List<Form>();
				foreach (Form form in Application.OpenForms)
					open.Add(form);
				foreach (Form form in open)
				{
					if (form is T && form.Visible && !seen.Contains((T)form))
					{
						seen.Add((T)form);
						answer((T)form);
					}
				}
			};
			timer.Start();
			timers.Add(timer);
			return seen;
		}

		// The postcard window's parts

		public static ListView List(Postcard.Postcard card)
		{
			return Get<ListView>(card, "listView1");
		}

		public static void Send(Postcard.Postcard card, string message, string to, string on)
		{
			Get<RichTextBox>(card, "richTextBoxMsg").Text = message;
			Get<TextBox>(card, "textBoxTo").Text = to;
			Get<TextBox>(card, "textBoxMailbox").Text = on;
			// Through the handler: a window under another's modal loop takes no clicks
			Call(card, "buttonSend_Click", card, EventArgs.Empty);
		}

		/// <summary>Waits for a row with this prefix and message, and returns it.</summary>
		public static ListViewItem Row(Postcard.Postcard card, string prefix, string message)
		{
			ListViewItem found = null;
			PumpUntil(delegate
			{
				foreach (ListViewItem item in List(card).Items)
					if (item.Text == prefix && item.SubItems[3].Text == message)
						found = item;
				return found != null;
			});
			Assert.True(found != null, "no '" + prefix + "' row for '" + message + "'");
			return found;
		}

		public static void Select(ListViewItem item)
		{
			item.Selected = true;
			Application.DoEvents();
		}
	}
}
