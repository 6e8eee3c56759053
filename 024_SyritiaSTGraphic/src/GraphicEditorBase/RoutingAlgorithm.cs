using System;
using System.Collections;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Syritia.GraphicData;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
  /// <summary>
  /// Orthogonal line router on a RoutingGrid. Free segments per row and column are copied into the
  /// "unused" maps and are used up as anchors and connectors claim them. A best-first search over
  /// line segments then joins start lines to end lines, with costs for bends and for crossing
  /// no-cross areas.
  /// </summary>
  internal class RoutingAlgorithm
  {
    private RoutingGrid m_Grid;
    /// <summary>
    /// Open list of the search, keyed by f (lowest first). Keys are kept unique by AddToBestLines.
    /// </summary>
    private SortedList bestLineList = new SortedList();
    /// <summary>
    /// Closed list of Line values. A Line is a struct, so Contains compares anchorPos, from and to.
    /// </summary>
    private ArrayList closedList = new ArrayList();
    /// <summary>
    /// Extra cost for entering a no-cross segment. It is larger than the per-bend cost below, so
    /// avoiding a crossing is worth one extra bend.
    /// </summary>
    private const float CrossPenalty = 3000;
    private const float LinePenalty = 2000;
    /// <summary>
    /// Subtracted from f to push nodes that may connect directly to the front of the open list, and
    /// added back in PerformOneLineRouting.
    /// </summary>
    private float MARK_CONNECTION_POSSIBLE_DIFF = 10000;
    /// <summary>
    /// Step used to make equal f values unique as SortedList keys.
    /// </summary>
    private float SORT_HELP_DIFF = 0.01F;

    private RoutePhase myRoutePhase;
    /// <summary>
    /// Maps each anchor point to the LineNodes leaving it. One point can own several nodes (one per
    /// direction or direct line).
    /// </summary>
    private MultiList startPointsTable = new MultiList(new PointComparer());
    private MultiList endPointsTable = new MultiList(new PointComparer());
    private ArrayList myActStartLineNodes;
    private ArrayList myActEndLineNodes;

    // Vorbereiten der Hindernislisten
    private Hashtable unusedHorizontalLines = new Hashtable(53);
    private Hashtable unusedVerticalLines = new Hashtable(53);
    private Hashtable unusedNoCrossHorizontalLines = new Hashtable(53);
    private Hashtable unusedNoCrossVerticalLines = new Hashtable(53);

    private ArrayList horizontalEndLines = new ArrayList();
    private ArrayList verticalEndLines = new ArrayList();
    private int endAreaTop;
    private int endAreaRight;
    private int endAreaLeft;
    private int endAreaBottom;
    private bool leftExtendLineFound;
    private bool rightExtendLineFound;
    private bool topExtendLineFound;
    private bool bottomExtendLineFound;
    private LineNode finalConnectionNode = null;
    private LineNode hitEndlineNode = null;
    private List<DirectLine> startStartLineList = new List<DirectLine>();
    private List<System.Drawing.Point> startEndPointList = new List<System.Drawing.Point>();
    private List<DirectLine> startEndLineList = new List<DirectLine>();
    private List<DirectLine> endEndLineList = new List<DirectLine>();
    private List<RoutePoints> routePointsList = new List<RoutePoints>();
    /// <summary>
    /// 0 means "no direct line". Each direct line pre-increments the counter, so the first real
    /// index is 1.
    /// </summary>
    private long directLineCounter = 0;

    internal RoutingAlgorithm(RoutingGrid grid)
    {
      m_Grid = grid;
    }

    /// <summary>
    /// Resets all state of the previous run, so one instance can route several times.
    /// </summary>
    private void Init()
    {
      horizontalEndLines.Clear();
      verticalEndLines.Clear();

      unusedHorizontalLines.Clear();
      unusedVerticalLines.Clear();
      unusedNoCrossHorizontalLines.Clear();
      unusedNoCrossVerticalLines.Clear();

      startStartLineList.Clear();
      startEndLineList.Clear();
      endEndLineList.Clear();
      startEndPointList.Clear();
      routePointsList.Clear();

      startPointsTable.Clear();
      endPointsTable.Clear();

      endAreaTop = -1;
      endAreaRight = -1;
      endAreaLeft = -1;
      endAreaBottom = -1;

      leftExtendLineFound = false;
      rightExtendLineFound = false;
      topExtendLineFound = false;
      bottomExtendLineFound = false;
      directLineCounter = 0;
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    internal void PerformRouting(ArrayList startPoints, ArrayList endPoints, List<Lines> lineList)
    {
      Init();

      // A connection needs at least two anchors in total, counting both lists.
      if (startPoints.Count + endPoints.Count < 2)
      {
        // wirft Exception, da Fall in XACardData.Lines abgefangen werden sollte - nichts zu routen 
        throw new InvalidDataForRoutingException();
      }

      // Hindernislisten erstellen

      foreach (int horAnchor in m_Grid.HorizontalLines.Keys)
      {
        SortedList workHorLineAnchor = new SortedList();
        SortedList workHorLineNoCrossAnchor = new SortedList();
        SortedList horLineAnchor = m_Grid.HorizontalLines[horAnchor] as SortedList;
        SortedList horLineNoCrossAnchor = m_Grid.NoCrossHorizontalLines[horAnchor] as SortedList;
        if (horLineAnchor != null && horLineAnchor.Count > 0)
        {
          foreach (int horAnchorFrom in horLineAnchor.Keys)
          {
            workHorLineAnchor.Add(horAnchorFrom, horLineAnchor[horAnchorFrom]);
            //NoCross für HorLines (in each entry) :
            //  - testen, ob Bereich auch sonst immer frei (da then alles frei, liniendreieck verursacht leichte probleme ohne noch keine Punktabdeckung mit endpoints)
            //  - ende ay <-> ende by, also: - auch richtung Grenze muss bacuh abgedeckt sein, da von letztem ende rückwärts
            //                               - nicht richtung anfang, dann jehc überlegungen von A nach B und von B nach A jeweils passen
            if (horLineNoCrossAnchor != null && horLineNoCrossAnchor.ContainsKey(horAnchorFrom)
              && (int)horLineNoCrossAnchor[horAnchorFrom] != (int)horLineAnchor[horAnchorFrom])
            {
              // Testen, ob auch gleichwertige Sperre in NoCrossHorizontalLines vorhanden ist
              int hla = (int)horLineAnchor[horAnchorFrom];
              foreach (int noCrossPosA in horLineNoCrossAnchor.Keys)
              {
                int lnhaw = (int)horLineNoCrossAnchor[noCrossPosA];
                if (lnhaw != 0)
                {
                  // Links >= fromY vergleichen, Rechts <= toY
                  // auch gleich testen, ob Bereich auch durch andere gesperrt wird (auch nicht frei) sind
                  // HAtt 254 darf problemlos ueber OD drueberlaufen, da bei bei range 255-254 durchschnittlich noch effektiv 254 ergeben wuerde
                  if (noCrossPosA >= horAnchorFrom && (lnhaw <= hla || hla == 0))
                  {
                    workHorLineNoCrossAnchor.Add(noCrossPosA, horLineNoCrossAnchor[noCrossPosA]);
                  }
                }
                else if (hla == 0)
                {
                  // Sonderfall von oberen, t[o] == 0, also bis ende gehts
                  workHorLineNoCrossAnchor.Add(noCrossPosA, horLineNoCrossAnchor[noCrossPosA]);
                }
              }
            }
          }
        }
        // Immer kopieren, Erweiterung notwendig, da VertNoCross auch ohne vertikaler Line immer erstellt sind, daher besser ueberall auf contains testen
        unusedHorizontalLines.Add(horAnchor, workHorLineAnchor);
        if (workHorLineNoCrossAnchor.Count > 0)
        {
          unusedNoCrossHorizontalLines.Add(horAnchor, workHorLineNoCrossAnchor);
        }
      }

      // Adds no-cross rows that have no free-segment row in the grid at all.
      foreach (int horAnchor in m_Grid.NoCrossHorizontalLines.Keys)
      {
        // restliche, nocross-Bereiche einbauen (also vertikale haben, horizontalen aber kein entsprechende HorLine gab
        SortedList workHorNoCrossAnchor = new SortedList();
        SortedList horNoCrossAnchor = m_Grid.NoCrossHorizontalLines[horAnchor] as SortedList;
        if (!m_Grid.HorizontalLines.ContainsKey(horAnchor) && horNoCrossAnchor != null && horNoCrossAnchor.Count > 0)
        {
          foreach (int horNoCrossAnchorFrom in horNoCrossAnchor.Keys)
          {
            workHorNoCrossAnchor.Add(horNoCrossAnchorFrom, horNoCrossAnchor[horNoCrossAnchorFrom]);
          }
        }
        if (workHorNoCrossAnchor.Count > 0)
        {
          unusedNoCrossHorizontalLines.Add(horAnchor, workHorNoCrossAnchor);
        }
      }

      foreach (int verAnchor in m_Grid.VerticalLines.Keys)
      {
        SortedList workVerLineAnchor = new SortedList();
        SortedList workVerLineNoCrossAnchor = new SortedList();
        SortedList verLineAnchor = m_Grid.VerticalLines[verAnchor] as SortedList;
        SortedList verLineNoCrossAnchor = m_Grid.NoCrossVerticalLines[verAnchor] as SortedList;
        if (verLineAnchor != null && verLineAnchor.Count > 0)
        {
          foreach (int verAnchorFrom in verLineAnchor.Keys)
          {
            workVerLineAnchor.Add(verAnchorFrom, verLineAnchor[verAnchorFrom]);

            // NoCross für VertLine
            if (verLineNoCrossAnchor != null && verLineNoCrossAnchor.ContainsKey(verAnchorFrom)
              && (int)verLineNoCrossAnchor[verAnchorFrom] != (int)verLineAnchor[verAnchorFrom])
            {
              int vla = (int)verLineAnchor[verAnchorFrom];
              foreach (int noCrossPosA in verLineNoCrossAnchor.Keys)
              {
                int vlnaw = (int)verLineNoCrossAnchor[noCrossPosA];
                if (vlnaw != 0)
                {
                  // Oben < fromX vergleichen, unten > toX, oben > toX und unten < fromX (nicht nur > toX)
                  // auch gleich testen, ob bereich auch frei (ein bereich muss ganzen andern bereich zum adh arbeiten umschliessen)
                  if (noCrossPosA >= verAnchorFrom && (vlnaw <= vla || vla == 0))
                  {
                    workVerLineNoCrossAnchor.Add(noCrossPosA, verLineNoCrossAnchor[noCrossPosA]);
                  }
                }
                else if (vla == 0)
                {
                  // Sonderfall von oberen, t[o] == 0, also bis ende gehts
                  workVerLineNoCrossAnchor.Add(noCrossPosA, verLineNoCrossAnchor[noCrossPosA]);
                }
              }
            }
          }
        }
        // Immer kopieren, s.o.
        unusedVerticalLines.Add(verAnchor, workVerLineAnchor);
        if (workVerLineNoCrossAnchor.Count > 0)
        {
          unusedNoCrossVerticalLines.Add(verAnchor, workVerLineNoCrossAnchor);
        }
      }

      foreach (int verAnchor in m_Grid.NoCrossVerticalLines.Keys)
      {
        // restliche, nocross-Bereiche einbauen (also vertikale haben, horizontalen aber kein entsprechende HorLine gab
        SortedList workVerNoCrossAnchor = new SortedList();
        SortedList verNoCrossAnchor = m_Grid.NoCrossVerticalLines[verAnchor] as SortedList;
        if (!m_Grid.VerticalLines.ContainsKey(verAnchor) && verNoCrossAnchor != null && verNoCrossAnchor.Count > 0)
        {
          foreach (int verNoCrossAnchorFrom in verNoCrossAnchor.Keys)
          {
            workVerNoCrossAnchor.Add(verNoCrossAnchorFrom, verNoCrossAnchor[verNoCrossAnchorFrom]);
          }
        }
        if (workVerNoCrossAnchor.Count > 0)
        {
          unusedNoCrossVerticalLines.Add(verAnchor, workVerNoCrossAnchor);
        }
      }

      // Status prüfen
      for (int i = 0; i < startPoints.Count; i++)
      {
        routePointsList.Add((RoutePoints)startPoints[i]);
        bool anchorAssignedEnd = false;
        // A start sharing its anchor with an end is already connected, so its reachability is not
        // checked.
        for (int k = 0; k < endPoints.Count && !anchorAssignedEnd; k++)
        {
          if (((RoutePoints)startPoints[i]).AnchorPoint == ((RoutePoints)endPoints[k]).AnchorPoint)
          {
            anchorAssignedEnd = true;
          }
        }
        if (!anchorAssignedEnd && !isPointReachable((RoutePoints)startPoints[i]))
        {
          throw (new RouteNotFoundException());
        }
      }

      for (int i = 0; i < endPoints.Count; i++)
      {
        routePointsList.Add((RoutePoints)endPoints[i]);
        bool anchorAssignedStart = false;
        for (int k = 0; k < startPoints.Count && !anchorAssignedStart; k++)
        {
          if (((RoutePoints)startPoints[k]).AnchorPoint == ((RoutePoints)endPoints[i]).AnchorPoint)
          {
            anchorAssignedStart = true;
          }
        }
        if (!anchorAssignedStart && !isPointReachable((RoutePoints)endPoints[i]))
        {
          throw (new RouteNotFoundException());
        }
      }

      RoutePhase compareRouteType = RoutePhase.Route_1_1;
      // One-to-many routing: one start and several ends, or no starts and more than two ends, or
      // more than two starts and no ends. For example, 0 starts and 3 ends gives Route_1_N, while
      // 0 starts and 2 ends stays 1_1.
      if (startPoints.Count == 1 && endPoints.Count > 1 ||
         (startPoints.Count == 0 && endPoints.Count > 2) ||
         startPoints.Count > 2 && endPoints.Count == 0)
      {
        compareRouteType = RoutePhase.Route_1_N;
      }

      // Sorting before normalisation decides which point becomes the single start below.
      SortPointList(endPoints, 0, 0);
      SortPointList(startPoints, 0, 0);

      // With no starts, the first end becomes the start. With no ends, every start but the first
      // becomes an end. After this, both lists are non-empty.
      if (startPoints.Count == 0)
      {
        startPoints.Add(endPoints[0]);
        endPoints.RemoveAt(0);
      }
      else if (endPoints.Count == 0)
      {
        for (int i = 1; i < startPoints.Count; i++)
        {
          endPoints.Add(startPoints[i]);
        }
        startPoints.RemoveRange(1, startPoints.Count - 1);
      }

      // GetPointConnectedLines removes each claimed segment from the unused maps. Starts are
      // therefore served before ends, and earlier points before later ones.
      for (int i = 0; i < startPoints.Count; i++)
      {
        if (!GetPointConnectedLines(i, startPoints, endPoints, true))
        {
          // testet gleich, ob an allen Punkte Leitungen weggehen können, wenn nicht Exception zurückgeben
          throw (new RouteNotFoundException());
        }
      }

      for (int i = 0; i < endPoints.Count; i++)
      {
        if (!GetPointConnectedLines(i, startPoints, endPoints, false))
        {
          throw (new RouteNotFoundException());
        }
      }

      // wenn es n * n gibt, erstmal schauen, ob es start-endlines gibt
      myRoutePhase = RoutePhase.Route_1_1;
      bool pointsFinish = false;
      // A start and an end share an anchor. Its end nodes become end lines and no search runs.
      if (startEndPointList.Count > 0)
      {
        ArrayList workStartEndPointLineNodes = endPointsTable.GetValueListByKey(startEndPointList[0]);
        if (workStartEndPointLineNodes != null)
        {
          for (int i = 0; i < workStartEndPointLineNodes.Count; i++)
          {
            LineNode workStartEndPointLineNode = workStartEndPointLineNodes[i] as LineNode;
            if (workStartEndPointLineNode != null)
            {
              pointsFinish = true;
              AddToEndLines(workStartEndPointLineNode);
            }
          }
        }
        // Set even when no end node is stored for that anchor, so the search is skipped either
        // way.
        pointsFinish = true;
      }
      else if (startEndLineList.Count > 0)
      {
        int selectedIndex = 0;
        // Among direct start-to-end lines, the one with the smallest Y on either end is chosen.
        for (int i = 1; i < startEndLineList.Count; i++)
        {
          int minFirstPoint = Math.Min(startEndLineList[i].fromPoint.Y, startEndLineList[i].rePoint.Y);
          int minBestPoint = Math.Min(startEndLineList[selectedIndex].fromPoint.Y, startEndLineList[selectedIndex].rePoint.Y);
          if (minFirstPoint < minBestPoint)
          {
            selectedIndex = i;
          }
        }
        int actEndPoint = 0;
        for (int i = 0; i < endPoints.Count; i++)
        {
          if (((RoutePoints)endPoints[i]).AnchorPoint == startEndLineList[selectedIndex].rePoint)
          {
            actEndPoint = i;
            break;
          }
        }
        // Its end point moves to index 0, and the remaining ends are ordered by Y distance to it.
        if (actEndPoint != 0)
        {
          object objectHelp = endPoints[0];
          endPoints[0] = endPoints[actEndPoint];
          endPoints[actEndPoint] = objectHelp;
          SortPointList(endPoints, ((RoutePoints)endPoints[0]).AnchorPoint.Y, 1);
        }
        ArrayList workEndPointLineNodes = endPointsTable.GetValueListByKey(startEndLineList[selectedIndex].rePoint);
        for (int i = 0; i < workEndPointLineNodes.Count; i++)
        {
          LineNode workEndPointLineNode = workEndPointLineNodes[i] as LineNode;
          // Only the end node belonging to this same direct line becomes an end line.
          if (workEndPointLineNode != null && workEndPointLineNode.directLineIndex == startEndLineList[selectedIndex].lineCounter)
          {
            pointsFinish = true;
            AddToEndLines(workEndPointLineNode);
            break;
          }
        }
      }
      if (!pointsFinish)
      { // ENDE, wenn punkte schon über direkte Verbindungen erledigt

        // The farthest start/end pair comes first (shortest is false). The re-sort below prefers
        // the nearest pair only when direct start-start or end-end lines exist.
        SortPointListsForDistance(startPoints, endPoints, false);

        if (startPoints.Count > 0)
        {
          myActStartLineNodes = startPointsTable.GetValueListByKey(
            ((RoutePoints)startPoints[0]).AnchorPoint);
        }

        if (endEndLineList.Count > 0 || startStartLineList.Count > 0)
        {
          SortPointListsForDistance(startPoints, endPoints, true);
        }

        myActEndLineNodes = endPointsTable.GetValueListByKey(
          ((RoutePoints)endPoints[0]).AnchorPoint);
        // Both lists were filled for every point by GetPointConnectedLines, so null is not
        // expected here.
        if (myActStartLineNodes == null || myActEndLineNodes == null)
        {
          throw (new InternalRoutingErrorException()); // sollte gar nciht vorkommen können, wird aber der Vollstaendigkeit halber reingenommen
        }

        for (int i = 0; i < myActEndLineNodes.Count; i++)
        {
          if (myActEndLineNodes[i] is LineNode)
          {
            AddToEndLines(myActEndLineNodes[i] as LineNode);
          }
        }

        // ueber noch nicht geroutete Startpunkte Algorithmus mit gerade geroutetem Endknoten laufen lassen
        // ergibt nach  und nach bzw Richtung Distanz kuerzeste Verbindung, evtl schon gemacht!
        PerformOneLineRouting(myActStartLineNodes);
      }
      if (compareRouteType == RoutePhase.Route_1_N || compareRouteType == RoutePhase.Route_N_N)
      {
        // erstmal alle Knoten komplett aufbauen
        myRoutePhase = RoutePhase.Route_1_N;
        // an arrayList direct was geht ist als Clone adden muesste klappen, da GrundKnoten ja noch nicht geroutet ist
        // alle anderen (Grundknoten) Punkte deren schon in sowas eingebunden sind, dann auch mit dabei, probeweise loeschen und danach adden
        // endares nach diesen aufgelösten Verb-pkt knotenweise durch und per controlling - endkonten+parent-verbinden+directlins machen - was geht
        ArrayList workEndPoints = (ArrayList)endPoints.Clone();
        if (workEndPoints.Count > 0)
        {
          // Consumes end points joined by direct end-end lines, following each chain, before any
          // search runs.
          ManageDirectEndEndPointsConnections(workEndPoints, 0);
        }
        // Each pass removes at least workEndPoints[0] via ManageDirectEndEndPointsConnections, so
        // the loop ends.
        while (workEndPoints.Count > 0)
        {
          // richtung Artikel den Grundpunkt, von dem was abgeht sprengen, um zu testen, ob Artikelkreuzung noch erfuellt ist
          myActEndLineNodes = endPointsTable.GetValueListByKey(((RoutePoints)workEndPoints[0]).AnchorPoint);
          for (int i = 0; i < myActEndLineNodes.Count; i++)
          {
            LineNode actLineNodeHelp = myActEndLineNodes[i] as LineNode;
            if (actLineNodeHelp != null)
            {
              // The search for this end point starts at its own anchor.
              actLineNodeHelp.crossPoint = actLineNodeHelp.endPoint;
            }
          }
          PerformOneLineRouting(myActEndLineNodes);
          ManageDirectEndEndPointsConnections(workEndPoints, 0);
        }
      }

      CreateLines(lineList, endPoints);

      // eigentlich schon abgefangen, wenn Test lower lines (s.o.) gut läuft, hier als Parachute:
      // -> wenn Liste mit Leitungen leer geblieben ist und nicht nur ein Punkt vorhanden war
      if (lineList.Count == 0 && startEndPointList.Count == 0)
      {
        throw (new RouteNotFoundException());  // fasst für upper alle möglichen Fehler fasst zusammen
      }
    }

    /// <summary>
    /// Removes workEndPoints[actIndex], follows the end-end direct line at that anchor, and turns
    /// the partner's node into an end line with a real end point. It then recurses along the chain.
    /// nextIndex refers to the list after the removal.
    /// </summary>
    private void ManageDirectEndEndPointsConnections(ArrayList workEndPoints, int actIndex)
    {
      Point actAnchor = ((RoutePoints)workEndPoints[actIndex]).AnchorPoint;
      ArrayList checkEndPoints = endPointsTable.GetValueListByKey(actAnchor);
      Point reAnchor = new Point(0, 0);
      int nextIndex = -1;
      workEndPoints.RemoveAt(actIndex);
      if (checkEndPoints != null)
      {
        for (int lin = 0; lin < checkEndPoints.Count; lin++)
        {
          LineNode endLineNode = checkEndPoints[lin] as LineNode;
          // directLineIndex 0 means the node is not part of a direct line, or was already
          // resolved.
          if (endLineNode != null && endLineNode.directLineIndex != 0)
          {
            bool foundEndEndLine = false;
            for (int i = 0; i < endEndLineList.Count && !foundEndEndLine; i++)
            {
              if (endEndLineList[i].lineCounter == endLineNode.directLineIndex)
              {
                nextIndex = -1;
                while (nextIndex + 1 < workEndPoints.Count && !foundEndEndLine)
                {
                  nextIndex++;
                  if (((RoutePoints)workEndPoints[nextIndex]).AnchorPoint == endEndLineList[i].fromPoint)
                  {
                    reAnchor = endEndLineList[i].fromPoint;
                    foundEndEndLine = true;
                  }
                  else if (((RoutePoints)workEndPoints[nextIndex]).AnchorPoint == endEndLineList[i].rePoint)
                  {
                    reAnchor = endEndLineList[i].rePoint;
                    foundEndEndLine = true;
                  }
                }
              }
            }
            if (foundEndEndLine)
            {
              ArrayList checkReEndPoints = endPointsTable.GetValueListByKey(reAnchor);
              bool secondConnectionFound = false;
              if (checkReEndPoints != null)
              {
                // Stops as soon as the pair has been resolved (index set to 0 below).
                for (int i = 0; i < checkReEndPoints.Count && endLineNode.directLineIndex > 0; i++)
                {
                  LineNode reLineNode = checkReEndPoints[i] as LineNode;
                  if (reLineNode != null && reLineNode.directLineIndex == endLineNode.directLineIndex)
                  {
                    // Both halves are cleared so that the same direct line is never resolved
                    // twice.
                    reLineNode.directLineIndex = 0;
                    endLineNode.directLineIndex = 0;
                    reLineNode.endPoint = reLineNode.lineDir == LineDir.horizontal ? reAnchor.X : reAnchor.Y;
                    secondConnectionFound = true;
                    if (BelongsToEndLines(endLineNode))
                    {
                      // The partner continues where the current node meets the path. If it has no
                      // crossing yet, its end point is used, and if it is not an end line, the
                      // current anchor is used.
                      reLineNode.crossPoint = endLineNode.crossPoint == -1 ? endLineNode.endPoint : endLineNode.crossPoint;
                    }
                    else
                    {
                      reLineNode.crossPoint = reLineNode.lineDir == LineDir.horizontal ? actAnchor.X : actAnchor.Y;
                    }
                    AddToEndLines(reLineNode);
                  }
                }
                if (secondConnectionFound && nextIndex >= 0)
                {
                  ManageDirectEndEndPointsConnections(workEndPoints, nextIndex);
                }
              }
            }
          }
        }
      }
    }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private void ManageDirectStartStartPointsConnections(ArrayList workStartPoints, int actIndex)
    {
      Point actAnchor = ((RoutePoints)workStartPoints[actIndex]).AnchorPoint;
      ArrayList checkStartPoints = startPointsTable.GetValueListByKey(actAnchor);
      Point reAnchor = new Point(0, 0);
      int nextIndex = -1;
      workStartPoints.RemoveAt(actIndex);
      if (checkStartPoints != null)
      {
        for (int lin = 0; lin < checkStartPoints.Count; lin++)
        {
          LineNode endLineNode = checkStartPoints[lin] as LineNode;
          if (endLineNode != null && endLineNode.directLineIndex != 0)
          {
            bool foundStartStartLine = false;
            for (int i = 0; i < startStartLineList.Count && !foundStartStartLine; i++)
            {
              if (startStartLineList[i].lineCounter == endLineNode.directLineIndex)
              {
                nextIndex = -1;
                while (nextIndex + 1 < workStartPoints.Count && !foundStartStartLine)
                {
                  nextIndex++;
                  if (((RoutePoints)workStartPoints[nextIndex]).AnchorPoint == startStartLineList[i].fromPoint)
                  {
                    reAnchor = startStartLineList[i].fromPoint;
                    foundStartStartLine = true;
                  }
                  else if (((RoutePoints)workStartPoints[nextIndex]).AnchorPoint == startStartLineList[i].rePoint)
                  {
                    reAnchor = startStartLineList[i].rePoint;
                    foundStartStartLine = true;
                  }
                }
              }
            }
            if (foundStartStartLine)
            {
              ArrayList checkReStartPoints = startPointsTable.GetValueListByKey(reAnchor);
              bool secondConnectionFound = false;
              if (checkReStartPoints != null)
              {
                for (int i = 0; i < checkReStartPoints.Count && endLineNode.directLineIndex > 0; i++)
                {
                  LineNode reLineNode = checkReStartPoints[i] as LineNode;
                  if (reLineNode != null && reLineNode.directLineIndex == endLineNode.directLineIndex)
                  {
                    reLineNode.directLineIndex = 0;
                    endLineNode.directLineIndex = 0;
                    reLineNode.endPoint = reLineNode.lineDir == LineDir.horizontal ? reAnchor.X : reAnchor.Y;
                    secondConnectionFound = true;
                    if (BelongsToEndLines(endLineNode))
                    {
                      reLineNode.crossPoint = endLineNode.crossPoint;
                    }
                    else
                    {
                      reLineNode.crossPoint = reLineNode.lineDir == LineDir.horizontal ? actAnchor.X : actAnchor.Y;
                    }
                    AddToEndLines(reLineNode);
                  }
                }
                if (secondConnectionFound && nextIndex >= 0)
                {
                  ManageDirectStartStartPointsConnections(workStartPoints, nextIndex);
                }
              }
            }
          }
        }
      }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private void PerformOneLineRouting(ArrayList startNodes)
    {
      bool finish = false;
      finalConnectionNode = null;
      hitEndlineNode = null;
      bestLineList.Clear();
      closedList.Clear();

      // erstmal am Anfang schauen, ob man lange nicht geht
      for (int i = 0; !finish && i < startNodes.Count; i++)
      {
        LineNode actLineNodeStart = startNodes[i] as LineNode;
        if (actLineNodeStart != null && LineCrossEndLines(actLineNodeStart))
        {
          finish = true;
        }
      }

      // erstmal den Startpunkt gewichten und in stack adden
      for (int k = 0; !finish && k < startNodes.Count; k++)
      {
        LineNode startLineNode = startNodes[k] as LineNode;
        if (startLineNode != null)
        {
          if (SetDirectEndConnection(startLineNode))
          { // testet, ob irgendwann anders, ZIELLINIE von startLienie erreichbar ist, dann direkte Verbindung, fertig!
            finish = true;
          }
          else
          { // sonst alle Verbindungslinien ermitteln und als Graph auf Stack legen
            GenerateNeighbours(startLineNode);
          }
        }
      }

      // alle anderen Knotenpunkte wieder abarbeiten, bis man auf einer endlinie landet oder nicht mehr forstposition geht
      while (!finish && bestLineList.Count > 0)
      {
        // Index 0 of the SortedList is always the lowest f, which makes this a best-first pop.
        LineNode lineNode = bestLineList.GetByIndex(0) as LineNode;
        if (lineNode == null)
        {
          throw (new InternalRoutingErrorException()); // sollte gar nciht vorkommen können, wird aber der Vollstaendigkeit halber reingenommen
        }
        bestLineList.RemoveAt(0);
        // A negative f only comes from the mark set in EstimateDistanceToEnd. Such a node is first
        // tried as a direct connection instead of being expanded.
        if (lineNode.f < 0)
        { // Wenn auf linie schon mal mit Sprung angekommen und potencielle endlinie erreichbar, die nicht durch crossdistanz erreichbar war:
          // direkte Verbindung herstellen, +g + comparemarker
          if (SetDirectEndConnection(lineNode))
          { // testet auch, ob endlinie nun schnittbereich ist wg connect
            finish = true;
          }
          else
          { // einfach die wahrscheinlichkeit senken und wieda nach vorne
            // Adding the 10000 back makes f non-negative. The next time this node is popped it
            // takes the normal expansion branch, so it is tried as a direct connection at most
            // once per mark.
            lineNode.f += MARK_CONNECTION_POSSIBLE_DIFF;
            // Re-queue before adding to closedList. AddToBestLines refuses any line that is
            // already closed, so swapping these two lines would drop the node.
            AddToBestLines(lineNode);
            closedList.Add(new Line(lineNode.line));
          }
        }
        else
        {
          closedList.Add(new Line(lineNode.line));
          GenerateNeighbours(lineNode);
        }
      }
      // The open list ran empty without reaching an end line.
      if (!finish)
      {
        throw (new RouteNotFoundException());
      }

      // vorhandene freie Endlinien, die im Weg liegen, abziehen, je nach Route
      if (myRoutePhase == RoutePhase.Route_1_1)
      {
        // Route_1_1: the end lines are replaced by the path just found (each end node and all its
        // parents), so later routes attach to this path instead of the original end lines.
        horizontalEndLines.Clear();
        verticalEndLines.Clear();
        for (int i = 0; i < myActEndLineNodes.Count; i++)
        {
          LineNode actNode = myActEndLineNodes[i] as LineNode;
          if (actNode != null && actNode.parent != null)
          {
            do
            {
              AddToEndLines(actNode);
              actNode = actNode.parent;
            } while (actNode != null);
          }
        }
      }
      else if (myRoutePhase == RoutePhase.Route_1_N && finalConnectionNode != null)
      {
        // Route_1_N: the found path points from finalConnectionNode back to the start. The loop
        // reverses it so that it hangs from hitEndlineNode. For example, C→B→A becomes C.parent =
        // hit, B.parent = C, A.parent = B.
        LineNode actNode = finalConnectionNode;
        AddToEndLines(actNode);
        LineNode startLine = actNode;
        LineNode nextNode = actNode.parent;
        actNode.parent = hitEndlineNode;
        while (nextNode != null)
        {
          actNode = nextNode;
          nextNode = nextNode.parent;
          actNode.parent = startLine;
          startLine = actNode;
        }

        for (int i = 0; i < myActEndLineNodes.Count; i++)
        {
          actNode = myActEndLineNodes[i] as LineNode;
          if (actNode != null && actNode.parent != null)
          {
            AddToEndLines(actNode);
            // Each node's crossPoint is set to the anchor of its new parent, so CreateLines draws
            // the segment between the two meeting points.
            actNode.crossPoint = actNode.parent.line.anchorPos;
            while (actNode.parent != null && actNode.parent != hitEndlineNode)
            {
              actNode = actNode.parent;
              AddToEndLines(actNode);
              if (actNode.parent != null)
              {
                actNode.crossPoint = actNode.parent.line.anchorPos;
              }
            }
          }
        }
      }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private bool GetPointConnectedLines(int index, ArrayList startPoints, ArrayList endPoints, bool start)
    {
      bool anAnchorPointConnected = false;
      RoutePoints workRoutePoints;

      if (start)
      {
        if (index < startPoints.Count)
        {
          workRoutePoints = (RoutePoints)startPoints[index];
          for (int i = 0; i < endPoints.Count; i++)
          {
            RoutePoints workEndPoints = (RoutePoints)endPoints[i];
            if (workRoutePoints.AnchorPoint == workEndPoints.AnchorPoint)
            {
              startEndPointList.Add(workRoutePoints.AnchorPoint);
              return true;
            }
          }
        }
        else
        {
          return false;
        }
      }
      else if (index < endPoints.Count)
      {
        workRoutePoints = (RoutePoints)endPoints[index];
      }
      else
      {
        return false;
      }

      // Grid coordinates start at 1. A point at 0 or negative is outside the grid.
      if (workRoutePoints.AnchorPoint.X < 1 || workRoutePoints.AnchorPoint.Y < 1)
      {
        // Punkt nicht im Grid, Punkt ohne Direction also weitere Aktionen am Punkt sind zwecklos
        return false;
      }
      // Horizontale Zeile gefunden?
      if (unusedHorizontalLines.Contains(workRoutePoints.AnchorPoint.Y))
      {
        SortedList wholeLine = unusedHorizontalLines[workRoutePoints.AnchorPoint.Y] as SortedList;
        if (wholeLine != null)
        {
          // Right-facing anchor: a free segment must start exactly at the anchor's X.
          if (
            (LinkDirection.Right(workRoutePoints.direction) && wholeLine.Contains(workRoutePoints.AnchorPoint.X)) // direkte Zeile vorhanden
            )
          {
            LineNode newLine = new LineNode();
            newLine.lineDir = LineDir.horizontal;
            newLine.line.anchorPos = workRoutePoints.AnchorPoint.Y;
            newLine.line.from = workRoutePoints.AnchorPoint.X;
            newLine.line.to = (int)wholeLine[workRoutePoints.AnchorPoint.X];
            if (start)
            {
              newLine.crossPoint = workRoutePoints.AnchorPoint.X;
              startPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            else
            {
              newLine.endPoint = workRoutePoints.AnchorPoint.X;
              endPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            anAnchorPointConnected = true;
            // The segment is claimed, so other ports cannot start on it.
            wholeLine.Remove(workRoutePoints.AnchorPoint.X); // Sperre ist gebaut, muss in Steckerbereich von den anderen Ports nicht mehr vorhanden sein
            // jetzt ggf Punkt suchen, wenn Sperre bis zum nächsten anderen Anschluss geht!
            // nur wenn to != 0, ansonsten ist die Linie ja nach "altem" Algo neutralisiert (bis Ende Gridbereich)
            if (newLine.line.to != 0)
            {
              if (start) // mit startpunkten
              {
                for (int i = index + 1; i < startPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)startPoints[i];
                  // Another port on the same row, facing back (Left), sits exactly at this
                  // segment's end. Both share the segment, tied by a new directLineIndex and
                  // recorded as a DirectLine.
                  if (
                    LinkDirection.Left(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.Y == workRoutePoints.AnchorPoint.Y &&
                    newLine.line.to == actComparePoints.AnchorPoint.X)
                  {
                    newLine.line.to = actComparePoints.AnchorPoint.X;
                    LineNode helpLine = new LineNode();
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.line.from = newLine.line.from;
                    helpLine.line.to = actComparePoints.AnchorPoint.X;
                    helpLine.crossPoint = actComparePoints.AnchorPoint.X;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;
                    startPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startStartLineList.Add(actDirectLine);
                    break;
                  }
                }
                // The whole end list is scanned here, while the start scan above only looks at
                // later starts.
                for (int i = 0; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Left(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.Y == workRoutePoints.AnchorPoint.Y &&
                    newLine.line.to == actComparePoints.AnchorPoint.X)
                  {
                    newLine.line.to = actComparePoints.AnchorPoint.X;
                    LineNode helpLine = new LineNode();
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.line.from = newLine.line.from;
                    helpLine.line.to = actComparePoints.AnchorPoint.X;
                    helpLine.crossPoint = newLine.line.from;
                    helpLine.endPoint = newLine.line.to;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;
                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startEndLineList.Add(actDirectLine);
                    break;
                  }
                }
              }
              else // für Endpunkte, da nur direktverbindung als flaexibel möglich, deswegen auch zusätzl end-end line
              {
                for (int i = index + 1; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Left(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.Y == workRoutePoints.AnchorPoint.Y &&
                    newLine.line.to == actComparePoints.AnchorPoint.X)
                  {
                    newLine.line.to = actComparePoints.AnchorPoint.X;
                    LineNode helpLine = new LineNode();
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.line.from = newLine.line.from;
                    helpLine.line.to = actComparePoints.AnchorPoint.X;
                    helpLine.endPoint = actComparePoints.AnchorPoint.X;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    endEndLineList.Add(actDirectLine);

                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    break;
                  }
                }
              }
            }
          }
          // Left-facing anchor: a free segment must end exactly at the anchor's X. Its start is
          // found by value lookup.
          if (
            (LinkDirection.Left(workRoutePoints.direction) && wholeLine.ContainsValue(workRoutePoints.AnchorPoint.X)) // vorhandene Zeile verlängern
            )
          {
            LineNode newLine = new LineNode();
            newLine.lineDir = LineDir.horizontal;
            newLine.line.anchorPos = workRoutePoints.AnchorPoint.Y;
            newLine.line.from = (int)wholeLine.GetKey(wholeLine.IndexOfValue(workRoutePoints.AnchorPoint.X));
            newLine.line.to = workRoutePoints.AnchorPoint.X;
            if (start)
            {
              newLine.crossPoint = workRoutePoints.AnchorPoint.X;
              startPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            else
            {
              newLine.endPoint = workRoutePoints.AnchorPoint.X;
              endPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            anAnchorPointConnected = true;
            wholeLine.Remove(newLine.line.from);
            // jetzt ggf Punkt suchen, wenn Sperre bis in den nächsten anderen Anschluss geht!
            if (newLine.line.from != 1)
            {
              if (start) // mit startpunkten
              {
                for (int i = index + 1; i < startPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)startPoints[i];
                  if (
                    LinkDirection.Right(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.Y == workRoutePoints.AnchorPoint.Y &&
                    newLine.line.from == actComparePoints.AnchorPoint.X)
                  {
                    newLine.line.from = actComparePoints.AnchorPoint.X;
                    LineNode helpLine = new LineNode(newLine);
                    helpLine.line.from = actComparePoints.AnchorPoint.X;
                    helpLine.line.to = newLine.line.to; // bloed nur rechte Ende ersetzen, linkes Ende ist ja äquivalent
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.crossPoint = actComparePoints.AnchorPoint.X;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    startPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startStartLineList.Add(actDirectLine);
                    break;
                  }
                }
                for (int i = 0; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Right(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.Y == workRoutePoints.AnchorPoint.Y &&
                    newLine.line.from == actComparePoints.AnchorPoint.X)
                  {
                    newLine.line.from = actComparePoints.AnchorPoint.X;
                    LineNode helpLine = new LineNode(newLine);
                    helpLine.line.from = actComparePoints.AnchorPoint.X;
                    helpLine.line.to = newLine.line.to; // bloed nur rechte Ende ersetzen, linkes Ende ist ja äquivalent
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.crossPoint = newLine.line.from;
                    helpLine.endPoint = newLine.line.to;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startEndLineList.Add(actDirectLine);

                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    break;
                  }
                }
              }
              else // mit endpunkten
              {
                for (int i = index + 1; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Right(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.Y == workRoutePoints.AnchorPoint.Y &&
                    newLine.line.from == actComparePoints.AnchorPoint.X)
                  {
                    newLine.line.from = actComparePoints.AnchorPoint.X;
                    LineNode helpLine = new LineNode(newLine);
                    helpLine.line.from = actComparePoints.AnchorPoint.X;
                    helpLine.line.to = newLine.line.to; // bloed nur rechte Ende ersetzen, linkes Ende ist ja äquivalent
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.endPoint = actComparePoints.AnchorPoint.X;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    endEndLineList.Add(actDirectLine);

                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    break;
                  }
                }
              }
            }
          }
        }
      }
      // vertikale Zeile gefunden?
      if (unusedVerticalLines.Contains(workRoutePoints.AnchorPoint.X))
      {
        SortedList wholeLine = unusedVerticalLines[workRoutePoints.AnchorPoint.X] as SortedList;
        if (wholeLine != null)
        {
          // Vertical equivalent: a Down-facing anchor needs a segment starting at its Y.
          if (
            (LinkDirection.Down(workRoutePoints.direction) && wholeLine.Contains(workRoutePoints.AnchorPoint.Y)) // vorhandene Zeile verlängern
            )
          {
            LineNode newLine = new LineNode();
            newLine.lineDir = LineDir.vertical;
            newLine.line.anchorPos = workRoutePoints.AnchorPoint.X;
            newLine.line.from = workRoutePoints.AnchorPoint.Y;
            newLine.line.to = (int)wholeLine[workRoutePoints.AnchorPoint.Y];
            if (start)
            {
              newLine.crossPoint = workRoutePoints.AnchorPoint.Y;
              startPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            else
            {
              newLine.endPoint = workRoutePoints.AnchorPoint.Y;
              endPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            anAnchorPointConnected = true;
            wholeLine.Remove(workRoutePoints.AnchorPoint.Y); // Sperre ist gebaut, muss in Steckerbereich von den anderen Ports nicht mehr vorhanden sein
            // jetzt ggf Punkt suchen, wenn Sperre bis in den nächsten anderen Anschluss geht!
            // nur wenn to != 0, ansonsten ist die Linie ja nach "altem" Algo neutralisiert (bis Ende Gridbereich)
            if (newLine.line.to != 0)
            {
              if (start) // mit startpunkten
              {
                for (int i = index + 1; i < startPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)startPoints[i];
                  if (
                    LinkDirection.Up(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.X == workRoutePoints.AnchorPoint.X &&
                    newLine.line.to == actComparePoints.AnchorPoint.Y)
                  {
                    newLine.line.to = actComparePoints.AnchorPoint.Y;
                    LineNode helpLine = new LineNode();
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.line.from = newLine.line.from;
                    helpLine.line.to = actComparePoints.AnchorPoint.Y;
                    helpLine.crossPoint = actComparePoints.AnchorPoint.Y;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    startPointsTable.Add(actComparePoints.AnchorPoint, helpLine);

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startStartLineList.Add(actDirectLine);
                    break;
                  }
                }
                for (int i = 0; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Up(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.X == workRoutePoints.AnchorPoint.X &&
                    newLine.line.to == actComparePoints.AnchorPoint.Y)
                  {
                    newLine.line.to = actComparePoints.AnchorPoint.Y;
                    LineNode helpLine = new LineNode();
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.line.from = newLine.line.from;
                    helpLine.line.to = actComparePoints.AnchorPoint.Y;
                    helpLine.crossPoint = newLine.line.from;
                    helpLine.endPoint = newLine.line.to;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startEndLineList.Add(actDirectLine);

                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    break;
                  }
                }
              }
              else // für Endpunkte, da nur direktverbindung als flaexibel möglich, deswegen auch zusätzl end-end line
              {
                for (int i = index + 1; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Up(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.X == workRoutePoints.AnchorPoint.X &&
                    newLine.line.to == actComparePoints.AnchorPoint.Y)
                  {
                    newLine.line.to = actComparePoints.AnchorPoint.Y;
                    LineNode helpLine = new LineNode();
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.line.from = newLine.line.from;
                    helpLine.line.to = actComparePoints.AnchorPoint.Y;
                    helpLine.endPoint = actComparePoints.AnchorPoint.Y;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    endEndLineList.Add(actDirectLine);

                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    break;
                  }
                }
              }
            }
          }
          // An Up-facing anchor needs a segment ending at its Y.
          if (
            (LinkDirection.Up(workRoutePoints.direction) && wholeLine.ContainsValue(workRoutePoints.AnchorPoint.Y)) // vorhandene Zeile verlängern
            )
          {
            LineNode newLine = new LineNode();
            newLine.lineDir = LineDir.vertical;
            newLine.line.anchorPos = workRoutePoints.AnchorPoint.X;
            newLine.line.from = (int)wholeLine.GetKey(wholeLine.IndexOfValue(workRoutePoints.AnchorPoint.Y));
            newLine.line.to = workRoutePoints.AnchorPoint.Y;
            if (start)
            {
              newLine.crossPoint = workRoutePoints.AnchorPoint.Y;
              startPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            else
            {
              newLine.endPoint = workRoutePoints.AnchorPoint.Y;
              endPointsTable.Add(workRoutePoints.AnchorPoint, newLine);
            }
            anAnchorPointConnected = true;
            wholeLine.Remove(newLine.line.from);
            // jetzt ggf Punkt suchen, wenn Sperre bis in den nächsten anderen Anschluss geht!
            if (newLine.line.from != 1)
            {
              if (start) // mit startpunkten
              {
                for (int i = index + 1; i < startPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)startPoints[i];
                  if (
                    LinkDirection.Down(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.X == workRoutePoints.AnchorPoint.X &&
                    newLine.line.from == actComparePoints.AnchorPoint.Y)
                  {
                    newLine.line.from = actComparePoints.AnchorPoint.Y;
                    LineNode helpLine = new LineNode(newLine);
                    helpLine.line.from = actComparePoints.AnchorPoint.Y;
                    helpLine.line.to = newLine.line.to; // bloed nur rechte Ende ersetzen, linkes Ende ist ja äquivalent
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.crossPoint = actComparePoints.AnchorPoint.Y;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    startPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startStartLineList.Add(actDirectLine);
                    break;
                  }
                }
                for (int i = 0; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Down(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.X == workRoutePoints.AnchorPoint.X &&
                    newLine.line.from == actComparePoints.AnchorPoint.Y)
                  {
                    newLine.line.from = actComparePoints.AnchorPoint.Y;
                    LineNode helpLine = new LineNode(newLine);
                    helpLine.line.from = actComparePoints.AnchorPoint.Y;
                    helpLine.line.to = newLine.line.to; // bloed nur rechte Ende ersetzen, linkes Ende ist ja äquivalent
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.crossPoint = newLine.line.from;
                    helpLine.endPoint = newLine.line.to;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    startEndLineList.Add(actDirectLine);

                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    break;
                  }
                }
              }
              else // mit endpunkten
              {
                for (int i = index + 1; i < endPoints.Count; i++) // erst gleiche Linie, was in restlichen StartPoints liegt
                {
                  RoutePoints actComparePoints = (RoutePoints)endPoints[i];
                  if (
                    LinkDirection.Down(actComparePoints.direction) &&
                    actComparePoints.AnchorPoint.X == workRoutePoints.AnchorPoint.X &&
                    newLine.line.from == actComparePoints.AnchorPoint.Y)
                  {
                    newLine.line.from = actComparePoints.AnchorPoint.Y;
                    LineNode helpLine = new LineNode(newLine);
                    helpLine.line.from = actComparePoints.AnchorPoint.Y;
                    helpLine.line.to = newLine.line.to; // bloed nur rechte Ende ersetzen, linkes Ende ist ja äquivalent
                    helpLine.line.anchorPos = newLine.line.anchorPos;
                    helpLine.endPoint = actComparePoints.AnchorPoint.Y;
                    helpLine.lineDir = newLine.lineDir;
                    directLineCounter++;
                    newLine.directLineIndex = directLineCounter;
                    helpLine.directLineIndex = directLineCounter;

                    DirectLine actDirectLine = new DirectLine();
                    actDirectLine.fromPoint = workRoutePoints.AnchorPoint;
                    actDirectLine.rePoint = actComparePoints.AnchorPoint;
                    actDirectLine.lineCounter = directLineCounter;
                    endEndLineList.Add(actDirectLine);

                    endPointsTable.Add(actComparePoints.AnchorPoint, helpLine);
                    break;
                  }
                }
              }
            }
          }
        }
      }
      // An end point also counts as connected if a direct line from another point already gave it
      // a node.
      return
        anAnchorPointConnected || startEndPointList.Contains(workRoutePoints.AnchorPoint) || // weil direkter Punktverbund schon alles weitere ersetzt
        (!start && endPointsTable.Contains(workRoutePoints.AnchorPoint));
    }

    /// <summary>
    /// Pre-check only: no segment is claimed. A point is reachable if a free segment starts at it
    /// (facing Right or Down), ends at it (facing Left or Up), or runs strictly through it in
    /// either direction.
    /// </summary>
    private bool isPointReachable(RoutePoints p)
    {
      bool isReachable = false;

      if (p.AnchorPoint.X < 1 || p.AnchorPoint.Y < 1)
      {
        // Punkt nicht im Grid, Punkt ohne Direction also weitere Aktionen am Punkt sind zwecklos
        return false;
      }
      if (unusedHorizontalLines.Contains(p.AnchorPoint.Y))
      {
        SortedList hLines = unusedHorizontalLines[p.AnchorPoint.Y] as SortedList;
        if (hLines != null)
        {
          if (hLines.Contains(p.AnchorPoint.X) && LinkDirection.Right(p.direction))
          { // direkt oder Forstposition
            isReachable = true;
          }
          else if (hLines.ContainsValue(p.AnchorPoint.X) && LinkDirection.Left(p.direction))
          { // schon links, we0egen aber nach rechts und umgekhrt
            isReachable = true;
          }
          for (int i = 0; !isReachable && i < hLines.Count; i++)
          { // Freiraum im Bereich
            int checkRangeFrom = (int)hLines.GetKey(i);
            int checkRangeTo = (int)hLines[checkRangeFrom];
            // Strictly inside: a segment that only touches the point at one of its ends does not
            // count here.
            if (checkRangeFrom < p.AnchorPoint.X && checkRangeTo > p.AnchorPoint.X)
            {
              isReachable = true;
              break;
            }
          }
        }
      }
      if (!isReachable && unusedVerticalLines.Contains(p.AnchorPoint.X))
      {
        SortedList vLines = unusedVerticalLines[p.AnchorPoint.X] as SortedList;
        if (vLines != null)
        {
          if (vLines.Contains(p.AnchorPoint.Y) && LinkDirection.Down(p.direction))
          { // direkt oder Forstposition
            isReachable = true;
          }
          else if (vLines.ContainsValue(p.AnchorPoint.Y) && LinkDirection.Up(p.direction))
          { // schon links, we0egen aber nach rechts und umgekhrt
            isReachable = true;
          }
          for (int i = 0; !isReachable && i < vLines.Count; i++)
          { // Freiraum im Bereich
            int checkRangeFrom = (int)vLines.GetKey(i);
            int checkRangeTo = (int)vLines[checkRangeFrom];
            if (checkRangeFrom < p.AnchorPoint.Y && checkRangeTo > p.AnchorPoint.Y)
            {
              isReachable = true;
            }
          }
        }
      }
      return isReachable;
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private void GenerateNeighbours(LineNode actLineNode)
    {
      // actLineNode.from/to ist schon richtig gedreht, bei horzLines: links/rechts; bei verticalLines: oben/unten
      int strockFrom = actLineNode.line.from;
      int strockTo = actLineNode.line.to;
      bool testRestEndLinesAfterTo = false;
      // line.to == 0 marks an open segment. The scan is limited to the far edge of the end area
      // (or the line start if that is larger), so open lines do not create nodes all the way to
      // the border.
      if (actLineNode.line.to == 0)
      {
        testRestEndLinesAfterTo = true;
        if (actLineNode.lineDir == LineDir.horizontal)
        {
          strockTo = Math.Max(endAreaRight, actLineNode.line.from);
          // verhindert, dass endlinien, die sowas wie -x sind, gntest werden, soambene unnoetige punkte entstehen auf endknoten, die nicht noetig sind
          // noetige versteckte sind dadurch auch nicht gefaehrdet, da natuerlich maximal extendlinebist zu ende hin gehen muss
        }
        else
        {
          strockTo = Math.Max(endAreaBottom, actLineNode.line.from);
          // verhindert, dass endlinien, die sowas wie -x sind, gntest werden, soambene unnoetige punkte entstehen auf endknoten, die nicht noetig sind
          // noetige versteckte sind dadurch auch nicht gefaehrdet, da natuerlich maximal extendlinebist zu ende hin gehen muss
        }
      }
      if (actLineNode.lineDir == LineDir.horizontal)
      {
        //         ^              ^
        //         ^              ^
        // <<<<<<<>>>>>>>  <<<<<<<<<<<<
        // Rechte Grenze
        // Beginn 1Feld rechts von der aktuelle Linien, bis wenn keine Hindernisse mehr bis max ganze
        // Endlinien (die beim Hinmanagen schon erkannt wurden)

        // Rechte Grenze    ppp; mmp
        for (int k = actLineNode.crossPoint + 1; k <= strockTo &&
          (k <= endAreaRight || !rightExtendLineFound); k++)
        {
          if (unusedVerticalLines.Contains(k))
          {
            SortedList winLine = unusedVerticalLines[k] as SortedList;
            if (winLine != null && winLine.Count > 0)
            {
              // ppp: auf Verbindung nach oben schauen, wenn der von den restLines und noch frei (deswegen kein testcrossrange)
              for (int i = 0; i < winLine.Count; i++)
              {
                // Enter a vertical segment only if it spans this row: it starts above and ends
                // below it, or is open-ended.
                if ((int)winLine.GetKey(i) < actLineNode.line.anchorPos &&
                    ((int)winLine.GetByIndex(i) > actLineNode.line.anchorPos ||
                     (int)winLine.GetByIndex(i) == 0))
                {
                  CreateVerticalNode(actLineNode, k, (int)winLine.GetKey(i), (int)winLine.GetByIndex(i), true);
                  break;
                }
              }
            }
          }
          else
          {
            // A column missing from unusedVerticalLines has no obstacles at all, so the node
            // covers the whole height from 1 to the bottom border.
            CreateVerticalNode(actLineNode, k, 1, m_Grid.BottomWSBorder, true);
            // straight bis darüber oder darunter frei? -> weitermachen und wahrscheinlichkeit runtersetzen - mpm
            if (k > endAreaRight)
            {
              rightExtendLineFound = true;
              testRestEndLinesAfterTo = false; // weil jetzt ja rechte endlinie gefunden
              break;
            }
          }
        }

        if (!rightExtendLineFound)
        {
          // The line was open-ended and the scan stopped at endAreaRight. Keep stepping right past
          // strockTo until a fully free column is found, so there is always one way round on the
          // right.
          if (testRestEndLinesAfterTo)
          {
            // Wenn out of range rechts, aber mehr als strockTo weitergeht! -> hpp, nie überschneiden lassen
            // Wenn out of bounds und klappt nicht nach unten, bleibt ja nur zwangsweise nach rechts -> hpp/mmp
            int testRestEndLinesLength = (int)strockTo + 1;
            do
            {
              if (unusedVerticalLines.Contains(testRestEndLinesLength))
              {
                SortedList workVertLine = unusedVerticalLines[testRestEndLinesLength] as SortedList;
                if (workVertLine != null && workVertLine.Count > 0)
                {
                  // hpp: wenn es frei auf die andere Seite geht auch da nach rechts gehen
                  for (int i = 0; i < workVertLine.Count; i++)
                  {
                    if (((int)workVertLine.GetKey(i) < actLineNode.line.anchorPos) &&
                      ((int)workVertLine.GetByIndex(i) > actLineNode.line.anchorPos ||
                      (int)workVertLine.GetByIndex(i) == 0)) // cross testen
                    {
                      LineNode workNode = new LineNode();
                      workNode.parent = actLineNode;
                      workNode.crossPoint = actLineNode.line.anchorPos;
                      workNode.lineDir = LineDir.vertical;
                      workNode.line.anchorPos = testRestEndLinesLength;
                      workNode.line.from = (int)workVertLine.GetKey(i);
                      workNode.line.to = (int)workVertLine.GetByIndex(i);
                      if (workNode.line.to == 0)
                      {
                        workNode.line.to = m_Grid.BottomWSBorder;
                      }
                      // This extension node beyond the end area gets no 2000 bend penalty, unlike
                      // nodes from CreateVerticalNode.
                      workNode.g = actLineNode.g + Math.Abs(testRestEndLinesLength - actLineNode.crossPoint);
                      EstimateDistanceToEnd(workNode);
                      AddToBestLines(workNode);
                      if (!closedList.Contains(workNode.line))
                      {
                        closedList.Add(new Line(workNode.line));
                      }
                      // Only one segment of a column can span this row, so stop after it.
                      break; // da gespiegelt und nur auf die eine vertline zugegriffen
                    }
                  }
                }
              }
              else
              {
                // wenn erweiter Nodes frei endlinien in Endnähe bzw bis top andere Linie zulässt alles fertig, rechtscrosslinie fertig
                // vert line, die bis zum ende langgeht
                CreateVerticalNode(actLineNode, testRestEndLinesLength, 1, m_Grid.BottomWSBorder, true);
                rightExtendLineFound = true;
                testRestEndLinesAfterTo = false;
              }
              testRestEndLinesLength++;
            } while (testRestEndLinesAfterTo);
          }
        }

        // linke Grenze    hmp: ppm;  hmm:  ppm
        for (int k = actLineNode.crossPoint - 1; k >= strockFrom &&
          (k >= endAreaLeft || !leftExtendLineFound); k--)
        {
          if (unusedVerticalLines.Contains(k))
          {
            SortedList winLine = unusedVerticalLines[k] as SortedList;
            if (winLine != null && winLine.Count > 0)
            {
              // ppp: auf Verbindung nach oben schauen, wenn der von den restLines und noch frei (deswegen kein testcrossrange)
              for (int i = 0; i < winLine.Count; i++)
              {
                if ((int)winLine.GetKey(i) < actLineNode.line.anchorPos &&
                    ((int)winLine.GetByIndex(i) > actLineNode.line.anchorPos ||
                     (int)winLine.GetByIndex(i) == 0))
                {
                  CreateVerticalNode(actLineNode, k, (int)winLine.GetKey(i), (int)winLine.GetByIndex(i), true);
                  break;
                }
              }
            }
          }
          else
          {
            //   hmp,hmm:  cross 1
            CreateVerticalNode(actLineNode, k, 1, m_Grid.BottomWSBorder, true);
            // The first free column left of the end area ends the expansion. The comment below
            // notes that adding it repeatedly distorts the costs.
            if (k < endAreaLeft)
            {
              leftExtendLineFound = true;
              return; // Ende erreicht, darf nicht zu oft gerechnet werden, verursacht sonst Problem von wahrscheinlichkeiten
            }
          }
        }
      }
      else // horizontal logisch in Type selecten
      {
        //    ^                ^
        //    ^                ^
        // <<<<<<<<      >>>>>>>>>>>>>
        // unterer Grenze

        // untere Grenze    hpp: ppp;  hpm:  ppp
        //                  J hmp: ppm   hmm:  ppm+mmm
        for (int k = actLineNode.crossPoint; k <= strockTo &&
          (k <= endAreaBottom || !bottomExtendLineFound); k++)
        {
          if (unusedHorizontalLines.Contains(k))
          {
            SortedList winLine = unusedHorizontalLines[k] as SortedList;
            if (winLine != null && winLine.Count > 0)
            {
              // ppp: auf Verbindung nach oben schauen, wenn der von den restLines und noch frei (deswegen kein testcrossrange)
              for (int i = 0; i < winLine.Count; i++)
              {
                if ((int)winLine.GetKey(i) < actLineNode.line.anchorPos &&
                    ((int)winLine.GetByIndex(i) > actLineNode.line.anchorPos ||
                     (int)winLine.GetByIndex(i) == 0))
                {
                  CreateHorizontalNode(actLineNode, k, (int)winLine.GetKey(i), (int)winLine.GetByIndex(i), true);
                  break;
                }
              }
            }
          }
          else
          {
            //   hmp,hmm:  cross 1
            CreateHorizontalNode(actLineNode, k, 1, m_Grid.RightWSBorder, true);
            // Same stop rule as the right scan, using endAreaBottom.
            if (k > endAreaBottom)
            {
              bottomExtendLineFound = true;
              testRestEndLinesAfterTo = false; // weil jetzt ja rechte endlinie gefunden
              break;
            }
          }
        }

        if (!bottomExtendLineFound)
        {
          if (testRestEndLinesAfterTo)
          {
            // Wenn out of range rechts, aber mehr als strockTo weitergeht! -> hpp, nie überschneiden lassen
            // Wenn out of bounds und klappt nicht nach unten, bleibt ja nur zwangsweise nach rechts -> hpp/mmp
            int testRestEndLinesLength = (int)strockTo + 1;
            do
            {
              if (unusedHorizontalLines.Contains(testRestEndLinesLength))
              {
                SortedList workHorLine = unusedHorizontalLines[testRestEndLinesLength] as SortedList;
                if (workHorLine != null && workHorLine.Count > 0)
                {
                  // hpp: wenn es frei auf die andere Seite geht auch da nach rechts gehen
                  for (int i = 0; i < workHorLine.Count; i++)
                  {
                    if (((int)workHorLine.GetKey(i) < actLineNode.line.anchorPos) &&
                      ((int)workHorLine.GetByIndex(i) > actLineNode.line.anchorPos ||
                      (int)workHorLine.GetByIndex(i) == 0)) // cross testen
                    {
                      CreateHorizontalNode(actLineNode, testRestEndLinesLength,
                        (int)workHorLine.GetKey(i), (int)workHorLine.GetByIndex(i), true);
                      break;
                    }
                  }
                }
              }
              else
              {
                // wenn erweiter Nodes frei endlinien in Endnähe bzw bis top andere Linie zulässt alles fertig, rechtscrosslinie fertig
                // vert line, die bis zum ende langgeht
                CreateHorizontalNode(actLineNode, testRestEndLinesLength, 1, m_Grid.RightWSBorder, true);
                bottomExtendLineFound = true;
                testRestEndLinesAfterTo = false;
              }
              testRestEndLinesLength++;
            } while (testRestEndLinesAfterTo);
          }
        }

        // obere Grenze    hmp: pmp;  hmm:  pmp
        for (int k = actLineNode.crossPoint - 1; k >= strockFrom &&
          (k >= endAreaTop || !topExtendLineFound); k--)
        {
          if (unusedHorizontalLines.Contains(k))
          {
            SortedList winLine = unusedHorizontalLines[k] as SortedList;
            if (winLine != null && winLine.Count > 0)
            {
              // ppp: auf Verbindung nach oben schauen, wenn der von den restLines und noch frei (deswegen kein testcrossrange)
              for (int i = 0; i < winLine.Count; i++)
              {
                if ((int)winLine.GetKey(i) < actLineNode.line.anchorPos &&
                    ((int)winLine.GetByIndex(i) > actLineNode.line.anchorPos ||
                     (int)winLine.GetByIndex(i) == 0))
                {
                  CreateHorizontalNode(actLineNode, k, (int)winLine.GetKey(i), (int)winLine.GetByIndex(i), true);
                  break;
                }
              }
            }
          }
          else
          {
            // hmp,hmm
            CreateHorizontalNode(actLineNode, k, 1, m_Grid.RightWSBorder, true);
            if (k < endAreaTop)
            {
              topExtendLineFound = true;
              // The upward scan runs last, so returning here ends the expansion of this node.
              return; // Ende erreicht, darf nicht zu oft gerechnet werden, verursacht sonst Problem von wahrscheinlichkeiten
            }
          }
        }
      }
    }

    private void CreateHorizontalNode(LineNode parent, int anchorPos, int from, int to, bool testCross)
    {
      LineNode workNode = new LineNode();
      float additionalF = 0;
      if (testCross)
      {
        // When this row has a no-cross segment that differs from the free one, a second node is
        // also queued for the no-cross segment that spans the parent's anchor. This line then
        // costs 3000 more. Because that call passes testCross false, it does not recurse.
        additionalF = SearchHorizontalPartNodes(parent, anchorPos, from, to);
      }
      if (workNode != null)
      {
        workNode.parent = parent;
        workNode.crossPoint = parent.line.anchorPos;
        workNode.lineDir = LineDir.horizontal;
        workNode.line.anchorPos = anchorPos;
        workNode.line.from = from;
        // to == 0 means open up to the grid edge, so the node gets the real right border for its
        // later geometry.
        workNode.line.to = to == 0 ? m_Grid.RightWSBorder : to;
        // g grows by the distance travelled along the parent, from its crossPoint to this line's
        // anchor, plus any crossing penalty, plus 2000 per bend. For example, parent g 0,
        // crossPoint 5, anchor 12, no crossing: 7 + 2000 = 2007. The bend cost far outweighs a few
        // grid steps, so fewer bends win over shorter paths.
        workNode.g = parent.g + Math.Abs(anchorPos - parent.crossPoint) + additionalF + LinePenalty;
        EstimateDistanceToEnd(workNode);

        AddToBestLines(workNode);
        if (!closedList.Contains(workNode.line))
        {
          closedList.Add(new Line(workNode.line));
        }
      }
    }

    private void CreateVerticalNode(LineNode parent, int anchorPos, int from, int to, bool testCross)
    {
      LineNode workNode = new LineNode();
      float additionalF = 0;
      if (testCross)
      {
        additionalF = SearchVerticalPartNodes(parent, anchorPos, from, to);
      }
      if (workNode != null)
      {
        workNode.parent = parent;
        workNode.crossPoint = parent.line.anchorPos;
        workNode.lineDir = LineDir.vertical;
        workNode.line.anchorPos = anchorPos;
        workNode.line.from = from;
        // to == 0 means open up to the grid edge, replaced by the bottom border.
        workNode.line.to = to == 0 ? m_Grid.BottomWSBorder : to;
        // Same cost rule as CreateHorizontalNode: travel along the parent, plus crossing penalty,
        // plus 2000 per bend.
        workNode.g = parent.g + Math.Abs(anchorPos - parent.crossPoint) + additionalF + LinePenalty;
        EstimateDistanceToEnd(workNode);
        AddToBestLines(workNode);
        if (!closedList.Contains(workNode.line))
        {
          closedList.Add(new Line(workNode.line));
        }
      }
    }

    private float SearchHorizontalPartNodes(LineNode parent, int anchorPos, int from, int to)
    {
      float additionalF = 0;
      if (unusedNoCrossHorizontalLines.ContainsKey(anchorPos))
      {
        SortedList workLine = unusedNoCrossHorizontalLines[anchorPos]as SortedList;
        if (workLine != null && workLine.ContainsKey(from) && (int)workLine[from] != to)
        {
          // innerhalb Pkt createnode result ohne node, returnt null, also eh keiner Linie angelegt,
          // aber Wahrscheinlichkeit -> daher crosspenalty
          for (int i = 0; i< workLine.Count;i++)
          {
            // Only a segment that spans the parent's anchor row strictly, or is open-ended (0),
            // can be entered from the parent.
            if ((int)workLine.GetKey(i) < parent.line.anchorPos &&
              ((int)workLine.GetByIndex(i) > parent.line.anchorPos ||
              (int)workLine.GetByIndex(i) == 0))
            {
              // testCross false stops this node from searching for partner nodes again. The
              // penalty is returned to the caller and added to its own node's g.
              CreateHorizontalNode(parent, anchorPos, (int)workLine.GetKey(i), (int)workLine.GetByIndex(i), false);
              additionalF += CrossPenalty;
              break;
            }
          }
        }
      }
      return additionalF;
    }

    private float SearchVerticalPartNodes(LineNode parent, int anchorPos, int from, int to)
    {
      float additionalF = 0;
      if (unusedNoCrossVerticalLines.ContainsKey(anchorPos))
      {
        SortedList workLine = unusedNoCrossVerticalLines[anchorPos] as SortedList;
        if (workLine != null && workLine.ContainsKey(from) && (int)workLine[from] != to)
        {
          // innerhalb Pkt createnode result ohne node, returnt null, also eh keiner Linie angelegt,
          // aber Wahrscheinlichkeit -> daher crosspenalty
          for (int i = 0; i < workLine.Count; i++)
          {
            if ((int)workLine.GetKey(i) < parent.line.anchorPos &&
              ((int)workLine.GetByIndex(i) > parent.line.anchorPos ||
              (int)workLine.GetByIndex(i) == 0))
            {
              CreateVerticalNode(parent, anchorPos, (int)workLine.GetKey(i), (int)workLine.GetByIndex(i), false);
              additionalF += CrossPenalty;
              break;
            }
          }
        }
      }
      return additionalF;
    }

    private void EstimateDistanceToEnd(LineNode node)
    {
      // estimate distance & set f
      int distance = -1; // never 0
      bool connectionPossible = false;
      if (node.lineDir == LineDir.horizontal)
      {
        if (TestVertConnectionPossibleWhileCalculateDistance(node.line, ref distance))
        {
          // A fresh LineNode still has f = 0, so only new nodes get the mark. A node whose f
          // already carries a crossing-sized value is not marked again.
          if (node.f < CrossPenalty) // Wenn schon einen penaltyfaktor dran hängt, also nicht ständig auf f-Wert schneiden gehen, nur auf neue
          {
            connectionPossible = true;
          }
        }
      }
      else
      {
        if (TestHorConnectionPossibleWhileCalculateDistance(node.line, ref distance))
        {
          if (node.f < CrossPenalty) // Wenn schon einen penaltyfaktor dran hängt, also nicht ständig auf f-Wert schneiden gehen, nur auf neue
          {
            connectionPossible = true;
          }
        }
      }
      // f = g + estimated distance. For example, g = 2007 with a nearest end line 4 rows away
      // gives f = 2011. When the line overlaps an end line, 10000 is taken off (2011 - 10000 =
      // -7989). A negative f is what PerformOneLineRouting reads as "a direct connection may be
      // possible here", as long as g + distance stays below 10000.
      node.f = node.g + distance;
      if (connectionPossible)
      {
        node.f -= MARK_CONNECTION_POSSIBLE_DIFF;
      }
    }

    /// <summary>
    /// Walks from each end node up its parent chain and emits one segment per node, from its
    /// crossing to the next node's crossing.
    /// </summary>
    private void CreateLines(List<Lines> returnLineList, ArrayList endPoints)
    {
      Lines helpLine = new Lines(); // Pointer in Struct reinkopieren
      if (endPointsTable.Count == 0)
      {
        return;
      }
      for (int i = 0; i < endPoints.Count; i++)
      {
        ArrayList endPointLineNodes = endPointsTable.GetValueListByKey(((RoutePoints)endPoints[i]).AnchorPoint);
        for (int k = 0; k < endPointLineNodes.Count; k++)
        {
          LineNode endPointLineNode = endPointLineNodes[k] as LineNode;
          // An end node without parent and without crossing was never reached by a route, so it is
          // skipped.
          if (endPointLineNode != null && endPointLineNode.parent == null && endPointLineNode.crossPoint == -1)
          { // beim Einzelpktlinien hängt sich sonst zweiter mit auf rein
            endPointLineNode = null;
          }
          // endPoint == crossPoint would give a segment of length 0, so it is not drawn.
          if (endPointLineNode != null && endPointLineNode.endPoint != -1 &&
            endPointLineNode.endPoint != endPointLineNode.crossPoint) // doppelbelegtes Anschlusspfad (also geht schon in OD) => endPoint == crossPoint
          {
            if (endPointLineNode.lineDir == LineDir.horizontal)
            {
              helpLine.EndPoint = new Point(endPointLineNode.endPoint, endPointLineNode.line.anchorPos);
              helpLine.StartPoint = new Point(endPointLineNode.crossPoint, endPointLineNode.line.anchorPos);
            }
            else
            {
              helpLine.EndPoint = new Point(endPointLineNode.line.anchorPos, endPointLineNode.endPoint);
              helpLine.StartPoint = new Point(endPointLineNode.line.anchorPos, endPointLineNode.crossPoint);
            }
            returnLineList.Add(helpLine);
            while (endPointLineNode.parent != null)
            {
              // wird bei Einzelknoten benutzt, da erst Line, dann lenode
              if (endPointLineNode == endPointLineNode.parent || endPointLineNode == endPointLineNode.parent.parent)
              {
                throw (new RouteNotFoundException());
              }
              helpLine.EndPoint = helpLine.StartPoint;
              endPointLineNode = endPointLineNode.parent;
              if (endPointLineNode.lineDir == LineDir.horizontal)
              {
                // A node without crossing (the start side) ends at its own end point.
                helpLine.StartPoint = new Point(
                  endPointLineNode.crossPoint == -1 ? endPointLineNode.endPoint : endPointLineNode.crossPoint,
                  endPointLineNode.line.anchorPos);
              }
              else
              {
                helpLine.StartPoint = new Point(
                  endPointLineNode.line.anchorPos,
                  endPointLineNode.crossPoint == -1 ? endPointLineNode.endPoint : endPointLineNode.crossPoint);
              }
              returnLineList.Add(helpLine);
            }
          }
        }
      }
    }

    /// <summary>
    /// Bubble sort. anchor -1 sorts by descending Y, anything else by ascending |Y - anchor|. With
    /// startIndex 1, index 0 stays in place. With 0, the whole list is sorted. Afterwards, points
    /// facing away from anchor (above it facing Down, below it facing Up) move ahead of the rest,
    /// keeping their order.
    /// </summary>
    internal static void SortPointList(ArrayList PointList, int anchor, int startIndex)
    {
      // Komisches Exception, wenn startIndex kleiner PointList.Count, dann kracht es nicht, ist aber auch durchlaufintensiv.
      // while nur, falls eine ahead-start-code nach Ankunft an anker nicht gleich wieder umdreht, was aber flott gehen sollte.
      if (anchor == -1)
      {
        for (int i = startIndex - 1; i < PointList.Count - 1; i++)
        {
          for (int k = PointList.Count - 1; k > i + 1; k--)
          {
            if (((RoutePoints)PointList[k]).AnchorPoint.Y > ((RoutePoints)PointList[k - 1]).AnchorPoint.Y)
            {
              object objectHelp = PointList[k];
              PointList[k] = PointList[k - 1];
              PointList[k - 1] = objectHelp;
            }
          }
        }
      }
      else
      {
        for (int i = startIndex - 1; i < PointList.Count - 1; i++)
        {
          for (int k = PointList.Count - 1; k > i + 1; k--)
          {
            int newDiff = Math.Abs(((RoutePoints)PointList[k]).AnchorPoint.Y - anchor);
            if (newDiff < Math.Abs(((RoutePoints)PointList[k - 1]).AnchorPoint.Y - anchor))
            {
              object objectHelp = PointList[k];
              PointList[k] = PointList[k - 1];
              PointList[k - 1] = objectHelp;
            }
          }
        }
      }
      if (startIndex < PointList.Count)
      { // Punkte, die wirklich von anchor wegstreben an den Anfang der Computings, damit dies schnell ausgeschlossen wird
        ArrayList firstArray = new ArrayList();
        ArrayList secondArray = new ArrayList();
        for (int i = startIndex; i < PointList.Count; i++)
        {
          // && binds tighter than ||: (above and Down) or (below and Up).
          if (((RoutePoints)PointList[i]).AnchorPoint.Y < anchor &&
            LinkDirection.Down(((RoutePoints)PointList[i]).direction) ||
            ((RoutePoints)PointList[i]).AnchorPoint.Y > anchor &&
            LinkDirection.Up(((RoutePoints)PointList[i]).direction))
          {
            firstArray.Add(PointList[i]);
          }
          else
          {
            secondArray.Add(PointList[i]);
          }
        }
        PointList.RemoveRange(startIndex, PointList.Count - startIndex);
        for (int i = 0; i < firstArray.Count; i++)
        {
          PointList.Add(firstArray[i]);
        }
        for (int i = 0; i < secondArray.Count; i++)
        {
          PointList.Add(secondArray[i]);
        }
      }
    }

    /// <summary>
    /// Picks the start/end pair with the smallest (or largest) Manhattan distance, moves both to
    /// index 0, and orders the rest of each list around their anchors. Both lists must be
    /// non-empty.
    /// </summary>
    private static void SortPointListsForDistance(ArrayList startPointList, ArrayList endPointList, bool shortest)
    { // else longest
      int actDist = 0;
      int bestDist = 0;
      int bestStartIndex = 0;
      int bestEndIndex = 0;
      // Manhattan distance. For example, (2,3) to (7,1) gives 5 + 2 = 7.
      bestDist = Math.Abs(((RoutePoints)startPointList[bestStartIndex]).AnchorPoint.X - ((RoutePoints)endPointList[bestEndIndex]).AnchorPoint.X) +
        Math.Abs(((RoutePoints)startPointList[bestStartIndex]).AnchorPoint.Y - ((RoutePoints)endPointList[bestEndIndex]).AnchorPoint.Y);
      for (int i = 0; i < startPointList.Count; i++)
      {
        for (int k = 0; k < endPointList.Count; k++)
        {
          actDist = Math.Abs(((RoutePoints)startPointList[i]).AnchorPoint.X -
                            ((RoutePoints)endPointList[k]).AnchorPoint.X) +
                            Math.Abs(((RoutePoints)startPointList[i]).AnchorPoint.Y -
                            ((RoutePoints)endPointList[k]).AnchorPoint.Y);
          if ((shortest && actDist < bestDist) || (!shortest && actDist > bestDist))
          {
            bestStartIndex = i;
            bestEndIndex = k;
            bestDist = actDist;
          }
        }
      }
      if (bestStartIndex != 0)
      {
        object objectHelp = startPointList[0];
        startPointList[0] = startPointList[bestStartIndex];
        startPointList[bestStartIndex] = objectHelp;
      }
      //sortieren: alle Endpunkte mit ähnlicher Ankerkoordinaten eine Seite präferieren, falls mehr als einer Endpunkt ist
      SortPointList(startPointList, ((RoutePoints)startPointList[0]).AnchorPoint.Y, 1);
      if (bestEndIndex != 0)
      {
        object objectHelp = endPointList[0];
        endPointList[0] = endPointList[bestEndIndex];
        endPointList[bestEndIndex] = objectHelp;
      }
      SortPointList(endPointList, ((RoutePoints)endPointList[0]).AnchorPoint.Y, 1);
    }

    /// <summary>
    /// For a horizontal line: over parallel end lines whose ranges overlap, the distance is the row
    /// gap, and any such overlap returns true. Otherwise the distance adds the gap along the row.
    /// Perpendicular end lines add the gaps on both axes, 0 where the line already spans it. The
    /// minimum over all end lines ends up in distance.
    /// </summary>
    private bool TestVertConnectionPossibleWhileCalculateDistance(Line line, ref int distance)
    {
      // liefert true, sobald überlop y-mäßig gegeben ist
      bool connectionPossible = false;
      for (int i = 0; i < horizontalEndLines.Count; i++)
      {
        if (horizontalEndLines[i] != null)
        {
          LineNode end = horizontalEndLines[i] as LineNode;
          if (end != null)
          {
            if ((line.to == 0 || line.to >= end.line.from) && // rechte enpunkte muss bisschen rechts von links (oder 0 bei rechts), wegen parallelen
              (end.line.to == 0 || line.from <= end.line.to)) // bzw in anderer Richtung
            {
              connectionPossible = true;
              if (distance == -1 || distance > Math.Abs(end.line.anchorPos - line.anchorPos))
              {
                distance = Math.Abs(end.line.anchorPos - line.anchorPos);
              }
            }
            else
            {
              int compareDistance = Math.Abs(end.line.anchorPos - line.anchorPos);
              if (line.from < end.line.from)
              {
                // Not overlapping: row gap plus horizontal gap. For example, line 2..8 on row 5
                // and end 10..20 on row 9 give 4 + 2 = 6.
                compareDistance += end.line.from - line.to;
              }
              else
              {
                compareDistance += line.from - end.line.to;
              }
              if (distance == -1 || distance > compareDistance)
              {
                distance = compareDistance;
              }
            }
          }
        }
      }
      // jetzt endlinien vertikal:
      for (int i = 0; i < verticalEndLines.Count; i++)
      {
        if (verticalEndLines[i] != null)
        {
          LineNode end = verticalEndLines[i] as LineNode;
          if (end != null)
          {
            // 0 on an axis where the line already reaches the other's anchor. For example, line
            // from 2 to 8 on row 5 and a vertical end at column 12 spanning rows 1..3 give 4 + 2 =
            // 6.
            int distCalc = 0;
            if (line.from < end.line.anchorPos)
            {
              if (line.to != 0 && line.to < end.line.anchorPos)
              {
                distCalc = end.line.anchorPos - line.to;
              }
            }
            else
            {
              distCalc = line.from - end.line.anchorPos;
            }
            if (end.line.from < line.anchorPos)
            {
              if (end.line.to != 0 && end.line.to < line.anchorPos)
              {
                distCalc += line.anchorPos - end.line.to;
              }
            }
            else
            {
              distCalc += end.line.from - line.anchorPos;
            }
            if (distance == -1 || distance > distCalc)
            {
              distance = distCalc;
            }
          }
        }
      }
      return connectionPossible;
    }

    /// <summary>
    /// Same rule as TestVertConnectionPossibleWhileCalculateDistance, with the axes swapped.
    /// </summary>
    private bool TestHorConnectionPossibleWhileCalculateDistance(Line line, ref int distance)
    {
      // liefert true, sobald überlop y-mäßig gegeben ist
      bool connectionPossible = false;
      for (int i = 0; i < verticalEndLines.Count; i++)
      {
        if (verticalEndLines[i] != null)
        {
          LineNode end = verticalEndLines[i] as LineNode;
          if (end != null)
          {
            if ((line.to == 0 || line.to >= end.line.from) && // rechte enpunkte muss bisschen rechts von links (oder 0 bei rechts), wegen parallelen
              (end.line.to == 0 || line.from <= end.line.to)) // bzw in anderer Richtung
            {
              connectionPossible = true;
              if (distance == -1 || distance > Math.Abs(end.line.anchorPos - line.anchorPos))
              {
                distance = Math.Abs(end.line.anchorPos - line.anchorPos);
              }
            }
            else
            {
              int compareDistance = Math.Abs(end.line.anchorPos - line.anchorPos);
              if (line.from < end.line.from)
              {
                compareDistance += end.line.from - line.to;
              }
              else
              {
                compareDistance += line.from - end.line.to;
              }
              if (distance == -1 || distance > compareDistance)
              {
                distance = compareDistance;
              }
            }
          }
        }
      }
      // jetzt endlinien horizontal:
      for (int i = 0; i < horizontalEndLines.Count; i++)
      {
        if (horizontalEndLines[i] != null)
        {
          LineNode end = horizontalEndLines[i] as LineNode;
          if (end != null)
          {
            int distCalc = 0;
            if (line.from < end.line.anchorPos)
            {
              if (line.to != 0 && line.to < end.line.anchorPos)
              {
                distCalc = end.line.anchorPos - line.to;
              }
            }
            else
            {
              distCalc = line.from - end.line.anchorPos;
            }
            if (end.line.from < line.anchorPos)
            {
              if (end.line.to != 0 && end.line.to < line.anchorPos)
              {
                distCalc += line.anchorPos - end.line.to;
              }
            }
            else
            {
              distCalc += end.line.from - line.anchorPos;
            }
            if (distance == -1 || distance > distCalc)
            {
              distance = distCalc;
            }
          }
        }
      }
      return connectionPossible;
    }

    /// <summary>
    /// Both the no-cross and the normal vertical maps must offer a segment covering fromY..toY. A
    /// hit in the no-cross map is already removed from it before the normal map is checked.
    /// </summary>
    private bool FindVerticalEndLine(int column, int fromY, int toY)
    {
      bool endAreaHit = FindNoCrossVerticalEndLine(column, fromY, toY);
      if (endAreaHit) { endAreaHit = FindCrossVerticalEndLine(column, fromY, toY); }
      return endAreaHit;
    }

    private bool FindHorizontalEndLine(int row, int fromX, int toX)
    {
      bool endAreaHit = FindNoCrossHorizontalEndLine(row, fromX, toX);
      if (endAreaHit) { endAreaHit = FindCrossHorizontalEndLine(row, fromX, toX); }
      return endAreaHit;
    }

    private bool FindNoCrossVerticalEndLine(int column, int fromY, int toY)
    {
      bool found = false;
      if (unusedNoCrossVerticalLines.Contains(column))
      {
        SortedList workLine = unusedNoCrossVerticalLines[column] as SortedList;
        if (workLine != null && workLine.Count > 0)
        {
          for (int i = 0; i < workLine.Count && !found; i++)
          {
            // The segment must start at or before fromY and reach at least toY, or be open (0).
            if ((int)workLine.GetKey(i) <= fromY &&
              ((int)workLine.GetByIndex(i) >= toY || (int)workLine.GetByIndex(i) == 0))
            {
              finalConnectionNode = new LineNode();
              finalConnectionNode.lineDir = LineDir.vertical;
              finalConnectionNode.line.anchorPos = column;
              finalConnectionNode.line.from = (int)workLine.GetKey(i);
              finalConnectionNode.line.to = (int)workLine.GetByIndex(i);
              if (finalConnectionNode.line.to == 0)
              {
                finalConnectionNode.line.to = m_Grid.BottomWSBorder;
              }
              // Each covering segment can be used only once, so a later connection cannot reuse
              // the same stretch.
              workLine.RemoveAt(i); // einmal die abdeckung nutzen wg sonst crossung der art --- -> rtl then down wrongly tested lower side   ,   - --------
              found = true;
            }
          }
        }
      }
      else
      {
        finalConnectionNode = new LineNode();
        finalConnectionNode.lineDir = LineDir.vertical;
        finalConnectionNode.line.anchorPos = column;
        finalConnectionNode.line.from = 1;
        finalConnectionNode.line.to = m_Grid.BottomWSBorder;
        // From here on the column counts as used. See the else branch above.
        unusedNoCrossVerticalLines.Add(column, new SortedList());
        found = true;
      }
      return found;
    }

    private bool FindNoCrossHorizontalEndLine(int row, int fromX, int toX)
    {
      bool found = false;
      if (unusedNoCrossHorizontalLines.Contains(row))
      {
        SortedList workLine = unusedNoCrossHorizontalLines[row] as SortedList;
        // Test, ob keine anderweitige crosslinien auf anchorLine, wenn doch dann crossen (dort crossen), sonst end
        if (workLine != null && workLine.Count> 0)
        {
          for (int i = 0; i < workLine.Count && !found; i++)
          {
            if ((int)workLine.GetKey(i) <= fromX &&
              ((int)workLine.GetByIndex(i) >= toX || (int)workLine.GetByIndex(i) == 0))
            {
              finalConnectionNode = new LineNode();
              finalConnectionNode.lineDir = LineDir.horizontal;
              finalConnectionNode.line.anchorPos = row;
              finalConnectionNode.line.from = (int)workLine.GetKey(i);
              finalConnectionNode.line.to = (int)workLine.GetByIndex(i);
              if (finalConnectionNode.line.to == 0)
              {
                finalConnectionNode.line.to = m_Grid.RightWSBorder;
              }
              workLine.RemoveAt(i); // einmal die abdeckung nutzen wg sonst crossung der art --- -> rtl then down wrongly tested lower side   ,   - --------
              found = true;
            }
          }
        }
      }
      else
      {
        finalConnectionNode = new LineNode();
        finalConnectionNode.lineDir = LineDir.horizontal;
        finalConnectionNode.line.anchorPos = row;
        finalConnectionNode.line.from = 1;
        finalConnectionNode.line.to = m_Grid.RightWSBorder;
        // Same one-use marker for a free row.
        unusedNoCrossHorizontalLines.Add(row, new SortedList());
        found = true;
      }
      return found;
    }

    private bool FindCrossVerticalEndLine(int column, int fromY, int toY)
    {
      bool found = false;
      if (unusedVerticalLines.Contains(column))
      {
        SortedList workLine = unusedVerticalLines[column] as SortedList;
        if (workLine != null && workLine.Count > 0)
        {
          for (int i = 0; i < workLine.Count && !found; i++)
          {
            if ((int)workLine.GetKey(i) <= fromY &&
              ((int)workLine.GetByIndex(i) >= toY || (int)workLine.GetByIndex(i) == 0))
            {
              finalConnectionNode = new LineNode();
              finalConnectionNode.lineDir = LineDir.vertical;
              finalConnectionNode.line.anchorPos = column;
              finalConnectionNode.line.from = (int)workLine.GetKey(i);
              finalConnectionNode.line.to = (int)workLine.GetByIndex(i);
              if (finalConnectionNode.line.to == 0)
              {
                finalConnectionNode.line.to = m_Grid.BottomWSBorder;
              }
              workLine.RemoveAt(i); // einmal die abdeckung nutzen wg sonst crossung der art --- -> rtl then down wrongly tested lower side   ,   - --------
              found = true;
            }
          }
        }
      }
      else
      {
        finalConnectionNode = new LineNode();
        finalConnectionNode.lineDir = LineDir.vertical;
        finalConnectionNode.line.anchorPos = column;
        finalConnectionNode.line.from = 1;
        finalConnectionNode.line.to = m_Grid.BottomWSBorder;
        unusedVerticalLines.Add(column, new SortedList());
        found = true;
      }
      return found;
    }

    private bool FindCrossHorizontalEndLine(int row, int fromX, int toX)
    {
      bool found = false;
      if (unusedHorizontalLines.Contains(row))
      {
        SortedList workLine = unusedHorizontalLines[row] as SortedList;
        if (workLine != null && workLine.Count > 0)
        {
          for (int i = 0; i < workLine.Count && !found; i++)
          {
            if ((int)workLine.GetKey(i) <= fromX &&
              ((int)workLine.GetByIndex(i) >= toX || (int)workLine.GetByIndex(i) == 0))
            {
              finalConnectionNode = new LineNode();
              finalConnectionNode.lineDir = LineDir.horizontal;
              finalConnectionNode.line.anchorPos = row;
              finalConnectionNode.line.from = (int)workLine.GetKey(i);
              finalConnectionNode.line.to = (int)workLine.GetByIndex(i);
              if (finalConnectionNode.line.to == 0)
              {
                finalConnectionNode.line.to = m_Grid.RightWSBorder;
              }
              workLine.RemoveAt(i); // einmal die abdeckung nutzen wg sonst crossung der art --- -> rtl then down wrongly tested lower side   ,   - --------
              found = true;
            }
          }
        }
      }
      else
      {
        finalConnectionNode = new LineNode();
        finalConnectionNode.lineDir = LineDir.horizontal;
        finalConnectionNode.line.anchorPos = row;
        finalConnectionNode.line.from = 1;
        finalConnectionNode.line.to = m_Grid.RightWSBorder;
        // Same one-use marker, here in the normal horizontal map.
        unusedHorizontalLines.Add(row, new SortedList());
        found = true;
      }
      return found;
    }

    /// <summary>
    /// Tries to join node to an end line running in the same direction with one perpendicular
    /// connector. It fills finalConnectionNode and, depending on the phase, links the end node to
    /// it. Returns true when a connector was found.
    /// </summary>
    private bool SetDirectEndConnection(LineNode node)
    {
      // eine akzeptable Stelle schon in Schnittpunkt mit verticalEndLines, die genauso wie useEndLines behandelt wird, gefunden:
      bool endAreaHit = false;
      LineNode endNode = null;

      // von allen horizontalen Endlinien 1. die Distanz auuf sie berechnen:
      // geht die aktuelle Linie in den endNode.line-Breich drauf, dann mit einer senkrechten oder einer
      // horzontal gekappten Linie finalconnenct nodes bauen
      // geht die aktuelle Linie in den Endnode.line-Breich nicht drauf, dann sortieren auf dif.
      if (node.lineDir == LineDir.horizontal)
      {
        // allgemeinen verticalen Zeilen nach Distanz zur aktuellen Anschlusslinien sortieren:
        horizontalEndLines.Sort(new LineDistanceComparer(node.line.anchorPos));

        // first, beste Line suchen, in Overlap-Bereich mit der neuen Line destckt sich:
        for (int i = 0; i < horizontalEndLines.Count && !endAreaHit; i++)
        {
          if (horizontalEndLines[i] != null)
          {
            endNode = horizontalEndLines[i] as LineNode;
            if (endNode != null)
            {
              // innerhalb der horizontale Linie:
              int endAreaLineBegin = Math.Max(node.line.from, endNode.line.from);
              int endAreaLineEnd;
              // Testen, ob Anschlusspunkt als Ersatz für Destinationline gelten
              if (node.line.to == 0 && endNode.line.to == 0)
              {
                endAreaLineEnd = 0;
              }
              else if (endNode.line.to == 0)
              {
                endAreaLineEnd = node.line.to;
              }
              else if (node.line.to == 0)
              {
                endAreaLineEnd = endNode.line.to;
              }
              else
              {
                endAreaLineEnd = Math.Min(node.line.to, endNode.line.to);
              }

              // Anpassen, wenn Anschlusspin als Zeilenende im Weg:
              if (m_Grid.ProtectionList != null)
              {
                // prüfen pkt innerhalb linie und in von-bis-anfangslinie
                ArrayList rightStartLineEndPoints = m_Grid.ProtectionList.GetValueListByKey((byte)1);
                ArrayList workCheckPointArrayList = m_Grid.ProtectionList.GetValueListByKey((byte)255);
                if (rightStartLineEndPoints != null)
                {
                  foreach (Point p in rightStartLineEndPoints)
                  {
                    if (workCheckPointArrayList == null || !workCheckPointArrayList.Contains(p))
                    { // Überprüfung, ob zu prüfender Punkt nicht noch als Gesamtpunkt gesperrt ist
                      if (p.Y == node.line.anchorPos || p.Y == endNode.line.anchorPos)
                      {
                        if (endAreaLineBegin == p.X)
                        {
                          // zwischen pin-fromPin verschieben, also im besten falle ohne Anstoß sonst minimal drin
                          endAreaLineBegin = endAreaLineBegin + 2;
                        }
                      }
                    }
                  }
                }
                ArrayList leftEndLineEndPoints = m_Grid.ProtectionList.GetValueListByKey((byte)2);
                if (leftEndLineEndPoints != null)
                {
                  foreach (Point p in leftEndLineEndPoints)
                  {
                    if (workCheckPointArrayList == null || !workCheckPointArrayList.Contains(p))
                    { // Überprüfung, ob zu prüfender Punkt nicht noch als Gesamtpunkt gesperrt ist
                      if (p.Y == node.line.anchorPos || p.Y == endNode.line.anchorPos)
                      {
                        if (endAreaLineEnd == p.X)
                        {
                          // An end of 2 becomes 1, not 0, because 0 would mean open-ended.
                          if (endAreaLineEnd == 2)
                          {
                            // zwischen 1 und 2, im besten falle ohne Anstoß sonst minimal drin - wenn 0 dann ganz neg
                            endAreaLineEnd = 1;
                          }
                          else
                          {
                            endAreaLineEnd = endAreaLineEnd - 2;
                          }
                          break;
                        }
                      }
                    }
                  }
                }
              }

              // Funktionzum Testen endNode an beliebiger Stelle, Rückgaberef endNode, also endstatus in NodeStructure
              // testet also dauernd auf die aktueele Stelle, und schaut dabei crossing wenn notwendig -> also immer durchlauf möglich
              if (endAreaLineEnd == 0 || endAreaLineBegin <= endAreaLineEnd)
              {
                int distMinAnchor = Math.Min(node.line.anchorPos, endNode.line.anchorPos);
                int distMaxAnchor = Math.Max(node.line.anchorPos, endNode.line.anchorPos);
                int bestLineAnchor = -1;
                int leftTestLineAnchor = -1;
                int rightTestLineAnchor = -1;

                // test rechts- oder linksherum nach anderen Linien, aber immer verbessert
                if (node.crossPoint <= endAreaLineBegin)
                {
                  bestLineAnchor = endAreaLineBegin;
                  rightTestLineAnchor = endAreaLineEnd;

                  // verticale endlinie in bereich gefunden?, wenn vorhanden keine isCross, wenn nicht vorhanden das neg-result des isCross beachten:
                  for (int horzEndAnchor = bestLineAnchor; (rightTestLineAnchor == 0 || horzEndAnchor <= rightTestLineAnchor) && !endAreaHit; horzEndAnchor++)
                  {
                    endAreaHit = FindVerticalEndLine(horzEndAnchor, distMinAnchor, distMaxAnchor);
                  }
                  // A combined no-cross-and-cross column is preferred. Only when none exists in
                  // the range is a plain crossing column accepted.
                  if (!endAreaHit)
                  {
                    for (int horzEndAnchor = bestLineAnchor; (rightTestLineAnchor == 0 || horzEndAnchor <= rightTestLineAnchor) && !endAreaHit; horzEndAnchor++)
                    {
                      endAreaHit = FindCrossVerticalEndLine(horzEndAnchor, distMinAnchor, distMaxAnchor);
                    }
                  }
                }
                else if (endAreaLineEnd != 0 && node.crossPoint >= endAreaLineEnd)
                {
                  bestLineAnchor = endAreaLineEnd;
                  leftTestLineAnchor = endAreaLineBegin;

                  // Testen, ob normale verticale Endlinie im Bereich existiert:
                  for (int horzEndAnchor = bestLineAnchor;
                    horzEndAnchor >= leftTestLineAnchor && !endAreaHit; horzEndAnchor--)
                  {
                    endAreaHit = FindVerticalEndLine(horzEndAnchor, distMinAnchor, distMaxAnchor);
                  }
                  if (!endAreaHit)
                  {
                    // Testen, ob crossing verticale Endlinie im Bereich existiert:
                    for (int horzEndAnchor = bestLineAnchor;
                      horzEndAnchor >= leftTestLineAnchor && !endAreaHit; horzEndAnchor--)
                    {
                      endAreaHit = FindCrossVerticalEndLine(horzEndAnchor, distMinAnchor, distMaxAnchor);
                    }
                  }
                }
                else
                {
                  // The node's own crossing column is not tested. The search starts one step away
                  // on each side.
                  bestLineAnchor = node.crossPoint;
                  leftTestLineAnchor = endAreaLineBegin; // we0n im Spiegelstricheck im unteren Bereich dann <= ist alles ok-
                  rightTestLineAnchor = endAreaLineEnd;

                  bool testVar1 = true;
                  bool testVar2 = true;
                  int testFaktor = 1;
                  while (!endAreaHit && (testVar1 || testVar2))
                  {
                    // testVar2 stops the right side at the overlap end, unless the end is open
                    // (0). testVar1 stops the left side at the begin. The loop ends once both
                    // sides are exhausted.
                    if (rightTestLineAnchor != 0 && bestLineAnchor + testFaktor > rightTestLineAnchor)
                    {
                      testVar2 = false;
                    }
                    if (bestLineAnchor - testFaktor < leftTestLineAnchor)
                    {
                      testVar1 = false;
                    }
                    if (testVar2)
                    { // Wenn testVar2 = false und in der elseif-Bedingung wäre kein testlinienanker mehr vorhanden
                      // testet auch ob rechte endlinie vorhanden, zuerst nach gerader Linie, dann crossLinie, weil sehr viel evtl gecrossed
                      endAreaHit = FindVerticalEndLine(bestLineAnchor + testFaktor, distMinAnchor, distMaxAnchor);
                    }

                    if (testVar1 && !endAreaHit)
                    {
                      // testet auch ob links endlinie vorhanden, zuerst nach gerader Linie, dann crossLinie, weil sehr viel evtl gecrossed
                      endAreaHit = FindVerticalEndLine(bestLineAnchor - testFaktor, distMinAnchor, distMaxAnchor);
                    }
                    testFaktor++;
                  }
                  if (!endAreaHit)
                  {
                    testVar1 = true;
                    testVar2 = true;
                    testFaktor = 1;
                    while (!endAreaHit && (testVar1 || testVar2))
                    {
                      if (rightTestLineAnchor != 0 && bestLineAnchor + testFaktor > rightTestLineAnchor)
                      {
                        testVar2 = false;
                      }
                      if (bestLineAnchor - testFaktor < leftTestLineAnchor)
                      {
                        testVar1 = false;
                      }
                      if (testVar2)
                      { // Wenn testVar2 = false und in der elseif-Bedingung wäre kein testlinienanker mehr vorhanden
                        // testet auch ob rechte endlinie vorhanden, zuerst nach gerader Linie, dann crossLinie, weil sehr viel evtl gecrossed
                        endAreaHit = FindCrossVerticalEndLine(bestLineAnchor + testFaktor, distMinAnchor, distMaxAnchor);
                      }
                      if (testVar1 && !endAreaHit)
                      {
                        // testet auch ob links endlinie vorhanden, zuerst nach gerader Linie, dann crossLinie, weil sehr viel evtl gecrossed
                        endAreaHit = FindCrossVerticalEndLine(bestLineAnchor - testFaktor, distMinAnchor, distMaxAnchor);
                      }
                      testFaktor++;
                    }
                  }
                }
              } // Endlinie (bzw genausoguter Direktanschluss) nicht im Lineendbereich oder auserhalb
            } // von_richtige_Linie
          } // von_gefüllte_Linie
        } // von_foreach_endlinienfmt
      } // von_richtige_Linientyp
      else
      {
        // allgemeinen verticalen Zeilen nach Distanz zur aktuellen Anschlusslinien sortieren:
        verticalEndLines.Sort(new LineDistanceComparer(node.line.anchorPos));

        // first, beste Line suchen, in Overlap-Bereich mit der neuen Line destckt sich:
        for (int i = 0; i < verticalEndLines.Count && !endAreaHit; i++)
        {
          if (verticalEndLines[i] != null)
          {
            endNode = verticalEndLines[i] as LineNode;
            if (endNode != null)
            {
              // innerhalb der horizontale Linie:
              int endAreaLineBegin = Math.Max(node.line.from, endNode.line.from);
              int endAreaLineEnd;
              // Testen, ob Anschlusspunkt als Ersatz für Destinationline gelten
              if (node.line.to == 0 && endNode.line.to == 0)
              {
                endAreaLineEnd = 0;
              }
              else if (endNode.line.to == 0)
              {
                endAreaLineEnd = node.line.to;
              }
              else if (node.line.to == 0)
              {
                endAreaLineEnd = endNode.line.to;
              }
              else
              {
                endAreaLineEnd = Math.Min(node.line.to, endNode.line.to);
              }

              // Funktionzum Testen endNode an beliebiger Stelle, Rückgaberef endNode, also endstatus in NodeStructure
              // testet also dauernd auf die aktueele Stelle, und schaut dabei crossing wenn notwendig -> also immer durchlauf möglich
              if (endAreaLineEnd == 0 || endAreaLineBegin <= endAreaLineEnd)
              {
                int bestLineAnchor = -1;
                int leftTestLineAnchor = -1;
                int rightTestLineAnchor = -1;
                int distMinAnchor = Math.Min(node.line.anchorPos, endNode.line.anchorPos);
                int distMaxAnchor = Math.Max(node.line.anchorPos, endNode.line.anchorPos);

                // test oberhalb- oder unterhalbherum nach anderen Linien, aber immer verbessert
                if (node.crossPoint <= endAreaLineBegin)
                {
                  bestLineAnchor = endAreaLineBegin;
                  rightTestLineAnchor = endAreaLineEnd;
                  for (int vertEndAnchor = bestLineAnchor;
                    (rightTestLineAnchor == 0 || vertEndAnchor <= rightTestLineAnchor) && !endAreaHit; vertEndAnchor++)
                  {
                    endAreaHit = FindHorizontalEndLine(vertEndAnchor, distMinAnchor, distMaxAnchor);
                  }
                }
                else if (endAreaLineEnd != 0 && node.crossPoint >= endAreaLineEnd) // pointend
                {
                  bestLineAnchor = endAreaLineEnd;
                  leftTestLineAnchor = endAreaLineBegin;

                  // Testen, ob normale verticale Endlinie im Bereich existiert:
                  for (int vertEndAnchor = bestLineAnchor;
                    vertEndAnchor >= leftTestLineAnchor && !endAreaHit; vertEndAnchor--)
                  {
                    endAreaHit = FindHorizontalEndLine(vertEndAnchor, distMinAnchor, distMaxAnchor);
                  }
                }
                else
                {
                  bestLineAnchor = node.crossPoint;
                  leftTestLineAnchor = endAreaLineBegin;
                  rightTestLineAnchor = endAreaLineEnd;

                  bool testVar1 = true;
                  bool testVar2 = true;
                  int testFaktor = 1;
                  while (!endAreaHit && (testVar1 || testVar2))
                  {
                    if (rightTestLineAnchor != 0 && bestLineAnchor + testFaktor > rightTestLineAnchor)
                    {
                      testVar2 = false;
                    }
                    if (bestLineAnchor - testFaktor < leftTestLineAnchor)
                    {
                      testVar1 = false;
                    }
                    if (testVar2)
                    {
                      endAreaHit = FindHorizontalEndLine(bestLineAnchor + testFaktor, distMinAnchor, distMaxAnchor);
                    }
                    if (testVar1 && !endAreaHit)
                    {
                      endAreaHit = FindHorizontalEndLine(bestLineAnchor - testFaktor, distMinAnchor, distMaxAnchor);
                    }
                    testFaktor++;
                  }
                }
              } // Endlinie (bzw genausoguter Direktanschluss) nicht im Lineendbereich oder auserhalb
            } // von_richtige_Linie
          } // von_gefüllte_Linie
        } // von_foreach_endlinienfmt
      }

      if (endNode != null && finalConnectionNode != null)
      {
        hitEndlineNode = endNode;
        finalConnectionNode.crossPoint = node.line.anchorPos;
        finalConnectionNode.parent = node;

        // In Route_1_1 the end line is parented to the connector. This closes the chain end line →
        // connector → node → … → start, which CreateLines walks.
        if (myRoutePhase == RoutePhase.Route_1_1)
        {
          endNode.crossPoint = finalConnectionNode.line.anchorPos;
          endNode.parent = finalConnectionNode;
        }
        else if (myRoutePhase == RoutePhase.Route_1_N)
        { // endNode.line.anchorPos wird später durch an der richtigen Stelle ersetzt
          // In Route_1_N only linkPoint is recorded. PerformOneLineRouting later reverses the
          // found chain onto hitEndlineNode.
          finalConnectionNode.linkPoint = endNode.line.anchorPos;
          // löst somit auch in mindestlevelhitroutines das Problem, wo nicht gleiches ergebnis für alle Endpunkte einer Gruppe
        }
        else if (endNode.parent == null)
        {
          if (endNode.endPoint != -1) // doppelt belegter, schon getroffener Punkt
          {
            if (endNode.crossPoint == -1) // frisch hinzugekommene Endlinie oder wenn gecrosst, _cross_Knoten schon eingefügt
            {
              endNode.crossPoint = finalConnectionNode.line.anchorPos;
              endNode.parent = finalConnectionNode;
            }
            else // endNode wurde im M-T-Lev (soll so sein und soll auch von END bis Pnkt, deswegen nicht finalconnection direkt, da wird ENDE rückgabeline)
            { // jetzt nicht an end hängen sondern node an node
              finalConnectionNode.linkPoint = endNode.line.anchorPos; // Knoten bildet einschlieslich endnode line zusammen
            }
          }
        }
        else
        { // falls doppelbelegter normaler ast vorliegt sollte man den ersetzen können -> diese einfache Variante erstmal
          finalConnectionNode.linkPoint = endNode.line.anchorPos; // Knoten bildet einschlieslich endnode line zusammen
        }
      }
      return endAreaHit;
    }

    /// <summary>
    /// Lines cross only if one is horizontal and one vertical and each anchor lies within the
    /// other's range, including the end points. A to of 0 counts as open. crossPointOnNode is the
    /// test line's anchor.
    /// </summary>
    private static bool DoLinesCross(LineNode node, LineNode testNode, out int crossPointOnNode)
    {
      bool intersect = false;
      crossPointOnNode = -1;
      // kreuzen, wenn alle vier bedingungen erfüllt sind und Kreuzung auch tatsächlich im Parentknoten
      if ((node.lineDir == LineDir.vertical && testNode.lineDir == LineDir.horizontal) || (node.lineDir == LineDir.horizontal && testNode.lineDir == LineDir.vertical))
      {
        // erst testen, ob vertikale Linien im Horzontalen sind
        if (node.line.anchorPos >= testNode.line.from)
        {
          if (testNode.line.to == 0 || testNode.line.to >= node.line.anchorPos)
          {
            if (testNode.line.anchorPos >= node.line.from)
            {
              if (node.line.to == 0 || node.line.to >= testNode.line.anchorPos)
              {
                // wenn hat schnitt, dann testpkt also cross-pkt ODER angel anchor
                intersect = true;
                crossPointOnNode = testNode.line.anchorPos;
              }
            }
          }
        }
      }
      return intersect;
    }

    /// <summary>
    /// Checks whether node already crosses a perpendicular end line. If so, node itself becomes
    /// finalConnectionNode and the end line becomes hitEndlineNode, linked the same way as in
    /// SetDirectEndConnection.
    /// </summary>
    private bool LineCrossEndLines(LineNode node)
    {
      finalConnectionNode = null;
      LineNode crossedEndLineNode = null;
      int dummyCrossTo = 0;
      int closestCrossPointDistance = -1;

      // Alle Verbindungslinien des AktuellenKnoten testen, ob sie eine Verbindungslinie kreuzen,
      // dann best verbindungslinie zurückgeben mit cross der AktLinie oder am angel der AktLinie (je nachdem
      // wo was am nähesten am jetzigen CROSSPUNKT, schlimmer noch : was würde das für Abwanungen verursachen,
      // so wird wirklich eine sehr sehr hohe wahrscheinlichkeit aus dem node zu kriegen)
      if (node.lineDir == LineDir.vertical)
      {
        horizontalEndLines.Sort(new LineDistanceComparer(node.endPoint));
        // The loop stops at the first crossing, so in the order sorted by distance to
        // node.endPoint, the nearest crossing line is the one taken.
        for (int i = 0; crossedEndLineNode == null && i < horizontalEndLines.Count; i++)
        {
          LineNode testNode = horizontalEndLines[i] as LineNode;
          if (testNode != null && DoLinesCross(node, testNode, out dummyCrossTo))
          {
            if (closestCrossPointDistance == -1 || closestCrossPointDistance > Math.Abs(node.crossPoint - dummyCrossTo))
            {
              closestCrossPointDistance = Math.Abs(node.crossPoint - dummyCrossTo);
              crossedEndLineNode = testNode;
            }
          }
        }
      }
      else
      {
        verticalEndLines.Sort(new LineDistanceComparer(node.endPoint));
        for (int i = 0; crossedEndLineNode == null && i < verticalEndLines.Count; i++)
        {
          LineNode testNode = verticalEndLines[i] as LineNode;
          if (testNode != null && DoLinesCross(node, testNode, out dummyCrossTo))
          {
            if (closestCrossPointDistance == -1 || closestCrossPointDistance > Math.Abs(node.crossPoint - dummyCrossTo))
            {
              closestCrossPointDistance = Math.Abs(node.crossPoint - dummyCrossTo);
              crossedEndLineNode = testNode;
            }
          }
        }
      }
      if (crossedEndLineNode != null)
      {
        hitEndlineNode = crossedEndLineNode;
        finalConnectionNode = node;
        // Dieser Code ist analog zu SetDirectEndConnection
        if (myRoutePhase == RoutePhase.Route_1_1)
        {
          hitEndlineNode.crossPoint = finalConnectionNode.line.anchorPos;
          hitEndlineNode.parent = finalConnectionNode;
        }
        else if (myRoutePhase == RoutePhase.Route_1_N)
        { // endNode.line.anchorPos wird später durch an der richtigen Stelle ersetzt
          finalConnectionNode.linkPoint = hitEndlineNode.line.anchorPos;
          // löst somit auch in mindestlevelhitroutines das Problem, wo nicht gleiches ergebnis für alle Endpunkte einer Gruppe
        }
        else if (hitEndlineNode.parent == null)
        {
          if (hitEndlineNode.endPoint != -1) // doppelt belegter, schon getroffener Punkt
          {
            if (hitEndlineNode.crossPoint == -1)
            {
              hitEndlineNode.crossPoint = finalConnectionNode.line.anchorPos;
              hitEndlineNode.parent = finalConnectionNode;
            }
            else // endNode wurde im M-T-Lev (soll so sein und soll auch von END bis Pnkt, deswegen nicht finalconnection direkt, da wird ENDE rückgabeline)
            {
              finalConnectionNode.linkPoint = hitEndlineNode.line.anchorPos; // Knoten bildet einschlieslich endnode line zusammen
            }
          }
        }
        else
        { // falls doppelbelegter normaler ast vorliegt sollte man den ersetzen können -> diese einfache Variante erstmal
          finalConnectionNode.linkPoint = hitEndlineNode.line.anchorPos; // Knoten bildet einschlieslich endnode line zusammen
        }
        return true; // wird hier gebraucht um alle anderen Endlinien im normal-3-stuff zu beachten
      }
      return false; // Für GNeiggen gebraucht, um evtl schon im ersten startpunkt ein hit zu checken!
    }

    /// <summary>
    /// Adds a line to the end lines at most once, by reference, and grows the bounding box
    /// endAreaTop/Bottom/Left/Right. The -1 values set in Init mean "no end line yet".
    /// </summary>
    private void AddToEndLines(LineNode node)
    {
      if (node.lineDir == LineDir.horizontal)
      {
        if (!horizontalEndLines.Contains(node))
        {
          horizontalEndLines.Add(node);
          if (endAreaTop == -1 || endAreaTop > node.line.anchorPos)
          {
            endAreaTop = node.line.anchorPos;
          }
          if (endAreaBottom == -1 || endAreaBottom < node.line.anchorPos)
          {
            endAreaBottom = node.line.anchorPos;
          }
          if (endAreaLeft == -1 || endAreaLeft > node.line.from)
          {
            endAreaLeft = node.line.from;
          }
          // An open-ended line (to == 0) widens the end area only by its start, not to the grid
          // edge.
          int nodeTo = node.line.to == 0 ? node.line.from : node.line.to;
          if (endAreaRight == -1 || endAreaRight < nodeTo)
          {
            endAreaRight = nodeTo;
          }
        }
      }
      else
      {
        if (!verticalEndLines.Contains(node))
        {
          verticalEndLines.Add(node);
          if (endAreaLeft == -1 || endAreaLeft > node.line.anchorPos)
          {
            endAreaLeft = node.line.anchorPos;
          }
          if (endAreaRight == -1 || endAreaRight < node.line.anchorPos)
          {
            endAreaRight = node.line.anchorPos;
          }
          if (endAreaTop == -1 || endAreaTop > node.line.from)
          {
            endAreaTop = node.line.from;
          }
          int nodeTo = node.line.to == 0 ? node.line.from : node.line.to;
          if (endAreaBottom == -1 || endAreaBottom < nodeTo)
          {
            endAreaBottom = nodeTo;
          }
        }
      }
    }

    // Testet, ob Line Teil der Endliniensammlung ist
    private bool BelongsToEndLines(LineNode node)
    {
      if (node.lineDir == LineDir.horizontal)
      {
        if (!horizontalEndLines.Contains(node))
        {
          return false;
        }
      }
      else
      {
        if (!verticalEndLines.Contains(node))
        {
          return false;
        }
      }
      return true;
    }

    // Sucht die am besten geeignete Line entsprechend der optimalen Crossrange bzw des Freien raums bis zur nächsten Dirtektlinie
    // sortiert nach f als BESTneuester punkt kommt nach oben (sonst runter den hinteren!)
    // es ist möglich, dass an einer Stelle punkte gleichen f/d-wertes sind:
    // in dem Fall fals doppelt anzulegen ruckelt der Sort primär noch ganz wenig samt gleichförmiger Distanz hertum
    private void AddToBestLines(LineNode node)
    {
      // Lines are compared by value (anchorPos, from, to), so a segment already expanded is never
      // queued again, whatever node reached it.
      if (!closedList.Contains(node.line))
      { // erst ff machen, wenn den node nicht schon im closed list steht!
        // bestLineList is keyed by f and a SortedList refuses duplicate keys. Equal costs are
        // nudged up by 0.01 until free: f 120 taken gives 120.01, and 120.01 taken gives 120.02.
        // Among equal costs, the node inserted first wins.
        while (bestLineList.Contains(node.f))
        {
          node.f += SORT_HELP_DIFF;
        }
        bestLineList.Add(node.f, node);
      }
    }

    /// <summary>
    /// Route_1_1 searches one start against the current end lines. Route_1_N hangs further end
    /// points onto a tree that already exists. Route_N_1 and Route_N_N are only compared against,
    /// never assigned in this class.
    /// </summary>
    private enum RoutePhase
    {
      Route_1_1, Route_1_N, Route_N_1, Route_N_N
    }

    /// <summary>
    /// A segment on row or column anchorPos from from to to. A to of 0 means open up to the grid
    /// border, and -1 means unset.
    /// </summary>
    private struct Line
    {
      internal int anchorPos;
      internal int from;
      internal int to;

      internal Line(Line l)
      {
        anchorPos = l.anchorPos;
        from = l.from;
        to = l.to;
      }
    }

    /// <summary>
    /// A search node. crossPoint is where the path enters this line, and endPoint is the anchor for
    /// end nodes. -1 means unset. g is the cost so far and f the ranking key.
    /// </summary>
    private class LineNode
    {
      internal LineNode parent;
      internal int crossPoint;
      internal int endPoint;
      [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
      internal int linkPoint;
      internal float g;
      internal float f;
      internal long directLineIndex;
      internal LineDir lineDir;
      internal Line line;

      internal LineNode()
      {
        crossPoint = -1;
        linkPoint = -1;
        endPoint = -1;
        lineDir = LineDir.horizontal;
        line.anchorPos = -1;
        line.to = -1;
        line.from = -1;
      }

      /// <summary>
      /// Copies only the geometry and direction. Crossing, end point, link, parent, costs and
      /// directLineIndex start fresh.
      /// </summary>
      internal LineNode(LineNode lineNode)
      {
        crossPoint = -1;
        linkPoint = -1;
        endPoint = -1;
        lineDir = lineNode.lineDir;
        line.anchorPos = lineNode.line.anchorPos;
        line.to = lineNode.line.to;
        line.from = lineNode.line.from;
      }
      [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
      internal bool Equals(LineNode ln)
      {
        // egal vorhander reihnfolge wg komplizierte abfrage.
        if (ln == null || GetType() != ln.GetType())
        {
          return false;
        }
        return line.anchorPos == ln.line.anchorPos &&
          ((line.from == ln.line.from && line.to == ln.line.to) ||
          (line.from == ln.line.to && line.to == ln.line.from));
      }
    }

    /// <summary>
    /// Orders LineNodes by |anchorPos - sortValue|. Ties compare equal, and ArrayList.Sort keeps no
    /// order among them.
    /// </summary>
    internal class LineDistanceComparer : IComparer
    {
      private int sortValue;
      [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
      internal int SortValue
      {
        get { return sortValue; }
        set { sortValue = value; }
      }
      internal LineDistanceComparer()
      {
      }
      internal LineDistanceComparer(int sv)
      {
        sortValue = sv;
      }

      public int Compare(Object x, Object y)
      {
        LineNode ln1 = x as LineNode;
        LineNode ln2 = y as LineNode;

        int dist1 = Math.Abs(
          SortValue - ln1.line.anchorPos
          );
        int dist2 = Math.Abs(
          SortValue - ln2.line.anchorPos
          );
        if (dist1 < dist2)
        {
          return -1;
        }
        else if (dist1 > dist2)
        {
          return 1;
        }
        return 0;
      }
    }
  }
}
