// TEMPORARY compile base (issue 3), not part of the product: the exit form that KioskApp names and
// an empty start. Issue 5 deletes this file when its frmExitProgram.cs and Program.cs come back into
// the build (they wait for frmManag, ShabbatChecker and frmWelcomeScreen).
namespace MelreNor.Forms
{
    public class frmExitProgram : System.Windows.Forms.Form { }
}
namespace KioskStartup
{
    static class PendingStart
    {
        static void Main() { }
    }
}
