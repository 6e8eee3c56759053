using Syritia.ST.Graphic.GraphicEditorBase;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{

  /// <summary>
  /// Structure for repeated connection operations during network moves.
  /// </summary>
  internal struct AutoLinks
  {
    /// <summary>
    /// Start connection element during moving and copying of components.
    /// </summary>
    internal LinkObject startLink;

    /// <summary>
    /// End connection element during moving and copying of components.
    /// </summary>
    internal LinkObject endLink;

    /// <summary>
    /// Both link ends are stored exactly as given. No check is made, so either end may be left
    /// unset by the caller.
    /// </summary>
    internal AutoLinks(LinkObject start, LinkObject end)
    {
      this.startLink = start;
      this.endLink = end;
    }

  } // struct AutoLinks

} // Syritia.ST.Graphic.GraphicSafeEditor
