using System.Windows.Forms;

namespace MelreNor
{
    public static class Messages
    {
        /// <summary>
        /// A message box laid out right to left, for Hebrew texts.
        /// </summary>
        public static DialogResult HebMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultbutton = MessageBoxDefaultButton.Button1)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultbutton, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }
    }
}
