namespace KioskSafer.print
{
    /// <summary>
    /// The print screen under the name the task bar's new print method uses.
    /// </summary>
    public class frmPrintWithoutPause : MelreNor.Forms.frmKioskToraniPrinter
    {
        public void ShowWindow()
        {
            Show();
            SetWindowLocation();
        }
    }
}
