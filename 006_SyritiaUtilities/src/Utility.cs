using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Syritia.ST.Graphic.GraphicSafeEditor.CRC32;

namespace Syritia.Utilities
{
    /// <summary>
    /// Represents the component that are used for common utility tasks
    /// in the UI_TG measuring software.
    /// </summary>
    public class Utility : Syritia.Components.SyritiaComponent, IUtility, IUtilityStorageAccess
    {
        /// <summary>
        /// One running CRC is shared by all callers. NewCrc32 resets it, the Calculate methods feed
        /// it in call order, and ActualCrc32 reads it, so sequences from different callers must not
        /// interleave.
        /// </summary>
        private readonly Crc32Builder crcBuilder = new Crc32Builder();

        private readonly IEasySim simulation = new EasySimApplicationAccess();

        /// <summary>
        /// Created once per Utility, and the TsFlashAccess property always hands out this same
        /// instance.
        /// </summary>
        private readonly ITsFlashAccess tsFlashAccess = new UtlTsFlashAccess();

        /// <summary>
        /// Gets the simulation interface.
        /// </summary>
        /// <value>The simulation.</value>
        public IEasySim Simulation
        {
            get { return this.simulation; }
        }

        /// <summary>
        /// Closes the UI process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        public void CloseUIProcess(int processId)
        {
            // Id 0 is rejected up front. Other ids that match no running process are silently
            // ignored.
            if (processId == 0)
            {
                throw new ArgumentException("Invalid process identifier", "processId");
            }

            try
            {
                // find the process and close its main window
                var processes = System.Diagnostics.Process.GetProcesses();
                var process = processes.FirstOrDefault(p => p.Id.Equals(processId));
                if (process != null)
                {
                    // CloseMainWindow returns false when there is no main window or the close
                    // message was not posted; the process is then killed.
                    if (!process.CloseMainWindow())
                    {
                        process.Kill();
                    }

                    // Waits at most 200 ms and does not report whether the process has exited.
                    process.WaitForExit(200);
                }
            }
            catch (Exception)
            {
                // ignore any exception in case of problems with process access
            }
        }

