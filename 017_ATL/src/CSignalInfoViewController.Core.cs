using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Syritia.SecurityManager;
using Syritia.UtlCLibServiceProvider;
using SignalInfoView;

// The other half of CSignalInfoViewController: it reads the parameters of the add-in's signal data,
// shows them in the signal info view and writes the edited values back.
partial class CSignalInfoViewController
{
  private unsafe CSignalInfoViewController ( CSIData* pzData )
  {
    m_pzData = pzData ;
    m_zChangedSignalValues = new Dictionary<string, string> ( ) ;
    List<SignalInfo> zSignals = new List<SignalInfo> ( ) ;
    // The category and group arrays keep their element count 8 bytes after their start, like the
    // parameter array that GetGroupParameterCount reads.
    uint ulCategories = (uint)( *(int*)( (nint)pzData + 12 ) ) ;
    for ( uint c = 0; c < ulCategories; c++ )
	{
      CSICategory* pzCategory = Module1.GetCategoryAt ( pzData, c ) ;
      uint ulGroups = (uint)( *(int*)( (nint)pzCategory + 32 ) ) ;
      for ( uint g = 0; g < ulGroups; g++ )
	  {
        CSIGroup* pzGroup = Module1.GetGroupAt ( pzCategory, g ) ;
        for ( uint p = 0; p < Module1.GetGroupParameterCount ( pzGroup ); p++ )
		{
          CSIParameter* pzParameter = Module1.GetParameterAt ( pzGroup, p ) ;
          zSignals.Add ( new SignalInfo { Id = new string ( Module1.GetParameterId ( pzParameter ) ), Name = new string ( Module1.GetParameterName ( pzParameter ) ), DeviceName = new string ( Module1.GetGroupName ( pzGroup ) ) } ) ;
		}
	  }
	}
    m_zSignalViewModel = zSignals ;
  }

  private unsafe void displayViewCore ( int activeSignalNamePointer )
  {
    m_zActualView = SignalInfoViewFactory.CreateView ( ) ;
    m_zActualView.ListChanged += this.signalListChanged ;
    m_zActualView.Initialize ( m_zSignalViewModel, Application.ProductVersion, activeSignalNamePointer == 0 ? null : new string ( (sbyte*)activeSignalNamePointer ) ) ;
    m_zActualView.IsReadOnly = !canChangeSignalInfo ( ) ;
    if ( m_zActualView.Show ( ) == DialogResult.OK )
	{
      updateChanges ( ) ;
	}
    m_zActualView = null ;
  }

  // Writes the recorded edits into the signal data and forgets them.
  private unsafe void updateChanges ( )
  {
    foreach ( KeyValuePair<string, string> zChange in m_zChangedSignalValues )
	{
      System.IntPtr pszName = Marshal.StringToHGlobalAnsi ( zChange.Key ) ;
      System.IntPtr pszValue = Marshal.StringToHGlobalAnsi ( zChange.Value ) ;
      Module1.SetSignalInfo ( m_pzData, (sbyte*)pszName, (sbyte*)pszValue ) ;
      Marshal.FreeHGlobal ( pszName ) ;
      Marshal.FreeHGlobal ( pszValue ) ;
	}
    m_zChangedSignalValues.Clear ( ) ;
  }

  // The signal values may be edited only when the security manager grants it.
  private static bool canChangeSignalInfo ( )
  {
    ISecurityManager zSecurityManager = UtlSecurityManager.ServiceProvider == null ? null : UtlSecurityManager.ServiceProvider.GetService ( typeof ( ISecurityManager ) ) as ISecurityManager ;
    Authorization eAccess = Authorization.Undefined ;
    if ( zSecurityManager != null )
	{
      zSecurityManager.GetAuthorization ( RequestedActivity.WriteSignalVariable, out eAccess ) ;
	}
    return eAccess == Authorization.Granted ;
  }
}
