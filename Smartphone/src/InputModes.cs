using System;
using System.Windows.Forms;

namespace Smartphone
{
	/// <summary>
	/// Switches the keypad's input method for an edit control.
	/// </summary>
	public class InputModes
	{
		public enum InputMode
		{
			Numbers = 2
		}

		public static void SetInputMode(Control control, InputMode mode)
		{
			Device.InputMethod.SetMode(control, (int)mode);
		}
	}
}
