// Stand-in for the Bluetooth radio of 32feet.NET (InTheHand.Net), which no package registry here
// serves. The radio's mode is kept in the file bluetooth.txt of the working folder, which stands
// for the phone's root; no file means the radio is off.
using System;
using System.IO;

namespace InTheHand.Net.Bluetooth
{
	public enum RadioMode
	{
		PowerOff,
		Connectable,
		Discoverable
	}

	public class BluetoothRadio
	{
		private const string ModeFile = "bluetooth.txt";

		public static BluetoothRadio PrimaryRadio
		{
			get { return new BluetoothRadio(); }
		}

		public RadioMode Mode
		{
			get
			{
				if(!File.Exists(ModeFile)) return RadioMode.PowerOff;
				return (RadioMode)Enum.Parse(typeof(RadioMode), File.ReadAllText(ModeFile).Trim());
			}
			set { File.WriteAllText(ModeFile, value.ToString()); }
		}
	}
}
