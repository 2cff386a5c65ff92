using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PhoneFinder;
using Smartphone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test starts from a clean settings store and a working folder of its own, which stands
	/// for the phone's root: the stand-ins of stubs/ keep the devices' state there.
	/// </summary>
	public abstract class PhoneTest : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), "phonefinder-" + Guid.NewGuid().ToString("N"));
		private readonly List<Process> started = new List<Process>();

		protected PhoneTest()
		{
			Registry.CurrentUser.DeleteSubKeyTree("Software\\PhoneFinder", false);
			Directory.CreateDirectory(root);
			Environment.CurrentDirectory = root;
		}

		public void Dispose()
		{
			foreach(Process p in started) if(!p.HasExited) p.Kill();
			foreach(Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
			Environment.CurrentDirectory = Path.GetTempPath();
			Directory.Delete(root, true);
		}

		// The phone's radio reports this SIM on a network that is always the same.
		protected static void Phone(string sim)
		{
			File.WriteAllText(Device.Radio.FileName, "SIM=" + sim + "\nIMEI=351\nOpL=Long Net\nOpS=LNet\nOpN=25099\n");
		}

		protected static string Outbox
		{
			get { return File.Exists(Device.Outbox.FileName) ? File.ReadAllText(Device.Outbox.FileName) : ""; }
		}

		protected static string Stored()
		{
			return string.Join(", ", new SmartPhone().AlarmPhones.Select(p => p.Text + (p.Checked ? " on" : " off")));
		}

		// One of the programs, started under Mono in the working folder.
		protected Process Start(string exe)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\"");
			info.UseShellExecute = false;
			info.WorkingDirectory = Environment.CurrentDirectory;
			Process p = Process.Start(info);
			started.Add(p);
			return p;
		}

		protected static bool WaitFor(Func<bool> done)
		{
			for(int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
			return done();
		}

		protected static T Get<T>(object form, string field)
		{
			return (T)form.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		protected static void Click(object form, string menuItem)
		{
			Get<MenuItem>(form, menuItem).PerformClick();
		}

		// The settings program as its Main starts it; with a password, Done is pressed after it.
		protected static frmSettings Open(string password)
		{
			frmSettings form = new frmSettings();
			form.Show();
			if(password != null)
			{
				Get<TextBox>(form, "tbPass").Text = password;
				Click(form, "miDone");
			}
			return form;
		}

		/// <summary>
		/// Runs act and answers each modal dialog or message box it opens with the next answer;
		/// gives the texts of the message boxes (or the titles of the dialogs) in order.
		/// </summary>
		protected static List<string> Answering(Action act, params Action<Form>[] answers)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
			List<string> texts = new List<string>();
			HashSet<Form> seen = new HashSet<Form>();
			using(System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach(Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						if(!f.Modal || !f.Visible || !seen.Add(f)) continue;
						FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
						if(queue.Count > 0) queue.Dequeue()(f);
						else f.Close();
					}
				};
				timer.Start();
				act();
			}
			Assert.Equal(answers.Length, texts.Count);
			return texts;
		}

		// Presses a message box's button, such as "Yes", "No" or "OK".
		protected static Action<Form> Press(string button)
		{
			return box => box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}
	}
}
