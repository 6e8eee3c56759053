/*
 * Exposes a worksheet comment: its text, frame and opacity flags, a signal-description flag, and
 * its colour and font, each offered both as a string and as a System.Drawing value.
 */
using System.Drawing;

namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicComment.
  /// </summary>
  public interface IGraphicComment : IGraphicObject
  {
    string Text { get; set; }
    bool WithFrame { get; set; }
    bool Opaque { get; set; }
    string CommentColorName { get; set; }
    Color CommentColor { get; set; }
    string CommentFontString { get; set; }
    Font CommentFont { get; set; }
    bool IsSignalDescription { get; set; }
  }
}
