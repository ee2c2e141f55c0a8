// Stand-in for the server's string-hiding runtime, which is not in the source. The real one decodes
// the hidden strings (the server's SQL, parameter and column names); this one decodes nothing and
// gives the empty string for every id, so the operations that need those strings find no data.
namespace LocalSaferServer
{
    public static class StringTable
    {
        public static string GetString(int id)
        {
            return string.Empty;
        }
    }
}
