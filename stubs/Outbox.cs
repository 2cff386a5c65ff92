// Stand-in for the phone's SMS network, used by both SMS stand-ins: a sent message is appended
// to the file outbox.txt of the working folder, and a recipient with no digit is refused.
using System;
using System.IO;

namespace Device
{
	public static class Outbox
	{
		public const string FileName = "outbox.txt";

		public static void Send(string recipient, string text)
		{
			bool digit = false;
			foreach(char c in recipient) if(Char.IsDigit(c)) digit = true;
			if(!digit) throw new InvalidOperationException("Invalid recipient: " + recipient);

			File.AppendAllText(FileName, "To: " + recipient + "\n" + text + "\n----\n");
		}
	}
}
