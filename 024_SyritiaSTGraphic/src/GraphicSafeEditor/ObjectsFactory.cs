/*
 * Builds editor nodes (function blocks and functions, signals, dual signals, networks, comments
 * and connections) from library descriptions, newline-separated drag payloads or stored graphic
 * data, and runs the cycle for drags that come from outside the view. DoDragEnter parses the
 * payload, builds a footloose candidate and hands it to CreateDraggingPreview; DoDragOver moves
 * that preview and marks connection points; DoDragDrop commits the original through
 * DragDropCollection or DragDropTemplate inside a transaction; DoDragLeave tears the session down.
 * Footloose objects are built outside the view's graphic data and are only registered on drop. The
 * drag fields (preview, original, marked points, payload, footloose children) are shared by these
 * handlers and hold one drag at a time. The CODE_ANALYSIS symbol keeps the SuppressMessage
 * attributes, which are conditional on it, in the compiled assembly.
 */
#define CODE_ANALYSIS

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.ST.Graphic.GraphicEditorBase;
using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Holds one drag session at a time: each DoDragEnter that yields a candidate replaces the
    /// preview fields below, and DoDragDrop or DoDragLeave clears them again.
    /// </summary>
    class ObjectsFactory
    {
        #region Variables

        /// <summary>
        /// Payload of the drag that built the current preview, with the process id prefix already
        /// removed. DoDragEnter compares against it to reuse a live preview instead of rebuilding
        /// it, and DoDragDrop and DoDragLeave reset it to empty.
        /// </summary>
        private string currentDragDropData = String.Empty;
        /// <summary>
        /// Marked SafeEditor ConnectionPoint instances for the dragging signals
        /// </summary>
        [NonSerialized]
        private SafeConnectionPoint[] markedSafeConnectionPoints;

        /// <summary>
        /// Parameter data objects gathered for a footloose function block instead of being linked
        /// through ChildList and Parent. CreateFBFU fills it while parsing, GetObjectsFromData
        /// rebuilds it for each stored block, and DoDragEnter clears it before each new candidate.
        /// </summary>
        [NonSerialized]
        private ArrayList tempFootlooseChilds = new ArrayList();

        /// <summary>
        /// The drawing/drag-drop preview for deragging SafeEditor objects.
        /// </summary>
        [NonSerialized]
        private DraggingPreview draggingPreview;

        /// <summary>
        /// Case-insensitive marker at the start of a drag payload whose remainder is XML template
        /// data; DoDragEnter strips it before loading the XML.
        /// </summary>
        private readonly string templateDraggingPrefix = "template: ";

        /// <summary>
        /// The original SafeEditor objects for the drag-drop moves
        /// </summary>
        [NonSerialized]
        private IGoCollection draggingOriginal;

        /// <summary>
        /// True when the dragged content includes a SafeNetwork. The preview then follows the mouse
        /// only vertically with X fixed at 0, and a dropped template is pasted at X 0 without
        /// selecting the result.
        /// </summary>
        private bool draggingContainsNetwork;
        /// <summary>
        /// Shift added to the document mouse point so the preview sits centred on the original's
        /// bounds, corrected by the preview image offset; computed in CreateDraggingPreview and
        /// applied on every DoDragOver.
        /// </summary>
        private PointF draggingOffset;

        [NonSerialized]
        private SafeEditorController safeController;

        /// <summary>
        /// The view's default layer, captured once at construction. The drag preview is added to
        /// and removed from this layer, while created and dropped nodes go to the controller's
        /// DefaultLayer.
        /// </summary>
        private GoLayer defaultViewLayer;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the temporary foot loose children.
        /// </summary>
        /// <value>The temporary foot loose childeren.</value>
        internal ArrayList TempFootlooseChilds
        {
            // Returns the field itself rather than a copy, so entries added by CreateFBFU stay
            // visible to callers until the next Clear.
            get { return tempFootlooseChilds; }
        }

        #endregion

        #region Constructor

        internal ObjectsFactory(SafeEditorController controller)
        {
            this.safeController = controller;
            // Captured here, so the layer used for previews stays the one present when the factory
            // was built.
            this.defaultViewLayer = this.safeController.MyGraphView.Layers.Default;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new safe network at the last mouse click position
        /// </summary>
        /// <param name="above">Insert above or below?</param>
        /// <param name="networkTop">The top position of the network</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        internal void AddSafeNetwork(bool above, float networkTop)
        {
            // The view document is expected to be a GraphDocument; its height serves as the
            // default lower bound when searching for the next network below.
            GraphDocument myDocument = this.safeController.MyGraphView.Document as GraphDocument;
            float newTop = networkTop;
            //upper limit of networkTop is y coordinates of grid
            float maxTop = newTop;
            float checkPos;
            // networkSkip is the difference between GridWidth and LineGridWidth; it is only added
            // to maxTop when inserting below.
            float networkSkip = this.safeController.GridWidth - this.safeController.LineGridWidth;

            checkPos = myDocument.Size.Height;

            // Inserting below: find the nearest network that starts below networkTop. checkPos
            // starts at the document height and shrinks to each closer network's Top, and maxTop
            // follows it. Example: networks at 100, 300 and 500 with networkTop 100 give newTop
            // 300 and maxTop 300. If no network qualifies, newTop becomes the document height and
            // maxTop stays at networkTop plus networkSkip.
            if (!above)
            {
                //add the spacing between two networks so that in case of a
                //simple delta it is 0
                maxTop += networkSkip;

                foreach (object myI in this.safeController.DefaultLayer)
                {
                    SafeNetwork safeNetwork = myI as SafeNetwork;
                    if (safeNetwork != null)
                    {
                        if ((safeNetwork.Top > networkTop) && (safeNetwork.Top < checkPos))
                        {
                            checkPos = safeNetwork.Top;
                            maxTop = safeNetwork.Top;
                            // A closing network puts the new one a GridHeight below its top; the
                            // raised bound also applies to the networks compared after it.
                            if (safeNetwork.IsSafeNetworkBottom)
                            {
                                checkPos += safeController.GridHeight;
                            }
                        }
                    }
                }

                newTop = checkPos;
            }

            // Snap to the nearest grid row. The helper's result is multiplied by GridHeight, so
            // newTop ends up in document units on a grid line.
            newTop = this.safeController.FindNearestGridKoordinatesHorPos(newTop) * this.safeController.GridHeight;

            //find the next page header
            float nextpage = (float)((Math.Floor(newTop / this.safeController.PageLayoutSourceSize.Height) + 1.0) * this.safeController.PageLayoutSourceSize.Height);
            // offset starts as the distance from newTop to the next page boundary and is then
            // adjusted before it goes to MoveNodesVertical. With page height 1000 and GridHeight
            // 10 (100 rows, even): newTop 2500 gives next page 3000 and offset 500, which is kept;
            // newTop 2000 gives 1000, reduced by 500 to 500; newTop 2800 gives 200, raised by 500
            // to 700.
            float offset = nextpage - newTop;
            if (offset >= this.safeController.PageLayoutSourceSize.Height)
            {
                //network before page
                if ((int)Math.Round(this.safeController.PageLayoutSourceSize.Height / this.safeController.GridHeight) % 2 == 0)
                {
                    offset -= this.safeController.PageLayoutSourceSize.Height / 2;
                }
                else
                {
                    // With an odd number of rows per page, the half page is rounded by one grid
                    // row. Page 1010 with GridHeight 10 is 101 rows, so (1010 + 10) / 2 = 510 is
                    // subtracted.
                    offset -= (this.safeController.PageLayoutSourceSize.Height + this.safeController.GridHeight) / 2;
                }
            }
            else if (offset < this.safeController.PageLayoutSourceSize.Height / 2)
            {
                //network after page
                if ((int)Math.Round(this.safeController.PageLayoutSourceSize.Height / this.safeController.GridHeight) % 2 == 0)
                {
                    offset += this.safeController.PageLayoutSourceSize.Height / 2;
                }
                else
                {
                    // Odd row count: adds (page minus GridHeight) / 2, e.g. (1010 - 10) / 2 = 500.
                    offset += (this.safeController.PageLayoutSourceSize.Height - this.safeController.GridHeight) / 2;
                }
            }

            // Moving the nodes, updating network locations and creating the network form one
            // undoable transaction; every failure path aborts it.
            this.safeController.MyView.StartTransaction();
            try
            {
                // Network numbering is suspended while nodes are shifted. The flag is cleared on
                // the failure path and again before CreateSafeNetwork, so that method's
                // SetSafeNetworkProperties call runs with the flag off.
                this.safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = true;
                // MoveNodesVertical receives maxTop and offset. A false result means there is no
                // room: the NoSpaceForDropping message is shown and the transaction is aborted.
                if (!this.safeController.MoveNodesVertical(maxTop, offset))
                {
                    this.safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = false;
                    MessageBox.Show(
                        this.safeController.MyGraphView,
                        this.safeController.ResourceService.GetString("NoSpaceForDropping"),
                        this.safeController.GetProductName(),
                        MessageBoxButtons.OK);
                    this.safeController.MyView.AbortTransaction();
                    return;
                }
                this.safeController.ActualSafeNetworkManager.SafeNetworksLocationModified();
                this.safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = false;

                CreateSafeNetwork(newTop);
            }
            catch (Exception)
            {
                // Any exception aborts the transaction and returns without a message.
                this.safeController.MyView.AbortTransaction();
                return;
            }
            // Network locations are refreshed once more after the new network exists, before the
            // view repaints and the transaction is committed.
            this.safeController.ActualSafeNetworkManager.SafeNetworksLocationModified();

            this.safeController.MyView.Invalidate();
            this.safeController.MyView.FinishTransaction("Add SafeNork");

            //view needs the correct direction to set up itself
            this.safeController.MyGraphView.Selection.AddAllSelectionHandles();
        }

        /// <summary>
        /// Creates the FBFU.
        /// </summary>
        /// <param name="dragdropData">The dragdrop data.</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        /// <returns></returns>
        internal FunctionBlock CreateFBFU(String dragdropData, Boolean footloose)
        {
            FunctionBlock newBlock = null;

            // Returns null when no POU info source is set, when it yields no FB data lines, or
            // when it finds no library path. Otherwise the payload string itself serves as the
            // block name for the configuration lookup.
            if (this.safeController.PouInfoPurchaser != null)
            {
                StringCollection fbData = this.safeController.PouInfoPurchaser.GetFBData(dragdropData);
                String libraryPath = this.safeController.PouInfoPurchaser.GetAbsolutLibraryPath(dragdropData);
                if (fbData.Count > 0 && libraryPath != null)
                {
                    newBlock = CreateFBFU(dragdropData, libraryPath, fbData, footloose);
                }
            }
            return newBlock;
        }

        /// <summary>
        /// Creates the FBFU.
        /// </summary>
        /// <param name="fbName">Name of the fb.</param>
        /// <param name="libraryPath">The library path.</param>
        /// <param name="fbData">The fb data.</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        /// <returns></returns>
        public FunctionBlock CreateFBFU(String fbName, String libraryPath, StringCollection fbData, Boolean footloose)
        {
            // If the configuration comes back null, the private overload falls back to defaults; a
            // FUNCTION_BLOCK without configuration then yields null.
            FunctionBlockConfiguration config = EditorUtils.GetFBData(fbName, libraryPath);
            return CreateFBFU(fbData, config, footloose);
        }

        /// <summary>
        /// Creates the FBFU.
        /// </summary>
        /// <param name="fbData">The fb data.</param>
        /// <param name="fbConfig">The fb config.</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        /// <returns></returns>
        private FunctionBlock CreateFBFU(StringCollection fbData, FunctionBlockConfiguration fbConfig, Boolean footloose)
        {
            char[] splitChars = { '\t' };
            object objToCreate = null;

            // Footloose objects are created outside the view's graphic data (for previews and
            // templates) and only enter it on drop through AddFootlooseGraphicObject. Otherwise
            // the object is registered in the view's data at once.
            if (footloose)
            {
                objToCreate = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeFunctionBlock));
            }
            else
            {
                objToCreate = this.safeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeFunctionBlock));
            }

            IGraphicSafeFunctionBlock newIFB = objToCreate as IGraphicSafeFunctionBlock;

            String[] readString;
            Int32 stringIndex = 0;

            try
            {
                readString = fbData[stringIndex].Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                if (String.Compare(readString[1], "FUNCTION", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    newIFB.BlockType = BlockType.Function;
                }
                else if (String.Compare(readString[1], "FUNCTION_BLOCK", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    newIFB.BlockType = BlockType.FunctionBlock;
                }

                stringIndex++;
                readString = fbData[stringIndex].Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                newIFB.FBName = readString[1];

                stringIndex++;
                readString = fbData[stringIndex].Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                if (readString[0] != "rgb:")
                {
                    stringIndex--;
                }
                if (newIFB.BlockType == BlockType.Function)
                {
                    stringIndex++; //F codename
                }
                stringIndex++; //Dummyposition in
                stringIndex++; //Dummyposition out
                stringIndex++; //RGB

                // Every remaining line is one formal parameter; its parameter object is created
                // before the line is parsed.
                for (; stringIndex < fbData.Count; stringIndex++)
                {
                    Object objToCreate2 = null;
                    if (footloose)
                    {
                        objToCreate2 = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeParameter));
                    }
                    else
                    {
                        objToCreate2 = this.safeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeParameter));
                    }
                    IGraphicSafeParameter newISParameter = objToCreate2 as IGraphicSafeParameter;
                    // Footloose parameters are only collected in tempFootlooseChilds. Otherwise
                    // parameter and block are linked both ways by object number.
                    if (footloose)
                    {
                        this.tempFootlooseChilds.Add(newISParameter);
                    }
                    else
                    {
                        newIFB.ChildList.Add(newISParameter.ObjNumber);
                        newISParameter.Parent = newIFB.ObjNumber;
                    }

                    readString = fbData[stringIndex].Split(splitChars, StringSplitOptions.RemoveEmptyEntries);

                    // Field 0 is the declaration kind; an unknown kind leaves Connection at its
                    // default.
                    if (readString[0] == "VAR_INPUT")
                    {
                        newISParameter.Connection = FPConnection.Input;
                    }
                    else if (readString[0] == "VAR_OUTPUT")
                    {
                        newISParameter.Connection = FPConnection.Output;
                    }
                    else if (readString[0] == "VAR_IN_OUT")
                    {
                        newISParameter.Connection = FPConnection.Inout;
                    }
                    // Field 1 is the name and field 2 the data type; field 3 is not read. Fields
                    // 5, 6 and 7 are read unconditionally, so each parameter line needs at least
                    // eight non-empty fields, or an IndexOutOfRangeException leaves this method.
                    newISParameter.ParameterName = readString[1];
                    newISParameter.DataType = readString[2];
                    newISParameter.NegationAllowed = false;
                    // Edge is only set when a fifth field exists: UP means rising, DOWN means
                    // falling, and anything else means no edge.
                    if (readString.Length > 4)
                    {
                        if (readString[4] == "UP")
                        {
                            newISParameter.Edge = Edge.RisingEdge;
                        }
                        else if (readString[4] == "DOWN")
                        {
                            newISParameter.Edge = Edge.FallingEdge;
                        }
                        else
                        {
                            newISParameter.Edge = Edge.NoEdge;
                        }
                    }

                    // YES in field 5 hides the name and YES in field 6 allows duplication; both
                    // comparisons are case-sensitive.
                    if (readString[5] == "YES")
                    {
                        newISParameter.NameVisible = false;
                    }
                    else
                    {
                        newISParameter.NameVisible = true;
                    }

                    if (readString[6] == "YES")
                    {
                        newISParameter.AbleToDuplicate = true;
                    }
                    else
                    {
                        newISParameter.AbleToDuplicate = false;
                    }

                    // Field 7 is the minimum count, parsed with the invariant culture as a 16-bit
                    // integer; a non-numeric value throws FormatException.
                    newISParameter.MinNumberOfFP = Convert.ToInt16(readString[7], CultureInfo.InvariantCulture);

                    // With a configuration, HelpId and the comma-separated in and out dummy
                    // positions come from it, and per-parameter details come from the entry whose
                    // FullName equals the parsed parameter name.
                    if (fbConfig != null)
                    {
                        newIFB.HelpId = Convert.ToInt64(fbConfig.HelpId, CultureInfo.InvariantCulture);
                        newIFB.InDummyPositions = EditorUtils.ConvertToIntArray(fbConfig.InDummyPositions, ",");
                        newIFB.OutDummyPositions = EditorUtils.ConvertToIntArray(fbConfig.OutDummyPositions, ",");

                        FormalParameterConfiguration formalPara = GetFormalParameterConfiguration(fbConfig, newISParameter.ParameterName);
                        // No matching entry: both display names fall back to the parameter name,
                        // the other flags keep their defaults, and continue moves to the next
                        // line.
                        if (formalPara == null)
                        {
                            newISParameter.FullName = newISParameter.ParameterName;
                            newISParameter.ShortName = newISParameter.ParameterName;
                            continue;
                        }

                        newISParameter.Constant = formalPara.Constant;
                        newISParameter.Hide = formalPara.Hide;
                        newISParameter.FullName = formalPara.FullName;
                        newISParameter.ShortName = formalPara.ShortName;
                        newISParameter.ErrorFlag = formalPara.ErrorFlag;
                        newISParameter.DiagnoseFlag = formalPara.DiagnoseFlag;
                        newISParameter.CurrentValue = formalPara.DefaultValue;
                        newISParameter.MinimumValue = formalPara.MinValue;
                        newISParameter.MaximumValue = formalPara.MaxValue;
                        newISParameter.ValueChoices = formalPara.ValueChoices;
                        newISParameter.HideContactArea = formalPara.HideContactArea;
                    }
                    else
                    {
                        // Without a configuration, the help id is looked up by block name, every
                        // flag is set to false, and both display names equal the parameter name.
                        newIFB.HelpId = this.safeController.GetHelpID(newIFB.FBName);
                        newISParameter.FullName = newISParameter.ParameterName;
                        newISParameter.Constant = false;
                        newISParameter.Hide = false;
                        newISParameter.ShortName = newISParameter.ParameterName;
                        newISParameter.ErrorFlag = false;
                        newISParameter.DiagnoseFlag = false;
                    }
                }
            }
            catch
            {
                throw;
            }

            // The position comes from the last mouse input in document coordinates, snapped to the
            // line grid.
            newIFB.Left = this.safeController.FindNearestLineGridKoordinatesVertPos(this.safeController.MyView.LastInput.DocPoint.X);
            newIFB.Top = this.safeController.FindNearestLineGridKoordinatesHorPos(this.safeController.MyView.LastInput.DocPoint.Y);
            newIFB.FBType = FBType.Safety;

            // Every block needs its image: a function without one returns null, and a function
            // block also returns null without a configuration.
            Image fbImage = this.safeController.PictureManager.GetImage(newIFB.FBName);
            if (newIFB.BlockType == BlockType.FunctionBlock)
            {
                if ((fbConfig == null) || (fbImage == null))
                {
                    return null;
                }
            }

            if ((newIFB.BlockType == BlockType.Function) && (fbImage == null))
            {
                return null;
            }

            FunctionBlock newBlock = CreateNewFunctionBlock(newIFB, fbImage, footloose);
            return newBlock;
        }

        /// <summary>
        /// Gets the function parameter configuration.
        /// </summary>
        /// <param name="fbConfig">The fb config.</param>
        /// <param name="fullName">The name of the function parameter.</param>
        /// <returns></returns>
        private static FormalParameterConfiguration GetFormalParameterConfiguration(FunctionBlockConfiguration fbConfig, String fullName)
        {
            FormalParameterConfiguration formalParameterConfiguration = null;
            // Linear search for the first entry whose FullName equals fullName by case-sensitive
            // string equality; returns null when none matches.
            for (int index = 0; index < fbConfig.FormalParameter.Length; index++)
            {
                FormalParameterConfiguration parameter = fbConfig.FormalParameter[index];
                if (parameter.FullName == fullName)
                {
                    formalParameterConfiguration = parameter;
                    break;
                }
            }
            return formalParameterConfiguration;
        }

        /// <summary>
        /// Creates a new functionblock
        /// </summary>
        /// <param name="iSFB">The i safety function block</param>
        /// <param name="fbImage">The fb image</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        /// <returns></returns>
        private FunctionBlock CreateNewFunctionBlock(IGraphicSafeFunctionBlock iSFB, Image fbImage, Boolean footloose)
        {
            // Wraps the data object in a FunctionBlock node. The image is assigned before Create
            // runs, and footloose is passed on to Create.
            FunctionBlock newItem = new FunctionBlock(this.safeController, iSFB);
            if (newItem != null)
            {
                newItem.FunctionBlockImage = fbImage;
                newItem.Create(footloose);
            }
            return newItem;
        }

        /// <summary>
        /// Gets all objects from the data object
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.InvalidOperationException.#ctor(System.String)")]
        internal void GetObjectsFromData()
        {
            // Rebuilds the controller's default layer from the view's registered data, with
            // footloose off, so networks are also registered with the network manager.
            GetObjectsFromData(this.safeController.DefaultLayer, false);
        }

        /// <summary>
        /// Gets the objects from data.
        /// </summary>
        /// <param name="targetLayer">The target layer.</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        internal void GetObjectsFromData(GoLayer targetLayer, Boolean footloose)
        {
            GraphicManager myGraphicData = safeController.MyGraphView.MyGraphicData;

            // The target layer is emptied first, so a second call replaces its content rather than
            // adding to it.
            targetLayer.Clear();

            //a queue contains all interface for one object type
            Queue interfaceQueue = new Queue();

            //safe networks first
            myGraphicData.FillObjectInterfaceList(interfaceQueue, footloose);
            // The queue is filled once and walked three times: networks first, then blocks and
            // signals, then comments, so objects are added to the layer in that order. Networks
            // are registered with the network manager only when footloose is off.
            foreach (object iInterface in interfaceQueue)
            {
                IGraphicSafeNetwork iSafeNetwork = iInterface as IGraphicSafeNetwork;
                if (iSafeNetwork != null)
                {
                    SafeNetwork newNetwork = new SafeNetwork(safeController, iSafeNetwork);

                    if (newNetwork != null)
                    {
                        targetLayer.Add(newNetwork);
                        if (!footloose)
                        {
                            this.safeController.ActualSafeNetworkManager.AddSafeNetwork(newNetwork);
                        }
                    }
                }
            }

            foreach (object fbInterface in interfaceQueue)
            {
                IGraphicSafeFunctionBlock iSafeFB = fbInterface as IGraphicSafeFunctionBlock;
                if (iSafeFB != null)
                {
                    Image fbImage = safeController.PictureManager.GetImage(iSafeFB.FBName);
                    // For a footloose block, the list is rebuilt before each block from the
                    // parameters whose Parent equals the block's ObjNumber, and only then is the
                    // block created.
                    if (footloose)
                    {
                        this.tempFootlooseChilds.Clear();
                        foreach (object objCandidate in interfaceQueue)
                        {
                            IGraphicSafeParameter iSafeParameter = objCandidate as IGraphicSafeParameter;
                            if (iSafeParameter != null)
                            {
                                if (iSafeParameter.Parent == iSafeFB.ObjNumber)
                                {
                                    this.tempFootlooseChilds.Add(iSafeParameter);
                                }
                            }
                        }
                    }

                    FunctionBlock newFunctionBlock = CreateNewFunctionBlock(iSafeFB, fbImage, footloose);

                    //fb is already in the datafactory
                    targetLayer.Add(newFunctionBlock);

                    continue;
                }

                IGraphicSignal safeSignal = fbInterface as IGraphicSignal;
                if (safeSignal != null)
                {
                    // Only top-level signals become nodes here; signals with a Parent belong to a
                    // dual signal and are built in the dual signal branch below.
                    if (safeSignal.Parent == 0)
                    {
                        Signal newInputSignal = new Signal(safeController, safeSignal);
                        if (newInputSignal != null)
                        {
                            newInputSignal.Create();
                            targetLayer.Add(newInputSignal);
                        }
                    }
                    continue;
                }

                IGraphicDualSignal safeDualSignal = fbInterface as IGraphicDualSignal;
                if (safeDualSignal != null)
                {
                    DualSignal newDualSignal = new DualSignal(safeController, safeDualSignal);
                    if (newDualSignal != null)
                    {
                        // Channels are found by a Parent equal to the dual signal's object number
                        // and assigned by Top: equal Top is channel one, Top plus 4 is channel
                        // two, and any other value throws InvalidOperationException, which stops
                        // the whole load.
                        foreach (object analogCandidate in interfaceQueue)
                        {
                            IGraphicSignal iSafeSignal = analogCandidate as IGraphicSignal;
                            if (iSafeSignal != null)
                            {
                                if (iSafeSignal.Parent == newDualSignal.ObjectNumber)
                                {
                                    if (iSafeSignal.Top == safeDualSignal.Top)
                                    {
                                        newDualSignal.ChannelOne = new Signal(safeController, iSafeSignal);
                                        if (newDualSignal.ChannelOne != null)
                                        {
                                            newDualSignal.ChannelOne.Create();
                                        }
                                    }
                                    else if (iSafeSignal.Top == (safeDualSignal.Top + 4))
                                    {
                                        newDualSignal.ChannelTwo = new Signal(safeController, iSafeSignal);
                                        if (newDualSignal.ChannelTwo != null)
                                        {
                                            newDualSignal.ChannelTwo.Create();
                                        }
                                    }
                                    else
                                    {
                                        throw new InvalidOperationException("Invalid data during creation of a \"DualSignal\" instance from the data");
                                    }
                                }
                            }
                        }
                        // Create runs only after both channels are attached.
                        newDualSignal.Create();
                        targetLayer.Add(newDualSignal);
                    }
                    continue;
                }
            }

            foreach (object iInterface in interfaceQueue)
            {
                IGraphicComment iComment = iInterface as IGraphicComment;
                if (iComment != null)
                {
                    Comment newComment = new Comment(safeController, iComment);
                    if (newComment != null)
                    {
                        newComment.Create();
                        targetLayer.Add(newComment);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the connections from data.
        /// </summary>
        /// <param name="targetLayer">The target layer.</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        internal void GetConnectionsFromData(GoLayer targetLayer, Boolean footloose)
        {
            // Uses its own connection queue. Each connection becomes a SafeMultiStroke that is
            // initialised before it reads its data. DoDragEnter calls this after
            // GetObjectsFromData on the same layer.
            Queue interfaceQueue = new Queue();

            safeController.MyGraphView.MyGraphicData.FillConnectionInterfaceQueue(interfaceQueue, footloose);

            foreach (Object iInterface in interfaceQueue)
            {
                IGraphicConnection iConnection = iInterface as IGraphicConnection;

                if (iConnection != null)
                {
                    SafeMultiStroke newConnection = new SafeMultiStroke(safeController);

                    newConnection.Init();
                    newConnection.CreateNewMultiStrokeFromData(iConnection);

                    targetLayer.Add(newConnection);
                }
            }
        }

        /// <summary>
        /// Does the drag enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Drag EventArgs.</param>
        internal void DoDragEnter(Object sender, DragEventArgs e)
        {
            // Outside drops are only accepted in edit mode.
            if (this.safeController.ViewMode != ViewMode.Edit)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // The payload must be the process id, a newline, then the content; for example
            // 1234\nFOO coming from process 1234 yields FOO. A null payload, a missing prefix, a
            // newline at position 0, an unparsable or overflowing id, or an id from another
            // process sets the effect to None.
            string dragdropData = (string)e.Data.GetData(typeof(string));

            Int32 myProzess = System.Diagnostics.Process.GetCurrentProcess().Id;
            Int32 dataProzess = -1;
            Int32 pos = dragdropData != null ? dragdropData.IndexOf("\n", StringComparison.Ordinal) : -1;

            if (pos > 0)
            {
                try
                {
                    String processId = dragdropData.Substring(0, pos);
                    dragdropData = dragdropData.Substring(pos + 1);
                    dataProzess = Convert.ToInt32(processId, CultureInfo.InvariantCulture);
                }
                catch (OverflowException)
                {
                    dataProzess = -1;
                }
                catch (FormatException)
                {
                    dataProzess = -1;
                }
                catch (ArgumentOutOfRangeException)
                {
                    dataProzess = -1;
                }
            }

            if (myProzess != dataProzess)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Same payload with a live preview: re-show the existing preview instead of rebuilding
            // the candidate.
            if (dragdropData == currentDragDropData && draggingPreview != null)
            {
                //dragging console was created
                draggingPreview.Visible = true;
                this.defaultViewLayer.Add(draggingPreview);
                return;
            }

            if (dragdropData != null)
            {
                // Candidates are tried in order: function or function block, single signal, dual
                // signal, then XML template. The first one that yields a preview wins.
                currentDragDropData = dragdropData;
                FunctionBlock functionBlockCandidate = null;
                this.tempFootlooseChilds.Clear();

                Boolean functionBlockFound = false;

                if (this.safeController.PouInfoPurchaser != null)
                {
                    // Built footloose, so nothing enters the view's data before the drop.
                    functionBlockCandidate = CreateFBFU(dragdropData, true);
                    if (functionBlockCandidate != null)
                    {
                        CreateDraggingPreview(functionBlockCandidate, new Point(e.X, e.Y));

                        if (draggingPreview != null)
                        {
                            draggingPreview.DraggingObjectType = DraggingObjects.OnlyFuFb;
                            functionBlockFound = true;
                        }
                    }
                }

                if (functionBlockFound == false)
                {
                    Signal signalCandidate = CreateSignal(dragdropData, true);
                    if (signalCandidate != null)
                    {
                        CreateDraggingPreview(signalCandidate, new Point(e.X, e.Y));

                        if (draggingPreview != null)
                        {
                            functionBlockFound = true;
                            // A signal without a local variable number is a plain input or output
                            // signal, and a free one is rejected. A signal with a number becomes
                            // an input, output or free connector, and any other type is rejected.
                            // Rejection removes the preview from the view layer and moves on to
                            // the dual signal attempt.
                            if (signalCandidate.LocalVariableNumber == 0)
                            {
                                if (signalCandidate.SignalType == SignalType.Input)
                                {
                                    draggingPreview.DraggingObjectType = DraggingObjects.OnlyInputSignal;
                                }
                                else if (signalCandidate.SignalType == SignalType.Output)
                                {
                                    draggingPreview.DraggingObjectType = DraggingObjects.OnlyOutputSignal;
                                }
                                else
                                {
                                    //Zwischensignal ist nicht moeglich ohne Variablennummer
                                    this.defaultViewLayer.Remove(draggingPreview);
                                    draggingPreview = null;
                                    functionBlockFound = false;
                                }
                            }
                            else
                            {
                                if (signalCandidate.SignalType == SignalType.Input)
                                {
                                    draggingPreview.DraggingObjectType = DraggingObjects.OnlyInputConnector;
                                }
                                else if (signalCandidate.SignalType == SignalType.Output)
                                {
                                    draggingPreview.DraggingObjectType = DraggingObjects.OnlyOutputConnector;
                                }
                                else if (signalCandidate.SignalType == SignalType.Free)
                                {
                                    draggingPreview.DraggingObjectType = DraggingObjects.OnlyFreeConnector;
                                }
                                else
                                {
                                    //Zwischenverbinder nicht moeglich
                                    this.defaultViewLayer.Remove(draggingPreview);
                                    draggingPreview = null;
                                    functionBlockFound = false;
                                }
                            }
                        }
                    }
                    if (functionBlockFound == false)
                    {
                        // A dual signal payload is two six-line signal payloads joined by a
                        // newline, 12 lines in all, so it never matches the 6, 8 or 2 line forms
                        // CreateSignal accepts.
                        DualSignal dualSignalCandidate = CreateDualSignal(dragdropData, true);
                        if (dualSignalCandidate != null)
                        {
                            CreateDraggingPreview(dualSignalCandidate, new Point(e.X, e.Y));

                            if (draggingPreview != null)
                            {
                                draggingPreview.DraggingObjectType = DraggingObjects.OnlyDualSignal;
                                functionBlockFound = true;
                            }
                        }
                    }
                }

                // Template payloads carry XML after the prefix. XmlResolver is null, so no
                // external resources are resolved while loading.
                if (!functionBlockFound && dragdropData.StartsWith(templateDraggingPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    string xmlTemplate = dragdropData.Substring(templateDraggingPrefix.Length);
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.XmlResolver = null;
                    xDoc.LoadXml(xmlTemplate);


                    GraphDocument templateDocument = new GraphDocument();

                    // The XML is loaded as footloose data; its objects and connections are then
                    // rebuilt into a fresh GraphDocument that becomes the drag original.
                    safeController.LoadFootlooseData(xDoc);

                    GetObjectsFromData(templateDocument.DefaultLayer, true);
                    GetConnectionsFromData(templateDocument.DefaultLayer, true);
                    // Save CRC in user object
                    uint crc = 0;
                    // The root element's crc attribute is parsed with the current culture. A
                    // missing or invalid value stores 0 in UserObject, and DragDropTemplate copies
                    // that value onto the pasted document.
                    bool isParsed = UInt32.TryParse(
                        xDoc.DocumentElement.GetAttribute("crc"),
                        out crc);
                    if (isParsed)
                    {
                        templateDocument.UserObject = crc;
                    }
                    else
                    {
                        templateDocument.UserObject = (uint)0;
                    }

                    CreateDraggingPreview(templateDocument, new Point(e.X, e.Y));
                    functionBlockFound = true;
                }


                // On success the selection is cleared and the clipping rectangle updated;
                // otherwise the drag is refused.
                if (functionBlockFound)
                {
                    //Alle Selection entfernen, ansonsten bekommt man bei der Anzeige in den anderen
                    //Views Probleme.
                    this.safeController.MyGraphView.Selection.Clear();

                    this.safeController.SetClippingRectangle();
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Does the drag drop.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">E.</param>
        internal void DoDragDrop(Object sender, DragEventArgs e)
        {
            // Drags that started inside this view are ignored here.
            if (this.safeController.MyGraphView.IsInternalDragDrop(e))
            {
                return;
            }

            safeController.MyGraphView.StopAutoScroll();

            // A drop needs a visible preview that is still on the view layer; otherwise nothing is
            // created.
            if (draggingPreview == null || draggingPreview.Visible == false || defaultViewLayer.Contains(draggingPreview) == false)
            {
                return;
            }

            // Screen coordinates are converted to view client coordinates and then to document
            // coordinates. Unlike in DoDragOver, draggingOffset is not added.
            Point cursorPoint = safeController.MyView.PointToClient(new Point(e.X, e.Y));
            PointF mousePoint = safeController.MyView.ConvertViewToDoc(cursorPoint);

            draggingPreview.Visible = false;

            List<GraphicNode> newObjects = new List<GraphicNode>();
            // The original decides the path: a single node goes to DragDropCollection, a
            // GraphDocument template to DragDropTemplate, and any other collection passes its
            // GraphicNode members to DragDropCollection.
            GraphicNode draggingPreviewCandidateNode = draggingOriginal as GraphicNode;
            GraphDocument draggingPreviewCandidateDoc = draggingOriginal as GraphDocument;

            if (draggingPreviewCandidateNode != null)
            {
                newObjects.Add(draggingPreviewCandidateNode);
                DragDropCollection(mousePoint, newObjects);
            }
            else if (draggingPreviewCandidateDoc != null)
            {
                DragDropTemplate(mousePoint, draggingPreviewCandidateDoc);
            }
            else
            {
                foreach (IGoObject original in draggingOriginal)
                {
                    draggingPreviewCandidateNode = original as GraphicNode;
                    if (draggingPreviewCandidateNode != null)
                    {
                        newObjects.Add(draggingPreviewCandidateNode);
                    }
                }
                DragDropCollection(mousePoint, newObjects);
            }

            safeController.MyView.Focus();

            // The session state is reset whether or not the drop succeeded, and every marked
            // connection point is unmarked and released.
            currentDragDropData = String.Empty;
            this.defaultViewLayer.Remove(draggingPreview);
            draggingPreview = null;

            if (markedSafeConnectionPoints != null)
            {
                for (int index = 0; index < markedSafeConnectionPoints.Length; index++)
                {
                    if (markedSafeConnectionPoints[index] != null)
                    {
                        markedSafeConnectionPoints[index].Marked = false;
                        markedSafeConnectionPoints[index] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Drags the drop collection.
        /// </summary>
        /// <param name="mousePos">The mouse pos.</param>
        /// <param name="newObjects">The new objects.</param>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        private void DragDropCollection(PointF mousePos, List<GraphicNode> newObjects)
        {
            // All nodes are inserted and placed in one transaction. The previous
            // IgnoreAutoConnection value is saved here and restored before either commit or abort.
            safeController.MyView.StartTransaction();
            Boolean oldIgnoreAutoConnection = safeController.IgnoreAutoConnection;

            // At first the drop for a multiple selection is handled,
            // second the drop for a single instance will be handled

            GraphicNode instance = null;

            foreach (GraphicNode original in newObjects)
            {
                if (original == null)
                {
                    continue;
                }

                PointF currentMousePos = mousePos;

                // With several nodes, each keeps its offset by adding its own location to the
                // mouse point: locations (10,0) and (10,40) with the mouse at (200,300) give
                // (210,300) and (210,340). A single node lands at the mouse point, and a marked
                // replace target switches auto-connection off.
                if (newObjects.Count > 1)
                {
                    currentMousePos.X += original.Location.X;
                    currentMousePos.Y += original.Location.Y;
                }
                else if (newObjects.Count == 1)
                {
                    instance = original;

                    if (safeController.MarkedForReplaceNode != null)
                    {
                        safeController.IgnoreAutoConnection = true;
                    }
                }

                // The footloose data object is first registered in the view's graphic data and
                // connected; then the node goes onto the layer and is moved, and function blocks
                // get an instance name.
                safeController.MyGraphView.MyGraphicData.AddFootlooseGraphicObject(original.IBase);
                original.ConnectDataObject();
                safeController.DefaultLayer.Add(original);
                original.Location = currentMousePos;
                FunctionBlock newItem = original as FunctionBlock;
                if (newItem != null)
                {
                    newItem.CreateInstanceName(false);
                }

                //the original nodes are already part of the view, so the new node have to
                //be setted into selection to show the correct part for this view
                safeController.MyView.Selection.Add(original);
            }

            bool success = false;

            // With a marked replace target and a single node, the node replaces that target.
            // Otherwise the whole selection is auto-placed, and a failed placement shows
            // NoSpaceForDropping. A failed replace aborts without a message.
            if (safeController.MarkedForReplaceNode != null && instance != null)
            {
                success = safeController.DoReplaceObject(instance);
            }
            else
            {
                success = safeController.DoAutoPlacement(safeController.MyView.Selection, true, GraphicDirection.Unknown);
                if (!success)
                {
                    MessageBox.Show(
                        safeController.MyGraphView,
                        safeController.ResourceService.GetString("NoSpaceForDropping"),
                        safeController.GetProductName(),
                        MessageBoxButtons.OK);
                }
            }

            safeController.IgnoreAutoConnection = oldIgnoreAutoConnection;

            if (!success)
            {
                safeController.MyGraphView.AbortTransaction();
                return;
            }

            // Local variable numbers of dropped signals are marked as used in their category only
            // after placement succeeded, so an aborted drop does not use up a number.
            foreach (GraphicNode node in newObjects)
            {
                Signal signalNode = node as Signal;
                if (signalNode != null && signalNode.LocalVariableNumber > 0)
                {
                    this.safeController.VariableManager.MarkVariableNumberAsUsed(signalNode.SignalData.CategoryName, signalNode.LocalVariableNumber);
                }
            }

            this.safeController.MyView.FinishTransaction("Drop Objects)");
        }

        /// <summary>
        /// Drags the drop template.
        /// </summary>
        /// <param name="mousePos">The mouse pos.</param>
        /// <param name="newDoc">The new doc.</param>
        /// <exception cref="ArgumentNullException">
        ///     <b>ArgumentNullException.</b> argument is a null reference (Nothing in Visual Basic).
        /// </exception>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "The code will not be localized for a culture that uses a right to left reading order")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All exceptions lead to deny the drop procedure.")]
        private void DragDropTemplate(PointF mousePos, GraphDocument newDoc)
        {
            // A null document throws ArgumentNullException before any state changes.
            if (newDoc == null)
            {
                throw new ArgumentNullException("newDoc");
            }

            // CopyAction is switched during the paste and restored both on success and on an
            // ordinary failure; an EmergencyExitException is rethrown without that restore and
            // without an abort.
            CopyAction oldCopyAction = safeController.CopyAction;
            try
            {
                this.safeController.MyGraphView.StartTransaction();

                // Transaction recording is suspended while the template is copied and pasted, and
                // resumed right before FinishTransaction or AbortTransaction.
                this.safeController.MyGraphView.SuspendTransaction = true;

                this.safeController.CopyAction = CopyAction.CopyToClipboard;
                // The template is copied into a fresh document in CopyToClipboard mode, so the
                // preview's own document is not the one pasted; its crc UserObject is carried
                // over.
                GraphDocument templateDocument = new GraphDocument();
                templateDocument.CopyFromCollection(newDoc);
                templateDocument.UserObject = newDoc.UserObject;

                var templatePosition = mousePos;
                if (draggingContainsNetwork)
                {
                    // Ignore horizontal position of networks.
                    templatePosition.X = 0;
                }

                // For templates with version number 1, parameter geometry is adjusted before
                // pasting. In functions each parameter moves up 2 and gets height 16. In function
                // blocks DIAG moves down 1.75 and grows by 0.25, and every other parameter grows
                // by 1.
                if (this.safeController.MyGraphView.MyGraphicData.TemplateVersionNumber == 1)
                {
                    foreach (FunctionBlock currentFunctionBlock in templateDocument.OfType<FunctionBlock>())
                    {
                        foreach (Parameter currentParameter in currentFunctionBlock.OfType<Parameter>())
                        {
                            if (currentFunctionBlock.FunctionBlockData.BlockType == BlockType.Function)
                            {
                                currentParameter.Top -= 2;
                                currentParameter.Height = 16;
                            }
                            else
                            {
                                if (currentParameter.ParameterName.Text == "DIAG")
                                {
                                    currentParameter.Top += 1.75F;
                                    currentParameter.Height += 0.25F;
                                }
                                else
                                {
                                    currentParameter.Height += 1F;
                                }
                            }
                        }
                    }
                }

                safeController.CopyAction = CopyAction.PasteFromClipboard;
                // When a network is part of the template, the pasted content is not selected.
                bool setSelection = !draggingContainsNetwork;
                safeController.PasteDocument(templateDocument, templatePosition, setSelection);

                safeController.MyGraphView.SuspendTransaction = false;
                safeController.MyGraphView.FinishTransaction("Edit Paste");
                safeController.CopyAction = oldCopyAction;
            }
            catch (EmergencyExitException)
            {
                throw;
            }
            catch (Exception)
            {
                // Any other failure resumes transaction recording, aborts, reports
                // TemplateGenericError and restores CopyAction.
                this.safeController.MyGraphView.SuspendTransaction = false;
                this.safeController.MyGraphView.AbortTransaction();
                MessageBox.Show(
                    this.safeController.MyGraphView,
                    this.safeController.ResourceService.GetString("TemplateGenericError"),
                    this.safeController.GetProductName(),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);

                safeController.CopyAction = oldCopyAction;
            }
        }

        /// <summary>
        /// Does the drag over.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Drag EventArgs.</param>
        internal void DoDragOver(Object sender, DragEventArgs e)
        {
            if (this.safeController.MyGraphView.IsInternalDragDrop(e))
            {
                return;
            }

            // Without a preview the drag is refused and auto-scroll stops.
            if (draggingPreview == null)
            {
                this.safeController.MyGraphView.StopAutoScroll();
                e.Effect = DragDropEffects.None;
                return;
            }

            // The preview position is the document mouse point plus draggingOffset, the same rule
            // CreateDraggingPreview uses.
            Point cursorPoint = safeController.MyView.PointToClient(new Point(e.X, e.Y));
            PointF mousePoint = safeController.MyView.ConvertViewToDoc(cursorPoint);
            mousePoint.X += draggingOffset.X;
            mousePoint.Y += draggingOffset.Y;

            // Network drags only follow the mouse vertically and are accepted without network or
            // connection checks.
            if (draggingContainsNetwork)
            {
                draggingPreview.Location = new PointF(0, mousePoint.Y);
                e.Effect = DragDropEffects.All;
                return;
            }

            draggingPreview.Location = mousePoint;

            bool anyMarked = false;

            // When the network manager refuses the preview's original bounds, the drag is refused
            // and the view auto-scrolls toward the cursor.
            if (this.safeController.ActualSafeNetworkManager.IsDropAllowed(draggingPreview.OriginalBounds) == false)
            {
                e.Effect = DragDropEffects.None;
                safeController.MyGraphView.DoAutoScroll(safeController.MyGraphView.LastInput.ViewPoint);
                return;
            }

            Boolean dragFunctionBlock = true;

            // For anything other than a pure block drag, replace targets are marked first; once
            // one is marked, auto-connection marking for signals is skipped.
            if (draggingPreview.DraggingObjectType != DraggingObjects.OnlyFuFb
                && safeController.MarkReplaceObjects(draggingPreview))
            {
                dragFunctionBlock = false;
            }

            if (dragFunctionBlock && draggingPreview.ContainsSignals)
            {
                int count = draggingPreview.SignalsCount;

                // Each index matches the same signal across OriginalSignals,
                // OriginalSignalsBounds, OriginalSignalsMarked and markedSafeConnectionPoints. The
                // signal's network number is taken from the mouse Y, and then a possible
                // auto-connection point is looked up.
                for (int index = 0; index < count; index++)
                {
                    Signal dragPreviewSignal = draggingPreview.OriginalSignals[index];

                    dragPreviewSignal.NetworkNumber = safeController.ActualSafeNetworkManager.GetNetworkObjectNumberFromVertPos(mousePoint.Y);

                    SafeConnectionPoint con = safeController.CheckAutoConnection(
                        dragPreviewSignal, draggingPreview.OriginalSignalsBounds[index], false);

                    // The earlier mark in this slot is cleared and its views invalidated whether
                    // or not a new point is found, so at most one point stays marked per signal.
                    if (con == null)
                    {
                        if (markedSafeConnectionPoints[index] != null)
                        {
                            markedSafeConnectionPoints[index].Marked = false;
                            markedSafeConnectionPoints[index].InvalidateViews();
                            markedSafeConnectionPoints[index] = null;
                        }
                        draggingPreview.OriginalSignalsMarked[index] = false;
                    }

                    if (con != null)
                    {
                        if (markedSafeConnectionPoints[index] != null)
                        {
                            markedSafeConnectionPoints[index].Marked = false;
                            markedSafeConnectionPoints[index].InvalidateViews();
                            markedSafeConnectionPoints[index] = null;
                        }

                        markedSafeConnectionPoints[index] = con;
                        con.Marked = true;
                        draggingPreview.OriginalSignalsMarked[index] = true;
                        anyMarked = true;
                    }
                }
                // The help line is only set when at least one signal has a connection point.
                if (anyMarked)
                {
                    safeController.SetHelpString(safeController.ResourceService.GetString("ConnectionPossible"));
                }
            }
        }

        /// <summary>
        /// Does the drag leave.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs E.</param>
        internal void DoDragLeave(Object sender, EventArgs e)
        {
            // Clears the session like a drop, without creating anything; unmarking here does not
            // invalidate views.
            this.currentDragDropData = String.Empty;

            if (draggingPreview != null)
            {
                draggingPreview.Visible = false;
                this.defaultViewLayer.Remove(draggingPreview);
                draggingPreview = null;

                if (markedSafeConnectionPoints != null)
                {
                    for (int index = 0; index < markedSafeConnectionPoints.Length; index++)
                    {
                        if (markedSafeConnectionPoints[index] != null)
                        {
                            markedSafeConnectionPoints[index].Marked = false;
                            markedSafeConnectionPoints[index] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new comment at the last mouse click position
        /// </summary>
        public void CreateNewComment()
        {
            // The comment is footloose and placed at the last mouse input snapped to the line
            // grid, with empty text; Create, layer insertion and EditComment(true) run after a
            // transaction is started.
            IGraphicComment iGComment = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicComment)) as IGraphicComment;
            iGComment.Left = this.safeController.FindNearestLineGridKoordinatesVertPos(this.safeController.MyView.LastInput.DocPoint.X);
            iGComment.Top = this.safeController.FindNearestLineGridKoordinatesHorPos(this.safeController.MyView.LastInput.DocPoint.Y);
            iGComment.Text = String.Empty;

            Comment newItem = new Comment(this.safeController, iGComment);
            if (newItem != null)
            {
                this.safeController.MyView.StartTransaction();
                newItem.Create();

                this.safeController.DefaultLayer.Add(newItem);
                newItem.EditComment(true);
            }
        }

        /// <summary>
        /// Creates a new Safe Network
        /// </summary>
        /// <param name="top">The top position</param>
        /// <returns></returns>
        internal SafeNetwork CreateSafeNetwork(float top)
        {
            // The network data is registered in the view's graphic data at once rather than
            // footloose; it is named from the NetworkComment resource and given height
            // LineGridHeightFactor.
            object objToCreate = this.safeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeNetwork));
            IGraphicSafeNetwork iSafeNetwork = objToCreate as IGraphicSafeNetwork;

            //default name for network
            iSafeNetwork.SafeNetworkName = this.safeController.ResourceService.GetString("NetworkComment");
            iSafeNetwork.Height = this.safeController.LineGridHeightFactor;
            return CreateSafeNetwork(top, iSafeNetwork);
        }

        /// <summary>
        /// creates a new Safe Network
        /// </summary>
        /// <param name="top">The top position.</param>
        /// <param name="iSafeNetwork">The i safe network.</param>
        /// <returns></returns>
        internal SafeNetwork CreateSafeNetwork(float top, IGraphicSafeNetwork iSafeNetwork)
        {
            // Top is stored as the snapped grid index times LineGridHeightFactor, and Width as the
            // document width divided by LineGridWidth, e.g. 2000 / 10 = 200.
            iSafeNetwork.Top = this.safeController.FindNearestGridKoordinatesHorPos(top) * this.safeController.LineGridHeightFactor;
            iSafeNetwork.Width = this.safeController.MyGraphView.Document.Size.Width / this.safeController.LineGridWidth;

            SafeNetwork newItem = new SafeNetwork(this.safeController, iSafeNetwork);
            if (newItem != null)
            {
                this.safeController.DefaultLayer.Add(newItem);
                safeController.ActualSafeNetworkManager.AddSafeNetwork(newItem);
            }
            // The network number is set to the object number after the node has been added and
            // registered, and SetSafeNetworkProperties runs afterwards.
            iSafeNetwork.NetworkNumber = iSafeNetwork.ObjNumber;
            this.safeController.ActualSafeNetworkManager.SetSafeNetworkProperties();
            return newItem;
        }

        /// <summary>
        /// Creates a new Safe Network closing the last one
        /// </summary>
        /// <param name="bottom"></param>
        internal void CreateLastSafeNetwork(float bottom)
        {
            // Builds the closing network, flagged IsSafeNetworkBottom and named from the
            // ClosingNetwork resource, with the same width and height rules as CreateSafeNetwork.
            object objToCreate = this.safeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeNetwork));
            IGraphicSafeNetwork iSafeNetwork = objToCreate as IGraphicSafeNetwork;
            iSafeNetwork.SafeNetworkName = this.safeController.ResourceService.GetString("ClosingNetwork");
            iSafeNetwork.IsSafeNetworkBottom = true;
            iSafeNetwork.Width = this.safeController.MyGraphView.Document.Size.Width / this.safeController.LineGridWidth;
            iSafeNetwork.Height = this.safeController.LineGridHeightFactor;

            SafeNetwork safeNetwork = new SafeNetwork(this.safeController, iSafeNetwork);
            // The node's bottom edge is placed at bottom: with bottom 5000 and a node height of
            // 20, its top is 4980. Unlike CreateSafeNetwork, there is no grid snapping or network
            // number assignment here.
            safeNetwork.Location = new PointF(0, bottom - safeNetwork.Height);

            if (safeNetwork != null)
            {
                this.safeController.DefaultLayer.Add(safeNetwork);
                safeController.ActualSafeNetworkManager.AddSafeNetwork(safeNetwork);
            }
            this.safeController.ActualSafeNetworkManager.SetSafeNetworkProperties();
        }

        /// <summary>
        /// Creates a new dual signal.
        /// </summary>
        /// <param name="dragdropData">The dragdrop data.</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        /// <returns></returns>
        internal DualSignal CreateDualSignal(String dragdropData, Boolean footloose)
        {
            // Returns null for empty input and for any line count other than 12.
            if (String.IsNullOrEmpty(dragdropData))
            {
                return null;
            }

            String[] splittedStrings = dragdropData.Split(new String[] { "\n" }, StringSplitOptions.None);

            String newString = String.Empty;
            String newString2 = String.Empty;

            //String "splittedString" contains the data for both signals, devide these data
            if (splittedStrings.Length == 12)
            {
                newString = splittedStrings[0] + "\n" + splittedStrings[1] + "\n" + splittedStrings[2] + "\n" + splittedStrings[3] + "\n" + splittedStrings[4] + "\n" + splittedStrings[5];
                newString2 = splittedStrings[6] + "\n" + splittedStrings[7] + "\n" + splittedStrings[8] + "\n" + splittedStrings[9] + "\n" + splittedStrings[10] + "\n" + splittedStrings[11];
            }
            else
            {
                //dual signal needs 12 parameters
                return null;
            }

            //create the common data for the dual signal
            IGraphicDualSignal iDualSignal;
            if (footloose)
            {
                iDualSignal = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicDualSignal)) as IGraphicDualSignal;
            }
            else
            {
                iDualSignal = this.safeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicDualSignal)) as IGraphicDualSignal;
            }
            // The dual signal is placed at the last mouse input snapped to the line grid; each
            // channel works out its own position in CreateSignal.
            iDualSignal.Left = this.safeController.FindNearestLineGridKoordinatesVertPos(this.safeController.MyView.LastInput.DocPoint.X);
            iDualSignal.Top = this.safeController.FindNearestLineGridKoordinatesHorPos(this.safeController.MyView.LastInput.DocPoint.Y);

            //create channnel one
            Signal channelOne = CreateSignal(newString, footloose);
            if (channelOne == null)
            {
                return null;
            }
            // Channel positions 1 and 2 are set after creation; if either channel comes back null,
            // no dual signal is built.
            channelOne.DualSignalPosition = 1;

            //create channnel two
            Signal channelTwo = CreateSignal(newString2, footloose);
            if (channelTwo == null)
            {
                return null;
            }
            channelTwo.DualSignalPosition = 2;

            return CreateDualSignal(iDualSignal, channelOne, channelTwo);
        }

        /// <summary>
        /// Creates a new dual signal
        /// </summary>
        /// <param name="iDualSignal">The i dual signal.</param>
        /// <param name="channelOne">The channel one.</param>
        /// <param name="channelTwo">The channel two.</param>
        /// <returns></returns>
        private DualSignal CreateDualSignal(IGraphicDualSignal iDualSignal, Signal channelOne, Signal channelTwo)
        {
            // Both channels are attached before Create runs.
            DualSignal newDualSignal = new DualSignal(this.safeController, iDualSignal);
            newDualSignal.ChannelOne = channelOne;
            newDualSignal.ChannelTwo = channelTwo;
            newDualSignal.Create();
            return newDualSignal;
        }

        /// <summary>
        /// Creates a new signal
        /// </summary>
        /// <param name="dragdropData">The dragdrop data.</param>
        /// <param name="footloose">if set to <c>true</c> [footloose].</param>
        /// <returns></returns>
        internal Signal CreateSignal(String dragdropData, Boolean footloose)
        {
            // Accepts three newline-separated forms: six lines (reference, item type, address,
            // data type, safety level, direction), eight lines (the same plus a variable flag and
            // a value), or two lines (a constant's address and safety level). Any other line count
            // returns null.
            if (String.IsNullOrEmpty(dragdropData))
            {
                return null;
            }

            String[] splittedStrings = dragdropData.Split(new String[] { "\n" }, StringSplitOptions.None);

            String itemReference = String.Empty;
            String itemType = String.Empty;
            String address = String.Empty;
            String dataType = String.Empty;
            String safetyLevel = String.Empty;
            String passiveOrActive = String.Empty;
            String isVariable = String.Empty;
            String inputValue = String.Empty;

            //first 6 strings must be exist
            if (splittedStrings.Length == 6 || splittedStrings.Length == 8)
            {
                itemReference = splittedStrings[0];
                itemType = splittedStrings[1];
                address = splittedStrings[2];
                dataType = splittedStrings[3];
                safetyLevel = splittedStrings[4];
                passiveOrActive = splittedStrings[5];

                //var name + value
                if (splittedStrings.Length == 8)
                {
                    isVariable = splittedStrings[6];
                    inputValue = splittedStrings[7];
                }
            }
            //the address could only be TRUE or FALSE for constant dragging
            else if (splittedStrings.Length == 2)
            {
                // Only the two-line form uppercases and trims the address, so " true " becomes
                // TRUE. In the longer forms the address must already be exactly TRUE or FALSE to
                // count as a constant.
                address = splittedStrings[0];
                address = address.ToUpper(CultureInfo.InvariantCulture);
                address = address.Trim();
                safetyLevel = splittedStrings[1];
            }
            else
            {
                return null;
            }

            // SAFE and NONSAFE map to the matching state; anything else, including an empty value,
            // stays NoSafe.
            SafeState safety = SafeState.NoSafe;
            if (safetyLevel == "SAFE")
            {
                safety = SafeState.Safe;
            }
            else if (safetyLevel == "NONSAFE")
            {
                safety = SafeState.NonSafe;
            }

            IGraphicSignal newIGSignal;
            //if this signal is a constant, grap the address and resolve all other stuff
            if (address == "TRUE" || address == "FALSE")
            {
                // A constant is always an input without hardware, named after its value; a Safe
                // constant gets SAFEBOOL and any other gets BOOL.
                if (footloose)
                {
                    newIGSignal = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSignal)) as IGraphicSignal;
                }
                else
                {
                    newIGSignal = this.safeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSignal)) as IGraphicSignal;
                }
                newIGSignal.SignalName = address;
                newIGSignal.Address = address;
                newIGSignal.SignalType = SignalType.Input;
                newIGSignal.Constant = true;
                newIGSignal.HWState = SignalHWState.NoHW;
                newIGSignal.SafetyState = safety;
                if (safety == SafeState.Safe)
                {
                    newIGSignal.DataType = "SAFEBOOL";
                }
                else
                {
                    newIGSignal.DataType = "BOOL";
                }
            }
            else
            {
                //found address isn't constant, grap address and resolve all other stuff
                Int32 newLocalVarNumber = 0;
                String newName = address;

                // Variable flag TRUE with an item type: a type starting with the dynamic prototype
                // prefix creates a new variable name from the rest of the type and the value and
                // returns its local number. Otherwise the item type must parse as an integer local
                // number, and null is returned if it does not.
                if (isVariable == "TRUE" && itemType.Length > 0)
                {
                    if (itemType.StartsWith(safeController.VariableManager.PrototypePrefixForDynamics, StringComparison.Ordinal))
                    {
                        newName = this.safeController.VariableManager.NewVariableName(itemType.Substring(this.safeController.VariableManager.PrototypePrefixForDynamics.Length), inputValue, out newLocalVarNumber);
                    }
                    else if (!Int32.TryParse(itemType, out newLocalVarNumber))
                    {
                        newLocalVarNumber = 0;
                        return null;
                    }
                }
                // While no local number exists, the name comes from the variable data for the item
                // reference; no data means no signal.
                if (newLocalVarNumber == 0)
                {
                    StringCollection varData = this.safeController.VarDataInfoPurchaser.GetVariableData(itemReference);
                    if (varData.Count == 0)
                    {
                        // Don't create a signal if no variable name can be determined.
                        return null;
                    }
                    newName = varData[0];
                }

                if (footloose)
                {
                    newIGSignal = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSignal)) as IGraphicSignal;
                }
                else
                {
                    newIGSignal = this.safeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSignal)) as IGraphicSignal;
                }
                newIGSignal.SignalName = newName;
                newIGSignal.Address = itemReference;
                newIGSignal.Constant = false;
                newIGSignal.HWState = SignalHWState.NoHW;
                newIGSignal.LocalVariableNumber = newLocalVarNumber;
                // The value line is stored as the category name, which DragDropCollection uses
                // when marking the local number as used.
                newIGSignal.CategoryName = inputValue;
                newIGSignal.SafetyState = safety;
                newIGSignal.DataType = dataType;
                // INPUT and OUTPUT select the direction; anything else makes a free signal.
                if (passiveOrActive == "INPUT")
                {
                    newIGSignal.SignalType = SignalType.Input;
                }
                else if (passiveOrActive == "OUTPUT")
                {
                    newIGSignal.SignalType = SignalType.Output;
                }
                else
                {
                    newIGSignal.SignalType = SignalType.Free;
                }
            }

            //Fast-SignalTest.
            if (!String.IsNullOrEmpty(newIGSignal.SignalName))
            {
                // An output whose name is already used as an output shows the OutputExists hint
                // and returns null; an empty name also returns null.
                if (newIGSignal.SignalType == SignalType.Output && this.safeController.IsUsedAsOutput(-1, newIGSignal.SignalName, newIGSignal.LocalVariableNumber))
                {
                    StringBuilder helpString = new StringBuilder();
                    helpString.AppendFormat(this.safeController.ResourceService.GetString("OutputExists"), newIGSignal.SignalName);
                    this.safeController.SetHelpString(helpString.ToString());
                }
                else
                {
                    return CreateSignal(newIGSignal);
                }
            }
            return null;
        }

        /// <summary>
        /// Create a signal after grabbig the data, used by the CreateSignal Routine
        /// </summary>
        /// <param name="iSignal">The signal.</param>
        /// <returns></returns>
        private Signal CreateSignal(IGraphicSignal iSignal)
        {
            // The position starts at the last mouse input, moves to the next valid signal
            // position, and is snapped to the line grid before the node is created.
            PointF signalPosition = this.safeController.FindNextValidSignalPosition(this.safeController.MyView.LastInput.DocPoint);

            iSignal.Left = this.safeController.FindNearestLineGridKoordinatesVertPos(signalPosition.X);
            iSignal.Top = this.safeController.FindNearestLineGridKoordinatesHorPos(signalPosition.Y);

            Signal newItem = new Signal(this.safeController, iSignal);
            newItem.Create();
            return newItem;
        }
        /// <summary>
        /// Creates the drag-drop preview.
        /// </summary>
        /// <param name="original">The original.</param>
        /// <param name="location">The location.</param>
        private void CreateDraggingPreview(IGoCollection original, Point location)
        {
            // The original is kept so DoDragDrop can commit it; the preview is a separate object
            // built from it.
            draggingOriginal = original;

            draggingPreview = EditorUtils.CreatePreview(safeController, original, safeController.MyView);

            List<GraphicNode> draggedNodes = new List<GraphicNode>();
            // A single node is used as it is; for a collection only its GraphicNode members are
            // examined.
            GraphicNode node = original as GraphicNode;

            if (node != null)
            {
                draggedNodes.Add(node);
            }
            else
            {
                foreach (IGoObject currentDraggedObject in original)
                {
                    node = (currentDraggedObject as GraphicNode);
                    if (node != null)
                    {
                        draggedNodes.Add(node);
                    }
                }
            }

            draggingContainsNetwork = false;

            // Each signal adds its bounds and itself; a dual signal adds both channels and so
            // takes two slots. Function blocks go to OriginalFBFU.
            foreach (GraphicNode currentDraggedNode in draggedNodes)
            {
                SafeNetwork network = currentDraggedNode as SafeNetwork;
                if (network != null)
                {
                    draggingContainsNetwork = true;
                }

                Signal signal = currentDraggedNode as Signal;
                if (signal != null)
                {
                    draggingPreview.OriginalSignalsBounds.Add(signal.Bounds);
                    draggingPreview.OriginalSignals.Add(signal);
                    draggingPreview.OriginalSignalsMarked = new List<bool>(1);
                    draggingPreview.OriginalSignalsMarked.Add(false);
                }
                else
                {
                    DualSignal dualSignal = currentDraggedNode as DualSignal;
                    if (dualSignal != null)
                    {
                        draggingPreview.OriginalSignalsBounds.Add(dualSignal.ChannelOne.Bounds);
                        draggingPreview.OriginalSignals.Add(dualSignal.ChannelOne);
                        draggingPreview.OriginalSignalsBounds.Add(dualSignal.ChannelTwo.Bounds);
                        draggingPreview.OriginalSignals.Add(dualSignal.ChannelTwo);
                    }
                    else
                    {
                        FunctionBlock functionBlock = currentDraggedNode as FunctionBlock;
                        if (functionBlock != null)
                        {
                            draggingPreview.OriginalFBFU.Add(functionBlock);
                        }
                    }
                }
            }

            // When any signal is present, the marked list is rebuilt with one false per
            // SignalsCount, and the connection point array gets the same number of slots,
            // replacing the one-entry lists set for single signals above.
            if (draggingPreview.SignalsCount > 0)
            {
                markedSafeConnectionPoints = new SafeConnectionPoint[draggingPreview.SignalsCount];
                draggingPreview.OriginalSignalsMarked = new List<bool>(draggingPreview.SignalsCount);
                for (Int32 index = 0; index < draggingPreview.SignalsCount; index++)
                {
                    draggingPreview.OriginalSignalsMarked.Add(false);
                }
            }

            // The preview goes onto the view's default layer so it is drawn during the drag.
            defaultViewLayer.Add(draggingPreview);

            RectangleF originalBounds = EditorUtils.GetBounds(draggingOriginal);
            // The offset centres the preview on the original's bounds and adds the preview's image
            // offset: an original of 100 by 60, a preview of 80 by 40 and an image offset of (2,3)
            // give (10,10) plus (2,3), which is (12,13).
            draggingOffset = new PointF(
                (originalBounds.Width - draggingPreview.Width) / 2,
                (originalBounds.Height - draggingPreview.Height) / 2);
            draggingOffset.X += draggingPreview.ImageOffset.X;
            draggingOffset.Y += draggingPreview.ImageOffset.Y;

            // The drag location is converted from view to document coordinates and shifted by the
            // offset, as in DoDragOver.
            PointF mousePoint = safeController.MyView.ConvertViewToDoc(location);
            mousePoint.X += draggingOffset.X;
            mousePoint.Y += draggingOffset.Y;

            draggingPreview.Location = mousePoint;
        }
        #endregion
    }
}
