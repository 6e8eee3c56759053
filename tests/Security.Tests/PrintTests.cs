/*
 * Acts as the print add-in's host. The constructor connects an EasySimPrintAddIn, answers its
 * request for IMwtNotifyAdvise with this object, and keeps each sink it advises, so tests can
 * raise project open and close events through sinks[0]. Each test writes an autosave XML beside a
 * temporary project, sets the project path, starts the simulation utility and then opens the
 * project. It then drives Print, which follows the host's page loop, and checks the page bitmaps
 * and the print areas left on them. Dispose closes the project, disconnects the add-in and deletes
 * the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MULTIPROG;
using PrmLib;
using Syritia.ST.AFIntegration;
using Syritia.ST.EasySimPrint;
using Syritia.Utilities;
using Syritia.UtlCLibServiceProvider;
using Xunit;

namespace Security.Tests
{
    public class PrintTests : IDisposable, IComponentManagement, IMwtNotifyAdvise
    {
        /// <summary>
        /// A cookie is the sink's 1-based position in this list. UnAdvise nulls the slot instead of
        /// removing it, so later cookies still point at their own sink. The tests and Dispose
        /// expect the first advised sink to be an IMwtProjectSink.
        /// </summary>
        private readonly List<object> sinks = new List<object>();
        private readonly EasySimPrintAddIn addIn = new EasySimPrintAddIn();
        /// <summary>
        /// Each test instance gets its own folder under the temp path. The project file itself is
        /// never written; only the folder derived in DataFile is created.
        /// </summary>
        private readonly string project = Path.Combine(Path.GetTempPath(), "prt" + Guid.NewGuid().ToString("N"), "Line.mwt");

        /// <summary>
        /// Hands out this object only when the requested service id is the GUID of
        /// IMwtNotifyAdvise; every other request gets null.
        /// </summary>
        void IComponentManagement.GetComponentClsId(Guid classId, ref Guid serviceId, out object component) =>
            component = serviceId == typeof(IMwtNotifyAdvise).GUID ? this : null;
        /// <summary>
        /// The cookie is the list count after adding, so the first sink gets cookie 1.
        /// </summary>
        void IMwtNotifyAdvise.Advise(object sink, uint interestMask, CALL_CONDITION callingCondition, MWT_NOTIFICATION_PRIO priority, out uint cookie) { sinks.Add(sink); cookie = (uint)sinks.Count; }
        /// <summary>
        /// Cookie 1 maps back to index 0.
        /// </summary>
        void IMwtNotifyAdvise.UnAdvise(uint cookie) => sinks[(int)cookie - 1] = null;

        /// <summary>
        /// Connecting in load mode is expected to make the add-in call Advise, which fills sinks[0]
        /// before any test or Dispose uses it.
        /// </summary>
        public PrintTests() => addIn.OnConnection(this, mwt_ConnectMode.mwt_CM_Load, 2);

        /// <summary>
        /// The project is closed through the sink before the add-in is disconnected.
        /// </summary>
        public void Dispose()
        {
            ((IMwtProjectSink)sinks[0]).ProjectClose(CALL_CONDITION.CALLED_FROM_GUI);
            addIn.OnDisconnection(default(mwt_DisconnectMode));
            // The folder is there only if a test or the add-in created it, so its existence is
            // checked first; it is deleted recursively with everything inside.
            if (Directory.Exists(Path.GetDirectoryName(project))) Directory.Delete(Path.GetDirectoryName(project), true);
        }

        /// <summary>
        /// ChangeExtension with null drops ".mwt". For a project at temp/prtX/Line.mwt the file is
        /// temp/prtX/Line/EasySimAutosave.xml.
        /// </summary>
        private string DataFile => Path.Combine(Path.ChangeExtension(project, null), "EasySimAutosave.xml");

        // As the host prints: BeginPrinting, then PrintOnePage on a fresh 400x300 page until the
        // add-in has no more (at most 20 pages, so an endless print fails instead of hanging);
        // each page with the area left on it.
        private List<Tuple<Bitmap, PrintRectangle>> Print()
        {
            var pages = new List<Tuple<Bitmap, PrintRectangle>>();
            // more starts at 1 so the loop runs once; after that, the out value of PrintOnePage
            // decides whether it goes on.
            for (int more = 1; more != 0 && pages.Count < 20;)
            {
                var page = new Bitmap(400, 300);
                // A 10-pixel margin on every side. PrintOnePage takes the area by ref, and the
                // changed area is kept with the page.
                var area = new PrintRectangle { Left = 10, Top = 10, Right = 390, Bottom = 290 };
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    // The device context must be released before the Graphics is disposed, so the
                    // release sits in finally even when the add-in throws.
                    IntPtr hdc = graphics.GetHdc();
                    try
                    {
                        // BeginPrinting is called only once, before the first page.
                        if (pages.Count == 0) addIn.BeginPrinting(hdc);
                        addIn.PrintOnePage(hdc, ref area, out more);
                    }
                    finally { graphics.ReleaseHdc(hdc); }
                }
                pages.Add(Tuple.Create(page, area));
            }
            return pages;
        }

        /// <summary>
        /// Pages are cleared to white, so any pixel whose red channel is below 128 counts as drawn
        /// ink. The scan stops at the first one found.
        /// </summary>
        private static bool Inked(Bitmap page, Rectangle part)
        {
            for (int x = part.Left; x < part.Right; x++)
                for (int y = part.Top; y < part.Bottom; y++)
                    if (page.GetPixel(x, y).R < 128) return true;
            return false;
        }

        [Fact]
        public void PrintsTheSavedSimulationsSequenceOneStepAPage()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DataFile));
            // One IO group holding the signals Door and Stop, with a three-column sequence whose
            // intervals are 100, 200 and 100.
            File.WriteAllText(DataFile, "<P><IOGroup GroupID='1' Name='In'/><SIMIO GroupID='1' Name='Door'/><SIMIO GroupID='1' Name='Stop'/>" +
                "<ExpertModeConfiguration Name='Open door' Comment='Stops' NumOfExpertModeColumns='3'><ExpertModeInterval Index='0' Interval='100'/>" +
                "<ExpertModeInterval Index='1' Interval='200'/><ExpertModeInterval Index='2' Interval='100'/>" +
                "<ExpertModeItem Name='Door' Value0='01' Value1='00' Value2='01'/><ExpertModeItem Name='Stop' Value0='00' Value1='01' Value2='00'/></ExpertModeConfiguration></P>");
            UtlCLibService.Instance.ProjectPath = project;
            ((IUtility)AFHost.GetService(typeof(IUtility))).Simulation.Start();
            // The file is deleted once the simulation has started, so finding it after printing
            // can only be due to the print path.
            File.Delete(DataFile);
            ((IMwtProjectSink)sinks[0]).ProjectOpen(CALL_CONDITION.CALLED_FROM_GUI, project);

            var pages = Print();

            Assert.True(File.Exists(DataFile)); // printing saved the simulation first
            Assert.Equal(3, pages.Count); // headers 150 + 100 wide leave room for one 100 wide step
            // A new DataGridView gives the default header and row heights that the expected table
            // height is built from.
            var grid = new DataGridView();
            int tableBottom = 10 + grid.ColumnHeadersHeight + 3 * grid.RowTemplate.Height; // time row and both signals
            Assert.True(pages[0].Item2.Top > tableBottom); // title and comment on the first page only
            foreach (var page in pages.GetRange(1, 2)) Assert.Equal(tableBottom, page.Item2.Top);
            foreach (var page in pages)
            {
                // Left 260 is the 10-pixel margin plus the 150 and 100 pixel header columns.
                Assert.Equal(260, page.Item2.Left);
                // Checks an 18-pixel strip just above each page's remaining area, inside the
                // printed step column.
                Assert.True(Inked(page.Item1, new Rectangle(262, page.Item2.Top - 20, 96, 18))); // the value of Stop
            }
        }

        [Fact]
        public void ASequenceWhoseCommentFillsTheFirstPageIsPrintedToItsEnd()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DataFile));
            // Sixty copies of the sentence, long enough to fill the first page's area on their
            // own.
            string comment = string.Join(" ", System.Linq.Enumerable.Repeat("The door must stay shut while the drive runs.", 60));
            File.WriteAllText(DataFile, "<P><IOGroup GroupID='1' Name='In'/><SIMIO GroupID='1' Name='Door'/>" +
                "<ExpertModeConfiguration Name='Open door' Comment='" + comment + "' NumOfExpertModeColumns='1'><ExpertModeInterval Index='0' Interval='100'/>" +
                "<ExpertModeItem Name='Door' Value0='01'/></ExpertModeConfiguration></P>");
            UtlCLibService.Instance.ProjectPath = project;
            ((IUtility)AFHost.GetService(typeof(IUtility))).Simulation.Start();
            ((IMwtProjectSink)sinks[0]).ProjectOpen(CALL_CONDITION.CALLED_FROM_GUI, project);

            Assert.Single(Print()); // the step's row is taken on the first page, even where it does not fit under the comment
        }

        [Fact]
        public void PrintingNeedsAProjectAndShowsANoticeWithoutData()
        {
            // Before any project is opened, printing throws. The device context is still released
            // by the finally in Print.
            Assert.Throws<InvalidOperationException>(() => Print());
            ((IMwtProjectSink)sinks[0]).ProjectOpen(CALL_CONDITION.CALLED_FROM_GUI, project);
            // The project is open but has no autosave file. The single page must carry ink in its
            // top-left strip at the area's origin.
            var pages = Print();
            Assert.Single(pages);
            Assert.True(Inked(pages[0].Item1, new Rectangle(10, 10, 100, 15)));
        }
    }
}
