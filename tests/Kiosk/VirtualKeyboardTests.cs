using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests.Kiosk
{
    /// <summary>
    /// The on-screen keyboard: its key clicks type into the window that has the input focus, as
    /// the form's own handlers send them. The keys' codes and labels are hidden strings, so the
    /// test gives one key a code and label of its own choosing, the letter k. Under X the window
    /// with the input focus is the one the keys go to; with no window manager the test gives it
    /// the focus.
    /// </summary>
    public class VirtualKeyboardTests : IDisposable
    {
        [DllImport("libX11")]
        static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [DllImport("libX11")]
        static extern int XSync(IntPtr display, bool discard);

        readonly Form target = new Form();
        readonly TextBox box = new TextBox();
        readonly VirtualKeyboardV1.Form1 keyboard = new VirtualKeyboardV1.Form1();

        public void Dispose()
        {
            keyboard.Dispose();
            target.Dispose();
        }

        static void Pump()
        {
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        T Field<T>(string name)
        {
            return (T)typeof(VirtualKeyboardV1.Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
        }

        [Fact]
        public void KeyClickTypesItsCharacterAndShiftOrCapsSendsItWithTheModifier()
        {
            target.Controls.Add(box);
            target.Show();
            keyboard.Show();
            Pump();
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(display, target.Handle, 2, IntPtr.Zero);
            XSync(display, false);
            box.Focus();
            Pump();

            // The second row's first key, beside Caps Lock.
            Button key = Field<Button>("row2Key01Button");
            Assert.Equal(1, Field<TableLayoutPanel>("row2Panel").GetColumn(key));
            key.Tag = "k";
            key.Text = "k";

            key.PerformClick();
            Pump();
            Assert.Equal("k", box.Text);

            // Shift sends the key code with the Shift prefix (a hidden string), shows it in the
            // title, and is released after one key.
            Field<Button>("shiftButton").PerformClick();
            key.PerformClick();
            Pump();
            Assert.Contains("k", keyboard.Text);
            Assert.False(Field<bool>("shiftPressed"));

            // Caps Lock keeps Shift on from key to key until it is pressed again.
            Button capsLock = Field<Button>("capsLockButton");
            capsLock.PerformClick();
            key.PerformClick();
            key.PerformClick();
            Pump();
            Assert.True(Field<bool>("shiftPressed"));
            capsLock.PerformClick();
            Assert.False(Field<bool>("shiftPressed"));
            Assert.False(Field<bool>("capsLockOn"));
            Assert.Equal("kkkk", box.Text.ToLowerInvariant());
        }
    }
}
