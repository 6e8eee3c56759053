#define CODE_ANALYSIS

namespace Syritia.SecurityManager
{
  using System;
	using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Text;
	using Syritia.SecurityManager.Properties;
  using Syritia.Utilities;
	using Syritia.UtlCLibServiceProvider;
	using CALL_CONDITION = PrmLib.CALL_CONDITION;
  using IMwtNotifyAdvise = PrmLib.IMwtNotifyAdvise;
  using mwt_ComponentType = MULTIPROG.mwt_ComponentType;
  using mwt_ConnectMode = MULTIPROG.mwt_ConnectMode;
  using mwt_DisconnectMode = MULTIPROG.mwt_DisconnectMode;
  using mwt_LoadBehaviour = MULTIPROG.mwt_LoadBehaviour;
  using MWT_NOTIFICATION_PRIO = PrmLib.MWT_NOTIFICATION_PRIO;
  using HRESULT = Syritia.SecurityManager.HRESULTs;
  using IMwtProjectSink = Syritia.TranslationManager.IMwtProjectSink;

  /// <summary>
  /// Class representing an Addin in Multiprog.
  /// </summary>
  [ComVisible(true)]
  [ProgId("ST.SecurityManager.27s")]
  [Guid("1752114A-04C6-42f3-BE50-7A5F0CDF0C30")]
  [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mwt")]
  public class MwtAddIn : MULTIPROG.IMwtAddIn, IContextMenuExtension, IMwtProjectSink, ISecurityManager, IServiceProvider, IStatusBar
  {
    #region Fields

		/// <summary>
		/// The multiprog component management.
		/// </summary>
		private MULTIPROG.IComponentManagement componentManagement;

		/// <summary>
		/// The context menu extensions.
		/// </summary>
		private List<IContextMenuExtension> contextMenuExtensions;

		/// <summary>
		/// The the notification cookie mwt project sink
		/// </summary>
		private uint notificationCookieProjectSink;

    /// <summary>
    /// The list of access manager components
    /// </summary>
    private List<object> accessComponents;

    /// <summary>
    /// Contains the security configuration.
    /// </summary>
    private IniFile configurationFile;

		/// <summary>
		/// Specifies whether the verification was successful.
		/// </summary>
		private bool verified;

		#endregion

    #region IMwtAddIn Member

    /// <summary>
    /// Called when add-ins are loaded or after their parameters are changed.
    /// </summary>
    /// <param name="application">Pointer to the IComponentManagement interface to get a pointer 
    /// to another Add-Ins.</param>
    /// <param name="connectMode">Mode for calling this add-in.  When mwt_ConnectMode = mwt_CM_Load, 
    /// OnStartupComplete is not called and add-ins are not initialized completely.</param>
    /// <param name="addInId">The ID of the current add-in.</param>
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "1#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "2#")]
    public void OnConnection(object application, mwt_ConnectMode connectMode, int addInId)
    {
      // Setup happens in every connect mode. In load mode OnStartupComplete is not called, so the
      // project sink and the context menu are advised only in the other modes.
			componentManagement = application as MULTIPROG.IComponentManagement;
      contextMenuExtensions = new List<IContextMenuExtension>();

			// The static provider points at this instance until OnDisconnection clears it.
			UtlSecurityManager.ServiceProvider = this;

      string applicationDataPath = string.Format(
        CultureInfo.InvariantCulture,
        "{0}\\{1}",
        System.Windows.Forms.Application.StartupPath,
        "SecurityManager.ini");
      this.LoadConfiguration(applicationDataPath);
    }

    /// <summary>
    /// Called when add-ins are unloaded or deactivated.
    /// </summary>
    /// <param name="disconnectMode">Mode for calling this add-in.  When Mwt_DM_Disable this 
    /// Add-In is unloaded.  When Mwt_DM_Disable OnAddInsUpdate() is called also.</param>
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
    public void OnDisconnection(mwt_DisconnectMode disconnectMode)
    {
			// The project sink is unadvised only if a cookie was obtained. The context menu is
			// unadvised in both contexts that were advised.
			this.UnadviseMwtProjectSink();
			this.UnadviseContextMenuExtension();

			UtlSecurityManager.ServiceProvider = null;
		}

    /// <summary>
    /// Called from another add-in after loading or unloading 
    /// (if mwt_DisconnectMode = mwt_DM_Disable in OnDisconnection()). 
    /// This method is called always as last method of all add-ins.
    /// </summary>
    public void OnAddInsUpdate()
    {
    }

    /// <summary>
    /// Called after all add-ins are loaded completely.  Call IComponentManagement.Register here.
    /// </summary>
    public void OnStartupComplete()
    {
			// The project sink and the context menu hooks are registered only after every add-in
			// has loaded. The services they use are fetched from other components through
			// componentManagement.
			if (this.componentManagement != null)
      {
				this.AdviseMwtProjectSink();
				this.AdviseContextMenuExtension();
      }
    }

    /// <summary>
    /// Gets the name of the vendor of the add-in.
    /// </summary>
    /// <returns>The pointer to a string which contains the vendor of the add-in.</returns>
    public string GetVendor()
    {
			return "IxreNo";
    }

    /// <summary>
    /// Gets the version of the add-in.
    /// </summary>
    /// <returns>The pointer to a string which contains the version of the add-in.</returns>
    public string GetVersion()
    {
      return "1.0";
    }

    /// <summary>
    /// Gets the description of the add-in.
    /// </summary>
    /// <returns>The pointer to a string or NULL if not implemented by add-in.</returns>
    public string GetDescription()
    {
			return "Security Manager Add-In";
    }

    /// <summary>
    /// Gets the LoadBehavior of the add-in.
    /// </summary>
    /// <returns>Load behaviour of the add-in.</returns>
    public mwt_LoadBehaviour GetLoadBehaviour()
    {
			return mwt_LoadBehaviour.mwt_LB_LoadActive;
    }

    /// <summary>
    /// Called to determine whether this plugin is a project or IEC-tool specific add-in.
    /// If the plugin is not a project specific add-in this method is called after OnStartupComplete()
    /// </summary>
    /// <returns>The component type of the add-in.</returns>
    public mwt_ComponentType GetType()
    {
      return mwt_ComponentType.mwt_CT_Default;
    }

    #endregion

    #region Private Methods

    #region Load Access Component

    /// <summary>
    /// Loads an authorization component.
    /// </summary>
    /// <param name="assemblyName">Name of the assembly.</param>
    /// <param name="componentID">The project password manager package.</param>
    /// <returns>If successful an object of type IProjectPasswordManager.</returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private static IAuthorizationComponent LoadAuthorizationComponent(string assemblyName, string componentID)
    {
      IAuthorizationComponent authorizationComponent = null;
      try
      {
        Assembly assembly = null;
        // The assembly is loaded from the executable's folder under the name "<assemblyName>.dll".
        string filePath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
        filePath += "\\";
        filePath += assemblyName.ToString();
        filePath += ".dll";
        assembly = Assembly.LoadFrom(filePath);

        // A component is searched for only if the assembly carries a GuidAttribute equal to
        // componentID, compared without case. The first public, non-abstract type implementing the
        // interface is created, and it needs a public parameterless constructor.
        foreach (Object customAttribute in assembly.GetCustomAttributes(true))
        {
          GuidAttribute guidAttribute = customAttribute as GuidAttribute;
          if ((guidAttribute != null)
            && string.Compare(guidAttribute.Value, componentID, StringComparison.OrdinalIgnoreCase) == 0)
          {
            foreach (Type type in assembly.GetTypes())
            {
              if (type.IsPublic && !type.IsAbstract)
              {
                // The interface is matched by its full name, ignoring case, rather than by type
                // identity. This lets a type from a separately loaded assembly match even when the
                // interface type is not the same Type object.
                Type interfaceType = type.GetInterface("Syritia.SecurityManager.IAuthorizationComponent", true);
                if (interfaceType != null)
                {
                  object obj = Activator.CreateInstance(type);
                  authorizationComponent = obj as IAuthorizationComponent;
                  // This break only leaves the type loop. The attribute loop continues, but an
                  // assembly has at most one GuidAttribute.
                  break;
                }
              }
            }
          }
        }
      }
      catch (Exception)
      {
        authorizationComponent = null;
      }

      return authorizationComponent;
    }

    #endregion

    #region IntextMenuExtension

    /// <summary>
    /// Collects the context menu entries of all access components.
    /// </summary>
    /// <param name="item">The item the context menu is shown for.</param>
    /// <param name="scope">The scope of the context menu.</param>
    /// <param name="maxEntries">The maximum number of entries.</param>
    /// <param name="contextMenuEntriesText">Receives the texts of the entries.</param>
    /// <param name="contextMenuEntriesStyle">Receives the styles of the entries.</param>
    /// <param name="fetchedContextMenuEntries">Receives the number of fetched entries.</param>
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "1#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "2#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "3#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "4#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "5#")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public void GetEntries(
      object item,
      uint scope,
      ushort maxEntries,
      IntPtr[] contextMenuEntriesText,
      uint[] contextMenuEntriesStyle,
      out ushort fetchedContextMenuEntries)
    {
      fetchedContextMenuEntries = 0;

      if ((this.accessComponents != null) && (this.accessComponents.Count > 0))
      {
        string contextMenuExtensionInterface = typeof(IContextMenuExtension).Name;
        List<IntPtr> entriesText = new List<IntPtr>();
        List<uint> entriesStyle = new List<uint>();

        // The owner list is rebuilt on every call, so Click must refer to the most recent
        // GetEntries result.
        this.contextMenuExtensions.Clear();

        for (int index = 0; index < this.accessComponents.Count; index++)
        {
          Type type = this.accessComponents[index].GetType();
          if (type.GetInterface(contextMenuExtensionInterface) != null)
          {
            IContextMenuExtension contextMenuExtension = (IContextMenuExtension)this.accessComponents[index];
            // Each component gets its own scratch arrays sized to the remaining budget. Its
            // results are copied into the caller's arrays only after all components have been
            // asked.
            IntPtr[] componentEntriesText = new IntPtr[maxEntries];
            uint[] componentEntriesStyle = new uint[maxEntries];
            ushort componentFetchedEntries = 0;

            contextMenuExtension.GetEntries(item, scope, maxEntries, componentEntriesText, componentEntriesStyle, out componentFetchedEntries);
            // maxEntries is decremented for every accepted entry, so it is a budget shared across
            // components. Later components receive a smaller maxEntries, and once the budget
            // reaches zero their entries are dropped.
            for (ushort entry = 0; (entry < componentFetchedEntries) && (maxEntries > 0); entry++, maxEntries--)
            {
              // One owner is added for each entry, so contextMenuExtensions[i] is the component
              // that supplied entry i. Click depends on this index mapping.
              this.contextMenuExtensions.Add(contextMenuExtension);
              entriesStyle.Add(componentEntriesStyle[entry]);
              entriesText.Add(componentEntriesText[entry]);
            }
          }
        }

        if ((entriesText.Count > 0) && (entriesText.Count == entriesStyle.Count))
        {
          for (int entry = 0; entry < entriesText.Count; entry++)
          {
            // The caller's arrays must hold at least the original maxEntries items. The number
            // copied never exceeds that value.
            contextMenuEntriesText[entry] = entriesText[entry];
            contextMenuEntriesStyle[entry] = entriesStyle[entry];
          }

          fetchedContextMenuEntries = (ushort)entriesText.Count;
        }
      }
    }

    /// <summary>
    /// Forwards the click on a context menu entry to the component that supplied it.
    /// </summary>
    /// <param name="item">The item the context menu is shown for.</param>
    /// <param name="scope">The scope of the context menu.</param>
    /// <param name="index">The index of the clicked entry.</param>
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "2#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "1#")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
    public void Click(object item, uint scope, uint index)
    {
      // An index outside the last fetched entries is ignored. The owner gets the index within its
      // own entries, which GetEntries stored side by side.
      if (index < this.contextMenuExtensions.Count)
      {
        this.contextMenuExtensions[(int)index].Click(item, scope, index - (uint)this.contextMenuExtensions.IndexOf(this.contextMenuExtensions[(int)index]));
      }
    }

    /// <summary>
		/// Gets the <see cref="Syritia.SecurityManager.IExtendContextMenu"/>.
		/// </summary>
		/// <value>The <see cref="Syritia.SecurityManager.IExtendContextMenu"/>.</value>
		private IExtendContextMenu IExtendContextMenu
		{
			get
			{
				IExtendContextMenu icontextMenu = null;
				if (this.componentManagement != null)
				{
					object componentObject = null;
					// IEC-Tool
					Guid IEC_TOOL = new Guid(0xCAFE0100, 0x0108, 0x2706, 0x00, 0x40, 0x00, 0x80, 0xC7, 0xAC, 0x32, 0x98);
					// Service EXTCNTXT
					Guid EXTCNTXT = new Guid(0x2664D109, 0x3DA6, 0x11d3, 0xAD, 0x60, 0x00, 0xA0, 0xC9, 0xD6, 0x79, 0xC9);
          // The object is looked up again on every access, and the property returns null when the
          // service is not provided.
          this.componentManagement.GetComponentClsId(IEC_TOOL, ref EXTCNTXT, out componentObject);
					icontextMenu = componentObject as IExtendContextMenu;
				}

				return icontextMenu;
			}
		}

		/// <summary>
		/// Advises the extend context menu.
		/// </summary>
		private void AdviseContextMenuExtension()
		{
			IExtendContextMenu extendContextMenu = this.IExtendContextMenu;
			if (extendContextMenu != null)
			{
				// project explorer programmer device context (MWTCMT_PROGPEDITOR)
				extendContextMenu.Advice(1, (IContextMenuExtension)this);
				// ressource management programmer device context (MWTCMT_PROGPPOU)
				extendContextMenu.Advice(4, (IContextMenuExtension)this);
			}
		}

		/// <summary>
		/// Unadvises the extend context menu.
		/// </summary>
		private void UnadviseContextMenuExtension()
		{
			IExtendContextMenu extendContextMenu = this.IExtendContextMenu;
			if (extendContextMenu != null)
			{
				// project explorer programmer device context (MWTCMT_PROGPEDITOR)
				extendContextMenu.UnAdvice(1, (IContextMenuExtension)this);
				// ressource management programmer device context (MWTCMT_PROGPPOU)
				extendContextMenu.UnAdvice(4, (IContextMenuExtension)this);
			}
		}

		#endregion

		#region IMwtProjectSink
		/// <summary>
		/// Verifies the certification.
		/// </summary>
		/// <param name="callingCondition">The calling condition.</param>
		/// <param name="projectName">Name of the project.</param>
		/// <returns>
		///  Returns S_OK (0) if successful or S_FALSE (1) (then the project
		///  won’t be opened).
		/// </returns>
		[SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
		private int VerifyCertification(CALL_CONDITION callingCondition, string projectName)
		{
			int result = 1;

			// Only GUI calls can be refused here. Any other caller passes.
			if (callingCondition == CALL_CONDITION.CALLED_FROM_GUI)
			{
        if (this.configurationFile != null)
        {
          // A value of YES lets the project through immediately. Otherwise a certified project is
          // refused and a message box is shown. When no configuration file has been loaded, result
          // stays 1 and the open is refused without a message.
          string value = this.configurationFile.ReadValue("AccessManagement", "CertificationManagement");
          if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
          {
            result = 0;
          }
          else if (!CertificationManager.IsProjectCertified(projectName))
          {
            result = 0;
          }
          else
          {
            System.Windows.Forms.MessageBox.Show(
              Resource.IDS_CERTIFICATION_MANAGEMENT_ERR_OPEN_PROJECT,
              Resource.IDS_CERTIFICATION_MANAGEMENT_DLG_TITLE,
              System.Windows.Forms.MessageBoxButtons.OK,
              System.Windows.Forms.MessageBoxIcon.Exclamation,
              System.Windows.Forms.MessageBoxDefaultButton.Button1);
          }
        }
			}
			else
			{
				result = 0;
			}

			return result;
		}

		/// <summary>
		/// Verifies the access manager.
		/// </summary>
		/// <param name="callingCondition">The calling condition.</param>
		/// <param name="projectName">Name of the project.</param>
		/// <returns>
		///  Returns S_OK (0) if successful or S_FALSE (1) (then the project
		///  won’t be opened).
		/// </returns>
		private int VerifyAccessManager(CALL_CONDITION callingCondition, string projectName)
		{
			int result = 1;

			if (callingCondition == CALL_CONDITION.CALLED_FROM_GUI)
			{
        IUserManager userManager = GetService(typeof(IUserManager)) as IUserManager;
        if (userManager != null)
        {
          // A GUI open is refused here when a user manager is loaded and the project has a
          // password. Without a user manager, the check passes.
          if (ProjectPasswordManager.ProjectHasPassword(projectName))
          {
            result = 1;
          }
          else
          {
            result = 0;
          }
        }
        else
        {
          result = 0;
        }
			}
			else
			{
				result = 0;
			}

			return result;
		}

		/// <summary>
		/// Called when a project is opened.
		/// </summary>
		/// <param name="callingCondition">Contains information about the external condition which 
		/// set off this call.</param>
		/// <param name="projectName">Name of the project.</param>
		/// <returns>
		/// Returns S_OK (0) if successful or S_FALSE (1) (then the project
		///  won’t be opened).
		/// </returns>
		[SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
		public int ProjectOpen(CALL_CONDITION callingCondition, string projectName)
		{
			int result = 1;
			// Both checks must return 0 before any access component is asked. Calls that do not
			// come from the GUI pass both checks, so they only depend on the access components'
			// own answers.
			if ((this.VerifyCertification(callingCondition, projectName) == 0) && (this.VerifyAccessManager(callingCondition, projectName) == 0))
			{
				// With no access components loaded, the project is opened. The status bar is
				// updated either way.
				if ((this.accessComponents != null) && (this.accessComponents.Count > 0))
				{
					bool error = true;
					IMwtProjectSink mwtProjectSinkObject = null;
					string mwtProjectSinkInterface = typeof(IMwtProjectSink).Name;

					for (int index = 0; index < this.accessComponents.Count; index++)
					{
						Type type = this.accessComponents[index].GetType();
						if (type.GetInterface(mwtProjectSinkInterface) != null)
						{
							mwtProjectSinkObject = (IMwtProjectSink)this.accessComponents[index];
							if (mwtProjectSinkObject.ProjectOpen(callingCondition, projectName) != 0)
							{
								error = false;
							}
						}
					}

					// The open is refused if any component that implements IMwtProjectSink returns
					// non-zero. The open is allowed when no component implements the interface,
					// and also when the list is null or empty.
					if (error == true)
					{
						result = 0;
					}
				}
				else
				{
					result = 0;
				}

        this.SetStatusBarText();
			}

			return result;
		}

		/// <summary>
		/// Called when a project is closed.
		/// </summary>
		/// <param name="callingCondition">Contains information about the external condition which 
		/// set off this call.</param>
		/// <returns>
		/// Return 0 or 1 (is ignored in Multiprog)
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
		public int ProjectClose(CALL_CONDITION callingCondition)
		{
			int result = 0;

			if ((this.accessComponents != null) && (this.accessComponents.Count > 0))
			{
				IMwtProjectSink mwtProjectSinkObject = null;
				string mwtProjectSinkInterface = typeof(IMwtProjectSink).Name;

				for (int index = 0; index < this.accessComponents.Count; index++)
				{
					Type type = this.accessComponents[index].GetType();
					if (type.GetInterface(mwtProjectSinkInterface) != null)
					{
						mwtProjectSinkObject = (IMwtProjectSink)this.accessComponents[index];
						// Any sink returning non-zero makes the result 1. The host ignores the
						// value.
						if (mwtProjectSinkObject.ProjectClose(callingCondition) != 0)
						{
							result = 1;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the <see cref="PrmLib.IMwtNotifyAdvise"/>.
		/// </summary>
		/// <value>The <see cref="PrmLib.IMwtNotifyAdvise"/>.</value>
		private IMwtNotifyAdvise IMwtNotifyAdvise
		{
			get
			{
				IMwtNotifyAdvise notifyAdvise = null;
				if (this.componentManagement != null)
				{
					object componentObject = null;
					// IEC-Tool
					Guid IEC_TOOL = new Guid(0xCAFE0100, 0x0108, 0x2706, 0x00, 0x29, 0x00, 0x80, 0xC7, 0xAC, 0x32, 0x98);
					// Service MWTNOTFADV
					Guid MWTNOTFADV = new Guid(0x0220CAFE,0x0108,0x2706,0x00,0x41,0x00,0x80,0xC7,0xAC,0x32,0x98);
					this.componentManagement.GetComponentClsId(IEC_TOOL, ref MWTNOTFADV, out componentObject);
					notifyAdvise = componentObject as IMwtNotifyAdvise;
				}

				return notifyAdvise;
			}
		}

		/// <summary>
		/// Advises the mwt project sink.
		/// </summary>
		private void AdviseMwtProjectSink()
		{
			IMwtNotifyAdvise notifyAdvise = this.IMwtNotifyAdvise;
			if (notifyAdvise != null)
			{
				// Only project notifications are requested, for calls from both sources, so
				// ProjectOpen and ProjectClose also receive non-GUI calls.
				uint interestMask = (uint)PrmLib.MWT_NOTIFICATION_FLAGS.MWT_INTEREST_PROJECT;
				notifyAdvise.Advise(
					(IMwtProjectSink)this,
					interestMask,
					CALL_CONDITION.CALLED_FROM_BOTH,
					MWT_NOTIFICATION_PRIO.NOTIFYPRIO_LOW,
					out this.notificationCookieProjectSink);
			}
		}

		/// <summary>
		/// Unadvises the mwt project sink.
		/// </summary>
		private void UnadviseMwtProjectSink()
		{
			IMwtNotifyAdvise notifyAdvise = this.IMwtNotifyAdvise;
			// A cookie of 0 means no registration is active. It is reset after unadvising, so a
			// second call does nothing.
			if ((notifyAdvise != null) && (this.notificationCookieProjectSink != 0))
			{
				notifyAdvise.UnAdvise(this.notificationCookieProjectSink);
				this.notificationCookieProjectSink = 0;
			}
		}
		#endregion

    /// <summary>
    /// Verifies the Configuration.
    /// </summary>
    /// <returns>S_OK 0 if successful or S_FALSE 1 otherwise.</returns>
    public int VerifyConfiguration()
    {
      int result = HRESULT.E_FAIL;
      int active = 0;

      // When this application property reads exactly 1, verification succeeds without looking at
      // the managers. Any other value falls through to the manager checks.
      UtlCLibService.Instance.GetApplicationPropertyLong(1020000u, ref active);
      if (active == 1)
      {
        result = HRESULT.S_OK;
      }
      else
      {
        IUserManager userManager = GetService(typeof(IUserManager)) as IUserManager;
        IProjectPasswordManager projectPasswordManager = GetService(typeof(IProjectPasswordManager)) as IProjectPasswordManager;

        // Only one of the two managers may be present. If both are loaded, or neither, result
        // stays E_FAIL.
        if ((userManager != null) && (projectPasswordManager == null))
        {
          result = HRESULT.S_OK;
        }
        else if ((userManager == null) && (projectPasswordManager != null))
        {
          // A project password manager alone needs valid flags and an active PLC password manager.
          // If either check fails, verification fails.
          if (projectPasswordManager.VerifyFlags() != HRESULT.S_OK)
          {
            result = HRESULT.E_FAIL;
          }
          else if (!UtlCLibService.Instance.IsPlcPwdManActive())
          {
            result = HRESULT.E_FAIL;
          }
          else
          {
            result = HRESULT.S_OK;
          }
        }
      }

      if (result == HRESULT.S_OK)
      {
        this.verified = true;
      }

      return result;
    }

    /// <summary>
    /// LogOn.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="password">The password.</param>
    /// <returns>S_OK 0 if successful or S_FALSE 1 otherwise.</returns>
    public int LogOn(
      [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string userName,
      [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password)
    {
      int result = HRESULT.E_FAIL;

      // Without an access management component, the call returns E_FAIL instead of S_FALSE.
      IAccessManagement accessManagement = GetService(typeof(IAccessManagement)) as IAccessManagement;
      if (accessManagement != null)
      {
        result = accessManagement.LogOn(userName, password);
      }

      return result;
    }

    /// <summary>
    /// LogOff.
    /// </summary>
    /// <returns>S_OK 0 if successful or S_FALSE 1 otherwise.</returns>
    public int LogOff()
    {
      int result = HRESULT.E_FAIL;

      IAccessManagement accessManagement = GetService(typeof(IAccessManagement)) as IAccessManagement;
      if (accessManagement != null)
      {
        result = accessManagement.LogOff();
      }

      return result;
    }

    /// <summary>
    /// Gets the name of the current user.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <returns>S_OK 0 if successful or an errorcode otherwise.</returns>
    public int GetCurrentUserName(
      [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] out string userName)
    {
      // E_NOTIMPL
      int result = unchecked((int)0x80004001);
      // userName is always assigned, so callers get an empty string when there is no access
      // management.
      userName = string.Empty;

      IAccessManagement accessManagement = GetService(typeof(IAccessManagement)) as IAccessManagement;
      if (accessManagement != null)
      {
        userName = accessManagement.CurrentUserName;
        result = HRESULT.S_OK;
      }

      return result;
    }

    /// <summary>
    /// Gets the current access level.
    /// </summary>
    /// <param name="accessLevel">The current access level.</param>
    /// <returns>S_OK 0 if successful or S_FALSE 1 otherwise.</returns>
    public int GetCurrentAccessLevel(
      out AccessLevel accessLevel)
    {
      int result = HRESULT.E_FAIL;

      accessLevel = AccessLevel.NoAccessLevel;

      // verified is set only by a successful VerifyConfiguration. It is cleared each time a
      // configuration file is loaded, so a reload requires a new verification.
      if (this.verified)
      {
				bool projectCertified = false;
				// Only the first CertificationManager in the list is used. The type match is
				// exact, so subclasses are not found here.
				for (int index = 0; (this.accessComponents != null) && (index < this.accessComponents.Count); index++)
				{
					if (this.accessComponents[index].GetType() == typeof(CertificationManager))
					{
						projectCertified = ((CertificationManager)this.accessComponents[index]).ProjectCertified;
						break;
					}
				}

				// A certified project always reports DevelopmentLevel without asking access
				// management. Otherwise the level comes from access management, and the call fails
				// with NoAccessLevel when there is none.
				if (projectCertified == false)
        {
					IAccessManagement accessManagement = GetService(typeof(IAccessManagement)) as IAccessManagement;
					if (accessManagement != null)
					{
						accessLevel = accessManagement.CurrentAccessLevel;
						result = HRESULT.S_OK;
					}
				}
				else
				{
					accessLevel = AccessLevel.DevelopmentLevel;
					result = HRESULT.S_OK;
				}
      }

      return result;
    }

    /// <summary>
    /// Gets the authorization for a IAuthorizationComponentActivity.
    /// </summary>
    /// <param name="activity">The IAuthorizationComponentActivity.</param>
    /// <param name="authorization">One of the IAuthorizationComponentAuthorization values that indicates the authorization for the activity.</param>
    public void GetAuthorization(
      RequestedActivity activity,
      out Authorization authorization)
    {
      // This is the answer when the configuration has not been verified or there are no
      // components.
      authorization = Authorization.Precedence;

      if (this.verified)
      {
        if ((this.accessComponents != null) && (this.accessComponents.Count > 0))
        {
          int numberOfAllow = 0;
          int numberOfInhibitOrAbsence = 0;

          IAuthorizationManager authorizationManager = null;
          string authorizationManagerInterface = typeof(IAuthorizationManager).Name;

          for (int index = 0; index < this.accessComponents.Count; index++)
          {
            Type type = this.accessComponents[index].GetType();
            if (type.GetInterface(authorizationManagerInterface) != null)
            {
              authorizationManager = (IAuthorizationManager)this.accessComponents[index];
              
              // Precedence and any value not listed are counted the same as Inhibit, so only an
              // explicit Allow counts in favour.
              switch (authorizationManager.GetAuthorization(activity))
              {
                case Authorization.Inhibit:
                  numberOfInhibitOrAbsence++;
                  break;
                case Authorization.Allow:
                  numberOfAllow++;
                  break;
                case Authorization.Precedence:
                  numberOfInhibitOrAbsence++;
                  break;
                default:
                  numberOfInhibitOrAbsence++;
                  break;
              }
            }
          }

          // Allow is granted only when at least one manager allows and none answers anything else.
          // One Inhibit, Precedence or unknown value keeps the result at Precedence. If there are
          // no managers, both counts are zero and the result stays Precedence.
          if ((numberOfAllow > 0) && (numberOfInhibitOrAbsence == 0))
          {
            authorization = Authorization.Allow;
          }
        }
      }
    }

    /// <summary>
    /// Loads the authorizationconfiguration.
    /// </summary>
    /// <param name="configurationFileName">Name of the configuration file.</param>
    /// <returns>S_OK 0 if successful or S_FALSE 1 otherwise.</returns>
    public int LoadAuthorizationConfiguration(
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string configurationFileName)
    {
      int result = HRESULT.S_FALSE;
      // The name is taken relative to the startup folder, the same folder used for the default
      // configuration in OnConnection.
      string applicationDataPath = string.Format(
          CultureInfo.InvariantCulture,
          "{0}\\{1}",
          System.Windows.Forms.Application.StartupPath,
          configurationFileName);
      if (this.LoadConfiguration(applicationDataPath))
      {
        result = HRESULT.S_OK;
      }

      return result;
    }

    #endregion

    #region New interface method implementations

    #region ISecurityManager

    /// <summary>
    /// Determines whether the project password manager is active.
    /// </summary>
    /// <param name="isPrjPwdManActive">true if the project password manager is active.</param>
    /// <returns>S_OK 0 if successful or S_FALSE 1 otherwise.</returns>
    public int IsProjectPasswordManagerActive(
      out bool isPrjPwdManActive)
    {
      int result = HRESULT.S_FALSE;

      // The configuration is verified on every call, which also sets verified when it succeeds. On
      // failure, the out value is false and S_FALSE is returned.
      if (this.VerifyConfiguration() == HRESULT.S_OK)
      {
        IProjectPasswordManager projectPasswordManager = GetService(typeof(IProjectPasswordManager)) as IProjectPasswordManager;
        if (projectPasswordManager != null)
        {
          isPrjPwdManActive = true;
        }
        else
        {
          isPrjPwdManActive = false;
        }
        result = HRESULT.S_OK;
      }
      else
      {
        isPrjPwdManActive = false;
        result = HRESULT.S_FALSE;
      }

      return result;
    }
    #endregion

    #region IServiceProvider

    /// <summary>
    /// Gets a service interface.
    /// </summary>
    /// <param name="interfaceType">The service as interface.</param>
    /// <returns>An object of the type service that you are interested in.</returns>
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
    public object GetService(
      Type interfaceType)
    {
      object serviceObject = null;

			// These two services are answered by the add-in itself, even before any configuration
			// is loaded.
			if ((string.Compare(interfaceType.Name, "IStatusBar", StringComparison.Ordinal) == 0)
				|| (string.Compare(interfaceType.Name, "ISecurityManager", StringComparison.Ordinal) == 0))
      {
        serviceObject = this;
      }
      else if (this.accessComponents != null)
      {
        for (int index = 0; index < this.accessComponents.Count; index++)
        {
					Type type = this.accessComponents[index].GetType();
          // The service is matched by the interface's simple name, not the full name. The first
          // component whose type implements an interface of that name is returned, so the order in
          // which LoadConfiguration adds components decides ties.
          if (type.GetInterface(interfaceType.Name) != null)
          {
            serviceObject = this.accessComponents[index];
            break;
          }
        }
      }

      return serviceObject;
    }
    #endregion

    #region IStatusBar

    /// <summary>
    /// Set the message on the MULTIPROG status bar.
    /// </summary>
    public void SetStatusBarText()
    {
      List<string> statusBarText = new List<string>();
      if (this.accessComponents != null)
      {
        for (int index = 0; index < this.accessComponents.Count; index++)
        {
					Type type = this.accessComponents[index].GetType();
					if (type.GetInterface("IStatusBarText") != null)
          {
						IStatusBarText statusBarComponent = (IStatusBarText)this.accessComponents[index];
						string statusText = statusBarComponent.StatusBarText;
            // Components that return no text are skipped, so they produce no empty separator. For
            // example, "A", "" and "B" give "A - B".
            if (!string.IsNullOrEmpty(statusText))
            {
              statusBarText.Add(statusText);
            }
          }
        }
      }

      string text = string.Empty;
      for (int index = 0; index < statusBarText.Count; index++)
      {
        text += statusBarText[index];
        if (index + 1 < statusBarText.Count)
        {
          text += " - ";
        }
      }

      // The status bar is always written, so an empty list clears it.
      UtlCLibService.Instance.SetStatusBarText(new StringBuilder(text));
    }

    #endregion

    #endregion

    #region Private members

    #region Load configuration
    /// <summary>
    /// Loads the configuration.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <returns>true if successful; false otherwise.</returns>
    private bool LoadConfiguration(
      string fileName)
    {
      bool result = false;
      // If the file is missing, nothing changes. The previous components, configuration and
      // verified flag stay as they were, and false is returned.
      if (File.Exists(fileName))
      {
        this.verified = false;
        // The component list is replaced, not merged, on each load. GetService searches it in this
        // order: user manager, project password manager, then certification manager.
        this.accessComponents = new List<object>();

        this.configurationFile = new IniFile(fileName);

        string value = this.configurationFile.ReadValue("AccessManagement", "UserPasswordManagement");
        // Each section is enabled only by a value equal to YES, ignoring case. Any other value, or
        // an empty one, disables it.
        if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
        {
          IAuthorizationComponent authorizationComponent = null;

          value = this.configurationFile.ReadValue("UserManager", "AuthorizationComponent");
          if (!string.IsNullOrEmpty(value))
          {
            string id = this.configurationFile.ReadValue("UserManager", "AuthorizationComponentID");
            // A component that fails to load is left out without an error, and the load still
            // reports success.
            authorizationComponent = LoadAuthorizationComponent(value, id);
            if (authorizationComponent != null)
            {
              this.accessComponents.Add(new UserManager(authorizationComponent));
            }
          }
        }

        value = this.configurationFile.ReadValue("AccessManagement", "ProjectPasswordManagement");
        if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
        {
          IAuthorizationComponent authorizationComponent = null;

          value = this.configurationFile.ReadValue("ProjectPasswordManager", "AuthorizationComponent");
          if (!string.IsNullOrEmpty(value))
          {
            string id = this.configurationFile.ReadValue("ProjectPasswordManager", "AuthorizationComponentID");
            authorizationComponent = LoadAuthorizationComponent(value, id);
            if (authorizationComponent != null)
            {
              // Each level flag is added only when its key is YES. With none set, the manager is
              // created with NoAccess.
              AccessFlags accessFlags = AccessFlags.NoAccess;
              value = this.configurationFile.ReadValue("ProjectPasswordManager", "DevelopmentLevel");
              if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
              {
                accessFlags |= AccessFlags.DevelopmentLevelActive;
              }

              value = this.configurationFile.ReadValue("ProjectPasswordManager", "CommissioningLevel");
              if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
              {
                accessFlags |= AccessFlags.CommissioningLevelActive;
              }

              value = this.configurationFile.ReadValue("ProjectPasswordManager", "MaintenanceLevel");
              if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
              {
                accessFlags |= AccessFlags.MaintenanceLevelActive;
              }

              value = this.configurationFile.ReadValue("ProjectPasswordManager", "MaintenanceHasPassword");
              if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
              {
                accessFlags |= AccessFlags.MaintenanceLevelHasPwd;
              }

              this.accessComponents.Add(new ProjectPasswordManager(authorizationComponent, accessFlags));
            }
          }
        }

				value = this.configurationFile.ReadValue("AccessManagement", "CertificationManagement");
				if (string.Compare(value, "YES", StringComparison.OrdinalIgnoreCase) == 0)
				{
					// The certification manager needs no external assembly and is always created
					// when enabled.
					this.accessComponents.Add(new CertificationManager());
				}

				result = true;
      }

      return result;
    }
    #endregion

    #endregion Private members
  }
}
