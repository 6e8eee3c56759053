/*
 * Runs the modal driver configuration wizard. ShowView builds the dialog, loads every driver
 * assembly found under the PlcOnlineDriver folder in the application directory, and shows a
 * DeviceSelectionPage as the first page. The dialog's buttons call OnNext and OnPrevious, which
 * swap the displayed page control by following each page's NextPage and PreviousPage links.
 * AssemblyName, CurrentDriverSettings and NewDriverSettings are the state shared with the pages.
 * Callers set them before ShowView; the selection page reads the settings and writes back the
 * chosen driver name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using Syritia.PlcOnlineDriver;

namespace Syritia.VirtSafeOSManagerImpl
{
    class OnlineConfiguratorController : IOnlineConfiguratorController, IDisposable
    {
        #region Fields

        /// <summary>
        /// Created anew by each InitializeView call and released by Dispose.
        /// </summary>
        OnlineConfiguratorView onlineConfiguratorView;
        /// <summary>
        /// Page whose control is currently shown in the dialog; null until ShowView runs.
        /// </summary>
        IOnlineConfiguratorPage currentPage;

        private string assemblyName;
        private IDriverSettings driverSettings; 

        #endregion

        #region Constructor
        
        public OnlineConfiguratorController() :base()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false only when the first page's PageControl is not a UserControl, leaving
        /// nothing to show.
        /// </summary>
        private bool InitializeView()
        {
            bool result = false;

            onlineConfiguratorView = new OnlineConfiguratorView(this);

            // The folder must exist, because GetFiles throws for a missing directory and nothing
            // here catches that.
            string onlineDriverPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlcOnlineDriver");

            IList<IPlcOnlineDriver> plcOnlineDriverList = GetAllAvailablePlcOnlineDriver(onlineDriverPath);

            // Constructing the page already selects the initial driver, which reads the
            // controller's settings and sets AssemblyName.
            IOnlineConfiguratorPage deviceSelectionPage = new DeviceSelectionPage(this, plcOnlineDriverList);

            currentPage = deviceSelectionPage;

            UserControl deviceSelectionUserControl = deviceSelectionPage.PageControl as UserControl;

            if (deviceSelectionUserControl != null)
            {
                onlineConfiguratorView.Controls.Add(deviceSelectionUserControl);
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the dialog closes with DialogResult.OK, which the Next button
        /// carries after its first click has turned it into the Finish button. Cancel, closing the
        /// dialog or a failed setup all give false.
        /// </summary>
        public bool ShowView()
        {
            bool result = false;

            Application.EnableVisualStyles();

            if (InitializeView())
            {
                onlineConfiguratorView.ShowDialog();

                if (onlineConfiguratorView.DialogResult == DialogResult.OK)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Searches all subfolders for *.dll files, loads each one, and creates the type
        /// FindPlcOnlineDriverClass returns through its parameterless constructor. Files that
        /// cannot be loaded as assemblies (FileLoadException, BadImageFormatException) are skipped,
        /// while other exceptions propagate. A null or empty path returns an empty list.
        /// </summary>
        private static IList<IPlcOnlineDriver> GetAllAvailablePlcOnlineDriver(string onlineDriverPath)
        {
            IList<IPlcOnlineDriver> result = new List<IPlcOnlineDriver>();

            if (!String.IsNullOrEmpty(onlineDriverPath))
            {
                DirectoryInfo di = new DirectoryInfo(onlineDriverPath);

                //get all possible driver dll going below all subfolder
                FileInfo[] dllFileInfos = di.GetFiles("*.dll", SearchOption.AllDirectories);

                foreach (FileInfo dllFileInfo in dllFileInfos)
                {
                    IPlcOnlineDriver plcOnlineDriver = null;

                    try
                    {
                        Assembly currentAssembly = Assembly.LoadFrom(dllFileInfo.FullName);
                        if (currentAssembly != null)
                        {
                            Type currentPlcOnlineDriverType = VirtSafeOSManager.FindPlcOnlineDriverClass(currentAssembly);
                            if (currentPlcOnlineDriverType != null)
                            {
                                // A type that does not implement IPlcOnlineDriver gives null here
                                // and is left out.
                                plcOnlineDriver = Activator.CreateInstance(currentPlcOnlineDriverType) as IPlcOnlineDriver;
                                if (plcOnlineDriver != null)
                                {
                                    result.Add(plcOnlineDriver);
                                }
                            }
                            else
                            {
                                plcOnlineDriver = null;
                            }
                        }
                        else
                        {
                            plcOnlineDriver = null;
                        }
                    }
                    catch (FileLoadException)
                    {
                        //nothing to do
                    }
                    catch (BadImageFormatException)
                    {
                        //nothing to do
                    }
                }
            }
            return result;
        }

        #endregion

        #region IOnlineConfiguratorController Members

        /// <summary>
        /// When a next page exists, the shown control is removed and the next page's control is
        /// added. The dialog is closed instead when there is no next page, no current page, or a
        /// next page without a UserControl, which ends the wizard.
        /// </summary>
        public void OnNext()
        {
            if (currentPage != null)
            {
                if (currentPage.NextPage != null)
                {
                    UserControl currentPageControl = currentPage.PageControl as UserControl;
                    if (currentPageControl != null)
                    {
                        onlineConfiguratorView.Controls.Remove(currentPageControl);
                    }

                    currentPage = currentPage.NextPage;

                    UserControl newPageControl = currentPage.PageControl as UserControl;
                    if (newPageControl != null)
                    {
                        onlineConfiguratorView.Controls.Add(newPageControl);
                    }
                    else
                    {
                        onlineConfiguratorView.Close();
                    }
                }
                else
                {
                    onlineConfiguratorView.Close();
                }
            }
            else
            {
                onlineConfiguratorView.Close();
            }
        }

        /// <summary>
        /// Unlike OnNext, a missing PreviousPage leaves the dialog open and unchanged.
        /// </summary>
        public void OnPrevious()
        {
            if (currentPage != null)
            {
                if (currentPage.PreviousPage != null)
                {
                    UserControl currentPageControl = currentPage.PageControl as UserControl;
                    if (currentPageControl != null)
                    {
                        onlineConfiguratorView.Controls.Remove(currentPageControl);
                    }

                    currentPage = currentPage.PreviousPage;

                    UserControl newPageControl = currentPage.PageControl as UserControl;
                    if (newPageControl != null)
                    {
                        onlineConfiguratorView.Controls.Add(newPageControl);
                    }
                    else
                    {
                        onlineConfiguratorView.Close();
                    }
                }
            }
            else
            {
                onlineConfiguratorView.Close();
            }
        }

        public void OnCancel()
        {
            onlineConfiguratorView.Close();
        }

        public IOnlineConfiguratorPage CurrentOnlineConfiguratorPage
        {
            get
            {
                IOnlineConfiguratorPage result = null;

                if (currentPage != null)
                {
                    result = currentPage;
                }
                else
                {
                    result = null;
                }

                return result;
            }
        }

        public string AssemblyName
        {
            get
            {
                return assemblyName;
            }
            set
            {
                assemblyName = value;
            }
        }

        /// <summary>
        /// Applied settings; the selection page compares them with the chosen driver and copies
        /// them into NewDriverSettings when the same driver is picked.
        /// </summary>
        public IDriverSettings CurrentDriverSettings
        {
            get
            {
                return this.driverSettings;
            }
            set
            {
                this.driverSettings  =value;
            }
        }

        /// <summary>
        /// Settings being edited; the selection page clears and refills this object on every driver
        /// change.
        /// </summary>
        public IDriverSettings NewDriverSettings
        {
            get;set;
        }
        
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Disposing the dialog also disposes the page control currently held in its Controls.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && onlineConfiguratorView != null)
            {
                onlineConfiguratorView.Dispose();
            }
        }
    }
}
