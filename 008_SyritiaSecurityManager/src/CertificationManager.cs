namespace Syritia.SecurityManager
{
  using System;
  using System.IO;
  using System.Runtime.InteropServices;
  using System.Text;
  using Syritia.UtlCLibServiceProvider;
  using CALL_CONDITION = PrmLib.CALL_CONDITION;
  using IMwtProjectSink = Syritia.TranslationManager.IMwtProjectSink;

  /// <summary>
  /// The access component for certified projects. A project is certified while its certification
  /// file "[project].cert" exists; the project's context menu certifies it or removes the certification.
  /// </summary>
  public class CertificationManager : IMwtProjectSink, IContextMenuExtension
  {
    /// <summary>
    /// The open project, or null.
    /// </summary>
    private string projectName;

    /// <summary>
    /// Gets a value indicating whether the open project is certified.
    /// </summary>
    public bool ProjectCertified { get; private set; }

    /// <summary>
    /// Determines whether a project is certified.
    /// </summary>
    /// <param name="projectName">The project's path.</param>
    /// <returns>true if the project is certified.</returns>
    public static bool IsProjectCertified(string projectName)
    {
      return File.Exists(Path.ChangeExtension(projectName, ".cert"));
    }

    /// <summary>
    /// Notes the opened project and whether it is certified.
    /// </summary>
    public int ProjectOpen(CALL_CONDITION callingCondition, string projectName)
    {
      this.projectName = projectName;
      this.ProjectCertified = CertificationManager.IsProjectCertified(projectName);
      return HRESULTs.S_OK;
    }

    /// <summary>
    /// Forgets the closed project.
    /// </summary>
    public int ProjectClose(CALL_CONDITION callingCondition)
    {
      this.projectName = null;
      this.ProjectCertified = false;
      return HRESULTs.S_OK;
    }

    /// <summary>
    /// Offers one entry for the open project: certify it, or remove its certification. The host
    /// frees the texts (CoTaskMem).
    /// </summary>
    public void GetEntries(object item, uint scope, ushort maxEntries, IntPtr[] contextMenuEntriesText, uint[] contextMenuEntriesStyle, out ushort fetchedContextMenuEntries)
    {
      fetchedContextMenuEntries = 0;
      if ((this.projectName != null) && (maxEntries > 0))
      {
        contextMenuEntriesText[0] = Marshal.StringToCoTaskMemUni(this.ProjectCertified ? "Remove certification" : "Certify project");
        contextMenuEntriesStyle[0] = 0;
        fetchedContextMenuEntries = 1;
      }
    }

    /// <summary>
    /// Certifies the open project or removes its certification, and tells the host.
    /// </summary>
    public void Click(object item, uint scope, uint index)
    {
      if ((this.projectName != null) && (index == 0))
      {
        string certificationFile = Path.ChangeExtension(this.projectName, ".cert");
        if (this.ProjectCertified)
        {
          File.Delete(certificationFile);
        }
        else
        {
          File.WriteAllText(certificationFile, string.Empty);
        }

        this.ProjectCertified = !this.ProjectCertified;
        AccessManagementEvent certificationEvent = this.ProjectCertified ? AccessManagementEvent.CME_ENABLE_CERTIFICATION : AccessManagementEvent.CME_DISABLE_CERTIFICATION;
        UtlCLibService.Instance.SetEvent((uint)certificationEvent, new StringBuilder(this.projectName));
      }
    }
  }
}
