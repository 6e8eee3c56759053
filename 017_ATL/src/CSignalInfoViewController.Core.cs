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
    // Devices are numbered as they are first met, so a device that stands in several categories
    // sorts as one device group.
    Dictionary<string, int> zDevices = new Dictionary<string, int> ( ) ;
    // The category and group arrays keep their element count 8 bytes after their start, like the
    // parameter array that GetGroupParameterCount reads.
    uint ulCategories = (uint)( *(int*)( (nint)pzData + 12 ) ) ;
    for ( uint c = 0; c < ulCategories; c++ )
	{
      CSICategory* pzCategory = Module1.GetCategoryAt ( pzData, c ) ;
      string strCategory = text ( pzCategory, 4 ) ;
      uint ulGroups = (uint)( *(int*)( (nint)pzCategory + 32 ) ) ;
      for ( uint g = 0; g < ulGroups; g++ )
	  {
        CSIGroup* pzGroup = Module1.GetGroupAt ( pzCategory, g ) ;
        string strDevice = text ( pzGroup, 28 ) ;
        int iDevice ;
        if ( !zDevices.TryGetValue ( strDevice, out iDevice ) )
		{
          zDevices [ strDevice ] = iDevice = zDevices.Count + 1 ;
		}
        for ( uint p = 0; p < Module1.GetGroupParameterCount ( pzGroup ); p++ )
		{
          CSIParameter* pzParameter = Module1.GetParameterAt ( pzGroup, p ) ;
          // The category is the signal type (its position, from 1, sorts the groups; its name is
          // their caption), the group the device. The data holds no description and no
          // safe/standard mark.
          zSignals.Add ( new SignalInfo { Id = text ( pzParameter, 20 ), Name = text ( pzParameter, 8 ), Description = "", Value = text ( pzParameter, 16 ), SignalType = (SignalInfoType)( c + 1 ), SignalTypeName = strCategory, DevicePosition = iDevice, DeviceName = strDevice, SafeStandardName = "" } ) ;
		}
	  }
	}
    m_zSignalViewModel = zSignals ;
  }

  // The text of the CString at the given offset (those the accessors GetCategoryName,
  // GetGroupName, GetParameterName and GetParameterId read, and the value at the offset
  // SetParameterValue writes): a CString is one pointer to its characters, the pointer that the
  // native GetStringChars returns, read here so that the view is filled without a native call.
  private static unsafe string text ( void* pzObject, int iOffset )
  {
    sbyte* pszText = (sbyte*)*(int*)( (nint)pzObject + iOffset ) ;
    return pszText == null ? "" : new string ( pszText ) ;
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
