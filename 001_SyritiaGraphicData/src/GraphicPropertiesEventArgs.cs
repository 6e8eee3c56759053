namespace Syritia.GraphicData
{
  using System;

  /// <summary>
  /// Event arguments for event raised when graphic properties
  /// change.
  /// </summary>
  public class GraphicPropertiesEventArgs : EventArgs
  {
    #region private fields

    private bool forOnline;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicPropertiesEventArgs"/>
    /// class.
    /// </summary>
    /// <param name="forOnline">True, if graphic properties
    /// belong to a graphic worksheet for online preview. False,
    /// if graphic properties belong to the graphic editor.</param>
    public GraphicPropertiesEventArgs(bool forOnline)
    {
      // Stored so handlers can tell whether the online preview or the editor has to redraw.
      this.forOnline = forOnline;
    }
    /// <summary>
    /// "True, if event parameter is in a online preview.
    /// False, if event parameter is in a graphic code editor.
    /// </summary>
    public bool ForOnline
    {
      get { return forOnline; }
      set { forOnline = value; }
    }
  }
}