        /// <summary>
        /// Brings the application to front.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Syritia.Utilities.NativeMethods.AttachThreadInput(System.IntPtr,System.IntPtr,System.Boolean)")]
        [System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        public void BringApplicationToFront()
        {
            IntPtr currentWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            // GetWindowThreadProcessId returns the id of the thread that owns the window. With a
            // zero second argument, no process id is written.
            IntPtr activeWindow = NativeMethods.GetWindowThreadProcessId(NativeMethods.GetForegroundWindow(), IntPtr.Zero);
            IntPtr appThread = NativeMethods.GetWindowThreadProcessId(currentWindow, IntPtr.Zero);

            if (activeWindow.Equals(appThread))
            {
                NativeMethods.SetForegroundWindow(currentWindow);
            }
            else
            {
                // SetForegroundWindow is restricted for a process that is not in the foreground.
                // Sharing input state with the foreground thread lifts that restriction, and the
                // attachment is undone right after.
                if (NativeMethods.AttachThreadInput(appThread, activeWindow, true) != 0)
                {
                    NativeMethods.SetForegroundWindow(currentWindow);
                    NativeMethods.AttachThreadInput(appThread, activeWindow, false);
                }
            }

            // This runs in every case, so a minimized window is restored even when activation
            // failed.
            UndoMinimizingWindow(currentWindow);
        }

        private static void UndoMinimizingWindow(IntPtr windowHandle)
        {
            var lpWndpl = default(WINDOWPLACEMENT);
            if (NativeMethods.GetWindowPlacement(windowHandle, out lpWndpl))
            {
                // Only minimized states are restored; a maximized or normal window keeps its
                // state.
                switch (lpWndpl.ShowCmd)
                {
                    case ShowWindowCommands.Minimize:
                    case ShowWindowCommands.ForceMinimize:
                    case ShowWindowCommands.ShowMinimized:
                    case ShowWindowCommands.ShowMinNoActive:
                        NativeMethods.ShowWindow(windowHandle, ShowWindowCommands.Normal);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the current UI culture as LCID.
        /// </summary>
        /// <value>The current UI culture.</value>
        public string CurrentUICulture
        {
            get
            {
                string result = "001";

                // The mapping is keyed on the parent culture, so "de-DE" and "de-AT" both give
                // "049". Any language not listed gives "001".
                CultureInfo culture = Thread.CurrentThread.CurrentUICulture.Parent
                                   ?? Thread.CurrentThread.CurrentUICulture;

                switch (culture.Name)
                {
                    case "de":
                        result = "049";
                        break;
                    case "en":
                        result = "001";
                        break;
                    case "fr":
                        result = "033";
                        break;
                    case "es":
                        result = "034";
                        break;
                    case "it":
                        result = "039";
                        break;
                    case "ja":
                        result = "081";
                        break;
                    default:
                        break;
                }

                return result;
            }

            set
            {
                // Only the six codes the getter can return are accepted; null and empty values
                // throw as well.
                if ((string.IsNullOrEmpty(value))
                    || (!value.Equals("001")
                        && (!value.Equals("049"))
                        && (!value.Equals("033"))
                        && (!value.Equals("034"))
                        && (!value.Equals("039"))
                        && (!value.Equals("081"))))
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                // Each code sets a specific culture whose parent maps back to the same code, so
                // the getter returns what was set. Only the calling thread's UI culture changes.
                switch (value)
	            {
                    case "001":
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                        break;
                    case "049":
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                        break;
                    case "033":
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                        break;
                    case "034":
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                        break;
                    case "039":
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                        break;
                    case "081":
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                        break;
                }
            }
        }

        #region IUtility Members

        /// <summary>
        /// Sets the CRC32 to the specified start value.
        /// </summary>
        /// <param name="startValue">The start value.</param>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public void NewCrc32(uint startValue)
        {
            this.crcBuilder.NewCrc32(startValue);
        }

        /// <summary>
        /// Calculates the CRC32 from ASCII formated string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="length">Length of the data.</param>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public void CalculateCrc32FromAsciiString(string data, uint length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // The UTF-16 bytes are converted to ASCII, and characters outside ASCII become '?', so
            // different non-ASCII texts can give the same CRC.
            var temp1 = Encoding.Unicode.GetBytes(data);
            var temp2 = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, temp1);
            this.crcBuilder.CalcCrc32(temp2, (uint)temp2.Length);
        }

        /// <summary>
        /// Calculates the CRC32 from Unicode formated string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public void CalculateCrc32FromUnicodeString(string data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // UTF-16 little-endian uses two bytes per character, so "AB" feeds 41 00 42 00.
            var bytes = Encoding.Unicode.GetBytes(data);
            this.crcBuilder.CalcCrc32(bytes, (uint)bytes.Length);
        }

        /// <summary>
        /// Calculates the CRC32 from the given 32 bit signed integer.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public void CalculateCrc32FromInt(int data)
        {
            // BitConverter uses the machine byte order. On little-endian machines, 0x01020304
            // feeds 04 03 02 01.
            var bytes = BitConverter.GetBytes(data);
            this.crcBuilder.CalcCrc32(bytes, (uint)bytes.Length);
        }

        /// <summary>
        /// Calculates the CRC32 from the given 32 bit unsigned integer.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public void CalculateCrc32FromUInt(uint data)
        {
            var bytes = BitConverter.GetBytes(data);
            this.crcBuilder.CalcCrc32(bytes, (uint)bytes.Length);
        }

        /// <summary>
        /// Calculates the CRC32 from the given 16 bit unsigned integer.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public void CalculateCrc32FromUShort(ushort data)
        {
            // Feeds two bytes, so a ushort gives a different CRC than the same value passed as an
            // int.
            var bytes = BitConverter.GetBytes(data);
            this.crcBuilder.CalcCrc32(bytes, (uint)bytes.Length);
        }

        /// <summary>
        /// Calculates the CRC32 from byte array.
        /// </summary>
        /// <param name="data">array of bytes.</param>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public void CalculateCrc32FromBytes(byte[] data)
        {
            // A null array throws NullReferenceException here, not ArgumentNullException.
            this.crcBuilder.CalcCrc32(data, (uint)data.Length);
        }

        /// <summary>
        /// Gets the actual CRC32.
        /// </summary>
        /// <value>The actual CRC32.</value>
        /// <since version="1.0.4">
        /// This method has been added.
        /// </since>
        public uint ActualCrc32
        {
            get { return this.crcBuilder.ActualCrc32; }
        }

        /// <summary>
        /// Gets the special path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The path.</returns>
        public string GetSpecialPath(DataPath path)
        {
            // 260 characters is MAX_PATH, and the capacity is passed to the native call as the
            // buffer size.
            var fullPath = new StringBuilder(260);

            switch (path)
            {
                case DataPath.UserProfilePath:
                    NativeMethods.GetPublicDocumentsPath(false, fullPath, fullPath.Capacity);
                    break;

                case DataPath.CommonUserProfilePath:
                    NativeMethods.GetPublicDocumentsPath(true, fullPath, fullPath.Capacity);
                    break;

                default:
                    throw new ArgumentException("Invalid path request.", "path");
            }

            return fullPath.ToString();
        }

        /// <summary>
        /// Gets the UI adaption icon.
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        /// <param name="iconWidth">Width of the icon.</param>
        /// <param name="iconHeight">Height of the icon.</param>
        /// <returns>Icon.</returns>
        public System.Drawing.Icon GetIconUIAdaption(int resourceId, int iconWidth, int iconHeight)
        {
            return UIAdaptation.GetIcon(resourceId, iconWidth, iconHeight);
        }

        /// <summary>
        /// Gets the process main window.
        /// </summary>
        /// <value>The process main window.</value>
        public IWin32Window ProcessMainWindow
        {
            get
            {
                // The handle is zero when the process has no main window; the wrapper is returned
                // anyway.
                var currentWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                IWin32Window mainWindObj = new Win32Window(currentWindow);
                return mainWindObj;
            }
        }

        /// <summary>
        /// Get the ts flash access.
        /// </summary>
        /// <value>The ts flash access.</value>
        public ITsFlashAccess TsFlashAccess
        {
            get { return this.tsFlashAccess; }
        }

        #endregion

        #region IUtilityStorageAccess Members

        /// <summary>
        /// Open a new file or an existing file
        /// </summary>
        /// <param name="fileName">path to the file to be opened</param>
        /// <param name="openMode">the mode in which the file is opened</param>
        /// <param name="mode">access mode on the file</param>
        /// <returns>returns the file descriptor/ handle of the opened file</returns>
        public int Open(string fileName, int openMode, AccessMode mode)
        {
            return FileStorage.Open(fileName, openMode, mode);
        }

        /// <summary>
        /// Close the file with the given file handle
        /// </summary>
        /// <param name="handle">the file descriptor/ handle of the opened file</param>
        /// <returns>true if the file is closed sucessfully, else false</returns>
        public bool Close(int handle)
        {
            return FileStorage.Close(handle);
        }

        /// <summary>
        /// Get the length of the file
        /// </summary>
        /// <param name="handle">the file descriptor/ handle of the opened file</param>
        /// <returns>length of the file</returns>
        public long GetLength(int handle)
        {
            return FileStorage.GetLength(handle);
        }

        /// <summary>
        /// Read data from the connection
        /// </summary>
        /// <param name="handle">the file descriptor/ handle of the opened file</param>
        /// <param name="buffer"> the retrieved data</param>
        /// <param name="count">the number of bytes to be retrieved </param>
        /// <returns>length of the string retrieved</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public int Read(int handle, out string buffer, uint count)
        {
            return FileStorage.Read(handle, out buffer, count);
        }

        /// <summary>
        /// Determines whether this instance can access the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>
        /// <c>true</c> if this instance can access the specified file name; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAccess(string fileName, AccessMode mode)
        {
            return FileStorage.CanAccess(fileName, mode);
        }

        /// <summary>
        /// Determines whether the specified file name is storage file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        /// <c>true</c> if the specified file name is storage file; otherwise, <c>false</c>.
        /// </returns>
        public bool IsStorageFile(string fileName)
        {
            return FileStorage.IsStorageFile(fileName);
        }

        /// <summary>
        /// Opens the storage.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="parentStorage">The parent storage.</param>
        /// <param name="accessMode">The access mode.</param>
        /// <returns>The opened storage or null.</returns>
        public IStorage OpenStorage(string fileName, IStorage parentStorage, STGM accessMode)
        {
            return FileStorage.OpenStorage(fileName, parentStorage, accessMode);
        }

        #endregion
    }
}
