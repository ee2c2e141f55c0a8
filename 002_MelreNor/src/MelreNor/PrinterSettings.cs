using System.Runtime.CompilerServices;
using MelreNor;
using Microsoft.CSharp.RuntimeBinder;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ServiceModel;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using CallSiteBinder = Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags;
using System.Xml.Serialization;
using System.Dynamic;
using Microsoft.CSharp;
using System.Reflection;
using System.Net.NetworkInformation;

namespace MelreNor
{
  /// <summary>
  /// Shares its name with System.Drawing.Printing.PrinterSettings. Inside this namespace the name
  /// binds to this class, so the framework type needs its full name.
  /// </summary>
  public class PrinterSettings
  {
    public string PrinterTitle { get; set; }

    public string RealPrinterName { get; set; }

    public bool CanDuplex { get; set; }

    public int BlackPageCost { get; set; }

    public int ColorPageCost { get; set; }

    public int BlackDuplexPageCost { get; set; }

    public int ColorDuplexPageCost { get; set; }

    public bool CanColor { get; set; }

    public bool IsFreePrinter { get; set; }
  }
}
