// TEMPORARY compile base (issue 3), not part of the product: the print screen that KioskApp names.
// Issue 7 joins the real screen (src/KioskSafer/print/frmPrintWithoutPause.cs); this file goes once frmKioskToraniPrinter.cs is back in the build.
namespace KioskSafer.print
{
    public class frmPrintWithoutPause : System.Windows.Forms.Form { }
}
