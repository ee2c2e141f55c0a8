// TEMPORARY compile base (issue 3), not part of the product: an empty start. Issue 5 deletes this
// file when its Program.cs comes back into the build (it waits for ShabbatChecker, issue 8).
namespace KioskStartup
{
    static class PendingStart
    {
        static void Main() { }
    }
}
