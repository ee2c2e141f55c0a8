using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace MelreNor
{
	/// <summary>
	/// Reads the mouse pointer position in screen coordinates through the user32 API.
	/// </summary>
	public abstract class Curser
	{
		[DllImport("user32.dll", EntryPoint = "GetCursorPos")]
		public static extern bool GetCursorPos(out POINT lpPoint);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Point GetCursorPosition()
		{
			POINT pt;
			// The return value is ignored, so on failure whatever ends up in pt is returned.
			GetCursorPos(out pt);
			return pt;
		}

		/// <summary>
		/// Field order must stay X then Y to match the native layout used by GetCursorPos.
		/// </summary>
		public struct POINT
		{
			public int X;

			public int Y;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static implicit operator Point(POINT point)
			{
				return new Point(point.X, point.Y);
			}
		}
	}
}
