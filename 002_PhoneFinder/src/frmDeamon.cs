/*
 * Watches the phone's SIM and sends an alarm SMS when smp.IsSimValid is false. Main copies the
 * settings from smp into static fields once, then GuardPhone waits for SIM data and checks it, and
 * AlarmAction fills in the alarm text and sends it. With TotalSIMControl set, the check repeats
 * every SIMInterval seconds.
 */
namespace PhoneFinder
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using Microsoft.WindowsMobile.PocketOutlook;

	public class frmDeamon
	{

		private static Smartphone.SmartPhone smp;
		private static int SMSInterval;
		private static int SIMInterval;
		private static bool GuardStatus;
		private static bool TotalControl;

		public frmDeamon()
		{
			
		}

		static void Main(string[] args)
		{
			smp=new Smartphone.SmartPhone();
			
			SMSInterval=smp.SMSInterval;
			SIMInterval=smp.SIMInterval;
			GuardStatus=smp.GuardStatus;
			TotalControl  = smp.TotalSIMControl;

			GuardPhone();
		
		}


		private static void GuardPhone()
		{
			do
			{
				
			if (!GuardStatus) break;
			
			// Polls every two seconds until a SIM number and numeric operator name both appear,
			// with no time limit.
			while(smp.SimNumber=="" || smp.SimNumber==null || 
				  smp.Operator.NumName=="" || smp.Operator.NumName==null)
			{
				Thread.Sleep(2000);
				smp.RefreshSim();
			}

			if (!smp.IsSimValid)
			{
				AlarmAction();
			}
			
			else if(TotalControl)
			{
				// Interval is in seconds, so 30 sleeps 30000 ms.
				Thread.Sleep(SIMInterval*1000);
				smp.RefreshSim();
			}

		   }while(TotalControl);
		}


		private static void AlarmAction()
		{
			
			SmsMessage msg;

			string Alarm=smp.AlarmMessage;
			// Placeholders are replaced case-sensitively, so "%sim%" stays as typed.
			Alarm=Alarm.Replace("%SIM%",smp.SimNumber);
			Alarm=Alarm.Replace("%IMEI%",smp.IMEI);
			Alarm=Alarm.Replace("%OpL%",smp.Operator.LongName);
			Alarm=Alarm.Replace("%OpS%",smp.Operator.ShortName);
			Alarm=Alarm.Replace("%OpN%",smp.Operator.NumName);

			// Never returns, so once an alarm fires the guard loop is never checked again.
			while(true)
			{
				foreach(ListViewItem Person in smp.AlarmPhones)
				{
					if (Person.Checked)
					{
						// Send failures are ignored, so one bad number doesn't stop the rest, and
						// it is tried again next round.
						try
						{
							msg = new SmsMessage(Person.Text,Alarm);
							msg.RequestDeliveryReport=false;
							msg.Send();
						}
						catch
						{
						}
						

					}
				}
			Thread.Sleep(SMSInterval*1000);
			}
		}

	}
}
