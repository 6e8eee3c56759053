using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
  /// <summary>
  /// The class <c>SafeOverviewControl</c> implements the GoDiagram Overview control
  /// that shows the diagram as a whole.
  /// </summary>
  internal class SafeOverviewControl : GoOverview
  {
    /// <summary>
    /// SafeEditorController. Consistency with EditorController is already given.
    /// </summary>
    SafeEditorController safeController;


    /// <summary>
    /// Constructor creating the Overview control with the given controller.
    /// </summary>
    /// <param name="controller">Controller for the document.</param>
    public SafeOverviewControl(SafeEditorController controller)
    {
      // The controller is used by both paint overrides, so it must be set before the first paint.
      this.safeController = controller;
      // the same grid style as the main view
      this.GridStyle = controller.MyView.GridStyle;

      this.ShowVerticalScrollBar = GoViewScrollBarVisibility.IfNeeded;
      this.ShowHorizontalScrollBar = GoViewScrollBarVisibility.IfNeeded;
    }  // SafeOverviewControl(SafeEditorController controller)

    /// <summary>
    /// Any change to the document needs to invalidae the view, unfortunately,
    /// because GoDiagram does not keep current the rectangle of the active areas.
    /// </summary>
    /// <param name="sender">SafeDocument.</param>
    /// <param name="e">GoChangedEventArgs</param>
    protected override void OnDocumentChanged(object sender, GoChangedEventArgs e) 
    {
      // The base handling runs first, so the overview has updated its own state before the extra
      // invalidation.
      base.OnDocumentChanged(sender, e);

      int hint = e.Hint;
      // Only this hint value forces a full repaint. All other changes are left to the base
      // handling.
      if (hint == 202)
      {
        Invalidate();
      }   // if (hint == 202)
    }  // protected override void OnDocumentChanged(object sender, GoChangedEventArgs e)

    /// <summary>
    /// Neutralized mousewheel as this is not wanted for overview control.
    /// </summary>
    public override void DoMouseWheel()
    {
    }

    /// <summary>
    /// Overridden to change the background automatically to the same scheme
    /// as used in the main view.
    /// </summary>
    /// <param name="g">Graphics used</param>
    /// <param name="clipRect">Area to clip (usually whole document)</param>
    protected override void PaintPaperColor(Graphics g, RectangleF clipRect) 
    {
      // When the controller reports false, the default GoDiagram paper color is painted instead.
      if (!safeController.PaintPaperColor(g, clipRect))
      {
        base.PaintPaperColor(g, clipRect);
      }
    } // protected override void PaintPaperColor(Graphics g, RectangleF clipRect)

    /// <summary>
    /// Overridden to adjust the grid style to get the look and feel, used by the main view.
    /// </summary>
    /// <param name="g">Graphics used</param>
    /// <param name="clipRect">Area to clip (usually whole document)</param>
    protected override void PaintBackgroundDecoration(Graphics g, RectangleF clipRect) 
    {
      // Same pattern as the paper color: the base decoration, including the grid, is drawn only if
      // the controller reports false.
      if (!safeController.PaintBackgroundDecoration(g, clipRect))
      {
        base.PaintBackgroundDecoration(g, clipRect);
      }
    }  // protected override void PaintBackgroundDecoration(Graphics g, RectangleF clipRect)
  } // SafeOverviewControl
} // Syritia.ST.Graphic.GraphicSafeEditor
