/*
 * Starts the guard program on a prepared phone.txt and prepared registry settings, and judges it
 * only by what reaches outbox.txt; Guard sets both intervals to one second so that repeated rounds
 * fit inside WaitFor's thirty-second limit.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Smartphone;
using Xunit;

namespace Tests
{
	public class DeamonTests : PhoneTest
	{
		/// <summary>
		/// Every radio field is a token in the alarm text, so one sent message shows whether each
		/// was filled in; +7901 starts as the only checked number.
		/// </summary>
		private static SmartPhone Guard(bool on)
		{
			SmartPhone smp = new SmartPhone();
			smp.GuardStatus = on;
			smp.SMSInterval = 1;
			smp.SIMInterval = 1;
			smp.AlarmMessage = "SIM %SIM% IMEI %IMEI% %OpL% %OpS% %OpN%";
			smp.SetPhoneNumber("+7901", true);
			return smp;
		}

		private static int Sent(string number)
		{
			// The trailing \n keeps Sent("+") from counting the messages sent to +7901.
			return Regex.Matches(Outbox, "^To: " + Regex.Escape(number) + "\n", RegexOptions.Multiline).Count;
		}

		[Fact]
		public void GuardOffExitsAtOnce()
		{
			Phone("111");
			Guard(false);
			var p = Start("PhoneFinderDeamon.exe");
			Assert.True(p.WaitForExit(30000));
			Assert.Equal("", Outbox);
		}

		[Fact]
		public void GuardWaitsForTheSimNumberAndOperator()
		{
			Guard(true);
			var p = Start("PhoneFinderDeamon.exe");
			// There is no phone.txt yet, so the radio read gives error 2; the guard must keep
			// running without sending anything.
			Thread.Sleep(3000);
			Assert.False(p.HasExited);
			Assert.Equal("", Outbox);

			Phone("111");
			Assert.True(WaitFor(() => Sent("+7901") > 0));
		}

		[Fact]
		public void UnknownSimAlarmsEveryCheckedNumberAgainEachInterval()
		{
			Phone("111");
			SmartPhone smp = Guard(true);
			smp.SetPhoneNumber("+7902", false);
			// Outbox refuses a number with no digit, yet +7903, stored after it, must still be
			// reached.
			smp.SetPhoneNumber("+", true);
			smp.SetPhoneNumber("+7903", true);
			Start("PhoneFinderDeamon.exe");

			Assert.True(WaitFor(() => Sent("+7903") >= 2));
			Assert.Equal(0, Sent("+7902"));
			Assert.Equal(0, Sent("+"));
			// Messages follow the stored order and every token is filled in, so the first one
			// reads SIM 111 IMEI 351 Long Net LNet 25099.
			Assert.StartsWith("To: +7901\nSIM 111 IMEI 351 Long Net LNet 25099\n----\nTo: +7903\n", Outbox);
		}

		[Fact]
		public void KnownSimExitsOrWithConstantGuardAlarmsOnceTheSimIsSwapped()
		{
			Phone("111");
			SmartPhone smp = Guard(true);
			smp.AddCurrentSim();
			// A known SIM lets the guard exit; with TotalSIMControl on, it keeps watching until
			// phone.txt changes.
			Assert.True(Start("PhoneFinderDeamon.exe").WaitForExit(30000));

			smp.TotalSIMControl = true;
			var p = Start("PhoneFinderDeamon.exe");
			Thread.Sleep(3000);
			Assert.False(p.HasExited);
			Assert.Equal("", Outbox);

			Phone("222");
			Assert.True(WaitFor(() => Outbox.Contains("SIM 222 IMEI")));
		}
	}
}
