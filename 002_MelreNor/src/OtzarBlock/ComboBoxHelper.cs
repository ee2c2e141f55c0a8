using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace OtzarBlock
{
	public static class ComboBoxHelper
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, StringBuilder lParam);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetItemsCount(IntPtr hWnd)
		{
			// CB_GETCOUNT; a null StringBuilder is passed as a zero lParam.
			return ComboBoxHelper.SendMessage(hWnd, 326, 0, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetItemText(IntPtr hWnd, int index)
		{
			// CB_GETLBTEXTLEN returns the text length of the item at index.
			int length = ComboBoxHelper.SendMessage(hWnd, 329, index, null);
			StringBuilder stringBuilder = new StringBuilder(length);
			// CB_GETLBTEXT copies that item's text into the builder.
			ComboBoxHelper.SendMessage(hWnd, 328, index, stringBuilder);
			return stringBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetSelectedIndex(IntPtr hWnd)
		{
			// CB_GETCURSEL returns -1 when nothing is selected.
			return ComboBoxHelper.SendMessage(hWnd, 327, 0, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int SetSelectedIndex(IntPtr hWnd, int value)
		{
			// CB_SETCURSEL; an index of -1 clears the selection.
			return ComboBoxHelper.SendMessage(hWnd, 334, value, null);
		}
	}
}
