/*
 * Splits the graphic objects held by the GraphicManager into networks of connected elements, then
 * numbers the function blocks in execution order. CreateNetworkList drives everything. It rebuilds
 * each live object's logical neighbour lists from the raw handle lists and joins objects linked
 * only through same-named connectors. It then floods outward from each seed object to gather its
 * network, stored in a MultiList keyed by the network's top-left corner. ExamineExecutionOrder
 * cuts explicit feedback edges, finds leading blocks and assigns numbers; the Managed flag on each
 * object is scratch state shared by those passes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syritia.GraphicData.Interfaces;
using Syritia.GraphicData.Internal;
using System.Drawing;

namespace Syritia.GraphicData
{
  public class GraphicNetworks
  {
    private GraphicManager myGraphicManager;
    /// <summary>
    /// ExamineExecutionOrder walks this list from FirstItem through NextItem, so the comparer's
    /// order decides which network gets number 1.
    /// </summary>
    private MultiList networkList = new MultiList(new PointTopLeftComparer());

    /// <summary>
    /// Blocks already visited in one CutExplizitFeedbacks search; it is cleared before each start
    /// block so the recursion ends on cycles that do not return to it.
    /// </summary>
    private List<IGraphicFunctionBlock> processedFBList = new List<IGraphicFunctionBlock>();

    // needed only for internal list management
    private List<IGraphicFunctionBlock> leadingFBList = new List<IGraphicFunctionBlock>();
    /// <summary>
    /// Leading blocks found from one network object; they are sorted and then appended to
    /// leadingFBList.
    /// </summary>
    private List<IGraphicFunctionBlock> leadingPartFBList = new List<IGraphicFunctionBlock>();

    public GraphicNetworks(GraphicManager gm)
    {
      this.myGraphicManager = gm;
    }

    [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
    public void CreateNetworkList()
    {
      // Reset so repeated calls start empty; the per-object lists are reset by InitCompileLists
      // just below.
      this.networkList.Clear();
      this.processedFBList.Clear();

      List<IGraphicObject> topList = new List<IGraphicObject>();
      List<IGraphicComment> commentList = new List<IGraphicComment>();
      List<IGraphicConnector> connectorList = new List<IGraphicConnector>();

      // Clears the per-compile lists of all objects before the neighbour passes fill them again.
      foreach (Object obj in myGraphicManager.ObjectList.Values)
      {
        IGraphicObject graphicObject = obj as IGraphicObject;
        if ((graphicObject != null) && (graphicObject.Deleted == false))
          graphicObject.InitCompileLists();
      }

      // Function blocks, variables, jumps, returns and labels become seeds in topList; root
      // comments (Parent 0) are only collected; connectors get neighbour lists but never seed a
      // network. Objects of any other kind are skipped.
      foreach (Object obj in myGraphicManager.ObjectList.Values)
      {
        IGraphicObject graphicObject = obj as IGraphicObject;
        if ((graphicObject == null) || (graphicObject.Deleted == true))
          continue;

        if (graphicObject is IGraphicFunctionBlock)
        {
          // A block's wires end on its parameters, so each parameter is processed with the block
          // as IParent, which copies the links onto the block as well.
          foreach (long objHandle in graphicObject.ChildList)
          {
            IGraphicParameter parameter =
              this.myGraphicManager.ObjectList[objHandle] as IGraphicParameter;
            if (parameter != null)
              this.PutNeighboursInList(parameter, graphicObject);
          }
          topList.Add(graphicObject);
        }
        else if (graphicObject is IGraphicVariable)
        {
          this.PutNeighboursInList(graphicObject, null);
          topList.Add(graphicObject);
        }
        else if (graphicObject is IGraphicJump || graphicObject is IGraphicReturn)
        {
          this.PutNeighboursInList(graphicObject, null);
          topList.Add(graphicObject);
        }
        else if (graphicObject is IGraphicLabel)
        {
          topList.Add(graphicObject);
        }
        else if (graphicObject is IGraphicComment && graphicObject.Parent == 0)
        {
          commentList.Add(graphicObject as IGraphicComment);
        }
        else if (graphicObject is IGraphicConnector)
        {
          this.PutNeighboursInList(graphicObject, null);
          connectorList.Add(graphicObject as IGraphicConnector);
        }
      }

      // PutNeighboursInList skips connectors as neighbours, so this step bridges objects that meet
      // only through connectors.
      if (connectorList.Count > 0)
        this.InsertLogicalConnectorConnections(connectorList);

      //create the compilerobject i. e. groups all elements that belongs to
      //each other in an extra list objectList contains different lists of elements
      while (topList.Count > 0)
      {
        int i = 0;
        // Seeds are taken from the end; members pulled into a network are removed from topList by
        // AddToList and never seed again.
        IGraphicObject startObject = topList[topList.Count - 1];
        topList.Remove(startObject);

        List<IGraphicObject> networkObjectList = new List<IGraphicObject>();
        networkObjectList.Add(startObject);

        // AddToList lowers this corner per member; e.g. seed at (40,30) plus a member at (10,50)
        // gives the key (10,30).
        PointF networkTopLeft = new PointF(startObject.Left, startObject.Top);

        // networkObjectList grows while this loop runs, giving a breadth-first flood that ends
        // when no new member is found.
        for (; i < networkObjectList.Count; i++)
        {
          this.CollectNetworkMember(networkObjectList[i], networkObjectList,
            ref networkTopLeft, topList);
        }
        this.networkList.Add(networkTopLeft, networkObjectList);
      }

      // Find out the execution order of all function
      // blocks in the MNetwork
      this.ExamineExecutionOrder();
    }

    /// <summary>
    /// Fills IObject's logic and FB neighbour lists from its raw handle lists, skipping deleted
    /// objects and connectors. A parameter neighbour is added as a logic neighbour and, if its
    /// Parent is a function block, that block is added as an FB neighbour. When IParent is given,
    /// each entry is mirrored onto it, except for a parameter neighbour whose parent is no block.
    /// </summary>
    private void PutNeighboursInList(IGraphicObject IObject, IGraphicObject IParent)
    {
      //b "->"
      foreach (long l in IObject.PredecessorList)
      {
        IGraphicObject predecessor = myGraphicManager.ObjectList[l] as IGraphicObject;
        if (predecessor != null && !predecessor.Deleted)
        {
          if (predecessor is IGraphicParameter)
          {
            IObject.LogicPredecessorObjectList.Add(predecessor);
            // The parameter's Parent handle is looked up in ObjectList; a parent that is not a
            // function block gives null and adds no FB link.
            IGraphicFunctionBlock IFB = myGraphicManager.ObjectList[predecessor.Parent] as IGraphicFunctionBlock;
            if (IFB != null)
            {
              IObject.PredecessorFBList.Add(IFB);
              if (IParent != null)
              {
                IParent.PredecessorFBList.Add(IFB);
                IParent.LogicPredecessorObjectList.Add(predecessor);
              }
            }
          }
          else if (!(predecessor is IGraphicConnector))
          {
            IObject.LogicPredecessorObjectList.Add(predecessor);
            if (IParent != null)
              IParent.LogicPredecessorObjectList.Add(predecessor);
          }
        }
      }
      //b "<-"
      foreach (long l in IObject.SuccessorList)
      {
        IGraphicObject successor = myGraphicManager.ObjectList[l] as IGraphicObject;
        if (successor != null && !successor.Deleted)
        {
          if (successor is IGraphicParameter)
          {
            IObject.LogicSuccessorObjectList.Add(successor);
            IGraphicFunctionBlock IFB = myGraphicManager.ObjectList[successor.Parent] as IGraphicFunctionBlock;
            if (IFB != null)
            {
              IObject.SuccessorFBList.Add(IFB);
              if (IParent != null)
              {
                IParent.SuccessorFBList.Add(IFB);
                IParent.LogicSuccessorObjectList.Add(successor);
              }
            }
          }
          else if (!(successor is IGraphicConnector))
          {
            IObject.LogicSuccessorObjectList.Add(successor);
            if (IParent != null)
              IParent.LogicSuccessorObjectList.Add(successor);
          }
        }
      }
    }

    /// <summary>
    /// Groups connectors into clusters. Starting from the last remaining connector's name, it
    /// gathers each connector with that name and adds the names of connectors directly linked to
    /// them, continuing until the name list stops growing. Gathered connectors are removed from
    /// connectorList, so the outer loop ends once each connector has been placed in a cluster.
    /// </summary>
    private void InsertLogicalConnectorConnections(List<IGraphicConnector> connectorList)
    {
        // Insert connector
        while (connectorList.Count > 0)
        {
            List<IGraphicConnector> connects = new List<IGraphicConnector>();

            List<string> connectorNames = new List<string>();
            connectorNames.Add(connectorList[connectorList.Count - 1].ConnectorName);

            for (int i = 0; i < connectorNames.Count; i++)
            {
                string nam = connectorNames[i];
                // Runs backwards because matching entries are removed with RemoveAt(j) inside the
                // loop.
                for (int j = connectorList.Count - 1; j >= 0; j--)
                    if (nam == connectorList[j].ConnectorName)
                    {
                        IGraphicConnector connector = connectorList[j];
                        connects.Add(connector);
                        foreach (long l in connector.PredecessorList)
                            if (myGraphicManager.GetInterfaceFromObjNumber(l) is IGraphicConnector)
                            {
                                IGraphicConnector pred = myGraphicManager.GetInterfaceFromObjNumber(l) as IGraphicConnector;
                                if (pred.ConnectorName != nam
                                    && !connectorNames.Contains(pred.ConnectorName))
                                    connectorNames.Add(pred.ConnectorName);
                            }
                        foreach (long l in connector.SuccessorList)
                            if (myGraphicManager.GetInterfaceFromObjNumber(l) is IGraphicConnector)
                            {
                                IGraphicConnector succ = myGraphicManager.GetInterfaceFromObjNumber(l) as IGraphicConnector;
                                if (succ.ConnectorName != nam
                                    && !connectorNames.Contains(succ.ConnectorName))
                                    connectorNames.Add(succ.ConnectorName);
                            }
                        connectorList.RemoveAt(j);
                    }
            }
            // A single connector has no partner to bridge to, so clusters of one add no links.
            if (connects.Count >= 2)
            {
                List<IGraphicObject> pre = new List<IGraphicObject>();
                List<IGraphicObject> suc = new List<IGraphicObject>();

                foreach (IGraphicConnector c in connects)
                {
                    pre.AddRange(c.LogicPredecessorObjectList);
                    suc.AddRange(c.LogicSuccessorObjectList);
                }
                // Links are bridged only with exactly one logical source across the cluster and at
                // least one sink. E.g. one output parameter feeding connectors read by three
                // inputs gives pre 1 and suc 3, so three new links are made.
                if (pre.Count != 0 && suc.Count != 0 && pre.Count <= 1)
                {
                    IGraphicFunctionBlock parentFB = null;
                    IGraphicObject pobj = pre[0];
                    // A parameter source also hands its links to its owning block, as
                    // PutNeighboursInList does for direct wires.
                    if (pobj is IGraphicParameter)
                    {
                        parentFB = myGraphicManager.ObjectList[pobj.Parent] as IGraphicFunctionBlock;
                    }
                    foreach (IGraphicObject o in suc)
                    {
                        pobj.LogicSuccessorObjectList.Add(o);
                        if (parentFB != null)
                        {
                            parentFB.LogicSuccessorObjectList.Add(o);
                            o.PredecessorFBList.Add(parentFB);
                        }
                        o.LogicPredecessorObjectList.Add(pobj);
                        // A parameter sink likewise links its own block; block-to-block edges are
                        // added only when both ends belong to blocks.
                        if (o is IGraphicParameter)
                        {
                            IGraphicFunctionBlock childFB = myGraphicManager.ObjectList[o.Parent]
                                as IGraphicFunctionBlock;
                            if (childFB != null)
                            {
                                childFB.LogicPredecessorObjectList.Add(pobj);
                                pobj.SuccessorFBList.Add(childFB);
                                if (parentFB != null)
                                {
                                    childFB.PredecessorFBList.Add(parentFB);
                                    parentFB.SuccessorFBList.Add(childFB);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds each logical predecessor and successor of startObject; with the growing loop in
    /// CreateNetworkList this visits the whole connected group.
    /// </summary>
    private void CollectNetworkMember(IGraphicObject startObject, List<IGraphicObject> networkObjectList,
      ref PointF networkTopLeft, List<IGraphicObject> objList)
    {
      // bkwards chain
      if (startObject.LogicPredecessorObjectList.Count > 0)
      {
        foreach (IGraphicObject predecessor in startObject.LogicPredecessorObjectList)
        {
          AddNetworkMember (predecessor, networkObjectList, ref networkTopLeft, objList);
        }
      }
      // forwards chain
      if (startObject.LogicSuccessorObjectList.Count > 0)
      {
        foreach (IGraphicObject successor in startObject.LogicSuccessorObjectList)
        {
          AddNetworkMember (successor, networkObjectList, ref networkTopLeft, objList);
        }
      }
    }

    private void AddNetworkMember(IGraphicObject IObject, List<IGraphicObject> networkObjectList,
      ref PointF networkTopLeft, List<IGraphicObject> objList)
    {
      if (IObject != null)
      {
        IGraphicParameter parameter = IObject as IGraphicParameter;
        // parameters are not interesting at all
        if (parameter != null)
        {
          // one forgets the parameter and inserts the "parent" FB into network
          IObject = myGraphicManager.ObjectList[parameter.Parent] as IGraphicObject;
        }
        // If a parameter's Parent is not an IGraphicObject, IObject is null here; AddToList then
        // finds it absent from objList and adds nothing.
        AddToList(IObject, networkObjectList, ref networkTopLeft, objList);
      }
    }

    private static void AddToList(IGraphicObject iGraphicObject, List<IGraphicObject> networkObjectList, ref PointF networkTopLeft, List<IGraphicObject> objList)
    {
      // Only objects still in objList (topList) are taken, so each seed joins at most one network,
      // and objects that never became seeds, such as connectors, stay out.
      if (!networkObjectList.Contains(iGraphicObject) && objList.Contains(iGraphicObject))
      {
        networkObjectList.Add(iGraphicObject);
        objList.Remove(iGraphicObject);
        networkTopLeft = new PointF(Math.Min(networkTopLeft.X, iGraphicObject.Left),
          Math.Min(networkTopLeft.Y, iGraphicObject.Top));
      }
    }

    /// <summary>
    /// Networks are numbered from 1 in list order, and nextExecutionNumber is carried from one
    /// network to the next, so execution numbers do not restart per network.
    /// </summary>
    private void ExamineExecutionOrder()
    {
      // execution number in NetWork 
      // nextExecutionNumber   FBs without connection get nextExecutionNumber=0;
      short nextExecutionNumber = 1;
      short netWorkNumber = 1;

      List<IGraphicObject> networkObjectList = networkList.FirstItem() as List<IGraphicObject>;
      while (null != networkObjectList)
      {
        // The left-to-right sort fixes the order in which blocks are checked for feedbacks; the
        // top-down sort then fixes the order of the leading-block search.
        networkObjectList.Sort(new GraphicObjectsLeftRightComparer());
        SortConnectedFBListsAndFindExplizitFeedbacks(networkObjectList);
        networkObjectList.Sort(new GraphicObjectsTopDownComparer());
        nextExecutionNumber = ExamineNetWorkExecutionOrder(networkObjectList, nextExecutionNumber, netWorkNumber);
        networkObjectList = networkList.NextItem() as List<IGraphicObject>;
        netWorkNumber++;
      }
    }

    /// <summary>
    /// Sorts each object's FB lists with GraphicFBComparer, then runs a feedback search from every
    /// block.
    /// </summary>
    private void SortConnectedFBListsAndFindExplizitFeedbacks(List<IGraphicObject> networkObjectList)
    {
      foreach (IGraphicObject graphicObject in networkObjectList)
      {
        graphicObject.PredecessorFBList.Sort(new GraphicFBComparer());
        graphicObject.SuccessorFBList.Sort(new GraphicFBComparer());
        IGraphicFunctionBlock graphicFB = graphicObject as IGraphicFunctionBlock;
        if (graphicFB != null)
        {
          this.processedFBList.Clear();
          this.CutExplizitFeedbacks(graphicFB, graphicFB);
        }
      }
    }

    /// <summary>
    /// Depth-first along SuccessorFBList from testIFB. An edge testIFB→actIFB closes a cycle
    /// through actIFB, so it is removed at both ends and recorded in FeedBackSuccessorFBList. Going
    /// from the end keeps indexes valid after RemoveAt(i). E.g. A→B→A with actIFB A: the search
    /// reaches B, finds A, removes B→A and adds A to B's feedback list.
    /// </summary>
    private void CutExplizitFeedbacks(IGraphicFunctionBlock actIFB, IGraphicFunctionBlock testIFB)
    {
      this.processedFBList.Add(testIFB);

      for (int i = testIFB.SuccessorFBList.Count - 1; i >= 0; i--)
      {
        if (actIFB == testIFB.SuccessorFBList[i])	// Explizite Rückführung gefunden
        {
          actIFB.PredecessorFBList.Remove(testIFB);
          testIFB.SuccessorFBList.RemoveAt(i);
          testIFB.FeedBackSuccessorFBList.Add(actIFB);
        }
        else
        {
          if (!this.processedFBList.Contains(testIFB.SuccessorFBList[i]))
            this.CutExplizitFeedbacks(actIFB, testIFB.SuccessorFBList[i]);
        }
      }
    }


    /// <summary>
    /// First collects the leading blocks reachable from each object, marking visited blocks
    /// Managed. It then clears Managed and starts a numbering walk at each leading block. It
    /// returns the next unused number for the following network.
    /// </summary>
    private short ExamineNetWorkExecutionOrder(List<IGraphicObject> networkObjectList, short nextExecutionNumber, short netWorkNumber)
    {
      leadingFBList.Clear();

      for (int i = 0; i < networkObjectList.Count; i++)
      {
        leadingPartFBList.Clear();
        // Each object in the network gets the number, not only blocks.
        networkObjectList[i].NetworkNumber = netWorkNumber;
        FindAllLeadingFB(networkObjectList[i]);
        if (leadingPartFBList.Count > 0)
        {
          leadingPartFBList.Sort(new GraphicFBComparer());
          leadingFBList.AddRange(leadingPartFBList);
        }
      }

      // Managed was the visited flag of the search; it must be cleared before AnalyseFBConnections
      // reuses it as the numbered flag.
      for (int i = 0; i < networkObjectList.Count; i++)
        networkObjectList[i].Managed = false;

      for (int i = 0; i < leadingFBList.Count; i++)
      {
        //beginne bei allen fuehrenden Bausteinen zu numerieren
        if (!leadingFBList[i].Managed)
        {
          if (leadingFBList[i].PredecessorFBList.Count > 0)
          {
            //aufgrund der Analyse koennen vorerst rueckführungen als
            //vorganeger gelistet sein
            leadingFBList[i].PredecessorFBList.Clear();
          }
          nextExecutionNumber = AnalyseFBConnections(leadingFBList[i], nextExecutionNumber);
        }
      }
      return nextExecutionNumber;
    }

    /// <summary>
    /// A block is searched once. A non-block object keeps recursing into NextUnmanagedSuccessorFB
    /// until that returns null.
    /// </summary>
    private void FindAllLeadingFB(IGraphicObject actObject)
    {
      //wenn baustein nicht managed und kein Vorgaenger-Baustein ---> fuehrung gefunden
      IGraphicFunctionBlock graphicFB = actObject as IGraphicFunctionBlock;
      if (null != graphicFB)
      {
        if (false == graphicFB.Managed)
        {
          graphicFB.Managed = true;
          AddAllNewLeadingFB(graphicFB);
        }
      }
      else
      {
        do
        {
          graphicFB = actObject.NextUnmanagedSuccessorFB;
          if (null != graphicFB)
            this.FindAllLeadingFB(graphicFB);
        } while (graphicFB != null);
      }
    }

    /// <summary>
    /// Recurses up through unmanaged predecessors. A block counts as leading only when its
    /// PredecessorFBList is empty, since any predecessor, managed or not, clears isLeading. E.g. C
    /// fed by B, B fed by A: starting at C adds only A.
    /// </summary>
    private void AddAllNewLeadingFB(IGraphicFunctionBlock actFB)
    {
      bool isLeading = true;

      for (int i = 0; i < actFB.PredecessorFBList.Count; i++)
      {
        if (!actFB.PredecessorFBList[i].Managed)	//Vorgängerliste durchsuchen
        {
          actFB.PredecessorFBList[i].Managed = true;
          AddAllNewLeadingFB(actFB.PredecessorFBList[i]);
        }
        isLeading = false;
      }

      if (isLeading)
        leadingPartFBList.Add(actFB);
    }


    /// <summary>
    /// Depth-first numbering: unmanaged predecessors first, then actFB, then unmanaged successors.
    /// Setting Managed on entry stops revisits. E.g. leading A with successors B then C, and B also
    /// feeding C: A=1, B=2, C=3 through B, and C is then skipped from A.
    /// </summary>
    private short AnalyseFBConnections(IGraphicFunctionBlock actFB, short nextExecutionNumber)
    {
      actFB.Managed = true;

      for (int i = 0; i < actFB.PredecessorFBList.Count; i++)
      {
        if (!actFB.PredecessorFBList[i].Managed)
        {
          nextExecutionNumber = AnalyseFBConnections(actFB.PredecessorFBList[i], nextExecutionNumber);
        }
      }
      actFB.ExecutionNumber = nextExecutionNumber;
      nextExecutionNumber++;

      for (int i = 0; i < actFB.SuccessorFBList.Count; i++)
      {
        if (!actFB.SuccessorFBList[i].Managed)
        {
          nextExecutionNumber = AnalyseFBConnections(actFB.SuccessorFBList[i], nextExecutionNumber);
        }
      }
      return nextExecutionNumber;
    }
  }
}
