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
        // Get the name of the registry entry that will have the application information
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
            // Keeps only the text before the first placeholder; its quotes are dropped below.
            executablePathInfo = executablePathInfo.Split(new string[] { "%1" }, StringSplitOptions.None)[0];
        }
        // The first non-empty piece between quotes is taken, trimmed: "C:\app.exe" -x and
        // "C:\app.exe" "%1" give C:\app.exe. A command with no quotes comes back whole. A command
        // with no path before its placeholder, or an empty one, names no application.
        executablePathInfo = executablePathInfo.Split(new string[] { "\"" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.Trim();

        registeredApp = executablePathInfo;

        return !string.IsNullOrEmpty(executablePathInfo);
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
