// Stand-in for the phone's radio (SIM, IMEI and the current operator), which these machines
// lack. Each read takes the key=value lines of the file phone.txt in the working folder, with the
// keys SIM, IMEI, OpL, OpS and OpN; with no such file the radio can't be read and the read gives
// error code 2. Changing the file between two reads is a SIM swap.
using System.Collections.Generic;
using System.IO;

namespace Device
{
	public static class Radio
	{
		public const string FileName = "phone.txt";

		public static int Read(out string sim, out string imei, out string longName, out string shortName, out string numName)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			int error = 2;
			if(File.Exists(FileName))
			{
				error = 0;
				foreach(string line in File.ReadAllLines(FileName))
				{
					int eq = line.IndexOf('=');
					if(eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			sim = Value(values, "SIM");
			imei = Value(values, "IMEI");
			longName = Value(values, "OpL");
			shortName = Value(values, "OpS");
			numName = Value(values, "OpN");
			return error;
		}

		private static string Value(Dictionary<string, string> values, string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}
	}
}
