using System;
using System.Linq;
using System.IO;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

public static class registry
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool TryGetRegisteredApplication(string extension, out string registeredApp)
    {
        // Step 1: get the name of the regsitry entry that will have the application information
        string classesRootEntry = GetValue(extension);

        if (classesRootEntry == null)
        {
            registeredApp = null;
            return false;
        }

        // The extension key's default value names this class key, and Path.Combine's backslashes
        // match registry key separators.
        string executablePathInfo = GetValue(Path.Combine(classesRootEntry, "shell", "open", "command"));

        if (executablePathInfo == null)
        {
            registeredApp = null;
            return false;
        }

        if (executablePathInfo.Contains("%1"))
        {
            // Keeps only the text before the first placeholder, quotes and arguments included, so
            // the result is a command prefix rather than a bare path.
            executablePathInfo = executablePathInfo.Split(new string[] { "%1" }, StringSplitOptions.RemoveEmptyEntries)[0];
        }
        else
        {
            // Without a placeholder, the first non-empty piece between quotes is taken:
            // "C:\app.exe" -x gives C:\app.exe. A command with no quotes comes back whole.
            executablePathInfo = executablePathInfo.Split(new string[] { "\"" }, StringSplitOptions.RemoveEmptyEntries)[0];
        }

        registeredApp = executablePathInfo;

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string GetValue(string keyPath)
    {
        using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyPath))
        {
            if (key == null)
            {
                return null;
            }

            object result = key.GetValue(null); // null as a subkey means use the default

            if (result == null)
            {
                return null;
            }

            return result.ToString();
        }
    }
}
