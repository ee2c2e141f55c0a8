// TEMPORARY compile base (issue 3), not part of the product: empty forms that KioskApp names.
// Issue 5 writes the real classes and the start (Main) and deletes this file.
namespace MelreNor.Forms
{
    public class frmExitProgram : System.Windows.Forms.Form { }
    public class frmCover : System.Windows.Forms.Form { }
}
namespace KioskStartup
{
    static class PendingStart
    {
        static void Main() { }
    }
}
