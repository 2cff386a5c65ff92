/*
 * Drives frmSettings and its dialogs in this process by reading their private fields through
 * reflection, clicking menu items and answering modal boxes through Answering. It then checks both
 * the form and the registry, the latter through fresh SmartPhone objects. Each Fact starts from
 * empty settings, so the first Open of a test sets the password instead of checking it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhoneFinder;
using Smartphone;
using Xunit;

namespace Tests
{
	public class SettingsTests : PhoneTest
	{
		/// <summary>
		/// Both must hold: the settings menu is in place and the password panel is hidden.
		/// </summary>
		private static bool Unlocked(frmSettings form)
		{
			return form.Menu == Get<MainMenu>(form, "mainMenuSettings") && !Get<Panel>(form, "panelPassword").Visible;
		}

		/// <summary>
		/// Uses the same format as PhoneTest.Stored, such as "+7901 on, +7902 off", so the list
		/// view and the registry list compare as plain strings.
		/// </summary>
		private static string Listed(frmSettings form)
		{
			return string.Join(", ", Get<ListView>(form, "lvPhoneNumbers").Items.Cast<ListViewItem>().Select(p => p.Text + (p.Checked ? " on" : " off")));
		}

		[Fact]
		public void PasswordGate()
		{
			frmSettings form = Open(null);
			// On a first run the new password is typed in clear; once a password is stored, it is
			// masked with '*'.
			Assert.Equal('\0', Get<TextBox>(form, "tbPass").PasswordChar);
			Assert.False(Unlocked(form));
			Get<TextBox>(form, "tbPass").Text = "1234";
			Click(form, "miDone");
			Assert.True(Unlocked(form));

			form = Open(null);
			Assert.Equal('*', Get<TextBox>(form, "tbPass").PasswordChar);
			Get<TextBox>(form, "tbPass").Text = "4321";
			// A wrong password gives exactly one message box, and pressing OK leaves the form
			// disposed.
			Assert.Equal("Неверный пароль!", Answering(() => Click(form, "miDone"), Press("OK")).Single());
			Assert.True(form.IsDisposed);

			form = Open(null);
			Click(form, "miCancel");
			Assert.True(form.IsDisposed);

			Assert.True(Unlocked(Open("1234")));

			new SmartPhone().PasswordProtect = false;
			// With PasswordProtect off, Open(null) unlocks without any password.
			Assert.True(Unlocked(Open(null)));
		}

		[Fact]
		public void GuardOnAndOff()
		{
			frmSettings form = Open("1");
			Click(form, "miAlarmOn");
			// The two menu items work as a pair: exactly one is checked, and both the label and
			// GuardStatus in the registry follow it.
			Assert.Equal("Охрана: вкл.", Get<Label>(form, "lblAlarmStatus").Text);
			Assert.True(Get<MenuItem>(form, "miAlarmOn").Checked && !Get<MenuItem>(form, "miAlarmOff").Checked);
			Assert.True(new SmartPhone().GuardStatus);

			Click(form, "miAlarmOff");
			Assert.Equal("Охрана: выкл.", Get<Label>(form, "lblAlarmStatus").Text);
			Assert.True(!Get<MenuItem>(form, "miAlarmOn").Checked && Get<MenuItem>(form, "miAlarmOff").Checked);
			Assert.False(new SmartPhone().GuardStatus);
		}

		[Fact]
		public void RememberAndForgetSimsOrShowTheAccessError()
		{
			Phone("111");
			frmSettings form = Open("1");
			Label status = Get<Label>(form, "lblSIMStatus");
			// The status names the operator's long name; SIM 111 stays unknown until it is saved.
			Assert.Equal("SIM: неизвестная (Long Net)", status.Text);
			Click(form, "miSIMSave");
			Assert.Equal("SIM: известная (Long Net)", status.Text);
			Click(form, "miSIMRemove");
			Assert.Equal("SIM: неизвестная (Long Net)", status.Text);
			Click(form, "miSIMSave");
			Phone("222");
			// A second form saves 222 into the same registry list, and miSIMRemoveAll on the first
			// form empties that whole list, so 111 becomes unknown again as well.
			Click(Open("1"), "miSIMSave");
			Click(form, "miSIMRemoveAll");
			Assert.Equal("SIM: неизвестная (Long Net)", status.Text);
			Assert.False(new SmartPhone().IsSimValid);
			Phone("111");
			Assert.False(new SmartPhone().IsSimValid);

			File.Delete(Device.Radio.FileName);
			// Without phone.txt the radio gives error 2, and the label shows that code in place of
			// the SIM state.
			Assert.Equal("Ошибка доступа: 2", Get<Label>(Open(null), "lblSIMStatus").Text);
		}

		[Fact]
		public void AddRemoveAndCheckPhones()
		{
			frmSettings form = Open("1");
			foreach(string number in new[] { "+7901", "+7902", "+7903" })
			{
				// Each add opens a modal dialog whose number box must be in numeric input mode;
				// miClose keeps the number and miCancel drops it, which is why +7903 never
				// appears.
				Answering(() => Click(form, "miPhoneAdd"), dialog =>
				{
					TextBox tb = Get<TextBox>(dialog, "tbPhoneNumber");
					Assert.Equal((int)InputModes.InputMode.Numbers, Device.InputMethod.GetMode(tb));
					tb.Text = number;
					Click(dialog, number == "+7903" ? "miCancel" : "miClose");
				});
			}
			Assert.Equal("+7901 on, +7902 on", Listed(form));
			Assert.Equal(Listed(form), Stored());

			Click(form, "miPhonesSwOff");
			// Checking an item in the list view writes to the registry at once, with no save step.
			Get<ListView>(form, "lvPhoneNumbers").Items[1].Checked = true;
			Assert.Equal("+7901 off, +7902 on", Stored());

			// Pressing No keeps both numbers; with Yes the prompt lists only the checked number,
			// +7902, and then only that number is removed.
			Answering(() => Click(form, "miPhoneRemove"), Press("No"));
			Assert.Equal("+7901 off, +7902 on", Listed(form));
			Assert.Equal("Удалить телефоны:\r\n  +7902\r\n", Answering(() => Click(form, "miPhoneRemove"), Press("Yes")).Single());
			Assert.Equal("+7901 off", Listed(form));

			Click(form, "miPhonesSwOn");
			Assert.Equal("+7901 on", Listed(form));
			Assert.Equal(Listed(form), Stored());
		}

		[Fact]
		public void AlarmTextIsSavedOnlyAfterYes()
		{
			frmSettings form = Open("1");
			Answering(() => Click(form, "miMessage"), dialog =>
			{
				Get<TextBox>(dialog, "tbMessage").Text = "Alarm";
				// Each field item appends its token with a space on each side, so "Alarm" plus
				// miSIM gives "Alarm %SIM% "; miExit then asks whether to save.
				foreach(string item in new[] { "miSIM", "miIMEI", "miOpL", "miOpS", "miOpN", "miExit" }) Click(dialog, item);
			}, Press("Yes"));
			Assert.Equal("Alarm %SIM%  %IMEI%  %OpL%  %OpS%  %OpN% ", new SmartPhone().AlarmMessage);

			// Answering No discards the edit, so the text saved in the first round stays.
			Answering(() => Click(form, "miMessage"), dialog =>
			{
				Get<TextBox>(dialog, "tbMessage").Text = "Other";
				Click(dialog, "miExit");
			}, Press("No"));
			Assert.Equal("Alarm %SIM%  %IMEI%  %OpL%  %OpS%  %OpN% ", new SmartPhone().AlarmMessage);
		}

		[Fact]
		public void TestSendGoesToEachCheckedNumberOrShowsTheError()
		{
			Phone("111");
			SmartPhone smp = new SmartPhone();
			smp.AlarmMessage = "SIM %SIM% IMEI %IMEI% %OpL% %OpS% %OpN%";
			smp.SetPhoneNumber("+", true);
			smp.SetPhoneNumber("+7901", true);
			smp.SetPhoneNumber("+7902", false);
			frmSettings form = Open("1");

			// The first Yes confirms the test send, and then one OK box follows per checked number
			// in stored order: "+" fails because it has no digit, +7901 succeeds, and the
			// unchecked +7902 gets neither a box nor a message.
			var boxes = Answering(() => Click(form, "miMsgTest"), Press("Yes"), Press("OK"), Press("OK"));
			Assert.StartsWith("Ошибка отправки сообщения на номер +!", boxes[1]);
			Assert.Equal("Сообщение отправлено на номер +7901.", boxes[2]);
			Assert.Equal("To: +7901\nSIM 111 IMEI 351 Long Net LNet 25099\n----\n", Outbox);
		}

		private const string Link = "Windows\\Start Menu\\SMPFinder.lnk";
		private const string Backup = "Windows\\Start Menu\\SMPFinder.old";

		/// <summary>
		/// Opens frmMisc through miParameters, checks that its hide-shortcut box shows whether the
		/// shortcut is currently hidden, applies change and closes the dialog with button.
		/// </summary>
		private static void Parameters(frmSettings form, string button, bool hide, Action<frmMisc> change)
		{
			Answering(() => Click(form, "miParameters"), dialog =>
			{
				frmMisc misc = (frmMisc)dialog;
				Assert.Equal(hide, misc.cbRemLnk.Checked);
				if(change != null) change(misc);
				Click(misc, button);
			});
		}

		[Fact]
		public void ParametersAreSavedOnlyOnSave()
		{
			File.WriteAllText(Link, "shortcut");
			frmSettings form = Open("1");
			Parameters(form, "miSave", false, misc =>
			{
				Assert.Equal(300, ((TimeInterval)misc.comboIntervalSIM.SelectedItem).Time);
				Assert.Equal(1800, ((TimeInterval)misc.comboIntervalSMS.SelectedItem).Time);
				Assert.True(misc.cbPassEnable.Checked && !misc.cbTotalControl.Checked);
				misc.comboIntervalSIM.SelectedIndex = 0;
				misc.comboIntervalSMS.SelectedIndex = 6;
				misc.cbPassEnable.Checked = false;
				misc.cbTotalControl.Checked = true;
				misc.cbRemLnk.Checked = true;
			});
			SmartPhone smp = new SmartPhone();
			// Index 0 of the SIM combo is 30 seconds and index 6 of the SMS combo is 21600
			// seconds.
			Assert.True(smp.SIMInterval == 30 && smp.SMSInterval == 21600 && !smp.PasswordProtect && smp.TotalSIMControl);
			Assert.False(File.Exists(Link));
			// Hiding moves the .lnk file to the .old name instead of deleting it.
			Assert.Equal("shortcut", File.ReadAllText(Backup));

			Parameters(form, "miCancel", true, misc =>
			{
				Assert.Equal(30, ((TimeInterval)misc.comboIntervalSIM.SelectedItem).Time);
				misc.cbTotalControl.Checked = false;
				misc.cbRemLnk.Checked = false;
			});
			// Cancel leaves every saved value, the hidden shortcut included, as it was.
			Assert.True(new SmartPhone().TotalSIMControl);
			Assert.False(File.Exists(Link));

			Parameters(form, "miSave", true, misc => misc.cbRemLnk.Checked = false);
			// Unchecking the box and saving moves the .old copy back to the .lnk name.
			Assert.Equal("shortcut", File.ReadAllText(Link));
			Assert.False(File.Exists(Backup));
		}

		[Fact]
		public void ShortcutRestoredWithoutItsOldCopyStaysAway()
		{
			// With neither file present the box reads checked, and unchecking it creates no
			// shortcut.
			Parameters(Open("1"), "miSave", true, misc => misc.cbRemLnk.Checked = false);
			Assert.False(File.Exists(Link));
		}

		[Fact]
		public void TimeComboBoxSelectsOnlyATimeItHolds()
		{
			TimeComboBox combo = new frmMisc().comboIntervalSIM;
			// Only an exact Time match selects an item: 600 picks the 10-minute item, while 1000
			// matches none and clears the selection to -1.
			combo.SelectedItemByTime(600);
			Assert.Equal("10 минут", combo.SelectedItem.ToString());
			combo.SelectedItemByTime(1000);
			Assert.Equal(-1, combo.SelectedIndex);
		}

		[Fact]
		public void PasswordResetKeepsTheSessionAndAsksForANewOneNextStart()
		{
			frmSettings form = Open("1");
			// The reset shows one box and keeps this session unlocked; the next Open counts as a
			// first run, with the hint label visible and the password typed in clear.
			Answering(() => Click(form, "miClearPass"), Press("OK"));
			Assert.True(Unlocked(form));

			form = Open(null);
			Assert.True(Get<Label>(form, "label1").Visible);
			Assert.Equal('\0', Get<TextBox>(form, "tbPass").PasswordChar);
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			frmSettings form = Open("1");
			string version = null;
			Answering(() => Click(form, "miAbout"), dialog =>
			{
				version = Get<Label>(dialog, "lblVersion").Text;
				Click(dialog, "menuItem1");
			});
			// The label reads "v." followed by the settings assembly's version.
			Assert.Equal("v." + typeof(frmSettings).Assembly.GetName().Version, version);
		}

		[Fact]
		public void ExitClosesTheProgram()
		{
			frmSettings form = Open("1");
			// miExit leaves the form disposed.
			Click(form, "miExit");
			Assert.True(form.IsDisposed);
		}
	}
}
