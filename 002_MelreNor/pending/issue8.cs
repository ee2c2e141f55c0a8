// TEMPORARY compile base (issue 3), not part of the product: the keyboard form that KioskApp names.
// Issue 8 brings the real one into the build and deletes this file.
namespace VirtualKeyboardV1
{
    public class Form1 : System.Windows.Forms.Form { }
}
