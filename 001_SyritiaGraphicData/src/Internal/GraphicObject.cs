/*
 * Base state shared by graphic objects: the object, network and execution numbers, position and
 * size, parent and related numbers, color, and flags. A second group of lists (logic successors
 * and predecessors, plus successor, predecessor and feedback function blocks) holds direct object
 * references, is marked XmlIgnore so XmlSerializer skips it, and is rebuilt per pass.
 * InitCompileLists empties those lists and clears Managed. NextUnmanagedSuccessor and
 * NextUnmanagedSuccessorFB then walk them to pick the next object whose Managed flag is still
 * false. Init is a hook that the manager's factory calls on each new instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Syritia.GraphicData.Interfaces;

namespace Syritia.GraphicData.Internal
{
    [Serializable]
    public class GraphicObject
    {
        private long objNumber;
        private long networkNumber;
        private short executionNumber;
        private float left;
        private float top;
        private float width;
        private float height;
        private long parent;
        /// <summary>
        /// These relation lists hold long values rather than object references. Their getters
        /// return them without copying, so callers edit them in place.
        /// </summary>
        private List<long> childList = new List<long>();
        private List<long> successorList = new List<long>();
        private List<long> predecessorList = new List<long>();
        private string colorName;
        private Color color;
        private object graphicEditorObject;

        //<-- Online-Teil
        private bool onlineToggle;

        private List<IGraphicFunctionBlock> feedBackSuccessorFBList = new List<IGraphicFunctionBlock>();
        private List<IGraphicObject> logicSuccessorObjectList = new List<IGraphicObject>();
        private List<IGraphicObject> logicPredecessorObjectList = new List<IGraphicObject>();
        private List<IGraphicFunctionBlock> successorFBList = new List<IGraphicFunctionBlock>();
        private List<IGraphicFunctionBlock> predecessorFBList = new List<IGraphicFunctionBlock>();
        //--> Online-Teil
        private bool managed;
        private bool deleted;

        /// <summary>
        /// Resets only this object's lists and flag; objects referenced in those lists keep their
        /// own state.
        /// </summary>
        public virtual void InitCompileLists()
        {
            feedBackSuccessorFBList.Clear();
            logicSuccessorObjectList.Clear();
            logicPredecessorObjectList.Clear();
            successorFBList.Clear();
            predecessorFBList.Clear();
            managed = false;
        }

        /// <summary>
        /// Empty here. GraphicManager calls it right after construction, so a subclass can override
        /// it to set up defaults.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Returns the first entry of LogicSuccessorObjectList, in list order, whose Managed is
        /// false, or null when the list is empty or every entry is managed. Example: successors [A
        /// managed, B unmanaged, C unmanaged] give B.
        /// </summary>
        public IGraphicObject NextUnmanagedSuccessor
        {
            get
            {
                for (int i = 0; i < logicSuccessorObjectList.Count; i++)
                {
                    if (!logicSuccessorObjectList[i].Managed)
                        return (IGraphicObject)logicSuccessorObjectList[i];
                }
                return null;
            }
        }
        /// <summary>
        /// Performs the same search over SuccessorFBList.
        /// </summary>
        public IGraphicFunctionBlock NextUnmanagedSuccessorFB
        {
            get
            {
                for (int i = 0; i < successorFBList.Count; i++)
                {
                    if (!successorFBList[i].Managed)
                        return (IGraphicFunctionBlock)successorFBList[i];
                }
                return null;
            }
        }

        public long ObjNumber
        {
            get { return objNumber; }
            set { objNumber = value; }
        }

        public long NetworkNumber
        {
            get { return networkNumber; }
            set { networkNumber = value; }
        }

        public short ExecutionNumber
        {
            get { return executionNumber; }
            set { executionNumber = value; }
        }

        public float Left
        {
            get { return left; }
            set { left = value; }
        }

        public float Top
        {
            get { return top; }
            set { top = value; }
        }

        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        public long Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<Int64> ChildList
        {
            get { return childList; }
        }
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<Int64> SuccessorList
        {
            get { return successorList; }
        }
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<Int64> PredecessorList
        {
            get { return predecessorList; }
        }



        /// <summary>
        /// The setter stores Color.Name as ColorName: the known-color name, such as Red, or for
        /// other colors the ARGB value in hex, such as ffff0000. Setting ColorName does not update
        /// the color returned here.
        /// </summary>
        [XmlIgnore()]
        public Color MyColor
        {
            get { return color; }
            set
            {
                color = value;
                colorName = color.Name;
            }
        }

        public string ColorName
        {
            get { return colorName; }
            set { colorName = value; }
        }

        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        /// <summary>
        /// Holds whatever object the editor attaches; it is left out of XML.
        /// </summary>
        [XmlIgnore()]
        public object GraphicEditorObject
        {
            get { return graphicEditorObject; }
            set { graphicEditorObject = value; }
        }

        //<--Online Teil-->
        public bool OnlineToggle
        {
            get { return onlineToggle; }
            set { onlineToggle = value; }
        }
        [XmlIgnore()]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<IGraphicFunctionBlock> FeedBackSuccessorFBList
        {
            get { return feedBackSuccessorFBList; }
        }
        [XmlIgnore()]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<IGraphicObject> LogicSuccessorObjectList
        {
            get { return logicSuccessorObjectList; }
        }
        [XmlIgnore()]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<IGraphicObject> LogicPredecessorObjectList
        {
            get { return logicPredecessorObjectList; }
        }
        [XmlIgnore()]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<IGraphicFunctionBlock> SuccessorFBList
        {
            get { return successorFBList; }
        }
        [XmlIgnore()]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<IGraphicFunctionBlock> PredecessorFBList
        {
            get { return predecessorFBList; }
        }
        /// <summary>
        /// Read by the two successor searches and reset by InitCompileLists; XmlIgnore keeps it out
        /// of saved XML.
        /// </summary>
        [XmlIgnore()]
        public bool Managed
        {
            get { return managed; }
            set { managed = value; }
        }
        //<--Online Teil-->
    }
}
