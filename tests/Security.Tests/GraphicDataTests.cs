/*
 * Checks the GraphicManager data model without an editor. It covers writing and reading worksheets
 * through files, streams and XML, and pasted objects that stay outside the sheet. It also covers
 * the editor property classes with their change events and XML form, the way Read and Write handle
 * bad input, and the numbering that GraphicNetworks assigns. Block and Connect build graphs the
 * way the editor does. Every test therefore starts from objects whose parent, child, successor and
 * predecessor lists already agree.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Xunit;

namespace Security.Tests
{
    public class GraphicDataTests
    {
        // Builds objects the way the editor does: a block with its pins as children, pins wired
        // through the successor/predecessor lists and a connection holding both ends.
        static IGraphicSafeFunctionBlock Block(GraphicManager gm, float left, float top, params FPConnection[] pins)
        {
            var fb = (IGraphicSafeFunctionBlock)gm.CreateGraphicObject(typeof(IGraphicSafeFunctionBlock));
            fb.Left = left; fb.Top = top; fb.BlockType = BlockType.FunctionBlock; fb.FBName = "SF_Test";
            foreach (var pin in pins)
            {
                var p = (IGraphicSafeParameter)gm.CreateGraphicObject(typeof(IGraphicSafeParameter));
                // Pin and block point at each other through Parent and ChildList. ChildList keeps
                // the order of the pins argument, so ChildList[0] is the first pin passed.
                p.Connection = pin; p.Parent = fb.ObjNumber; fb.ChildList.Add(p.ObjNumber);
            }
            return fb;
        }

        static IGraphicConnection Connect(GraphicManager gm, long from, long to)
        {
            IGraphicConnection c = gm.CreateConnections(true);
            // The from end goes on the connection's out side and the to end on its in side. The
            // matching successor and predecessor links are added to the two objects.
            c.OutObjects.Add(from); c.InObjects.Add(to);
            gm.GetEditBaseInterface(from).SuccessorList.Add(to);
            gm.GetEditBaseInterface(to).PredecessorList.Add(from);
            return c;
        }

        [Fact]
        public void WorksheetRoundTripsThroughAnXmlFile()
        {
            var gm = new GraphicManager();
            var a = Block(gm, 2, 2, FPConnection.Output);
            var b = Block(gm, 20, 2, FPConnection.Input);
            var s = (IGraphicSignal)gm.CreateGraphicObject(typeof(IGraphicSignal));
            s.SignalName = "ESTOP"; s.SignalType = SignalType.Input; s.SafetyState = SafeState.Safe;
            Connect(gm, a.ChildList[0], b.ChildList[0]);
            // The comment is marked deleted before the write, so it can be checked for absence
            // after reading back.
            var gone = (IGraphicComment)gm.CreateGraphicObject(typeof(IGraphicComment));
            gone.Deleted = true;
            string file = Path.GetTempFileName();
            gm.Write(file);

            var back = new GraphicManager();
            back.Read(file);
            File.Delete(file);

            // Five objects come back: two blocks, their two pins and the signal. The deleted
            // comment is dropped, and the connection is kept apart in ConnectionList.
            Assert.Equal(5, back.ObjectsHashTable.Count);
            Assert.Null(back.GetInterfaceFromObjNumber(gone.ObjNumber));
            var b2 = (IGraphicSafeFunctionBlock)back.GetInterfaceFromObjNumber(b.ObjNumber);
            Assert.Equal(new[] { b.ChildList[0] }, b2.ChildList.ToArray());
            Assert.Equal(SignalType.Input, ((IGraphicSignal)back.GetInterfaceFromObjNumber(s.ObjNumber)).SignalType);
            var c = Assert.IsAssignableFrom<IGraphicConnection>(Assert.Single(back.ConnectionList));
            Assert.Equal(new[] { a.ChildList[0] }, c.OutObjects.ToArray());
            Assert.Equal(new[] { b.ChildList[0] }, back.GetEditBaseInterface(a.ChildList[0]).SuccessorList.ToArray());
            // Numbering goes on after the highest number handed out before the save.
            Assert.Equal(gone.ObjNumber + 1, ((IGraphicObject)back.CreateGraphicObject(typeof(IGraphicLabel))).ObjNumber);
        }

        [Fact]
        public void PastedObjectsStayUnplaced()
        {
            var gm = new GraphicManager();
            var a = Block(gm, 2, 2, FPConnection.Output);
            var sw = new StringWriter();
            // Only the given objects are written, here the block, its pin and one connection,
            // which is the partial form that a paste reads.
            using (var w = XmlWriter.Create(sw))
                gm.Write(w, new object[] { a, gm.GetEditBaseInterface(a.ChildList[0]), gm.CreateConnections(false) });

            var target = new GraphicManager();
            // ReadFootloose puts what it reads into a separate list rather than into
            // ObjectsHashTable, as the empty assertion below confirms.
            target.ReadFootloose(XmlReader.Create(new StringReader(sw.ToString())));
            var objects = new Queue();
            var connections = new Queue();
            target.FillObjectInterfaceList(objects, true);
            target.FillConnectionInterfaceQueue(connections, true);

            Assert.Equal(2, objects.Count);
            Assert.Single(connections);
            Assert.Empty(target.ObjectsHashTable);
            Assert.True(target.IsFootloose(a.ObjNumber));
            Assert.Equal(GraphicManager.Version, target.TemplateVersionNumber);
            // Before this call the queue still held two items. It is empty after the next fill, so
            // the fill empties the queue before adding the footloose objects, and none remain.
            target.ClearFootlooseList();
            target.FillObjectInterfaceList(objects, true);
            Assert.Empty(objects);
        }

        [Fact]
        public void EditorSettingsRaiseChangeEventsAndLoadBack()
        {
            var p = new GraphicSafeProperties();
            int repaint = 0, refurbish = 0;
            p.PropertiesRepaint += (o, e) => repaint++;
            p.PropertiesRefurbish += (o, e) => refurbish++;
            p.NonSafeSignalColor = Color.Red;
            p.NonSafeSignalColor = Color.Red;
            p.ParameterFrame = true;
            // Two equal colour assignments and one frame change leave each counter at exactly one.
            Assert.Equal(1, repaint);
            Assert.Equal(1, refurbish);
            // This colour is set after the counts are checked, so it is included only in the
            // serialization check.
            p.ConnectionsHightLightColor = Color.Red;

            var ser = new XmlSerializer(typeof(GraphicSafeProperties));
            var sw = new StringWriter();
            ser.Serialize(sw, p);
            // The colour is written by its name, under an element whose name differs from the
            // property name.
            Assert.Contains("<UnSafeSignalColorName>Red</UnSafeSignalColorName>", sw.ToString());
            var loaded = (GraphicSafeProperties)ser.Deserialize(new StringReader(sw.ToString()));
            // Colours are compared through ToArgb because Color equality also compares whether a
            // colour is named, and the loaded colour may not be.
            Assert.Equal(Color.Red.ToArgb(), loaded.NonSafeSignalColor.ToArgb());
            Assert.True(loaded.ParameterFrame);
            Assert.Equal(Color.Red.ToArgb(), loaded.ConnectionsHightLightColor.ToArgb());
        }

        [Fact]
        public void WorksheetCarriesItsSettingsUnlessTheProjectKeepsThem()
        {
            var gm = new GraphicManager { EditorProperties = new GraphicSafeProperties { SafeSignalColor = Color.Blue } };
            var ms = new MemoryStream();
            gm.Write(ms);

            var taken = new GraphicManager();
            // By default the reading manager takes the properties stored in the stream, so the
            // blue colour comes back.
            taken.Read(new MemoryStream(ms.ToArray()));
            Assert.Equal(Color.Blue.ToArgb(), ((GraphicSafeProperties)taken.EditorProperties).SafeSignalColor.ToArgb());

            var own = new GraphicProperties();
            // With GetPropertiesFromProject false, the stored properties are ignored and the very
            // same instance stays in place.
            var kept = new GraphicManager { EditorProperties = own, GetPropertiesFromProject = false };
            kept.Read(new MemoryStream(ms.ToArray()));
            Assert.Same(own, kept.EditorProperties);
        }

        [Fact]
        public void ReadAndWriteRefuseMissingTargetsAndAlwaysEndLoading()
        {
            var gm = new GraphicManager();
            // An empty path and a null stream are rejected. A path to a file that does not exist
            // is read as an empty sheet without an exception.
            Assert.Throws<ArgumentOutOfRangeException>(() => gm.Read(""));
            Assert.Throws<ArgumentNullException>(() => gm.Write((Stream)null));
            gm.Read(Path.Combine(Path.GetTempPath(), "no-such-sheet.xml"));
            Assert.Empty(gm.ObjectsHashTable);

            int loaded = 0;
            gm.Loaded += (o, e) => loaded++;
            // A single '<' is malformed XML, so Read throws, yet Loaded is still raised exactly
            // once.
            Assert.ThrowsAny<Exception>(() => gm.Read(new MemoryStream(new byte[] { (byte)'<' })));
            Assert.Equal(1, loaded);
        }

        [Fact]
        public void AWorksheetThatDoesNotFitItsStreamIsNotWrittenSilently()
        {
            var gm = new GraphicManager();
            Block(gm, 2, 2, FPConnection.Output);
            // A MemoryStream built over a fixed array cannot grow, so writing more than 64 bytes
            // must throw instead of truncating.
            Assert.ThrowsAny<Exception>(() => gm.Write(new MemoryStream(new byte[64])));
        }

        [Fact]
        public void NetworksAreNumberedTopDownAndBlocksInSignalFlow()
        {
            var gm = new GraphicManager();
            var a = Block(gm, 2, 20, FPConnection.Output);
            var b = Block(gm, 20, 20, FPConnection.Input);
            // The block at top 2 has no pins, while a and b sit lower at top 20 and are wired
            // together.
            var top = Block(gm, 40, 2);
            Connect(gm, a.ChildList[0], b.ChildList[0]);

            new GraphicNetworks(gm).CreateNetworkList();

            // Networks are numbered by height: the top block alone forms network 1, and the wired
            // pair forms network 2.
            Assert.Equal(new long[] { 1, 2, 2 }, new[] { top.NetworkNumber, a.NetworkNumber, b.NetworkNumber });
            // Execution numbers continue across networks, and a comes before b because a feeds b.
            Assert.Equal(new short[] { 1, 2, 3 }, new[] { top.ExecutionNumber, a.ExecutionNumber, b.ExecutionNumber });
        }

        [Fact]
        public void FeedbackIsCutAndConnectorsJoinTheirNetwork()
        {
            var gm = new GraphicManager();
            // Pin 0 is the input and pin 1 the output of each block. The two connections below
            // form a loop a→b→a.
            var a = Block(gm, 2, 2, FPConnection.Input, FPConnection.Output);
            var b = Block(gm, 20, 2, FPConnection.Input, FPConnection.Output);
            var c = Block(gm, 2, 40, FPConnection.Input);
            Connect(gm, a.ChildList[1], b.ChildList[0]);
            Connect(gm, b.ChildList[1], a.ChildList[0]);
            // Two connectors share the name X: one is fed by b's output and the other feeds c's
            // input, which links c at top 40 to the loop.
            foreach (var end in new[] { b.ChildList[1], c.ChildList[0] })
            {
                var k = (IGraphicConnector)gm.CreateGraphicObject(typeof(IGraphicConnector));
                k.ConnectorName = "X";
                if (end == b.ChildList[1]) Connect(gm, end, k.ObjNumber); else Connect(gm, k.ObjNumber, end);
            }

            new GraphicNetworks(gm).CreateNetworkList();

            // The loop is cut at b's output back to a, and that edge is recorded in b's feedback
            // list.
            Assert.Equal(new IGraphicFunctionBlock[] { a }, b.FeedBackSuccessorFBList.ToArray());
            Assert.Equal(new long[] { 1, 1, 1 }, new[] { a.NetworkNumber, b.NetworkNumber, c.NetworkNumber });
            // c is numbered last because it receives its input through the connectors from b.
            Assert.Equal(new short[] { 1, 2, 3 }, new[] { a.ExecutionNumber, b.ExecutionNumber, c.ExecutionNumber });
        }
    }
}
