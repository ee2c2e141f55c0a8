// TEMPORARY compile base (issue 3), not part of the product: stands for frmTaskBar.cs while that
// file is left out of the build (it needs the classes of issues 4 and 5). Delete this file when
// frmTaskBar.cs comes back into the build.
namespace MelreNor.Forms
{
    public partial class frmTaskBar : System.Windows.Forms.Form { }
}
// Stands for frmWelcomeScreen.cs while that file is left out (it needs the classes of issues 4 and 5).
namespace MelreNor.Forms
{
    public partial class frmWelcomeScreen : System.Windows.Forms.Form { }
}
