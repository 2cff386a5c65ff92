// Stand-in for the keypad's input method, which these machines lack: it keeps the input mode
// that was set for each edit control.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Device
{
	public static class InputMethod
	{
		private static Dictionary<Control, int> modes = new Dictionary<Control, int>();

		public static void SetMode(Control edit, int mode)
		{
			modes[edit] = mode;
		}

		public static int GetMode(Control edit)
		{
			int mode;
			modes.TryGetValue(edit, out mode);
			return mode;
		}
	}
}
