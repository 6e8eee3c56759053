namespace Syritia.GraphicData.Internal
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Xml;
  using System.Xml.Serialization;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Serializer for the PowerRail xml code.
  /// </summary>
  public class GraphicXml
  {
    //Liste von Typen die serialisiert werden sollen
    private Type[] types;

    private GraphicManager myManager = null;
    private ArrayList graphicDataCollection = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicXml"/> class.
    /// </summary>
    /// <param name="manager">Graphic manager that the work should be done for.</param>
    public GraphicXml(GraphicManager manager)
    {
      myManager = manager;

      // Every concrete type that can occur inside the ArrayList must be listed, otherwise the
      // XmlSerializer cannot write or read it; a new graphic class needs an entry here and a
      // larger array.
      int index = 0;
      // The size must match the count of SetValue calls below, currently 28; one more entry
      // without growing the array throws IndexOutOfRangeException.
      this.types = new Type[28];
      this.types.SetValue(typeof(ArrayList), index++);
      this.types.SetValue(typeof(List<Byte>), index++);
      this.types.SetValue(typeof(List<Int64>), index++);
      this.types.SetValue(typeof(List<Point>), index++);
      this.types.SetValue(typeof(System.Drawing.FontStyle), index++);
      this.types.SetValue(typeof(GraphicXmlHeader), index++);
      this.types.SetValue(typeof(GraphicProperties), index++);
      this.types.SetValue(typeof(GraphicPowerRail), index++);
      this.types.SetValue(typeof(GraphicFunctionBlock), index++);
      this.types.SetValue(typeof(GraphicParameter), index++);
      this.types.SetValue(typeof(GraphicVariable), index++);
      this.types.SetValue(typeof(GraphicContact), index++);
      this.types.SetValue(typeof(GraphicLabel), index++);
      this.types.SetValue(typeof(GraphicJump), index++);
      this.types.SetValue(typeof(GraphicConnector), index++);
      this.types.SetValue(typeof(GraphicReturn), index++);
      this.types.SetValue(typeof(GraphicComment), index++);
      this.types.SetValue(typeof(GraphicInlineBox), index++);
      this.types.SetValue(typeof(GraphicStatement), index++);
      this.types.SetValue(typeof(GraphicConnection), index++);
      this.types.SetValue(typeof(GraphicPowerRailLink), index++);
      this.types.SetValue(typeof(Point), index++);
      this.types.SetValue(typeof(PointF), index++);
      this.types.SetValue(typeof(GraphicSafeFunctionBlock), index++);
      this.types.SetValue(typeof(GraphicSafeNetwork), index++);
      this.types.SetValue(typeof(GraphicSafeParameter), index++);
      this.types.SetValue(typeof(GraphicSignal), index++);
      this.types.SetValue(typeof(GraphicDualSignal), index++);

      // Reused between calls; Read replaces it and Write clears it first.
      this.graphicDataCollection = new ArrayList();
    }

    /// <summary>
    /// Read graphic code from xml reader.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    public void Read(XmlReader reader)
    {
      Read(reader, false);
    }

    /// <summary>
    /// Read PowerRail code from xml reader
    /// </summary>
    /// <param name="reader">The XML reader</param>
    /// <param name="footloose">True, if xml file is to fill footloose object and connection lists.
    /// False, if objects and connections are to fill into the powerrail</param>
    public void Read(XmlReader reader, bool footloose)
    {
      // Null sind nicht erlaubt
      if (reader == null)
        throw new ArgumentNullException("reader");

      //immer auf die erste Versionsnummer zurücksetzen
      myManager.TemplateVersionNumber = 1;
      //Serializer vorbereiten
      XmlSerializer xmlSeri = new XmlSerializer(typeof(ArrayList), this.types);
      //XmlSerializer aufrufen
      graphicDataCollection = (ArrayList)(xmlSeri.Deserialize(reader));
      
      //Die gelesenen Daten anzeigen
      foreach (object obj in graphicDataCollection)
      {
        // Each item is checked for every kind it might be; the order matters because a
        // GraphicObject takes precedence over the connection and header checks.
        GraphicObject currentGraphicObject = obj as GraphicObject;
        GraphicConnection currentGraphicConnection = obj as GraphicConnection;
        if (footloose)
        {
          if (currentGraphicObject != null)
          {
            // In footloose mode objects go to side lists for pasting and do not enter ObjectList,
            // so numbers already in use cannot clash here.
            myManager.FootlooseObjectList.Add(currentGraphicObject);
          }
          else if (currentGraphicConnection != null)
          {
            myManager.FootlooseConnectionList.Add(currentGraphicConnection);
          }
          else
          {
            // Only the version is taken from a pasted header; editor properties in a pasted set
            // are ignored.
            GraphicXmlHeader currentXmlHeader = obj as GraphicXmlHeader;
            if (currentXmlHeader != null)
            {
              myManager.TemplateVersionNumber = currentXmlHeader.Version;
            }
          }
        }
        else //!footloose
        {
          if (currentGraphicObject != null)
          {
            // Keyed by ObjNumber; a duplicate number in the file makes the Add throw and stops
            // loading part way through.
            myManager.ObjectList.Add(currentGraphicObject.ObjNumber, currentGraphicObject);
          }
          else
          {
            GraphicXmlHeader currentXmlHeader = obj as GraphicXmlHeader;
            if (currentXmlHeader != null)
            {
              // The whole header is adopted; TemplateVersionNumber stays 1 in this mode.
              myManager.xmlHeader = currentXmlHeader;
            }
            else
            {
              GraphicProperties currentEditorProperties = obj as GraphicProperties;
              if (currentEditorProperties != null)
                myManager.SetEditorProperties(currentEditorProperties);
              else if (obj is IGraphicConnection)
                myManager.ConnectionList.Add(obj);
            }
          }
        }
      }
    }

    /// <summary>
    /// Write graphic code into xml writer.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    public void Write(XmlWriter writer)
    {
      // Null sind nicht erlaubt
      if (writer == null)
        throw new ArgumentNullException("writer");
      // Cleared so that a second Write does not repeat items from the previous save or a prior
      // Read.
      graphicDataCollection.Clear();

      // Header and properties go first so that Read finds them in a fixed position ahead of the
      // objects.
      graphicDataCollection.Add(myManager.xmlHeader);
      graphicDataCollection.Add(myManager.EditorProperties);

      foreach (GraphicObject currentGraphicObject in myManager.ObjectList.Values)
      {
        // Deleted objects are left out of the file, which drops them on the next load.
        if (!currentGraphicObject.Deleted)
        {
          graphicDataCollection.Add(currentGraphicObject);
        }
      }

      // Null entries and deleted connections are skipped.
      if (myManager.ConnectionList.Count > 0)
        foreach (GraphicConnection graphConn in myManager.ConnectionList)
          if (graphConn != null && !graphConn.Deleted)
            graphicDataCollection.Add(graphConn);

      Write(writer, graphicDataCollection);
    }


    /// <summary>
    /// Schreibt einen Einfügebaustein in einen Xml-Writer.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All exceptions lead to a failing debug assertion.")]
    public void Write(XmlWriter writer, ArrayList items)
    {

      // Any serialization error is passed on to the caller; the writer may then hold partial XML.
      try
      {
        // The same type list as Read is used, so anything written can be read back.
        XmlSerializer xmlSeri = new XmlSerializer(typeof(ArrayList), this.types);
        xmlSeri.Serialize(writer, items);
      }
      catch (Exception)
      {
        throw;
      }
    }
  }
}
