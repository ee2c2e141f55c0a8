using System;
using System.Threading;
using System.Windows.Forms;
using Services;

namespace MelreNor.Forms
{
    public partial class frmManag : Form
    {
        private void ShowSearchDialog(object sender, EventArgs e)
        {
            using var searchForm = new frmSearchElements();
            // Modal: this handler returns only after the search dialog closes.
            searchForm.ShowDialog();
        }

        private void DelayThenShowScreen(object sender, EventArgs e)
        {
            // ConfirmPowerActions runs this on a background thread after hiding the screen, so the
            // screen stays hidden for twenty seconds before it is turned back on.
            Thread.Sleep(20000);
            DataRefresher.ShowScreen();
        }
    }
}
