/*
 * Shows a signal info view over native signal data, one instance at a time, through a static
 * controller that exists only while the view is open. DisplayView creates the controller, runs it
 * and then disposes it and clears the static field. OnUserRightsChanged reaches that live
 * controller to apply edits and refresh the view's read-only state. Disposal frees the natively
 * owned signal map.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime;

using Syritia.UtlCLibServiceProvider;
using Syncfusion.Windows.Forms.Grid;

using PrmLib;

using SignalInfoView;

using System.ComponentModel.Design;

partial class CSignalInfoViewController : IDisposable
{
  public unsafe static void DisplayView ( CSIData* pzData, int activeSignalNamePointer )
  {
    // A second call while a view is already showing does nothing, because the field is still set.
    if ( g_zController == null )
	{
      using ( g_zController = new CSignalInfoViewController ( pzData ) )
	  {
        g_zController.displayViewCore ( activeSignalNamePointer );
	  }
      // The field is reset after disposal so that later rights changes find no controller and a
      // new view can be opened.
      g_zController = null ;
	}
  }

  /// <summary>
  /// This is non-null only while displayViewCore runs, so it is the shared link between the open
  /// view and OnUserRightsChanged.
  /// </summary>
  private static CSignalInfoViewController g_zController ;

  private ISignalInfoView m_zActualView ;
  private unsafe std.StringMap* m_pzSignals ;
  private IEnumerable<SignalInfo> m_zSignalViewModel ;
  private unsafe CSIData* m_pzData ;

  //this member holds the signals whose values are edited in the signal info view
  private Dictionary<string, string> m_zChangedSignalValues ;

  /// <summary>
  /// Both branches do the same release, so finalizer and explicit disposal free the native map the
  /// same way.
  /// </summary>
  protected virtual void Dispose ( bool bClosing )
  {
    if ( bClosing )
	{
      //managed code
	  unsafe
	  {
	    this.releaseUnusedResources ( ) ;
	  }
	}
    else
	{
      //non-managed code
      unsafe
      {
        this.releaseUnusedResources ( ) ;
      }
	}
  }

  public void Dispose ( )
  {
    Dispose ( true ) ;
    GC.SuppressFinalize ( this ) ;
  }

  public static void OnUserRightsChanged ( )
  {
    bool bIsChangeable;
    
    if ( g_zController != null )
	{
	  g_zController.updateChanges();
	}//if

    // The controller is checked again together with the view, since a controller may exist before
    // its view is assigned.
    if ( g_zController != null && g_zController.m_zActualView != null )
	{
      bIsChangeable = canChangeSignalInfo ( ) ;
      // The view becomes read-only exactly when changing signal info is not allowed.
      g_zController.m_zActualView.IsReadOnly = !bIsChangeable ;
      g_zController.m_zActualView.Reinitialize ( ) ;
	}//if
  }

  private unsafe void releaseUnusedResources ( )
  {
    std.StringMap* zStdMap ; 

    zStdMap = m_pzSignals ;

    if ( zStdMap != null )
	{
	  Module1.DeleteWithFlag ( zStdMap, 1 ) ;
	}//if

    // Clearing the pointer makes repeated releases do nothing instead of deleting the map twice.
    m_pzSignals = null ;
  }

  private void signalListChanged ( object sender, ListChangedEventArgs e )
  {
    SignalInfo zSignalInfo ;

    zSignalInfo = ( ( ISignalInfoView ) sender ) [ e.NewIndex ] ;
    // Keyed by signal Id, so repeated edits to one signal keep only the latest value.
    m_zChangedSignalValues [ zSignalInfo.Id ] = zSignalInfo.Value ;
  }
}
