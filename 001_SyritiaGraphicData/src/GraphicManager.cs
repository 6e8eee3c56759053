/*
 * Holds the objects and connections of one graphic document and moves them to and from XML. A
 * factory keyed by interface type creates objects, which are numbered from a moving lower bound
 * (minObjectNumber) and stored in a hashtable keyed by that number. Connections live in a separate
 * list. Reading and writing go through GraphicXml, and a GraphicXmlHeader carries the lower bound
 * across a save and load: Write builds a fresh header, and Read takes the bound from xmlHeader
 * afterwards and then clears it. The footloose object and connection lists are kept apart from the
 * main tables and can be enumerated or cleared on their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Syritia.GraphicData.Interfaces;
using Syritia.GraphicData.Internal;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Syritia.GraphicData
{
    public class GraphicManager
    {
        /// <summary>
        /// Written into every header that Write(XmlWriter, ICollection) produces.
        /// </summary>
        public const int Version = 2;
        /// <summary>
        /// Created in the constructor and again by each Write. Read uses it once to restore
        /// minObjectNumber and then sets it to null.
        /// </summary>
        internal GraphicXmlHeader xmlHeader;

        /// <summary>
        /// Lower bound for the next object-number search. GetNextFreeObjectNumber moves it past
        /// each number it hands out, Read reloads it from the header, and Write saves it.
        /// </summary>
        private long minObjectNumber = 1;
        private GraphicProperties editorProperties;
        private int templateVersionNumber = 0;


        private ObjectsTableDictionary objectList = new ObjectsTableDictionary();
        private List<GraphicObject> footlooseObjectList = new List<GraphicObject>();
        private List<GraphicConnection> footlooseConnectionList = new List<GraphicConnection>();
        private ArrayList connectionList = new ArrayList();
        /// <summary>
        /// When false, SetEditorProperties ignores the value it is given; the EditorProperties
        /// setter still assigns directly.
        /// </summary>
        private bool getProjectProperties = true;

        public GraphicManager()
            : base()
        {
            xmlHeader = new GraphicXmlHeader();
        }

        public int TemplateVersionNumber
        {
            get { return templateVersionNumber; }
            set { templateVersionNumber = value; }
        }

        public bool GetPropertiesFromProject
        {
            get { return getProjectProperties; }
            set { getProjectProperties = value; }
        }

        /// <summary>
        /// Returns the same table as ObjectList, exposed publicly as a plain Hashtable, so a change
        /// made through either is seen by the other.
        /// </summary>
        public Hashtable ObjectsHashTable
        {
            get { return objectList; }
        }

        internal ObjectsTableDictionary ObjectList
        {
            get { return objectList; }
        }

        internal ICollection<GraphicObject> FootlooseObjectList
        {
            get { return footlooseObjectList; }
        }
        internal ICollection<GraphicConnection> FootlooseConnectionList
        {
            get { return footlooseConnectionList; }
        }

        /// <summary>
        /// Copies every entry into a SortedList keyed by object number, so the values come out in
        /// ascending number order rather than in hashtable order. The copy is rebuilt on every get,
        /// so changes to objectList do not reach an enumerator that has already been handed out.
        /// </summary>
        public IEnumerator ObjectEnumerator
        {
            get
            {
                SortedList col = new SortedList();

                foreach (object objNumber in objectList.Keys)
                {
                    if (!col.Contains(objNumber))
                        col.Add(objNumber, objectList[objNumber]);
                }

                return col.Values.GetEnumerator();
            }
        }

        public GraphicProperties EditorProperties
        {
            get { return editorProperties; }
            set { editorProperties = value; }
        }

        public ArrayList ConnectionList
        {
            get { return connectionList; }
        }

        public IEnumerator ConnectionEnumerator
        {
            get { return connectionList.GetEnumerator(); }
        }

        /// <summary>
        /// Takes effect only while GetPropertiesFromProject is true.
        /// </summary>
        public void SetEditorProperties(GraphicProperties graphicProperties)
        {
            if (getProjectProperties)
                EditorProperties = graphicProperties;
        }

        /// <summary>
        /// Creates an object of the kind that matches interfaceType and registers it under a new
        /// number. When the factory does not know the type, it returns null and registers nothing.
        /// </summary>
        public object CreateGraphicObject(Type interfaceType)
        {
            object gObj = CreateFootlooseGraphicObject(interfaceType);
            if (gObj != null)
            {
                IGraphicObject iGraObj = gObj as IGraphicObject;
                if (iGraObj != null)
                    AddFootlooseGraphicObject(iGraObj);
            }
            return gObj;
        }

        /// <summary>
        /// Creates and initializes an object without numbering it or adding it to any table.
        /// </summary>
        public static object CreateFootlooseGraphicObject(Type interfaceType)
        {
            return CreateGraObj(interfaceType);
        }

        /// <summary>
        /// Assigns the next free number and adds the object to the main object table, not to the
        /// footloose list. Example: with minObjectNumber at 1 and numbers 1 and 2 taken, the object
        /// gets 3 and the bound moves to 4. A null argument is ignored.
        /// </summary>
        public void AddFootlooseGraphicObject(IGraphicObject iGraphicObject)
        {
            if (iGraphicObject != null)
            {
                long objNumber = objectList.GetNextFreeObjectNumber(ref minObjectNumber);
                iGraphicObject.ObjNumber = objNumber;
                objectList.Add(objNumber, iGraphicObject);
            }
        }

        /// <summary>
        /// Maps each supported interface type to its concrete class, calls Init on the new instance
        /// and returns it. The comparison is by exact Type, so any interface not listed, including
        /// a derived one, yields null. Connections are not created here but by CreateConnections.
        /// </summary>
        static private IGraphicObject CreateGraObj(Type interfaceType)
        {
            IGraphicObject iGraObj = null;

            if (interfaceType == typeof(IGraphicContact))
            {
                GraphicContact graContact = new GraphicContact();
                graContact.Init();
                iGraObj = graContact;
            }
            else if (interfaceType == typeof(IGraphicPowerRail))
            {
                Internal.GraphicPowerRail graPowerRail = new Syritia.GraphicData.Internal.GraphicPowerRail();
                graPowerRail.Init();
                iGraObj = graPowerRail;
            }
            else if (interfaceType == typeof(IGraphicPowerRailLink))
            {
                Internal.GraphicPowerRailLink graPowerRailLink = new Syritia.GraphicData.Internal.GraphicPowerRailLink();
                graPowerRailLink.Init();
                iGraObj = graPowerRailLink;
            }
            else if (interfaceType == typeof(IGraphicFunctionBlock))
            {
                Internal.GraphicFunctionBlock graFB = new Syritia.GraphicData.Internal.GraphicFunctionBlock();
                graFB.Init();
                iGraObj = graFB;
            }
            else if (interfaceType == typeof(IGraphicParameter))
            {
                Internal.GraphicParameter graParameter = new Syritia.GraphicData.Internal.GraphicParameter();

                graParameter.Init();
                iGraObj = graParameter;
            }
            else if (interfaceType == typeof(IGraphicVariable))
            {
                Internal.GraphicVariable graVariable = new Syritia.GraphicData.Internal.GraphicVariable();

                graVariable.Init();
                iGraObj = graVariable;
            }
            else if (interfaceType == typeof(IGraphicJump))
            {
                Internal.GraphicJump graJump = new Syritia.GraphicData.Internal.GraphicJump();
                graJump.Init();
                iGraObj = graJump;
            }
            else if (interfaceType == typeof(IGraphicLabel))
            {
                Internal.GraphicLabel graLabel = new Syritia.GraphicData.Internal.GraphicLabel();
                graLabel.Init();
                iGraObj = graLabel;
            }
            else if (interfaceType == typeof(IGraphicReturn))
            {
                Internal.GraphicReturn graReturn = new Syritia.GraphicData.Internal.GraphicReturn();
                graReturn.Init();
                iGraObj = graReturn;
            }
            else if (interfaceType == typeof(IGraphicConnector))
            {
                Internal.GraphicConnector graConnector = new Syritia.GraphicData.Internal.GraphicConnector();
                graConnector.Init();
                iGraObj = graConnector;
            }
            else if (interfaceType == typeof(IGraphicComment))
            {
                Internal.GraphicComment graComment = new Syritia.GraphicData.Internal.GraphicComment();
                graComment.Init();
                iGraObj = graComment;
            }
            else if (interfaceType == typeof(IGraphicInlineBox))
            {
                Internal.GraphicInlineBox graInLineBox = new Syritia.GraphicData.Internal.GraphicInlineBox();
                graInLineBox.Init();
                iGraObj = graInLineBox;
            }
            else if (interfaceType == typeof(IGraphicStatement))
            {
                Internal.GraphicStatement graStatement = new Syritia.GraphicData.Internal.GraphicStatement();
                graStatement.Init();
                iGraObj = graStatement;
            }
            else if (interfaceType == typeof(IGraphicSignal))
            {
                Internal.GraphicSignal graSignal = new Syritia.GraphicData.Internal.GraphicSignal();
                graSignal.Init();
                iGraObj = graSignal;
            }
            else if (interfaceType == typeof(IGraphicSafeNetwork))
            {
                Internal.GraphicSafeNetwork graSafeNetwork = new Syritia.GraphicData.Internal.GraphicSafeNetwork();
                graSafeNetwork.Init();
                iGraObj = graSafeNetwork;
            }
            else if (interfaceType == typeof(IGraphicSafeFunctionBlock))
            {
                Internal.GraphicSafeFunctionBlock graSafeFunctionBlock = new Syritia.GraphicData.Internal.GraphicSafeFunctionBlock();
                graSafeFunctionBlock.Init();
                iGraObj = graSafeFunctionBlock;
            }
            else if (interfaceType == typeof(IGraphicSafeParameter))
            {
                Internal.GraphicSafeParameter graSafeParameter = new Syritia.GraphicData.Internal.GraphicSafeParameter();
                graSafeParameter.Init();
                iGraObj = graSafeParameter;
            }
            else if (interfaceType == typeof(IGraphicDualSignal))
            {
                GraphicDualSignal graDuaslSignal = new GraphicDualSignal();
                graDuaslSignal.Init();
                iGraObj = graDuaslSignal;
            }
            return iGraObj;
        }

        /// <summary>
        /// Initializes a new connection. It joins ConnectionList only when addToList is true;
        /// otherwise IsFootloose reports it as footloose.
        /// </summary>
        public IGraphicConnection CreateConnections(bool addToList)
        {
            GraphicConnection graConnection = new GraphicConnection();
            graConnection.Init();

            if (addToList)
                connectionList.Add(graConnection);

            return graConnection;
        }

        /// <summary>
        /// Footloose here means absent from the main object table, whatever the footloose list
        /// holds.
        /// </summary>
        public bool IsFootloose(long objNumber)
        {
            return !objectList.Contains(objNumber);
        }

        /// <summary>
        /// ArrayList.Contains matches by Equals against the entries of ConnectionList.
        /// </summary>
        public bool IsFootloose(IGraphicConnection connection)
        {
            return !ConnectionList.Contains(connection);
        }

        /// <summary>
        /// Because the return type is object, every match returns the same stored reference, so the
        /// order of the tests does not change the result. The chain only filters: an unknown
        /// number, an entry that is not an IGraphicObject, or an object implementing none of the
        /// listed interfaces gives null.
        /// </summary>
        public object GetInterfaceFromObjNumber(long objNumber)
        {
            if (ObjectList.Contains(objNumber))
            {
                IGraphicObject iGraObj = ObjectList[objNumber] as IGraphicObject;
                if (iGraObj != null)
                {
                    IGraphicContact iGraCon = iGraObj as IGraphicContact;
                    if (iGraCon != null) return iGraCon;

                    IGraphicPowerRail iGraPowerRail = iGraObj as IGraphicPowerRail;
                    if (iGraPowerRail != null) return iGraPowerRail;

                    IGraphicPowerRailLink iGraPowerRailLink = iGraObj as IGraphicPowerRailLink;
                    if (iGraPowerRailLink != null) return iGraPowerRailLink;

                    IGraphicFunctionBlock iGraFB = iGraObj as IGraphicFunctionBlock;
                    if (iGraFB != null) return iGraFB;

                    IGraphicParameter iGraParameter = iGraObj as IGraphicParameter;
                    if (iGraParameter != null) return iGraParameter;

                    IGraphicVariable iGraVariable = iGraObj as IGraphicVariable;
                    if (iGraVariable != null) return iGraVariable;

                    IGraphicJump iGraJump = iGraObj as IGraphicJump;
                    if (iGraJump != null) return iGraJump;

                    IGraphicLabel iGraLabel = iGraObj as IGraphicLabel;
                    if (iGraLabel != null) return iGraLabel;

                    IGraphicReturn iGraReturn = iGraObj as IGraphicReturn;
                    if (iGraReturn != null) return iGraReturn;

                    IGraphicConnector iGraConnector = iGraObj as IGraphicConnector;
                    if (iGraConnector != null) return iGraConnector;

                    IGraphicComment iGraComment = iGraObj as IGraphicComment;
                    if (iGraComment != null) return iGraComment;

                    IGraphicInlineBox iGraInlineBox = iGraObj as IGraphicInlineBox;
                    if (iGraInlineBox != null) return iGraInlineBox;

                    IGraphicStatement iGraStatement = iGraObj as IGraphicStatement;
                    if (iGraStatement != null) return iGraStatement;

                    IGraphicSignal iGraSignal = iGraObj as IGraphicSignal;
                    if (iGraSignal != null) return iGraSignal;

                    IGraphicSafeFunctionBlock iGraSafeFB = iGraObj as IGraphicSafeFunctionBlock;
                    if (iGraSafeFB != null) return iGraSafeFB;

                    IGraphicDualSignal iGraDualSignal = iGraObj as IGraphicDualSignal;
                    if (iGraDualSignal != null) return iGraDualSignal;

                    IGraphicSafeNetwork iGraSafeNetwork = iGraObj as IGraphicSafeNetwork;
                    if (iGraSafeNetwork != null) return iGraSafeNetwork;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the stored object as IGraphicObject, or null when the number is absent or the
        /// entry is not an IGraphicObject.
        /// </summary>
        public IGraphicObject GetEditBaseInterface(long objNumber)
        {
            IGraphicObject iGraObj = null;

            if (ObjectList.Contains(objNumber))
            {
                IGraphicObject iBase = ObjectList[objNumber] as IGraphicObject;

                if (iBase != null)
                {
                    iGraObj = iBase;
                }
            }

            return iGraObj;
        }

        /// <summary>
        /// Empties only the two footloose lists; the main object table and ConnectionList are
        /// untouched.
        /// </summary>
        public void ClearFootlooseList()
        {
            footlooseObjectList.Clear();
            footlooseConnectionList.Clear();
        }

        public void FillObjectInterfaceList(Queue objectInterfaceQueue)
        {
            FillObjectInterfaceList(objectInterfaceQueue, false);
        }
        /// <summary>
        /// Clears the queue and refills it from either the footloose list or the main table; a null
        /// queue makes this a no-op. Enumerating the Hashtable yields DictionaryEntry items, hence
        /// the second branch, which enqueues the entry's value. The queue order follows the
        /// hashtable, not the object numbers.
        /// </summary>
        public void FillObjectInterfaceList(Queue objectInterfaceQueue, bool footloose)
        {
            if (objectInterfaceQueue != null)
            {
                objectInterfaceQueue.Clear();

                IEnumerable ienu;
                if (footloose)
                    ienu = footlooseObjectList;
                else
                    ienu = ObjectList;

                if (ienu != null)
                {

                    foreach (object obj in ienu)
                    {
                        if (obj is IGraphicObject)
                        {
                            objectInterfaceQueue.Enqueue(obj);
                        }
                        else if (obj is DictionaryEntry)
                        {
                            objectInterfaceQueue.Enqueue(((DictionaryEntry)obj).Value);
                        }
                    }
                }
            }
        }

        public void FillConnectionInterfaceQueue(Queue connectionInterfaceQueue)
        {
            FillConnectionInterfaceQueue(connectionInterfaceQueue, false);
        }
        /// <summary>
        /// Works like FillObjectInterfaceList but for connections: it clears the queue, then
        /// enqueues, in list order, each element of the chosen list that is an IGraphicConnection.
        /// A null queue leaves everything unchanged.
        /// </summary>
        public void FillConnectionInterfaceQueue(Queue connectionInterfaceQueue, bool footloose)
        {
            ICollection ienu;
            if (footloose)
                ienu = footlooseConnectionList;
            else
                ienu = ConnectionList;

            if (connectionInterfaceQueue != null)
            {
                connectionInterfaceQueue.Clear();
                foreach (object obj in ienu)
                {
                    if (obj is IGraphicConnection)
                    {
                        connectionInterfaceQueue.Enqueue(obj);
                    }
                }
            }
        }

        #region Reading
        /// <summary>
        /// The add and remove accessors of both events are synchronized on this instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler Loading;
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler Loaded;

        /// <summary>
        /// A null or empty name throws. A name that does not exist on disk returns quietly without
        /// raising Loading or Loaded.
        /// </summary>
        public void Read(string fileName)
        {
            if (fileName == null || fileName.Length == 0)
            {
                throw new ArgumentOutOfRangeException("fileName");
            }
            if (File.Exists(fileName) == true)
            {
                using (XmlTextReader reader = new XmlTextReader(fileName))
                {
                    // With no XmlResolver, external DTDs and entities referenced by the document
                    // are not fetched.
                    reader.XmlResolver = null;
                    Read(reader);
                }
            }
        }

        /// <summary>
        /// A null stream throws ArgumentOutOfRangeException here, whereas Write(Stream) throws
        /// ArgumentNullException.
        /// </summary>
        public void Read(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentOutOfRangeException("stream");
            }

            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                reader.XmlResolver = null;
                Read(reader);
            }
        }

        /// <summary>
        /// Loading is raised before parsing and Loaded in the finally block, so Loaded is raised
        /// even when GraphicXml.Read throws. After parsing, minObjectNumber is taken from xmlHeader
        /// only if xmlHeader is still non-null. Clearing it means a later Read keeps the current
        /// bound unless xmlHeader is non-null again by the end of that read.
        /// </summary>
        public void Read(XmlReader reader)
        {
            if (Loading != null)
            {
                Loading(this, EventArgs.Empty);
            }
            try
            {
                GraphicXml graphicXml = new GraphicXml(this);
                graphicXml.Read(reader);
                if (xmlHeader != null)
                {
                    minObjectNumber = xmlHeader.MinObjectIndex;
                    xmlHeader = null;
                }
            }
            finally
            {
                if (Loaded != null)
                {
                    Loaded(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Passes true to GraphicXml.Read and nothing else. It raises no Loading or Loaded events,
        /// and this method itself does not touch xmlHeader or minObjectNumber.
        /// </summary>
        public void ReadFootloose(XmlReader reader)
        {
            GraphicXml graphicXml = new GraphicXml(this);
            graphicXml.Read(reader, true);

        }
        #endregion

        #region Writing
        public void Write(string fileName)
        {
            if (fileName == null || fileName.Length == 0)
            {
                throw new ArgumentOutOfRangeException("fileName");
            }
            // Encoding.Unicode writes UTF-16. The writer, and with it the file, is closed even if
            // writing fails.
            XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.Unicode);
            try
            {
                Write(writer);
            }
            finally
            {
                writer.Close();
            }
        }

        public void Write(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            // The writer is flushed but never closed, so the caller's stream stays open after the
            // call.
            XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.Unicode);
            try
            {
                Write(writer);
            }
            finally
            {
                writer.Flush();
            }
        }

        public void Write(XmlWriter writer)
        {
            Write(writer, null);
        }
        /// <summary>
        /// Builds a fresh header that carries the current minObjectNumber and Version, with all
        /// three flags false. Without items, GraphicXml writes the whole model; with items, a new
        /// list holding the header first and then the items is the only thing passed on. xmlHeader
        /// is reset to null only after the write returns normally.
        /// </summary>
        public void Write(XmlWriter writer, ICollection items)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            GraphicXml graphicXml = new GraphicXml(this);
            xmlHeader = new GraphicXmlHeader();
            xmlHeader.MinObjectIndex = minObjectNumber;
            xmlHeader.Version = GraphicManager.Version;
            xmlHeader.MustBeCreated = false;
            xmlHeader.MustBeRefurbished = false;
            xmlHeader.MustBeRouted = false;
            if (items == null)
            {
                graphicXml.Write(writer);
            }
            else
            {
                ArrayList itemList = new ArrayList();
                itemList.Add(xmlHeader);
                itemList.AddRange(items);
                graphicXml.Write(writer, itemList);
            }
            xmlHeader = null;
        }
        #endregion
    }
}
