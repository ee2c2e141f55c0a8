using System;
using System.Threading;
using System.Windows.Forms;
using Services;

namespace MelreNor.Forms
{
    public partial class frmManag : Form
    {
        private void button1_Click_1(object sender, EventArgs e)
        {
            using var get = new frmSearchElements();
            // Modal: this handler returns only after the search dialog closes.
            get.ShowDialog();
        }

        private void button1_Click_3(object sender, EventArgs e)
        {
            // ConfirmPowerActions runs this on a background thread after hiding the screen, so the
            // screen stays hidden for twenty seconds before the refresh.
            Thread.Sleep(20000);
            DataRefresher.ShowScreen();
        }
    }
}
