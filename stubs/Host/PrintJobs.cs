// Print jobs of the host stand-in: loads the EasySim print add-in (ProgId ST.EasySimPrint.29s) at
// start, connects it to the host services, and prints it page by page as the host's printing does:
// BeginPrinting, then PrintOnePage on each new page until the add-in has no more to print. The
// pages are bitmaps of an A4 sheet at 96 dpi, shown in a print preview window.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using MULTIPROG;
    using Syritia.ST.EasySimPrint;

    public partial class MainForm
    {
        private IMwtAddIn easySimPrintAddIn;

        partial void AddPrintJobs()
        {
            this.easySimPrintAddIn = (IMwtAddIn)MainForm.CreateByProgId("ST.EasySimPrint.29s");
            this.easySimPrintAddIn.OnConnection(this.ComponentManagement, mwt_ConnectMode.mwt_CM_Load, 2);
            this.Load += (s, e) => this.easySimPrintAddIn.OnStartupComplete();
            this.FormClosed += (s, e) => this.easySimPrintAddIn.OnDisconnection(default(mwt_DisconnectMode));

            IPrtPrint print = (IPrtPrint)this.easySimPrintAddIn;
            string printName;
            print.GetPrintName(out printName);
            this.AddJob("File", "Print " + printName + "...", () =>
            {
                List<Bitmap> pages = PrintPages(print);
                FlowLayoutPanel preview = new FlowLayoutPanel { AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.DimGray };
                foreach (Bitmap page in pages)
                {
                    preview.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
                }

                this.ShowDocument("Print preview - " + printName + " (" + pages.Count + " pages)", preview);
            });
        }

        /// <summary>The pages an IPrtPrint prints: A4 at 96 dpi, printable area 40 pixels in from each edge.</summary>
        public static List<Bitmap> PrintPages(IPrtPrint print)
        {
            List<Bitmap> pages = new List<Bitmap>();
            int continueWithPrinting = 1;
            while (continueWithPrinting != 0)
            {
                Bitmap page = new Bitmap(794, 1123);
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    IntPtr hdc = graphics.GetHdc();
                    try
                    {
                        if (pages.Count == 0)
                        {
                            print.BeginPrinting(hdc);
                        }

                        PrintRectangle area = new PrintRectangle { Left = 40, Top = 40, Right = page.Width - 40, Bottom = page.Height - 40 };
                        print.PrintOnePage(hdc, ref area, out continueWithPrinting);
                    }
                    finally
                    {
                        graphics.ReleaseHdc(hdc);
                    }
                }

                pages.Add(page);
            }

            return pages;
        }
    }
}
