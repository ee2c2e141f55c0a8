/*
 * Holds lists of menu captions for several applications and removes matching entries from another
 * window's menu. LoadMenuItemsLists fills the static lists, and callers then pass one list with a
 * window handle to removeMenuItems. That method searches the top-level menu and one level of
 * submenus, removes matches on the owner form's thread, and redraws the menu bar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Logging;
using WindowTreeWalker = WindowEnumerator.NativeMethods.WindowTreeWalker;

namespace MelreNor.Helpers
{
    public static class MenuHelper
    {
        #region variables

        /// <summary>
        /// Public mutable lists that stay empty until LoadMenuItemsLists runs.
        /// </summary>
        public static List<string> MI_taklitorToraniMainWindow = new List<string>();
        public static List<string> MI_ResponsaMainWindow = new List<string>();
        public static List<string> MI_OtzarMainWindow = new List<string>();
        public static List<string> MI_OtzarVIEW = new List<string>();
        public static List<string> MI_Otzarot = new List<string>();
        public static List<string> MI_Notepad = new List<string>();

        #endregion variables

        /// <summary>
        /// Appends without clearing, so a second call doubles every list and each caption is then
        /// searched twice.
        /// </summary>
        public static void LoadMenuItemsLists()
        {
            #region Menu Items

            #region Taklitor Main App

            MI_taklitorToraniMainWindow.Add("קובץ");
            MI_taklitorToraniMainWindow.Add("עיבוד");
            MI_taklitorToraniMainWindow.Add("כותר");
            MI_taklitorToraniMainWindow.Add("הקלדת טקסט");
            MI_taklitorToraniMainWindow.Add("עימוד");
            MI_taklitorToraniMainWindow.Add("הגשה");
            MI_taklitorToraniMainWindow.Add("חלון");
            MI_taklitorToraniMainWindow.Add("עזרה");

            #endregion Taklitor Main App

            #region Responsa Main App

            MI_ResponsaMainWindow.Add("קובץ");
            MI_ResponsaMainWindow.Add("הגדרות");
            MI_ResponsaMainWindow.Add("חלון");
            MI_ResponsaMainWindow.Add("אודות");
            MI_ResponsaMainWindow.Add("מידע על אודות זמני עוונה");
            MI_ResponsaMainWindow.Add("עזרה");

            #endregion Responsa Main App

            #region Otzar Main App

            MI_OtzarMainWindow.Add("קובץ");
            MI_OtzarMainWindow.Add("ניהול");
            MI_OtzarMainWindow.Add("הגדרות");
            MI_OtzarMainWindow.Add("חלון");
            MI_OtzarMainWindow.Add("עזרה");
            MI_OtzarMainWindow.Add("מידע פלוס");
            MI_OtzarMainWindow.Add("מידע על אודות זמני עוונה");
            MI_OtzarMainWindow.Add("פרטי האפליקציה ורישיונות זמינים");
            MI_OtzarMainWindow.Add("פרטי מערכת פלוס");
            MI_OtzarMainWindow.Add("פרטי הקורא");
            MI_OtzarMainWindow.Add("שער");
            MI_OtzarMainWindow.Add("אודות");
            MI_OtzarMainWindow.Add("כותרים ראשיים");
            MI_OtzarMainWindow.Add("רשימת מאמרים");

            #endregion Otzar Main App

            #region Otzar Viewer

            // "קובץ" appears twice in this list, so two separate searches run and a second item
            // with that caption can also be removed.
            MI_OtzarVIEW.Add("קובץ");
            MI_OtzarVIEW.Add("חיפוש");
            MI_OtzarVIEW.Add("מעקב");
            MI_OtzarVIEW.Add("קובץ");
            MI_OtzarVIEW.Add("הגדרות");
            MI_OtzarVIEW.Add("חלון");
            MI_OtzarVIEW.Add("המידע שמור");

            #endregion Otzar Viewer

            #region Notepad

            MI_Notepad.Add("קובץ");
            MI_Notepad.Add("עזרה");

            #endregion Notepad

            #region Otzarot

            MI_Otzarot.Add("קובץ");
            MI_Otzarot.Add("חיפוש");
            MI_Otzarot.Add("הגדרות");
            MI_Otzarot.Add("סיווג");
            MI_Otzarot.Add("עזרות");
            MI_Otzarot.Add("אוצרות");
            MI_Otzarot.Add("טקסטים");
            MI_Otzarot.Add("חלון");
            MI_Otzarot.Add("מאפייני הצגה");
            MI_Otzarot.Add("כותר");
            MI_Otzarot.Add("הגבלת גישה");
            MI_Otzarot.Add("נקודות ציון");
            MI_Otzarot.Add("רשימת רשומות");
            // The trailing space is kept in the comparison, which only lowercases, so it must also
            // appear in the menu text.
            MI_Otzarot.Add("אי בהירות מפתחות ");
            MI_Otzarot.Add("עזרה");

            #endregion Otzarot

            #endregion Menu Items
        }

        #region Methods

        public static void removeMenuItems(IntPtr window, List<string> MenuItemsToRemove, Form owner)
        {
            try
            {
                IntPtr menuHandle = WindowTreeWalker.GetMenu(window);

                foreach (string menuItemToRemove in MenuItemsToRemove)
                {
                    // Scans from the last item to the first, so when several top-level items
                    // match, the one nearest the end is removed.
                    for (int index = WindowTreeWalker.GetMenuItemCount(menuHandle) - 1; index >= 0; index--)
                    {
                        // Both sides are lowercased, which makes the match case-insensitive for
                        // Latin letters only.
                        if (WindowTreeWalker.MenuTextToString(WindowTreeWalker.GetMenuString(menuHandle, (uint)index)).ToLower() == menuItemToRemove.ToLower())
                        {
                            // Invoke runs the removal on the owner's UI thread and waits for it,
                            // so the captured index still holds the matched position.
                            owner.Invoke(new Action(() => WindowTreeWalker.RemoveMenu(menuHandle, (uint)index, WindowTreeWalker.MF_BYPOSITION | WindowTreeWalker.MF_REMOVE)));
                            WindowTreeWalker.DrawMenuBar(window);
                            // Ends the search for this caption after a top-level match; the
                            // remaining captions are still processed.
                            break;
                        }
                        // A non-matching top-level item has its direct children checked; deeper
                        // nested menus are not searched.
                        IntPtr subMenuHandle = WindowTreeWalker.GetSubMenu(menuHandle, index);
                        for (int subIndex = WindowTreeWalker.GetMenuItemCount(subMenuHandle) - 1; subIndex >= 0; subIndex--)
                        {
                            if (WindowTreeWalker.MenuTextToString(WindowTreeWalker.GetMenuString(subMenuHandle, (uint)subIndex)).ToLower() == menuItemToRemove.ToLower())
                            {
                                owner.Invoke(new Action(() => WindowTreeWalker.RemoveMenu(subMenuHandle, (uint)subIndex, WindowTreeWalker.MF_BYPOSITION | WindowTreeWalker.MF_REMOVE)));
                                WindowTreeWalker.DrawMenuBar(window);
                                // Leaves only this submenu, so the outer scan goes on and the same
                                // caption can be removed from several submenus.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, and captions after the failing one are not
                // processed.
                FileLogger.LogException("removeMenuItems Error:", ex);
            }
        }

        #endregion Methods
    }
}
