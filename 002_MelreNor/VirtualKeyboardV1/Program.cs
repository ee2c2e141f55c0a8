using System;
using System.Windows.Forms;

namespace VirtualKeyboardV1
{
    static class Program
    {
        /// <summary>
        /// Starts the on-screen keyboard, which the kiosk runs as an outside process.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
