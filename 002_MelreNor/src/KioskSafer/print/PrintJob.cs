/*
 * Prints a job's page images to a named Windows printer and offers small printer and file helpers.
 * PrintByDevmode collects the job's PNG files in numeric order into imgs. It then applies color,
 * copies, duplex, orientation, A3 paper and booklet reordering to a PrintDocument and calls Print,
 * which raises printImage once per sheet. printImage walks imgs with the shared imgCount cursor,
 * draws one, two or four images per sheet, sets HasMorePages while entries remain, and raises
 * abortPrint on any load or draw failure, which PrintByDevmode turns into a false result.
 * TestPrint stores its text in lastTestPrintText before printing so drawImageTEST can draw it,
 * while GetPrinterStatus, DeleteFile and MoveFile report failure as a return value instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Printing;
using KioskStartup;
using Logging;

namespace KioskSafer.print
{


    /// <summary>
    /// PrintJob class
    /// Manage print jobs
    /// </summary>
    /// 
    public class PrintJob
    {
        //record keeping
        private int imgCount = 0;
        /// <summary>
        /// Page image paths in print order, consumed by printImage; an empty string is a padding
        /// blank that takes a slot on the sheet but draws nothing.
        /// </summary>
        private List<string> imgs = new List<string>();
        /// <summary>
        /// Set by printImage whenever an image cannot be loaded or drawn, while printing carries on
        /// with the next slot; PrintByDevmode clears it at the start of each job and returns its
        /// negation.
        /// </summary>
        private bool abortPrint = false;

        /// <summary>
        /// The job whose PagesPerSheet printImage reads on every page; PrintByDevmode replaces it
        /// before printing, so printImage depends on that assignment having run first.
        /// </summary>
        private PringJob2 job = new PringJob2();


        /// <summary>
        /// Print by devmode file
        /// </summary>
        /// <param name="job">PrintJob</param>
        /// <param name="devmodeFileName">Devmode file</param>
        /// <returns></returns>
        public bool PrintByDevmode(PringJob2 job, string devmodeFileName)
        {
            //log
            FileLogger.LogCategory("PRINTING TO " + job.PrinterName);

            // The parameter shadows the field; this assignment is what lets the printImage
            // handler, which only receives event arguments, see the job's layout.
            this.job = job;

            //reset page counter and images list
            abortPrint = false;
            // Cleared so images from a previous job on this instance are not printed again.
            imgs.Clear();

            //build images list
            foreach (var i in Directory.GetFiles(job.ImagesPath, "*.png", SearchOption.TopDirectoryOnly).Where(a => a.StartsWith(job.ImagesPath + job.JobId.ToString() + "-")).OrderBy(a => int.Parse(Path.GetFileNameWithoutExtension(a).Split('-').Last())))
            {
                // Only files named with the job id, a dash and a number are kept, sorted by that
                // number as an integer, so "7-10.png" follows "7-9.png". The prefix joins
                // ImagesPath and JobId with no separator, so ImagesPath must end with a directory
                // separator to match the full paths GetFiles returns. A matching name whose last
                // dash-separated part is not an integer makes int.Parse throw here, before the try
                // below, so that exception leaves the method.
                FileLogger.LogCategory("IMG: " + i);
                imgs.Add(i);
            }

            // From here on, any exception, including one from the paper size lookup or from Print,
            // is logged and gives false.
            try
            {
                //booklet?
                if (job.Booklet)
                    job.PagesPerSheet = 2;
                PrintDocument pd = new PrintDocument();
                // A separate settings object pointed at the same printer; it is only read for its
                // PaperSizes list when choosing A3.
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = job.PrinterName;



                pd.PrinterSettings.PrinterName = job.PrinterName;
                string printerErrors = "";
                //# Options
                pd.DefaultPageSettings.Color = job.IsColor;
                pd.PrinterSettings.Copies = (short)job.Copies;

                // Duplex result, traced through these checks and the booklet block: Simplex when
                // Duplex is neither Horizontal nor Vertical and there is no booklet; Horizontal
                // for Horizontal, for Vertical with two pages per sheet, and for every booklet;
                // Vertical for Vertical with one or four pages per sheet. Later assignments win,
                // so the order of these checks matters.
                if (job.Duplex != Duplex.Horizontal && job.Duplex != Duplex.Vertical && !job.Booklet)
                    pd.PrinterSettings.Duplex = Duplex.Simplex;
                if ((job.Duplex == Duplex.Horizontal || job.Duplex == Duplex.Vertical) || job.Booklet)
                    pd.PrinterSettings.Duplex = Duplex.Vertical;

                // Two-up sheets are turned to landscape so the two halves that printImage draws
                // sit side by side.
                if (job.PagesPerSheet == 2 || job.Booklet)
                    pd.DefaultPageSettings.Landscape = true;

                // Only the next statement depends on this condition; the braced block after it
                // runs on every job.
                if (job.Duplex == Duplex.Horizontal || (job.Duplex == Duplex.Vertical && job.PagesPerSheet == 2))
                    pd.PrinterSettings.Duplex = Duplex.Horizontal;
                {
                    //apply booklet setting


                    //rearrange images order
                    if (job.Booklet)
                    {
                        // Booklet imposition: the list is padded with blanks to a multiple of
                        // four, then each pass takes the current last and first entries, removes
                        // them, and takes the new first and last. Example with five images: three
                        // blanks make eight entries and the order becomes 8, 1, 2, 7, 6, 3, 4, 5,
                        // where 6, 7 and 8 are blanks.
                        job.PagesPerSheet = 2;
                        //add blanks to have evenly divisible pages (4 psheet).

                        int c_imgs = imgs.Count;

                        // The blank count uses c_imgs, captured before padding, because imgs.Count
                        // grows inside the loop; five images give 4 - 1 = 3 blanks.
                        if (imgs.Count % 4 != 0)
                            for (int i = 0; i < 4 - c_imgs % 4; i++)
                            {
                                imgs.Add("");
                            }
                        // Refreshed to the padded count; the loop below needs this fixed bound
                        // because each pass removes four entries from imgs, leaving it empty after
                        // c_imgs / 4 passes. With no images at all there is no padding and no
                        // pass, so the list stays empty.
                        c_imgs = imgs.Count;

                        //do order

                        List<string> ordered_imgs = new List<string>();
                        for (int i = 0; i < c_imgs; i += 4)
                        {
                            ordered_imgs.Add(imgs[imgs.Count - 1]);
                            ordered_imgs.Add(imgs[0]);

                            imgs.RemoveAt(0);
                            imgs.RemoveAt(imgs.Count - 1);

                            ordered_imgs.Add(imgs[0]);
                            ordered_imgs.Add(imgs[imgs.Count - 1]);

                            imgs.RemoveAt(0);
                            imgs.RemoveAt(imgs.Count - 1);

                        }

                        FileLogger.LogCategory("ORDERED LIST :");
                        foreach (string img in ordered_imgs)
                        {
                            FileLogger.LogCategory("IMG: " + img);
                        }
                        FileLogger.LogCategory("ORIGINAL LIST :");
                        // imgs now holds the booklet order; at two per sheet printImage puts the
                        // first entry of each pair on the right half and the second on the left
                        // half.
                        imgs = new List<string>(ordered_imgs);
                        // Overrides the duplex chosen above for every booklet.
                        pd.PrinterSettings.Duplex = Duplex.Horizontal;
                    }
                    // Only "A3" changes the paper size; null, empty or any other value leaves the
                    // printer's default paper.
                    if (job.PageSize != null)
                        if (job.PageSize.Length > 0)
                        {
                            IEnumerable<PaperSize> sizes = printerSettings.PaperSizes.Cast<PaperSize>();
                            if (job.PageSize == "A3")
                            {
                                // First throws when the target printer lists no A3 size; the outer
                                // catch then logs it and the method returns false without
                                // printing.
                                PaperSize a3 = sizes.First<PaperSize>(size => size.Kind == PaperKind.A3);
                                pd.DefaultPageSettings.PaperSize = a3;    //apply settings on target printer
                                FileLogger.LogCategory("PAPER SIZE SET TO A3");
                            }
                        }



                }

                // Cursor into imgs shared with printImage; it must be zero before Print so the
                // first sheet starts with the first entry.
                imgCount = 0;



                // pd is new on each call, so the handler is subscribed once per job and does not
                // stack across calls.
                pd.PrintPage += new PrintPageEventHandler(printImage);

                //# log

                FileLogger.LogCategory("SENDING TO PRINTER: " + pd.PrinterSettings.PrinterName);
                FileLogger.LogCategory("JOB: " + pd.DocumentName);
                FileLogger.LogCategory("SETTING PRINT SETTINGS...");

                //set margins
                pd.DefaultPageSettings.Margins = new Margins(10, 10, 10, 10);
                // With this on, Graphics coordinates in printImage start at the top-left margin
                // instead of the paper edge, so the two-up and four-up rectangles built from
                // PaperSize are shifted by that margin.
                pd.OriginAtMargins = true;



                //generate random number
                Random rn = new Random();
                // Next's upper bound is exclusive, so the token is 1 to 999 and can repeat between
                // jobs; it goes into KioskApp.PendingMessages, the log and the document name.
                int rn_i = rn.Next(1, 1000);
                string rn_s = rn_i.ToString();

                //add to array
                KioskApp.PendingMessages.Add(rn_s);

                FileLogger.LogCategory("RANDOM TOKEN: " + rn_s);

                //set Doc Name
                string _docName = job.DocumentTitle + rn_s + ".png";
                // The name is the title, the token and ".png"; for example title "Report" and
                // token 42 give "Report42.png", the name the spooler shows for this job.
                pd.DocumentName = _docName;

                // StandardPrintController prints without the progress dialog PrintDocument shows
                // by default; Print then runs synchronously, raising printImage once per sheet
                // until it leaves HasMorePages false.
                PrintController printController = new StandardPrintController();
                pd.PrintController = printController;

                //# print doc
                pd.Print();





                // True means the document was handed to the spooler with every page drawn, not that
                // the printer finished it. A page image that could not be loaded or drawn gives
                // false, so the job is kept.
                return !abortPrint;
            }
            catch (Exception e)
            {
                FileLogger.LogException("PRINTING ERROR: ", e);
                return false;
            }
        }


        /// <summary>
        /// Retrieves the printer status codes
        /// </summary>
        /// <param name="printerName">Target printer</param>
        /// <returns></returns>
        public PrintQueueStatus GetPrinterStatus(string printerName)
        {
            // Opens the local print server and the named queue and disposes both through the using
            // declarations when the method returns.
            try
            {
                using PrintServer server = new PrintServer();
                using PrintQueue queue = new PrintQueue(server, printerName);

                // QueueStatus is a flags value, so several conditions, such as paper out and
                // offline, can be set at once.
                return queue.QueueStatus;
            }
            catch (Exception e)
            {
                FileLogger.LogException("ERROR_GET_PRINTER_STATUS", e);
                // Any failure, such as an unknown printer name, gives None, which is also the
                // value for a queue with no status flags, so the result alone doesn't show that
                // the lookup failed.
                return PrintQueueStatus.None;
            }
        }



        /// <summary>
        /// Print images on queue
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void printImage(object sender, PrintPageEventArgs e)
        {
            // Runs once per sheet. On entry imgCount points at the first entry for this sheet; the
            // handler uses one, two or four entries depending on job.PagesPerSheet, and if more
            // remain it sets HasMorePages and moves imgCount past the last one used. Any other
            // PagesPerSheet value draws nothing and leaves HasMorePages false, so the document
            // ends after one empty sheet.
            FileLogger.LogCategory("printimage called");


            //# LOG

            try
            {
                // With an empty list nothing is drawn and abortPrint stays false, so
                // PrintByDevmode still returns true after one empty page.
                if (imgs.Count == 0)
                {
                    FileLogger.LogCategory("NO IMAGES TO PRINT, CANCELLING");
                    return;
                }
                if (this.job.PagesPerSheet == 1)
                {
                    //try printing img
                    try
                    {
                        // Empty entries are skipped here but still advance imgCount below.
                        if (imgs[imgCount] != "")
                        {
                            Rectangle paperRectangle = new Rectangle(0, 0, e.PageSettings.PaperSize.Width - 10, e.PageSettings.PaperSize.Height - 10);
                            // MarginBounds is the page inside the margins; the image is fitted
                            // into it keeping its aspect ratio.
                            Rectangle printArea = e.MarginBounds;




                            using (Bitmap image = new Bitmap(imgs[imgCount]))
                            {
                                // The relatively longer side fills the area and the other shrinks.
                                // Example: with an 800 by 1000 area, a 1200 by 800 image is wider
                                // (1.5 against 0.8), so the height becomes 800 / 1200 * 800 = 533;
                                // a 600 by 1000 image is narrower, so the width becomes 0.6 * 1000
                                // = 600. The image stays anchored at the area's top-left corner.
                                if ((double)image.Width / (double)image.Height > (double)printArea.Width / (double)printArea.Height)
                                {
                                    printArea.Height = (int)((double)image.Height / (double)image.Width * printArea.Width);

                                }
                                else
                                {
                                    printArea.Width = (int)((double)image.Width / (double)image.Height * printArea.Height);

                                }
                                //draw image
                                try
                                {
                                    e.Graphics.DrawImage(image, printArea);
                                    FileLogger.LogCategory("IMAGE SENT TO PRINT ");
                                   
                                }
                                catch (Exception ex)
                                {
                                    // A draw failure marks the job failed but lets this sheet
                                    // finish and the next ones print.
                                    abortPrint = true;
                                    FileLogger.LogException("ERROR ON PRINTING 1: ", ex);
                                }
                                
                                
                            }

                            



                        }

                    }
                    catch (Exception ex)
                    {
                        // Catches a Bitmap that cannot be created from the path, such as a missing
                        // or non-image file, with the same effect.
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON PRINTING: ", ex);
                    }

                    // Moves to the next entry only if one exists; otherwise this is the last
                    // sheet.
                    if (imgCount < imgs.Count - 1)
                    {
                        e.HasMorePages = true;
                        imgCount++;
                    }
                    else
                        e.HasMorePages = false;
                }


                //#########

                if (this.job.PagesPerSheet == 2)
                {
                    //try printing img
                    try
                    {
                        // PaperSize keeps portrait dimensions even though the page is landscape
                        // here, so Height is the sheet's horizontal extent. The first entry of the
                        // pair fills the right half, stretched to the rectangle without keeping
                        // its aspect ratio; for an 827 by 1169 paper size that is x 584, width
                        // 584, height 807.
                        if (imgs[imgCount] != "")
                        {
                            FileLogger.LogCategory("JOB: PAGE 1 " + imgs[imgCount]);
                            //Top Right

                            Rectangle rect = new Rectangle(e.PageSettings.PaperSize.Height / 2, 0, e.PageSettings.PaperSize.Height / 2, e.PageSettings.PaperSize.Width - 20);
                            using (Bitmap image = new Bitmap(imgs[imgCount]))
                            {
                                FileLogger.LogCategory("Printing Right");
                                try
                                {
                                    e.Graphics.DrawImage(image, rect);
                                    FileLogger.LogCategory("IMAGE SENT TO PRINT");
                                }
                                catch (Exception ex)
                                {
                                    abortPrint = true;
                                    FileLogger.LogException("ERROR ON PRINTING 1: ", ex);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON PRINTING: ", ex);
                    }

                    try
                    {
                        // The second entry is taken only if one remains, so an odd count leaves
                        // the last sheet's left half empty; imgCount advances before drawing, so
                        // it ends on the last entry used.
                        if (imgCount < imgs.Count - 1)
                        {
                            imgCount++;
                            if (imgs[imgCount] != "")
                            {
                                FileLogger.LogCategory("JOB: PAGE 2 " + imgs[imgCount]);
                                //Top Left
                                Rectangle rect = new Rectangle(0, 0, e.PageSettings.PaperSize.Height / 2, e.PageSettings.PaperSize.Width - 20);
                                using (Bitmap image = new Bitmap(imgs[imgCount]))
                                {
                                    FileLogger.LogCategory("Printing Right");
                                    try
                                    {
                                        e.Graphics.DrawImage(image, rect);
                                        FileLogger.LogCategory("IMAGE SENT TO PRINT");
                                    }
                                    catch (Exception ex)
                                    {
                                        abortPrint = true;
                                        FileLogger.LogException("ERROR ON PRINTING 2: ", ex);
                                    }
                                }
                            }



                        }

                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON PRINTING: ", ex);
                    }

                    try
                    {
                        // After the pair, imgCount either moves to the next sheet's first entry
                        // or, at the end of the list, the document stops.
                        if (imgCount < imgs.Count - 1)
                        {
                            e.HasMorePages = true;
                            imgCount++;
                        }
                        else
                            e.HasMorePages = false;
                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON HAS MORE PAGES: ", ex);
                    }
                }

                // Four-up uses PaperSize as is, without landscape, and fills the quadrants top
                // right, top left, bottom right, bottom left, each stretched to half the width and
                // half the height. Example with six images: the first sheet takes entries 0 to 3
                // and ends with imgCount at 4; the second takes 4 and 5, finds none left and ends
                // the document.
                if (job.PagesPerSheet == 4)
                {
                    //top right
                    try
                    {
                        if (imgs[imgCount] != "")
                        {
                            FileLogger.LogCategory("JOB: PAGE 1 " + imgs[imgCount]);
                            //Top Right
                            Rectangle rect = new Rectangle(e.PageSettings.PaperSize.Width / 2, 0, e.PageSettings.PaperSize.Width / 2, e.PageSettings.PaperSize.Height / 2);
                            using (Bitmap image = new Bitmap(imgs[imgCount]))
                            {
                                FileLogger.LogCategory("Printing Right");
                                try
                                {
                                    e.Graphics.DrawImage(image, rect);
                                    FileLogger.LogCategory("IMAGE SENT TO PRINT");
                                }
                                catch (Exception ex)
                                {
                                    abortPrint = true;
                                    FileLogger.LogException("ERROR ON PRINTING 1: ", ex);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON PRINTING: ", ex);
                    }


                    //top left
                    try
                    {
                        // Each later quadrant repeats this check, so drawing stops at the first
                        // quadrant with no entry left.
                        if (imgCount < imgs.Count - 1)
                        {
                            imgCount++;
                            if (imgs[imgCount] != "")
                            {
                                FileLogger.LogCategory("JOB: PAGE 2 " + imgs[imgCount]);
                                //Top Left
                                Rectangle rect = new Rectangle(0, 0, e.PageSettings.PaperSize.Width / 2, e.PageSettings.PaperSize.Height / 2);
                                using (Bitmap image = new Bitmap(imgs[imgCount]))
                                {
                                    FileLogger.LogCategory("Printing Right");
                                    try
                                    {
                                        e.Graphics.DrawImage(image, rect);
                                        FileLogger.LogCategory("IMAGE SENT TO PRINT");
                                    }
                                    catch (Exception ex)
                                    {
                                        abortPrint = true;
                                        FileLogger.LogException("ERROR ON PRINTING 1: ", ex);
                                    }
                                }
                            }



                        }

                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON PRINTING image 2: ", ex);
                    }

                    //bottom right
                    try
                    {
                        if (imgCount < imgs.Count - 1)
                        {
                            imgCount++;
                            if (imgs[imgCount] != "")
                            {
                                FileLogger.LogCategory("JOB: PAGE 1 " + imgs[imgCount]);
                                //Bottom Right
                                Rectangle rect = new Rectangle(e.PageSettings.PaperSize.Width / 2, e.PageSettings.PaperSize.Height / 2, e.PageSettings.PaperSize.Width / 2, e.PageSettings.PaperSize.Height / 2);
                                using (Bitmap image = new Bitmap(imgs[imgCount]))
                                {
                                    FileLogger.LogCategory("Printing Right");
                                    try
                                    {
                                        e.Graphics.DrawImage(image, rect);
                                        FileLogger.LogCategory("IMAGE SENT TO PRINT");
                                    }
                                    catch (Exception ex)
                                    {
                                        abortPrint = true;
                                        FileLogger.LogException("ERROR ON PRINTING 2: ", ex);
                                    }
                                }
                            }



                        }

                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON PRINTING: ", ex);
                    }

                    //bottom left
                    try
                    {
                        if (imgCount < imgs.Count - 1)
                        {
                            imgCount++;
                            if (imgs[imgCount] != "")
                            {
                                FileLogger.LogCategory("JOB: PAGE 2 " + imgs[imgCount]);
                                //Bottom Left
                                Rectangle rect = new Rectangle(0, e.PageSettings.PaperSize.Height / 2, e.PageSettings.PaperSize.Width / 2, e.PageSettings.PaperSize.Height / 2);
                                using (Bitmap image = new Bitmap(imgs[imgCount]))
                                {
                                    FileLogger.LogCategory("Printing Right");
                                    try
                                    {
                                        e.Graphics.DrawImage(image, rect);
                                        FileLogger.LogCategory("IMAGE SENT TO PRINT");
                                    }
                                    catch (Exception ex)
                                    {
                                        abortPrint = true;
                                        FileLogger.LogException("ERROR ON PRINTING 6: ", ex);
                                    }
                                }
                            }



                        }

                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON PRINTING image 2: ", ex);
                    }

                    //has more pages
                    try
                    {
                        if (imgCount < imgs.Count - 1)
                        {

                            e.HasMorePages = true;
                            imgCount++;
                        }
                        else
                            e.HasMorePages = false;
                    }
                    catch (Exception ex)
                    {
                        abortPrint = true;
                        FileLogger.LogException("ERROR ON HAS MORE PAGES: ", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything the per-slot handlers do not and marks the job failed.
                abortPrint = true;
                FileLogger.LogException("ERROR ON PRINTING: ", ex);
            }
        }

        /// <summary>
        /// Print test page
        /// </summary>
        /// <param name="printerName">Target printer</param>
        /// <param name="text">Text to print</param>
        /// <returns></returns>
        public bool TestPrint(string printerName, string text)
        {
            try
            {
                FileLogger.LogConsole("TEST PRINTING TO ");
                // Stored in a field because drawImageTEST only receives the event arguments; it
                // must be set before Print raises the event.
                lastTestPrintText = text;

                //Main Print Document
                PrintDocument pd = new PrintDocument();
                //Printer settings
                PrinterSettings printerSettings = new PrinterSettings();

                //Kiosk Safer tmp dir
                string tmpDir = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + @"\tmp";
                //Timestamp
                string timestamp = "";

                // Only the printer name is set; unlike PrintByDevmode no print controller is
                // assigned, so the default controller is used.
                pd.PrinterSettings.PrinterName = printerName;

                pd.PrintPage += new PrintPageEventHandler(drawImageTEST);
                try
                {
                    // Appends to the default document name, so the spooler shows it with a " -
                    // TEST" suffix.
                    pd.DocumentName += " - TEST";
                    pd.Print();

                    FileLogger.LogConsole(printerName);
                    FileLogger.LogConsole("TEST PRINTED");
                    // True only means Print returned without throwing.
                    return true;
                }
                catch (Exception ex)
                {
                    // A failure from Print is written only to the console log and falls through to
                    // false.
                    FileLogger.LogConsole(ex.Message);
                }
            }
            catch (Exception e)
            {
                FileLogger.LogException("ERROR_PRINT_TEST", e);
            }
            return false; ;
        }
        /// <summary>
        /// Last text passed to TestPrint, read by drawImageTEST; it persists between calls.
        /// </summary>
        private string lastTestPrintText = "";
        /// <summary>
        /// Print images on event (test print)
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void drawImageTEST(object sender, PrintPageEventArgs e)
        {
            // Draws one line in red 20-point Arial near the top-left; HasMorePages is left false,
            // so the test is a single page, and the font is disposed as soon as the string is
            // drawn.
            using (Font font = new Font("Arial", 20))
                e.Graphics.DrawString(lastTestPrintText, font, Brushes.Red, new Point(10, 10));

            FileLogger.LogConsole("PRINT TEST EVENT CALLED");
            FileLogger.LogConsole("TEST PRINT JOB IS: ");
        }

        /// <summary>
        /// Delete file
        /// </summary>
        /// <param name="path">Path to file</param>
        /// <returns></returns>
        public bool DeleteFile(string path)
        {
            // Any exception, such as a locked file or missing directory, gives false; File.Delete
            // does not throw when the file itself does not exist, so a missing file still gives
            // true.
            FileLogger.LogConsole("[DELETE ACTION] DELETING FILE: " + path);
            try
            {
                File.Delete(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Move file
        /// </summary>    
        /// <param name="sourceFileName">Source file</param>
        /// <param name="destFileName">Destination file</param>
        /// <returns></returns>
        public bool MoveFile(string sourceFileName, string destFileName)
        {
            try
            {
                // This File.Move overload throws when the destination already exists, so an
                // existing target gives false, as does a missing source; nothing is logged on
                // failure.
                File.Move(sourceFileName, destFileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
