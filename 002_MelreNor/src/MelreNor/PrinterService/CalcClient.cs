using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Printing;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace MelreNor.PrinterService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class CalcClient : ClientBase<ICalc>, ICalc
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalcClient()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalcClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalcClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalcClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalcClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Add(int a, int b)
        {
            return base.Channel.Add(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Sub(int a, int b)
        {
            return base.Channel.Sub(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Print(PringJob job)
        {
            return base.Channel.Print(job);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TestPrint(string printerName, string text)
        {
            return base.Channel.TestPrint(printerName, text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinterState GetPrinterSate(string printerName)
        {
            return base.Channel.GetPrinterSate(printerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrintQueueStatus GetPrinterStatus(string printerName)
        {
            return base.Channel.GetPrinterStatus(printerName);
        }
    }
}
