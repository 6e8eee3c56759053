using System;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    #region Enumerations

    /// <summary>
    /// Defines copy options to be used by copying function blocks
    /// from the graphic editor to global copy buffers.
    /// </summary>
    internal enum CopyAction
    {
        /// <summary>
        /// No copy action
        /// </summary>
        None = 0,

        /// <summary>
        /// Special copy mode "DragCopy" 
        /// </summary>
        DragDropCopy = 1,
        
        /// <summary>
        /// Copy to clipboard
        /// </summary>
        CopyToClipboard = 2,
        // GraphDocument's copy without a controller: only copies into a detached (clipboard) document.
        CutAndPaste = CopyToClipboard,
        
        /// <summary>
        /// Paste from clipboard
        /// </summary>
        PasteFromClipboard = 3,

        /// <summary>
        /// Special copy mode "TemporaryPrintCopy"
        /// </summary>
        TemporaryPrintCopy = 4,

        /// <summary>
        /// Special copy mode "TemporaryHardCopy"
        /// </summary>
        TemporaryHardCopy = 5
    }

    /// <summary>
    /// Defines connection direction criteria
    /// </summary>
    internal enum LinkType
    {
        // $CSUnusedVariable$
        /// <summary>
        /// Inbound link
        /// </summary>
        In = 0,

        // $CSUnusedVariable$
        /// <summary>
        /// Outbound link
        /// </summary>
        Out = 1,
        
        // $CSUnusedVariable$
        /// <summary>
        /// Both directions
        /// </summary>
        Both = 2
    }

    /// <summary>
    /// Defines text types that are used in the graphic editor. The text
    /// types define the content of a text in graphical networks.
    /// </summary>
    internal enum ObjectTextType
    {
        /// <summary>
        /// Default
        /// </summary>
        Default,
        
        /// <summary>
        /// Object number text
        /// </summary>
        ObjNumberText,

        /// <summary>
        /// Network number text
        /// </summary>
        NetworkNumberText,

        /// <summary>
        /// Instance name text
        /// </summary>
        InstanceNameText
    }
    #endregion
}
