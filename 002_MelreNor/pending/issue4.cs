// TEMPORARY compile base (issue 3), not part of the product: the desktop class that KioskApp names.
// Issue 4 writes the real class and deletes this file.
public class Desktop
{
    public static Desktop Default = new Desktop();
    public void Show() { }
}
