// Stand-in for Microsoft.WindowsMobile.PocketOutlook's SmsMessage (the Windows Mobile SDK, not
// served by any package registry here): Send hands the message to Device.Outbox.
namespace Microsoft.WindowsMobile.PocketOutlook
{
	public class SmsMessage
	{
		private string recipient;
		private string body;

		public bool RequestDeliveryReport;

		public SmsMessage(string recipient, string body)
		{
			this.recipient = recipient;
			this.body = body;
		}

		public void Send()
		{
			Device.Outbox.Send(recipient, body);
		}
	}
}
