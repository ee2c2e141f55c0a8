using System.Runtime.CompilerServices;
namespace AmountNotifications
{
	internal abstract class AmountNotifier
	{
		public delegate void AmountHandler(decimal amount);

		/// <summary>
		/// Public static field; any caller may replace or clear the subscriber list.
		/// </summary>
		public static AmountNotifier.AmountHandler AmountReceivedCallback;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void NotifyAmount()
		{
			// Copied to a local first so a concurrent unsubscribe cannot null it between check and
			// call.
			AmountNotifier.AmountHandler handler = AmountNotifier.AmountReceivedCallback;
			if (handler != null)
			{
				handler(10m);
			}
		}
	}
}
