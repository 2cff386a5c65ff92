/*
 * Each launch of the BlueTooth program steps the mode in bluetooth.txt from PowerOff to
 * Connectable to Discoverable and back; an unnamed mode such as 7 is left as it was.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class BlueToothTests : PhoneTest
	{
		private string Launch()
		{
			var p = Start("BlueTooth.exe");
			Assert.True(p.WaitForExit(30000));
			Assert.Equal(0, p.ExitCode);
			return File.ReadAllText("bluetooth.txt");
		}

		[Fact]
		public void EachLaunchStepsTheRadioOnAndAnyOtherModeIsLeft()
		{
			Assert.Equal("Connectable", Launch());
			Assert.Equal("Discoverable", Launch());
			Assert.Equal("PowerOff", Launch());

			File.WriteAllText("bluetooth.txt", "7");
			Assert.Equal("7", Launch());
		}
	}
}
