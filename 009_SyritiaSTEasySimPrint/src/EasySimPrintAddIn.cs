namespace Syritia.ST.EasySimPrint
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Syritia.Components;
    using Syritia.ST.AFIntegration;
    using Syritia.Utilities;
    using MULTIPROG;
    using PrmLib;
    using mwt = MULTIPROG.mwt_ComponentType;
    using ncc = PrmLib.CALL_CONDITION;
    using nmp = PrmLib.MWT_NOTIFICATION_PRIO;

    /// <summary>
    ///     EasySim MwtAddIn implementation class.
    /// </summary>
    [Guid("1DEF5252-0BE2-4352-B29F-6A0C62247A79")]
    [ProgId("ST.EasySimPrint.29s")]
    [ComVisible(true)]
    public class EasySimPrintAddIn : IMwtAddIn, IPrtPrint, IMwtProjectSink
    {
        private EasySimPrintManager printManager = new EasySimPrintManager();
        /// <summary>
        ///     The path of the open project.
        /// </summary>
        private static string projectPath;

        private static IComponentManagement legacyComponentManagement;

        private static uint notifyAdviseCookie;

        internal static TService GetService<TService>()
            where TService : class
        {
            return AFHost.GetService(typeof(TService)) as TService;
        }

        internal static TService GetLegacyService<TService, TClass>()
            where TService : class
            where TClass : class
        {
            // Both service and class types must carry a GuidAttribute; otherwise obj stays null
            // and the method throws instead of returning null.
            object obj = null;
            var serviceGuid = Attribute.GetCustomAttribute(typeof(TService), typeof(GuidAttribute)) as GuidAttribute;
            var classGuid = Attribute.GetCustomAttribute(typeof(TClass), typeof(GuidAttribute)) as GuidAttribute;
            if (serviceGuid != null && classGuid != null)
            {
                var castSAGuid = new Guid(serviceGuid.Value);
                var castCLSID = new Guid(classGuid.Value);
                legacyComponentManagement.GetComponentClsId(castCLSID, ref castSAGuid, out obj);
            }

            var service = obj as TService;
            if (service == null)
            {
                throw new ServiceNotFoundException("Could not find legacy COM service '" + typeof(TService).Name + "'.");
            }

            return service;
        }

        /// <summary>
        ///     Returns the MwtAddIn's load behaviour.
        /// </summary>
        /// <returns>The load behaviour; load at startup.</returns>
        public mwt_LoadBehaviour GetLoadBehaviour()
        {
            return mwt_LoadBehaviour.mwt_lb_LoadAtStartUp;
        }

        /// <summary>
        ///     Returns the type of the MwtAddIn.
        ///     In EasySimPrint this method returns mwt_CONTROLLER_COMPONENT.
        /// </summary>
        /// <returns>The type of the component; mwt_CONTROLLER_COMPONENT.</returns>
        public mwt GetType()
        {
            return mwt.mwt_CONTROLLER_COMPONENT;
        }

        /// <summary>
        ///     Returns the vendor.
        /// </summary>
        /// <returns>Vendor of the MwtAddIn.</returns>
        public string GetVendor()
        {
            return Resources.MwtAddInVendor;
        }

        /// <summary>
        ///     Returns the description.
        /// </summary>
        /// <returns>Description of the MwtAddIn.</returns>
        public string GetDescription()
        {
            return Resources.MwtAddInDescription;
        }

        /// <summary>
        ///     Returns the version as a string.
        /// </summary>
        /// <returns>The version of the MwtAddIn.</returns>
        public string GetVersion()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = executingAssembly.GetName();
            return assemblyName.Version.ToString(2);
        }

        /// <summary>
        ///     Called by M32 when MwtAddIns have been updated.
        /// </summary>
        public void OnAddInsUpdate()
        {
        }

        /// <summary>
        ///     Called by M32 on connection of an MwtAddIn.
        /// </summary>
        /// <param name="pApplication">The interface to the M32 Component Management.</param>
        /// <param name="ConnectMode">The connect mode is not used for EasySim.Print. It is ignored.</param>
        /// <param name="lAddInId">The Id of EasySimPrint assigned by M32. It is not used in EasySim.Print.</param>
        public void OnConnection(object pApplication, mwt_ConnectMode ConnectMode, int lAddInId)
        {
            // Must be set before any GetLegacyService call, which dereferences this field.
            legacyComponentManagement = pApplication as IComponentManagement;
            // GetLegacyService throws rather than returning null, so failing to find the notify
            // service aborts the connection.
            IMwtNotifyAdvise notifyAdvise = GetLegacyService<IMwtNotifyAdvise, PrmNotifyManagerClass>();
            if (notifyAdvise != null)
            {
                // The cookie is static and is needed later to unsubscribe in OnDisconnection.
                notifyAdvise.Advise(this, 1u, ncc.methodOfActiveProject, nmp.nmpNormal, out notifyAdviseCookie);
            }
        }

        /// <summary>
        ///     Called by M32 on disconnection of an MwtAddIn.
        /// </summary>
        /// <param name="DisconnectMode">The disconnect mode is not used for EasySim.Print. It is ignored.</param>
        public void OnDisconnection(mwt_DisconnectMode DisconnectMode)
        {
            IMwtNotifyAdvise notifyAdvise = GetLegacyService<IMwtNotifyAdvise, PrmNotifyManagerClass>();
            if (notifyAdvise != null)
            {
                notifyAdvise.UnAdvise(notifyAdviseCookie);
            }
        }

        /// <summary>
        ///     Called by M32 when startup has completed.
        /// </summary>
        public void OnStartupComplete()
        {
        }

        /// <summary>
        ///     Returns name displayed in MULTIPROG/Properties/Printer page.
        /// </summary>
        /// <param name="printName">Name to be displayed.</param>
        public void GetPrintName([MarshalAs(UnmanagedType.LPWStr)]out string printName)
        {
            printName = Resources.PrintName;
        }

        /// <summary>
        ///     Begins printing.
        /// </summary>
        /// <param name="printHandle">
        ///     Handle to the project as UI element in M32 Environment.
        /// </param>
        public void BeginPrinting(IntPtr printHandle)
        {
            // projectPath is only set by ProjectOpen, so printing before a project is opened or
            // after it is closed is rejected.
            if (string.IsNullOrEmpty(projectPath))
            {
                throw new InvalidOperationException("Starting printing is not possible without project.");
            }

            try
            {
                IUtility utility = GetService<IUtility>();
                // Saving first makes the autosave file on disk reflect the current simulation
                // state before it is read.
                utility.Simulation.SaveProject();
                // projectPath is the project file path without extension, so the autosave file
                // lies in a folder named after the project.
                string sourceDataFile = Path.Combine(projectPath, "EasySimAutosave.xml");
                EasySimData data;
                if (File.Exists(sourceDataFile))
                {
                    data = new EasySimData(sourceDataFile);
                }
                else
                {
                    // With no autosave file an empty data set is printed, which yields the no-data
                    // notice.
                    data = new EasySimData();
                }

                using (Graphics graphics = Graphics.FromHdc(printHandle))
                {
                    this.printManager.BeginPrinting(data, graphics);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///     Called by M32 once per page to print the specified rectangle of the window.
        ///     The rectangle is relative to (0, 0), which is the top left of the printable
        ///     area of the page.
        /// </summary>
        /// <param name="printHandle">
        ///     Handle to the project as UI element in M32 Environment.
        /// </param>
        /// <param name="rectangle">
        ///     Input/Output parameter. On input, this structure contains the specified
        ///     rectangle expressed in physical units. On completion of the print step,
        ///     this structure contains the updated expose rectangle for the next page, if any.
        /// </param>
        /// <param name="continueWithPrinting">
        ///     Output parameter. True if printing should continue; otherwise, false.
        /// </param>
        public void PrintOnePage(IntPtr printHandle, ref PrintRectangle rectangle, out int continueWithPrinting)
        {
            bool shouldContinue = false;
            // PrintRectangle stores edges, while Rectangle stores size, so width and height are
            // derived here, e.g. Left 10, Right 110 gives Width 100.
            Rectangle exposeArea = new Rectangle(rectangle.Left, rectangle.Top, rectangle.Right - rectangle.Left, rectangle.Bottom - rectangle.Top);
            try
            {
                using (Graphics graphics = Graphics.FromHdc(printHandle))
                {
                    this.printManager.PrintOnePage(graphics, ref exposeArea, out shouldContinue);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Written back in finally so the caller gets the updated area and flag even when
                // printing throws.
                rectangle.Left = exposeArea.Left;
                rectangle.Top = exposeArea.Top;
                rectangle.Right = exposeArea.Right;
                rectangle.Bottom = exposeArea.Bottom;

                continueWithPrinting = shouldContinue ? 1 : 0;
            }
        }

        /// <summary>
        ///     Called by M32 when a project is opened.
        /// </summary>
        /// <param name="callingCondition">Calling condition.</param>
        /// <param name="projectName">Name of the opened project.</param>
        public void ProjectOpen(ncc callingCondition, string projectName)
        {
            // For a project file C:\p\Plant.mwt this yields C:\p\Plant.
            projectPath = Path.Combine(Path.GetDirectoryName(projectName), Path.GetFileNameWithoutExtension(projectName));
        }

        /// <summary>
        ///     Called by M32 when a project is closed.
        /// </summary>
        /// <param name="callingCondition">Calling condition.</param>
        public void ProjectClose(ncc callingCondition)
        {
            projectPath = null;
        }
    }
}
