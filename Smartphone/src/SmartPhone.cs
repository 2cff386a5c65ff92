using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Smartphone
{
	/// <summary>
	/// The operator of the current network: long name, short name and numeric network code.
	/// </summary>
	public class Operator
	{
		public string LongName { get; private set; }
		public string ShortName { get; private set; }
		public string NumName { get; private set; }

		public Operator(string longName, string shortName, string numName)
		{
			LongName = longName;
			ShortName = shortName;
			NumName = numName;
		}
	}

	/// <summary>
	/// The phone as the program sees it: its SIM, IMEI and operator, read from the radio, and the
	/// program's settings. The settings program and the guard are separate processes, so each
	/// setting is read from and written to the registry at every use.
	/// </summary>
	public class SmartPhone
	{
		private const string KeyName = "Software\\PhoneFinder";

		public string SimNumber { get; private set; }
		public string IMEI { get; private set; }
		public Operator Operator { get; private set; }
		// 0, or the radio's error code when it could not be read.
		public int IntError { get; private set; }

		public SmartPhone()
		{
			RefreshSim();
		}

		// Reads the SIM, IMEI and operator from the radio again.
		public void RefreshSim()
		{
			string sim, imei, longName, shortName, numName;
			IntError = Device.Radio.Read(out sim, out imei, out longName, out shortName, out numName);
			SimNumber = sim;
			IMEI = imei;
			Operator = new Operator(longName, shortName, numName);
		}

		public bool GuardStatus
		{
			get { return (int)Get("GuardStatus", 0) != 0; }
			set { Set("GuardStatus", value ? 1 : 0); }
		}

		public bool TotalSIMControl
		{
			get { return (int)Get("TotalSIMControl", 0) != 0; }
			set { Set("TotalSIMControl", value ? 1 : 0); }
		}

		public bool PasswordProtect
		{
			get { return (int)Get("PasswordProtect", 1) != 0; }
			set { Set("PasswordProtect", value ? 1 : 0); }
		}

		// Seconds between two SIM checks; the default is one of frmMisc's choices.
		public int SIMInterval
		{
			get { return (int)Get("SIMInterval", 300); }
			set { Set("SIMInterval", value); }
		}

		// Seconds between two rounds of alarm messages; the default is one of frmMisc's choices.
		public int SMSInterval
		{
			get { return (int)Get("SMSInterval", 1800); }
			set { Set("SMSInterval", value); }
		}

		public string AlarmMessage
		{
			get { return (string)Get("AlarmMessage", ""); }
			set { Set("AlarmMessage", value); }
		}

		// Пароль доступа к настройкам; пока он не задан, запуск считается первым
		public bool IsFirstRun()
		{
			return Get("Password", null) == null;
		}

		public void SetPassword(string password)
		{
			Set("Password", password);
		}

		public bool PasswordValidate(string password)
		{
			return (Get("Password", null) as string) == password;
		}

		public void ResetSettingsPassword()
		{
			Set("Password", null);
		}

		// Телефоны для оповещения: каждая запись - признак "1"/"0" и номер, в порядке добавления
		public ListViewItem[] AlarmPhones
		{
			get
			{
				List<string> phones = GetList("AlarmPhones");
				ListViewItem[] items = new ListViewItem[phones.Count];
				for(int i = 0; i < phones.Count; i++)
				{
					items[i] = new ListViewItem(phones[i].Substring(1));
					items[i].Checked = phones[i][0] == '1';
				}
				return items;
			}
		}

		public void SetPhoneNumber(string number, bool on)
		{
			List<string> phones = GetList("AlarmPhones");
			string entry = (on ? "1" : "0") + number;
			int i = phones.FindIndex(p => p.Substring(1) == number);
			if(i < 0) phones.Add(entry);
			else phones[i] = entry;
			Set("AlarmPhones", phones.ToArray());
		}

		public void DeletePhoneNumber(string number)
		{
			List<string> phones = GetList("AlarmPhones");
			phones.RemoveAll(p => p.Substring(1) == number);
			Set("AlarmPhones", phones.ToArray());
		}

		// Известные SIM-карты
		public bool IsSimValid
		{
			get { return IntError == 0 && GetList("SimNumbers").Contains(SimNumber); }
		}

		public void AddCurrentSim()
		{
			List<string> sims = GetList("SimNumbers");
			if(!sims.Contains(SimNumber)) sims.Add(SimNumber);
			Set("SimNumbers", sims.ToArray());
		}

		public void DeleteCurrentSimNumber()
		{
			List<string> sims = GetList("SimNumbers");
			sims.Remove(SimNumber);
			Set("SimNumbers", sims.ToArray());
		}

		public void ClearSimNumbers()
		{
			Set("SimNumbers", new string[0]);
		}

		private static List<string> GetList(string name)
		{
			return new List<string>((string[])Get(name, new string[0]));
		}

		private static object Get(string name, object defaultValue)
		{
			using(RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
			{
				return key.GetValue(name, defaultValue);
			}
		}

		// A null value removes the setting.
		private static void Set(string name, object value)
		{
			using(RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
			{
				if(value == null) key.DeleteValue(name, false);
				else key.SetValue(name, value);
				key.Flush();
			}
		}
	}
}
