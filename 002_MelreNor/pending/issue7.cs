// TEMPORARY compile base (issue 3), not part of the product: the print screen that KioskApp names.
// Issue 7 joins the real screen and deletes this file.
namespace KioskSafer.print
{
    public class frmPrintWithoutPause : System.Windows.Forms.Form { }
}
