/*
 * Holds one program entry's settings for XmlSerializer, alongside runtime state such as its
 * process, window handle, button and last click time, which XmlIgnore keeps out of the serialized
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MelreNor
{
  public class ProgramItem
  {
    public string Path { get; set; }

    public string Args { get; set; }

    public string MainWindowTitle { get; set; }

    public string MainWindowClassName { get; set; }

    public string Title { get; set; }

    [XmlIgnore]
    public bool IsRunning { get; set; }

    [XmlIgnore]
    public bool IsReady { get; set; }

    public bool Secured { get; set; }

    [XmlIgnore]
    public IntPtr hWnd { get; set; }

    [XmlIgnore]
    public Version Version { get; set; }

    [XmlIgnore]
    public Process Proc { get; set; }

    [XmlIgnore]
    public Button Button { get; set; }

    /// <summary>
    /// Has no initializer, so it stays null until it is assigned or deserialized.
    /// </summary>
    public List<string> MenuItemsToRemove { get; set; }

    public int MenuCount { get; set; }

    public List<string> SubProcesses { get; set; }

    public bool Enable { get; set; }

    public string ProcessName { get; set; }

    /// <summary>
    /// Defaults to DateTime.MinValue until something sets it.
    /// </summary>
    [XmlIgnore]
    public DateTime LastClick { get; set; }

    public bool Autorun { get; set; }
  }
}
