using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Northwoods.Go;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.GraphicData;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
  /// <summary>
  /// Class <c>SafeNetworkManager</c> manages diagram-wide safe networks.
  /// It handles all safe networks of a diagram and stores them sorted by their vertical position.
  /// </summary>
  internal class SafeNetworkManager
  {
    /// <summary>
    /// List of all safe networks of a diagram sorted by vertical position.
    /// </summary>
    private SortedList<float, SafeNetwork> sortSafeNetworkList;

    /// <summary>
    /// Flag that is set if safe networks are moved. Prevents automatically setting safe network numbers.
    /// </summary>
    private bool netWorkMoveActive;

    /// <summary>
    /// SafeEditorController. Consistency with EditorController is already given.
    /// </summary>
    private SafeEditorController safeController;

    /// <summary>
    /// Hashable with all safe networks of a diagram.
    /// </summary>
    private Hashtable safeNetworkTable;

    /// <summary>
    /// Flag that is set, if the immediate update of the network list with every change has to be blocked.
    /// </summary>
    bool blockUpdateList;

    /// <summary>
    /// Gets a value indicating whether no network numbers must be set with the next safe network change.
    /// </summary>
    public bool DontSetNetworkNumbers
    {
      // While set, renumbering is suppressed, and IsMoveAllowed, IsDeleteAllowed and
      // IsChangeAllowed return true for any network found in the table.
      get { return (netWorkMoveActive); }
      set { netWorkMoveActive = value; }
    }

    /// <summary>
    /// Gets the SortedList of all safe networks of a diagram sorted according to their position.
    /// </summary>
    public SortedList<float, SafeNetwork> SortSafeNetworkList
    {
      // Returns the live list, not a copy. AddSafeNetwork and SafeNetworksLocationModified clear
      // and refill it, so indices must not be kept across those calls.
      get { return(sortSafeNetworkList); }
    }

    #region Constructor region

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="controller">Reference to the diagram's editor controller</param>
    internal SafeNetworkManager(SafeEditorController controller)
    {
      // The table is keyed by ObjectNumber and holds every network. The sorted list is keyed by
      // Top and is rebuilt from the table.
      safeNetworkTable = new Hashtable();
      sortSafeNetworkList = new SortedList<float, SafeNetwork>();
      safeController = controller;
    } // SafeNetworkManager(SafeEditorController controller)

    #endregion

    /// <summary>
    /// Sets the safe network brush of the last network to the brush used by its underlying network.
    /// </summary>
    private void SetSafeNetworkBottomBrush()
    {
      if (sortSafeNetworkList.Count > 0)
      {
        // Keys are sorted ascending by Top, so the last index is the lowest network on the page.
        float sortKey = sortSafeNetworkList.Keys[sortSafeNetworkList.Count - 1];
        SafeNetwork sNw = sortSafeNetworkList[sortKey];
        sNw.SetBrushAndStatus();
      }   // if (sortSafeNetworkList.Count > 0)
    } // private void SetSafeNetworkBottomBrush()

    /// <summary>
    /// Updates the safe network brush of the last network to the brush used by its underlying network
    /// if a safe network previous to this last network has been locked or certified 
    /// </summary>
    internal void SafeNetworkStateChanged(SafeNetwork changedNetwork)
    {
      // IndexOfValue is a linear search and returns -1 when the network is not in the list.
      int changedNetworkIndex = sortSafeNetworkList.IndexOfValue(changedNetwork);

      // The refresh happens only when the changed network is second to last, because the brushes
      // of the last network are taken from that one.
      if (sortSafeNetworkList != null && sortSafeNetworkList.Count - 1 == changedNetworkIndex + 1)
      {
        float sortKey = sortSafeNetworkList.Keys[sortSafeNetworkList.Count - 1];
        SafeNetwork sNw = sortSafeNetworkList[sortKey];
        sNw.SetBrushAndStatus();
      }
    } // internal void SafeNetworkStateChanged(SafeNetwork changedNetwork)

    /// <summary>
    /// Executes the moving of the given safe network and all objects below in vertical direction
    /// by the given delta document units.
    /// </summary>
    /// <param name="safeNetwork">Safe network to move</param>
    /// <param name="docOffset">Offset delta in document units</param>
    /// <param name="excludeList">List of objects that may not be moved</param>
    /// <param name="checkPageBorders">Flag if page borders should be considered while moving</param>
    /// <returns>True on success</returns>
    internal bool MoveNetworkVertical(SafeNetwork safeNetwork, float docOffset, 
       List<GoObject> excludeList, bool checkPageBorders)
    {
      bool result = false;

      // no automatic connections while the objects are moved
      bool saveIgnoreAutoConnection = safeController.IgnoreAutoConnection;
      // Automatic connections stay off for the whole shift, so moved objects do not create links.
      // The saved value is restored before returning.
      safeController.IgnoreAutoConnection = true;

      // Requires at least one network in the list. The lower limit is the Bottom of the lowest
      // network.
      float lowerLimit = GetSafeNetworksLowerLimit();

      // check if page borders should be considered
      if (checkPageBorders)
      {
        // get extended offset that also extends the page margin if necessary
        float extOffset = safeController.ExtendNetworkMoveWithPageBorderCheck(
                                   safeController.DefaultLayer, safeNetwork.Top, 
                                   docOffset);

        // the extended offset is only used if the safe networks
        // will still fit on the sheet after the move
        if (extOffset > docOffset)
        {
          // check if the safe networks can be extended to the desired size
          if (safeController.MaxDocumentSize_LineGrid.Height * 
              safeController.LineGridHeight >= lowerLimit + extOffset)
          {
            // Example: 100 grid lines of height 10 give 1000 units. With a lower limit of 900, an
            // extended offset up to 100 is accepted. Otherwise the requested offset is kept.
            docOffset = extOffset;
          }
        }
      } // if (checkPageBorders)

      // all safe networks and objects in it are moved by the given offset as long as the last network will fit.
      if (safeController.MaxDocumentSize_LineGrid.Height * safeController.LineGridHeight >=
           (lowerLimit + docOffset) || safeController.PrintLayerActive)
      {
        // With the print layer active the size check above is skipped. blockUpdateList stops
        // SafeNetworksLocationModified from rebuilding the sorted list while objects in the layer
        // are shifted. The list is rebuilt once after the loop.
        blockUpdateList = true;
        // get the current index of the network to move
        int netWorkIndex = sortSafeNetworkList.IndexOfValue(safeNetwork);

        // get its sorting key, in order to later on delete it from list
        float key = sortSafeNetworkList.Keys[netWorkIndex];

        // the network should not renumber the safe networks 
        // (would change the index as well as the "Location" property during the move)
        bool saveDontSetNetworkNumbers = DontSetNetworkNumbers;
        DontSetNetworkNumbers = true;

        // Every object whose Y is at or beyond key, the top of the given network, is shifted. This
        // includes the network itself and all networks below it.
        GoLayerEnumerator layenum = safeController.DefaultLayer.GetEnumerator();

        // go through all objects in the safe layer
        while (layenum.MoveNext())
        {
          // get the next elementof the safe layer
          GoObject obj = layenum.Current;

          // check if the object is located in the area to move.
          if (obj.Location.Y >= key)
          {
            // by default the element cannot be moved
            bool canBeMoved = false;

            // if an exclude list is given, check it
            if (excludeList == null || !excludeList.Contains(obj))
            {
              Comment com = obj as Comment;
              if (com == null)
              {
                canBeMoved = true;
              }
              else
              {
                if (com.IBase.Parent == 0)
                {
                  // if not bound to any variable block, the comment can be moved
                  canBeMoved = true;
                }
              }
            } // if (excludeList == null || !excludeList.Contains(obj))

            // if no exclusion flag is set, shift object position down by the offset
            if (canBeMoved)
            {
              obj.Location = new PointF(obj.Location.X, obj.Location.Y + docOffset);
              // True only if at least one object actually moved. A move that fits but shifts
              // nothing returns false.
              result = true;
            } // if (canBeMoved)
          } // if (obj.Location.Y >= key)
        } // while (layenum.MoveNext())

        DontSetNetworkNumbers = saveDontSetNetworkNumbers;
        blockUpdateList = false;
        // blockUpdateList must be cleared before this call, otherwise this single rebuild would
        // return immediately.
        SafeNetworksLocationModified();
      } // if the last network would still fit

      // Restored on both paths, including when the move did not fit and nothing was shifted.
      safeController.IgnoreAutoConnection = saveIgnoreAutoConnection;

      return (result);
    } // internal bool MoveNetworkVertical()

    /// <summary>
    /// Return the safe network background brush used by the second to last safe network
    /// in order to paint the background of the last safe network.
    /// </summary>
    /// <returns>Brush to use in order to paint the background of the last safe network</returns>
    internal Brush GetLastSafeNetworkBackgroundBrush()
    {
      // With a single network yPos stays 0, so that network must start at key 0. With an empty
      // list, or no network at 0, the indexer throws KeyNotFoundException.
      float yPos = 0f;

      // get safe network object number if more than one network exists 
      // (only up to two networks will be used to get the brush)
      if (sortSafeNetworkList.Count > 1)
      {
        yPos = sortSafeNetworkList.Keys[sortSafeNetworkList.Count - 2];
      }

      SafeNetwork sNw = sortSafeNetworkList[yPos];

      // Certified takes precedence over Locked. If neither is set, the open brush is used.
      if (sNw.Certified)
      {
        return (safeController.SafeDrawingManager.SafeNetworkCertifiedBackgroundBrush);
      }
      else
      {
        if (sNw.Locked)
        {
          return (safeController.SafeDrawingManager.SafeNetworkLockedBackgroundBrush);
        }
      }

      return (safeController.SafeDrawingManager.SafeNetworkOpenBackgroundBrush);
    } // GetLastSafeNetworkBackgroundBrush()

    /// <summary>
    /// Return the safe network brush used by the second to last safe network
    /// in order to paint the end of the last safe network.
    /// </summary>
    /// <returns>Brush to use in order to paint the end of the last safe network</returns>
    internal Brush GetLastSafeNetworkBrush()
    {
      float yPos = 0f;

      // get safe network object number if more than one network exists
      // (only up to two networks will be used to get the brush)
      if (sortSafeNetworkList.Count > 1)
      {
        yPos = sortSafeNetworkList.Keys[sortSafeNetworkList.Count - 2];
      }

      // Check if key exists to avoid error on sorted list
      if(sortSafeNetworkList.ContainsKey(yPos))
      {
        SafeNetwork sNw = sortSafeNetworkList[yPos];

        if (sNw.Certified)
        {
          return (safeController.SafeDrawingManager.SafeNetworkCertifiedBrush);
        }
        else
        {
          if (sNw.Locked)
          {
            return (safeController.SafeDrawingManager.SafeNetworkLockedBrush);
          }
        } 

        return (safeController.SafeDrawingManager.SafeNetworkOpenBrush);
      }
      // Wrong key
      else // Wrong Key
      {
        // Callers must handle null here, unlike the background variant, which throws instead.
        return(null);
      }         
    } // GetLastSafeNetworkBrush()

    /// <summary>
    /// Returns the distance in document units between the document top 
    /// and the bottom of the last safe network.
    /// </summary>
    /// <returns>Distance in document units</returns>
    internal float GetSafeNetworksLowerLimit()
    {
      // Requires a non-empty list, because Keys[Count - 1] throws when Count is 0.
      float yPos = sortSafeNetworkList.Keys[sortSafeNetworkList.Count - 1];
      SafeNetwork sNw = sortSafeNetworkList[yPos];
    return (sNw.Bottom);
    } // GetSafeNetworksLowerLimit()

    /// <summary>
    /// Clean up the safe network list.
    /// </summary>
    internal void Clear()
    {
      safeNetworkTable.Clear();
      sortSafeNetworkList.Clear();
    } // Clear()

    /// <summary>
    /// Adds the given safe network without any update to the managers's list of safe networks

    /// </summary>
    /// <param name="nSNw">Safe network object</param>
    internal void AddExistingSafeNetwork(SafeNetwork nSNw)
    {
      // do not add if object is not set
      if (nSNw == null || nSNw.Deleted)
      {
        return;
      }

      // if list don't exist, leave
      if (sortSafeNetworkList == null || safeNetworkTable == null)
      {
        return;
      }

      // if the safe network doesn't exist, add it
      if (!safeNetworkTable.ContainsKey(nSNw.ObjectNumber))
      {
        safeNetworkTable.Add(nSNw.ObjectNumber, nSNw); 
      }

      // A network whose Top matches an existing key is kept in the table but not in the sorted
      // list. No brush update or renumbering happens here.
      if (!sortSafeNetworkList.ContainsKey(nSNw.Top))
      {
        sortSafeNetworkList.Add(nSNw.Top, nSNw);
      }
    } // AddExistingSafeNetwork(SafeNetwork nSNw)

    /// <summary>
    /// Adds the given safe network to the managers's list of safe networks, sorts it
    /// and updates the brush of the last network.
    /// </summary>
    /// <param name="nSNw">Safe network object</param>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal void AddSafeNetwork(SafeNetwork nSNw)
    {
      try
      {
        // do not add if object is not set
        if (nSNw == null || nSNw.Deleted)
        {
          return;
        }

        // if list don't exist, leave
        if (sortSafeNetworkList == null || safeNetworkTable == null)
        {
          return;
        }

        // reset lines of the network to print
        safeController.ResetPrintSelectedNetworks();

         // if the safe network doesn't exist, add it
        if (!safeNetworkTable.ContainsKey(nSNw.ObjectNumber))
        {
          safeNetworkTable.Add(nSNw.ObjectNumber, nSNw); 
        }

        // sort networks newly
        sortSafeNetworkList.Clear();

        // read networks from table and add to list
        //  using sorting from list
        foreach (object o in safeNetworkTable.Values)
        {
          SafeNetwork sNw = o as SafeNetwork;
          if (sNw != null)
          {
            // only considering not deleted networks
            if (!sNw.Deleted)
            {
              // Add throws on a duplicate Top. The catch then ends the editor through
              // EmergencyExit, so two networks starting at the same position are treated as
              // invalid data.
              sortSafeNetworkList.Add(sNw.Top, sNw);
            }
          }
        }

        SetSafeNetworkBottomBrush();
      }
      catch (Exception)
      {
        // possibly corrupted ST files exit swiftly and cleanly rather than proceed on in unknown error conditions.
        safeController.EmergencyExit(safeController.ResourceService.GetString("NetworkDataInvalid"));
      }
    } // AddSafeNetwork(SafeNetwork nSNw)

    /// <summary>
    /// Adjusts the managers's list of safe networks to the newly moved networks.
    /// </summary>
    internal void SafeNetworksLocationModified()
    {
      // Set during MoveNetworkVertical, so the list is rebuilt once after all objects have moved
      // rather than on every single change.
      if (blockUpdateList)
      {
        return;
      }

      // if list don't exist, leave
      if (sortSafeNetworkList == null || safeNetworkTable == null)
      {
        return;
      }

      // sort networks newly
      sortSafeNetworkList.Clear();

      // read networks from table and add to list
      //  using sorting from list
      foreach (object o in safeNetworkTable.Values)
      {
        SafeNetwork sNw = o as SafeNetwork;
        if (sNw != null)
        {
          if (!sortSafeNetworkList.ContainsKey(sNw.Top))
          {
            // Unlike AddSafeNetwork, deleted networks are not filtered here, and a duplicate Top
            // is skipped silently. Hashtable enumeration order is unspecified, so which of two
            // such networks is kept is not fixed.
            sortSafeNetworkList.Add(sNw.Top, sNw);
          }
        }
      }

      // Numbers and heights are recomputed from the new vertical order.
      SetSafeNetworkProperties();
    } // SafeNetworksLocationModified()

    /// <summary>
    /// Sets the network numbers and adjusts the network heights 
    /// according to vertical network placement.
    /// </summary>
    internal void SetSafeNetworkProperties()
    {
      // no network properties are set while the print layer is active
      if (safeController.PrintLayerActive)
      {
        return;
      }

      if (sortSafeNetworkList != null)
      {
        // Numbers count from 1 in top-to-bottom order. The bottom network keeps its own number but
        // still consumes one. Example with tops 0, 120 and 300: the first two get heights 120 and
        // 180, and the last network's height is not set here.
        long netNumber = 1;
        SafeNetwork sNw = null;

        // iterate through networks
        foreach (SafeNetwork nW in sortSafeNetworkList.Values)
        {
          if (nW != null)
          {
            // only for non-bottom network the number is changed
            if (!nW.IsSafeNetworkBottom)
            {
              nW.NetworkOrderNumber = netNumber;
            }

            // does a network before exist?
            if (sNw != null)
            {
              // set the height of the previous network 
              // according to the position of the currently read network
              sNw.NetWorkHeight = nW.Top - sNw.Top;
            }

            // remember the network for the next loop
            sNw = nW;

            netNumber++;
          }
        } // foreach (SafeNetwork nW in sortSafeNetworkList.Values)
      } // if (sortSafeNetworkList != null)
    } // internal void SetSafeNetworkProperties()

    /// <summary>
    /// Returns the safe network at vertical position yPos.
    /// </summary>
    /// <param name="yPos">Vertical position</param>
    /// <returns>Safe network or null</returns>
    internal SafeNetwork GetNetworkFromVertPos(float yPos)
    {
      // Returns the last network whose Top is strictly above yPos. Example with tops 0, 100 and
      // 200: yPos 100 gives the network at 0, yPos 150 gives the one at 100, and yPos 0 or less
      // gives null.
      SafeNetwork sNw = null;

      if (sortSafeNetworkList != null)
      {
        // loops through all networks from top
        foreach (float key in sortSafeNetworkList.Keys)
        {
          // breaks, if network network has lower height than the given yPos 
          if (yPos <= key)
          {
            // if the network is lower than yPos, the previous network
            // is the safe network that has to be returned
            break;
          }
          sNw = sortSafeNetworkList[key];
        }
      }

      return (sNw);
    } // GetNetworkFromVertPos

    /// <summary>
    /// Returns the safe network below vertical position yPos.
    /// </summary>
    /// <param name="yPos">Vertical position</param>
    /// <returns>Safe network or null</returns>
    internal SafeNetwork GetNetworkBelowVertPos(float yPos)
    {
      // Returns the first network with Top greater than or equal to yPos, so a yPos equal to a Top
      // returns that network. Returns null if yPos is greater than every Top.
      SafeNetwork sNw = null;

      if (sortSafeNetworkList != null)
      {
        // loops through all networks from top
        foreach (float key in sortSafeNetworkList.Keys)
        {
          // breaks at the first network that starts at or below the given yPos 
          if (yPos <= key)
          {
            sNw = sortSafeNetworkList[key];
            break;
          }
        }
      }

      return (sNw);
    } // GetNetworkBelowVertPos

    /// <summary>
    /// Returns object number of safe network from vertical position yPos.
    /// </summary>
    /// <param name="yPos">Vertical position</param>
    /// <returns>Object number of the save network</returns>
    internal long GetNetworkObjectNumberFromVertPos(float yPos)
    {
      // 0 is returned when no network lies above yPos.
      long objectNumber = 0L;
      SafeNetwork sNw = GetNetworkFromVertPos(yPos);

      if (sNw != null)
      {
        objectNumber = sNw.ObjectNumber;
      }

      return (objectNumber);
    } // GetNetworkObjectNumberFromVertPos

    /// <summary>
    /// Returns true, if dropping in the safe network with vertical position yPos is allowed.
    /// </summary>
    /// <param name="yPos">Vertical drop position</param>
    /// <returns>Drop allowed</returns>
    internal bool IsDropAllowed(float yPos)
    {
      // Uses the network whose Top is strictly above yPos. No such network means no drop.
      bool isAllowed = false;
      SafeNetwork sNw = GetNetworkFromVertPos(yPos);

      if (sNw != null)
      {
        // safe network is open for editing
        isAllowed = !sNw.Locked && !sNw.Certified && !sNw.IsSafeNetworkBottom && 
          !sNw.Bounds.Contains(new PointF(0f, yPos));
      }

      return (isAllowed);
    } // IsDropAllowed


    /// <summary>
    /// Returns true, if dropping in the safe network with vertical position given by the rectangle location is allowed.
    /// </summary>
    /// <param name="rect">Rect of dragged element</param>
    /// <returns>Drop allowed</returns>
    internal bool IsDropAllowed(RectangleF rect)
    {
      bool isAllowed = false;

      // element must be located inside document top and bottom
      if (safeController.MaxDocumentSize_LineGrid.Height * safeController.LineGridHeight < rect.Bottom)
      {
        // Example: 100 grid lines of height 10 allow rect.Bottom up to 1000.
        return (false);
      }

      // determine safe network
      SafeNetwork sNw = GetNetworkFromVertPos(rect.Top);

      if (sNw != null)
      {
        if (rect.Top < sNw.Bottom)
        {
          return (false);
        }
        
        // safe network is open for editing
        isAllowed = !sNw.Locked && !sNw.Certified;
      }
      else
      {
        return (false);
      }

      SafeNetwork sNwBelow = GetNetworkBelow(sNw);

      if (sNwBelow != null)
      {
        // The rect must end at or above the Top of the next network, so it stays within one
        // network's span.
        if (rect.Bottom > sNwBelow.Top)
        {
          return (false);
        }      
      }
      else
      {
        // if the rect is inside the bottom network, return false;
        if (sNw.IsSafeNetworkBottom)
        {
          return (false);
        }
      }

      return (isAllowed);
    } // IsDropAllowed

    /// <summary>
    /// Returns the safe network with the given number.
    /// </summary>
    /// <param name="networkNumber">Safe network number</param>
    /// <returns>Network with the given number</returns>
    internal SafeNetwork GetNetworkFromNumber(long networkNumber)
    {
      SafeNetwork sNw = null;
    
      if (safeNetworkTable.ContainsKey(networkNumber))
      {
        sNw = safeNetworkTable[networkNumber] as SafeNetwork;
      }

      return (sNw);
    } // GetNetworkFromNumber(long networkNumber)

    /// <summary>
    /// Returns the safe network below the given one or null if the given one is the last one.
    /// </summary>
    /// <param name="network">Safe network</param>
    /// <returns>Network below or null</returns>
    internal SafeNetwork GetNetworkBelow(SafeNetwork network)
    {
      SafeNetwork sNw = null;
      // If the network is not in the list, IndexOfValue gives -1 and the increment turns it into
      // 0, so the top network is returned.
      int indexSafeNetwork = sortSafeNetworkList.IndexOfValue(network);

      // increment one to get the index of the safe network below
      indexSafeNetwork++;

      if(sortSafeNetworkList.Count > indexSafeNetwork)
      {
        sNw = sortSafeNetworkList.Values[indexSafeNetwork];
      }

      return (sNw);
    } // GetNetworkBelow(SafeNetwork network)

    /// <summary>
    /// Returns true, if a move of items of the safe network with the given number is allowed.
    /// </summary>
    /// <param name="safeNetworkNumber">Number of safe network</param>
    /// <returns>Move allowed</returns>
    internal bool IsMoveAllowed(long safeNetworkNumber)
    {
      // While DontSetNetworkNumbers is set, any network found in the table allows the move,
      // including locked, certified and bottom networks. An unknown number always denies.
      bool isAllowed = false;

      if (safeNetworkTable != null)
      {
        SafeNetwork sNw = null;

        if (safeNetworkTable.ContainsKey(safeNetworkNumber))
        {
          sNw = safeNetworkTable[safeNetworkNumber] as SafeNetwork;

          if (sNw != null)
          {
            // safe network is open for editing, not bottom network or no move of networks within
            isAllowed = (!sNw.Locked && !sNw.Certified && !sNw.IsSafeNetworkBottom) 
              || DontSetNetworkNumbers;
          }
        }
      }

      return (isAllowed);
    } // IsMoveAllowed

    /// <summary>
    /// Returns true, if a selection of items of the safe network with the given number is allowed.
    /// </summary>
    /// <param name="safeNetworkNumber">Number of safe network</param>
    /// <returns>Selection allowed</returns>
    internal bool IsSelectAllowed(long safeNetworkNumber)
    {
      // Unlike the move, delete and change checks, DontSetNetworkNumbers does not override this
      // test.
      bool isAllowed = false;

      if (safeNetworkTable != null)
      {
        SafeNetwork sNw = null;

        if (safeNetworkTable.ContainsKey(safeNetworkNumber))
        {
          sNw = safeNetworkTable[safeNetworkNumber] as SafeNetwork;

          if (sNw != null)
          {
            // safe network is open for editing and not bottom network
            isAllowed = !sNw.Locked && !sNw.Certified && !sNw.IsSafeNetworkBottom;
          }
        }
      }

      return (isAllowed);
    } // IsSelectAllowed

    /// <summary>
    /// Returns true if a selection of objects located in the given area is allowed in the safe network.
    /// </summary>
    /// <param name="rect">Searched area rectangle</param>
    /// <returns>Selection allowed</returns>
    internal bool IsSelectAllowed(RectangleF rect)
    {
      bool isAllowed = false;
      bool isAllowedTop = false;
      bool isAllowedBottom = false;

      // Both edges are resolved with GetNetworkFromVertPos, so an edge exactly on a network's Top
      // counts as part of the network above it.
      SafeNetwork sNwTop = GetNetworkFromVertPos(rect.Top);

      if (sNwTop != null)
      {
        // safe network is open for editing and not bottom network
        isAllowedTop = !sNwTop.Locked && !sNwTop.Certified && !sNwTop.IsSafeNetworkBottom;
      }

      // determine safe network
      SafeNetwork sNwBottom = GetNetworkFromVertPos(rect.Bottom);

      if (sNwBottom != null)
      {
        // safe network is open for editing and not bottom network
        isAllowedBottom = !sNwBottom.Locked && !sNwBottom.Certified && !sNwBottom.IsSafeNetworkBottom;
      }

      // result is only true if both networks are selectable
      // and the top and bottom rects are within the same safe network
      // The last is true, if the top and the bottom networks are the same network
      if (isAllowedTop && isAllowedBottom && sNwBottom == sNwTop)
      {
        return (true);
      }
      else
      {
        return (false);
      }
    } // IsSelectAllowed

    /// <summary>
    /// Returns true if a safe network can be deleted
    /// </summary>
    /// <param name="sNw">Safe network</param>
    /// <returns>Deletion allowed</returns>
    internal bool IsDeleteNetworkAllowed(SafeNetwork sNw)
    {
      bool isAllowed = false;

      if (sNw != null)
      {
        // safe network is open for editing and not bottom network and more than two networks
        // have to exist in the diagram
        if (!sNw.Locked && !sNw.Certified && !sNw.IsSafeNetworkBottom && 
            safeNetworkTable != null && safeNetworkTable.Count > 2)
        {
          isAllowed = true;
        }
      }

      return (isAllowed);
    } // IsDeleteNetworkAllowed

    /// <summary>
    /// Returns true if the given safe network can and must be merged with the one above.
    /// </summary>
    /// <param name="sNw">Safe network</param>
    /// <returns>Merge allowed</returns>
    internal bool IsMergeNetworkAllowed(SafeNetwork sNw)
    {
      bool isAllowed = false;

      if (sNw != null)
      {
        // safe network is open for editing and not bottom network and not the top network
        if (!sNw.Locked && !sNw.Certified && !sNw.IsSafeNetworkBottom && sNw.Top > 0f)
        {
          SafeNetwork sNwTop = GetNetworkFromVertPos(sNw.Top);

          if (sNwTop != null && sNwTop != sNw && !sNwTop.Locked && !sNwTop.Certified)
          {
            isAllowed = true;
          }
        }
      }

      return (isAllowed);
    } // IsMergeNetworkAllowed

    /// <summary>
    /// Returns true, if deletion of items of the safe network with the given number is allowed.
    /// </summary>
    /// <param name="safeNetworkNumber">Number of safe network</param>
    /// <returns>Delete allowed</returns>
    internal bool IsDeleteAllowed(long safeNetworkNumber)
    {
      bool isAllowed = false;

      if (safeNetworkTable != null)
      {
        SafeNetwork sNw = null;

        if (safeNetworkTable.ContainsKey(safeNetworkNumber))
        {
          sNw = safeNetworkTable[safeNetworkNumber] as SafeNetwork;

          if (sNw != null)
          {
            // safe network is open for editing, not bottom network or no move of networks within
            isAllowed = (!sNw.Locked && !sNw.Certified && !sNw.IsSafeNetworkBottom)
              || DontSetNetworkNumbers;
          }
        }
      }

      return(isAllowed);
    } // IsDeleteAllowed

    /// <summary>
    /// Returns true, if changing of items of the safe network with the given number is allowed.
    /// </summary>
    /// <param name="safeNetworkNumber">Number of safe network</param>
    /// <returns>Change allowed</returns>
    internal bool IsChangeAllowed(long safeNetworkNumber)
    {
      bool isAllowed = false;

      if (safeNetworkTable != null)
      {
        SafeNetwork sNw = null;

        if (safeNetworkTable.ContainsKey(safeNetworkNumber))
        {
          sNw = safeNetworkTable[safeNetworkNumber] as SafeNetwork;

          if (sNw != null)
          {
            // safe network is open for editing, not bottom network or no move of networks within
            isAllowed = (!sNw.Locked && !sNw.Certified && !sNw.IsSafeNetworkBottom)
              || DontSetNetworkNumbers;
          }
        }
      }

      return (isAllowed);
    } // IsChangeAllowed

    /// <summary>
    /// Returns the list of all objects covered by the safe network with the given number.
    /// </summary>
    /// <param name="safeNetworkNumber">Safe network number</param>
    /// <returns>List of objects covered by the safe network or null</returns>
    internal List<GoObject> GetObjects(long safeNetworkNumber)
    {
      SafeNetwork sNw = GetSafeNetwork(safeNetworkNumber);

      // no safe network found
      if (sNw == null)
      {
        // null means the number is unknown. An existing network with no objects gives an empty
        // list.
        return (null);
      }
      
      // get safe network bounding rectangle
      RectangleF rectSafeNetwork = new RectangleF(sNw.Location, new SizeF(sNw.Width, sNw.NetWorkHeight));

      // find all objects inside rectangle
      List<GoObject> objectList = new List<GoObject>();

      // Only obj.Location is tested against the network rectangle. SafeNetwork objects themselves
      // are never included.
      foreach (GoObject obj in safeController.DefaultLayer)
      {
        if (EditorUtils.ContainsRect(rectSafeNetwork, obj.Location) 
          && !(obj is SafeNetwork))
        {
          objectList.Add(obj);
        }
      }

      return (objectList);
    } // GetObjects

    /// <summary>
    /// Returns the list of all nodes and strokes covered by the safe network with the given number.
    /// </summary>
    /// <param name="safeNetworkNumber">Safe network number</param>
    /// <param name="nodeList">List with all nodes</param>
    /// <param name="multiStrokeList">List with all strokes</param>
    internal void GetNodeAndStrokeObjects(long safeNetworkNumber, 
      out List<GraphicNode> nodeList, 
      out List<MultiStroke> multiStrokeList)
    {
      // Both lists are created before the lookup, so an unknown number gives empty lists, never
      // null.
      nodeList = new List<GraphicNode>();
      multiStrokeList = new List<MultiStroke>();

      SafeNetwork sNw = GetSafeNetwork(safeNetworkNumber);

      // no safe network found
      if (sNw == null)
      {
        return;
      }

      // get safe network bounding rectangle
      RectangleF rectSafeNetwork = new RectangleF(sNw.Location, new SizeF(sNw.Width, sNw.NetWorkHeight));

      // find all objects inside rectangle
      GraphicNode gn = null;
      MultiStroke ms = null;

      foreach (GoObject obj in safeController.DefaultLayer)
      {
        if (EditorUtils.ContainsRect(rectSafeNetwork, obj.Location) 
          && !(obj is SafeNetwork))
        {
          // Objects that are neither GraphicNode nor MultiStroke are ignored.
          gn = obj as GraphicNode;

          if (gn != null)
          {
            nodeList.Add(gn);
          }
          else
          {
            ms = obj as MultiStroke;

            if (ms != null)
            {
              multiStrokeList.Add(ms);
            }
          }
        }
      }

      return;
    } // GetNodeAndStrokeObjects

    /// <summary>
    /// Returns the safe network with the given number or null.
    /// </summary>
    /// <param name="safeNetworkNumber">Safe network number</param>
    /// <returns>Safe network with the given number or null</returns>
    internal SafeNetwork GetSafeNetwork(long safeNetworkNumber)
    {
      SafeNetwork sNw = null;
    
      if (safeNetworkTable != null && safeNetworkTable.ContainsKey(safeNetworkNumber))
      {
        sNw = safeNetworkTable[safeNetworkNumber] as SafeNetwork;
      }

      return (sNw);
    } // GetSafeNetwork


    /// <summary>
    /// Copies the safe network states to all safe networks of the diagram.
    /// </summary>
    internal void SetSafeNetworkStateOnStart()
    {
      foreach (object o in safeNetworkTable.Values)
      {
        SafeNetwork sNw = o as SafeNetwork;

        if (sNw != null && !sNw.Deleted)
        {
          // Certified is checked before Locked, so a network that is both is set to Certified.
          if (sNw.Certified)
          {
            sNw.SetSafeNetworkState(SafeNetworkState.Certified, true);
          }
          else if (sNw.Locked)
          {
            sNw.SetSafeNetworkState(SafeNetworkState.Locked, true);
          }
          else
          {
            sNw.SetSafeNetworkState(SafeNetworkState.Editable, true);
          }
        }
      }
    }

    /// <summary>
    /// Testing of CRC for all networks. Has to be called on start, after all networks
    /// have been added.
    /// </summary>
    /// <returns>Test result</returns>
    internal bool TestNetworksCRC()
    {
      // An empty table, or one holding only deleted networks, gives false.
      bool networksOK = false;

      foreach (object o in safeNetworkTable.Values)
      {
        SafeNetwork sNw = o as SafeNetwork;

        if (sNw != null && !sNw.Deleted)
        {
          if (sNw.Certified || sNw.Locked)
          {
            networksOK = false;

            if (sNw.NetWorkCRC != safeController.CalculateEditorCRC(sNw.ObjectNumber))
            {
              // Stops at the first locked or certified network whose stored CRC differs from the
              // recomputed one, leaving the result false.
              break;
            }
          }
          networksOK = true;
        }
      }

      return (networksOK);
    }
  } // class SafeNetworkManager
} // Syritia.ST.Graphic.GraphicSafeEditor
