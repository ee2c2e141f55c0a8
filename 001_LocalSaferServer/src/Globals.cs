/*
 * Keeps the settings file path, its folder and one shared Settings object, stored as XML under the
 * common application data folder. The static constructor sets these before first use; LoadSettings
 * may replace the object from disk, and SaveSettings writes it back.
 */
using System;
using System.IO;

namespace LocalSaferServer
{
    public static class Globals
    {
        public static String FileSettings;
        public static string appDataFolder;
        public static Settings SettingsInstance;

        #region Общие функции

        public static void SaveSettings()
        {
            try
            {
                if (!Directory.Exists(appDataFolder))
                    Directory.CreateDirectory(appDataFolder);
            }
            catch (Exception ex)
            {
                Logger.LogError("Ошибка при сохранении настроек", ex);
            }
            // This call is outside the try, so write exceptions reach the caller, while a failed
            // folder creation is only logged.
            XmlHelper.xmlSave.SaveData(SettingsInstance, FileSettings);
        }
        public static void LoadSettings()
        {
            try
            {
                if (File.Exists(FileSettings))
                {
                    XmlHelper.xmlLoad<Settings> loadFile = new XmlHelper.xmlLoad<Settings>();
                    // The assignment runs only after LoadData returns, so a missing file or a
                    // throwing load keeps the earlier instance.
                    SettingsInstance = loadFile.LoadData(FileSettings);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Ошибка при загрузке настроек", ex);
            }
        }

        #endregion Общие функции

        static Globals()
        {
            // The file lies inside appDataFolder, so SaveSettings' folder check covers its
            // location.
            FileSettings = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\PhotoPacks\\Server.Settings";
            appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\PhotoPacks\\";
            SettingsInstance = new Settings();
        }
    }
}
