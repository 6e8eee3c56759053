using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Syritia.ST.Graphic
{	
    /// <summary>
    /// Main command surface of the editor: zoom, clipboard, undo, file and culture operations,
    /// queried through the GECan* flags.
    /// </summary>
    public interface IGraphicEditor
    {
        object ActiveController { get; }

        /// <summary>
        /// Tries to zoom the GraphicEditor in
        /// </summary>
        void ZoomIn();

        /// <summary>
        /// Tries to zoom the GraphicEditor out
        /// </summary>
        void ZoomOut();

        /// <summary>
        /// Tries to set the GraphicEditor's zoom to 1:1
        /// </summary>
        void ZoomNorm();

        /// <summary>
        /// Indicates if zoom in is possible or not
        /// </summary>
        bool ZoomInEnabled { get; }

        /// <summary>
        /// Indicates if zoom out is possible or not
        /// </summary>
        bool ZoomOutEnabled { get; }
        
        DockStyle Dock { get; set; }

        bool GECanUndo { get; }
        bool GECanRedo { get; }
        bool GECanCut { get; }
        bool GECanCopy { get; }
        bool GECanPaste { get; }
        bool GECanDelete { get; }
        bool GECanSelect { get; }
        void EditCut();
        void EditCopy();
        void EditPaste();
        void UpdateView();
        void UpdateScrollBars();

        /// <summary>
        /// EndInit will be called, after all initializing work must be done before the ui is shown.
        /// </summary>
        void EndInit();
        /// <summary>
        /// Culture can be set either by Windows LCID or by a CultureInfo.
        /// </summary>
        void SetCultureInfo(int lcid);
        void SetCultureInfo(CultureInfo cultureInfo);

        /// <summary>
        /// Sets the application data path
        /// </summary>
        void SetAppDataPath(string path);

        /// <summary>
        /// Undoes the last user action if possible
        /// </summary>
        void Undo();

        /// <summary>
        /// Redoes the last user action if possible
        /// </summary>
        void Redo();
        void CreateNewWorkSheet();
        void LoadData(string fileName);
        void StoreData(string fileName);

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        uint GetCompilerCrc();

        void SelectAll();
        void EditDelete();

        void ShowOverview();
        bool OverviewIsVisible();
        void BeforeCloseEditor();
        void CheckConnections();
    }
    
    /// <summary>
    /// Name: IGraphicEditorOnline
    /// Task: This interface abstracts online/offline commands
    /// </summary>
    public interface IGraphicEditorOnline
    {
        bool SwitchOnline();
        void SwitchOffline();
    }

    /// <summary>
    /// Name: IGraphicEditorPrint
    /// Task: This interface gives access to printing commands
    /// </summary>
    public interface IGraphicEditorPrint 
    {
        System.Drawing.RectangleF ScreenSourceRect { get; set; }
        System.Drawing.RectangleF PrinterSourceRect { get; set; }
        /// <summary>
        /// Receives raw device-context handles for printing; the caller owns them.
        /// </summary>
        void SetPrintingDC(IntPtr hdc, IntPtr hdevice);
        int NumberOfPages { get; }
        int NumberOfHorizontalPages { get; }
        int NumberOfVerticalPages { get; }

        /// <summary>
        /// The page index lies within NumberOfPages; preview selects screen output instead of
        /// printer output.
        /// </summary>
        int PrintPage(int index, bool preview);

        void BeginPrinting(int startPage);

        void EndPrinting();

        void SetPageLayoutSourceSize(SizeF size, bool pageLayoutFound);

        void ShowPrintInitializeDialog();
    }
}//namespace Syritia.ST.Graphic 
