// Stand-in for OpenNETCF.Phone.Sms (OpenNETCF's phone library, not served by any package
// registry here): SendMessage hands the message to Device.Outbox.
namespace OpenNETCF.Phone.Sms
{
	public enum SmsMode
	{
		Send
	}

	public enum AddressType
	{
		International
	}

	public class SmsAddress
	{
		public string Address;

		public SmsAddress(string address, AddressType type)
		{
			Address = address;
		}
	}

	public class Sms
	{
		public Sms(SmsMode mode)
		{
		}

		public void SendMessage(SmsAddress address, string text)
		{
			Device.Outbox.Send(address.Address, text);
		}
	}
}
