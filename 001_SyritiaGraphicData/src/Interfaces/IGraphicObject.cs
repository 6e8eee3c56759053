/*
 * Exposes what every numbered worksheet element shares: its object and network numbers, execution
 * order, position and size, colour and deleted flag, a parent number with child, successor and
 * predecessor lists of Int64, and lists of object references to logic and function block
 * neighbours. InitCompileLists is declared apart from Init, and the next unmanaged successor is
 * offered both as any element and as a function block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicObject, the base of every numbered worksheet element.
  /// </summary>
  public interface IGraphicObject
  {
    void Init();
    void InitCompileLists();
    IGraphicObject NextUnmanagedSuccessor { get; }
    IGraphicFunctionBlock NextUnmanagedSuccessorFB { get; }
    long ObjNumber { get; set; }
    long NetworkNumber { get; set; }
    short ExecutionNumber { get; set; }
    float Left { get; set; }
    float Top { get; set; }
    float Width { get; set; }
    float Height { get; set; }
    long Parent { get; set; }
    List<Int64> ChildList { get; }
    List<Int64> SuccessorList { get; }
    List<Int64> PredecessorList { get; }
    Color MyColor { get; set; }
    string ColorName { get; set; }
    bool Deleted { get; set; }
    /// <summary>
    /// Typed as object, so the data layer can hold the editor's drawing object without referring to
    /// any editor type.
    /// </summary>
    object GraphicEditorObject { get; set; }
    bool OnlineToggle { get; set; }
    List<IGraphicFunctionBlock> FeedBackSuccessorFBList { get; }
    List<IGraphicObject> LogicSuccessorObjectList { get; }
    List<IGraphicObject> LogicPredecessorObjectList { get; }
    List<IGraphicFunctionBlock> SuccessorFBList { get; }
    List<IGraphicFunctionBlock> PredecessorFBList { get; }
    bool Managed { get; set; }
  }
}
