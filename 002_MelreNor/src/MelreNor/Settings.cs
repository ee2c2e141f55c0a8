/*
 * Holds the program's configuration in one object of public fields and properties. The constructor
 * gives defaults to most members, so a new instance is usable before any stored values are put
 * into it. The lists of program items, time windows, printer names and printer settings are plain
 * mutable lists that callers fill and read directly.
 */
using System;
using System.Collections.Generic;

namespace MelreNor
{
    public class Settings
    {
        public string SaferServerUrl;
        public string NedarimPlusUrl;
        public string LocalServerAddress;
        public int LocalServerPort;

        public bool UseLocalServerLoginMethode;
        public bool UseNedarimLoginMethode;
        public bool UseNewPrintMethod;

        /// <summary>
        /// Unlike most members, these password, free-user and email properties and ProgramVersion
        /// get no value in the constructor, so they stay null until assigned.
        /// </summary>
        public string PublicPassowrd { get; set; }
        public string ManagerPassword;
        public string FreeUserCode { get; set; }
        public string FreeUserPassword { get; set; }

        public string EmailAddress { get; set; }
        public string EmailPassword { get; set; }

        public string ImageForCover;

        /// <summary>
        /// The constructor default of 180 seconds is three minutes.
        /// </summary>
        public int SecondsToAutoLogout;
        public bool TimeLimit;

        public int TimeOut;
        public bool AlwaysPaidMode;
        public bool ResetOnLock;


        public bool EnablePrint;
        public string MosadCode;
        public int ClientNumber;
        public int MinuteCost;
        public int PageCost;
        public List<ProgramItem> ProgramsSettings;

        public bool RunOsk;
        public bool ShutDownComputerInShabet;
        public bool ShutDownScreenInShabet;
        public bool HibernateInShabet;
        public bool SuspendInShabet;
        public string ProgramVersion { get; set; }

        public bool ShowImage;
        public bool ShowUserName;
        public bool ShowClock;

        public bool BlockOtzar;


        /// <summary>
        /// Each entry is a from/to pair of time spans, stored as whole seconds when serialized;
        /// both lists start empty.
        /// </summary>
        public List<FromToTime> CoverTimes;
        public List<FromToTime> PaidUsageTimes;



        public bool DisableSecured;
        public bool DisableUnSecured;
        public bool SecuredOutOfTime;
        public bool UnSecuredOutOfTime;
        public List<string> AllowedPrinters;
        public List<string> HiddenPrinters;
        public List<string> RealPrinters;
        public bool UseLPR;
        public PrinterType CurrentPrinterType;

        public string RealPrinterName;
        public string VirtualPrinterName;

        public List<PrinterSettings> Printers;
        public string PclPath;
        public bool DisablePublicKiosk;

        /// <summary>
        /// Defaults turn the login methods, the new print method, time limit, paid mode, reset on
        /// lock and printing on, and leave the on-screen keyboard, display and shutdown options
        /// off. Both Disable flags start true, while both OutOfTime flags start false.
        /// </summary>
        public Settings()
        {
            SaferServerUrl = "http://www.galreto.org.il/webservice.asmx";
            NedarimPlusUrl = "http://127.0.0.1:443/";
            LocalServerAddress = "http://www.galreto.org.il/webservice.asmx";
            LocalServerPort = 8080;
            UseLocalServerLoginMethode = true;
            UseNedarimLoginMethode = true;
            UseNewPrintMethod = true;

            ManagerPassword = "00009999";

            ImageForCover = "";

            SecondsToAutoLogout = 180;
            TimeLimit = true;

            TimeOut = 3;
            AlwaysPaidMode = true;
            ResetOnLock = true;

            EnablePrint = true;
            MosadCode = "986";
            ClientNumber = 0;
            MinuteCost = 2;
            PageCost = 20;
            // Every list member is created empty here rather than left null, so callers can add to
            // it or enumerate it right away.
            ProgramsSettings = new List<ProgramItem>();
            RunOsk = false;
            ShutDownComputerInShabet = false;
            ShutDownScreenInShabet = false;
            HibernateInShabet = false;
            SuspendInShabet = false;

            ShowImage = false;
            ShowUserName = false;
            ShowClock = false;
            BlockOtzar = false;

            CoverTimes = new List<FromToTime>();
            PaidUsageTimes = new List<FromToTime>();

            DisableSecured = true;
            DisableUnSecured = true;
            SecuredOutOfTime = false;
            UnSecuredOutOfTime = false;
            AllowedPrinters = new List<string>();
            HiddenPrinters = new List<string>();
            RealPrinters = new List<string>();

            UseLPR = false;
            CurrentPrinterType = PrinterType.UsePostScriptPrinter;

            RealPrinterName = "";
            VirtualPrinterName = "";
            Printers = new List<PrinterSettings>();
            // The path is built from the machine's 32-bit Program Files folder, so the resulting
            // value varies with where that folder is on the current system.
            PclPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\gs\\PCL5Ccolor\\windows\\gspcl5c.exe";
            DisablePublicKiosk = false;
        }
    }
}
