using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace MonitorControl
{
	/// <summary>
	/// Powers the display off or on by broadcasting a system-command message to every top-level
	/// window.
	/// </summary>
	internal class MonitorPower
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(int hWnd, int msg, int wParam, int lParam);

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetMonitorState(Monitor.MonitorState state)
		{
			// The magic numbers are passed exactly as written; the enum value of the state becomes
			// the lParam.
			MonitorPower.SendMessage(65535, 274, 61808, (int)state);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void TurnOffMonitor()
		{
			MonitorPower.SetMonitorState(Monitor.MonitorState.MonitorStateOff);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void TurnOnMonitor()
		{
			MonitorPower.SetMonitorState(Monitor.MonitorState.MonitorStateOn);
		}
	}
}
