using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{

  /// <summary>
  /// <c>SelectionTool</c> is derived from the GoDiagram SelectingTool
  /// to get access to SafeMultiStroke.
  /// </summary>
  internal class SelectionTool : GoToolSelecting
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionTool"/> class. 
    /// </summary>
    public SelectionTool(GoView view) : base(view)
    {
    } // SelectionTool(GoView view)

    /// <summary>
    /// <c>DoSelect</c> handles a routine selection operation.
    /// And mark the underlying multibend, if one clicked at.
    /// </summary>
    /// <param name="evt">Inputargs.</param>
    public override void DoSelect(GoInputEventArgs evt)
    {
      this.CurrentObject = this.View.PickObject(true, false, evt.DocPoint, true);
      if (this.CurrentObject != null)
      {
        // make sure we actually can select the picked object--if there was no evt handler defined
        // to pick the specific object, and the "parent" is a handler, then parent would be
        // selected instead.
        // To compare, just look if it's a MultiBend.

        SafeMultiStroke myMultiStroke = this.CurrentObject as SafeMultiStroke;
        if (myMultiStroke != null)
        {
          // Do NOT select the MutliBend, rather Mark the underlying Stroke instead
          myMultiStroke.MarkStrokesForSelection(Selection, evt);
          // Returning here leaves Selection untouched by this method, so the stroke object itself
          // is never selected and Control or Shift are not applied to it.
          return;
        }
        else if (evt.Control)
        {
          // Control toggles, Shift adds, and a plain click replaces the selection. Control wins
          // when both keys are held.
          this.Selection.Toggle(this.CurrentObject);
        }
        else if (evt.Shift)
        {
          this.Selection.Add(this.CurrentObject);
        }
        else
        {
          this.Selection.Select(this.CurrentObject);
        }
      }
      else if (!evt.Control && !evt.Shift)
      {
        // Clicking empty space clears the selection only without modifier keys, so Control or
        // Shift clicks keep it.
        this.Selection.Clear();
      }
    } // DoSelect(GoInputEventArgs evt)
  } // class SelectionTool
} // Syritia.ST.Graphic.GraphicSafeEditor
