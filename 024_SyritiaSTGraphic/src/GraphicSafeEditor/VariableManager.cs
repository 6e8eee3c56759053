/*
 * Keeps the toolbox's dynamic variable entries in step with the signals placed in the diagram,
 * grouped by category with up to 32 local variable numbers each. UpdateToolBox scans the default
 * layer into per-category slot arrays and a bitmask of used numbers. It then compares them with
 * the arrays pushed last time and removes or adds toolbox items between BeginChangeEntries and
 * EndChangeEntries. NewVariableName and MarkVariableNumberAsUsed hand out free numbers from the
 * same bitmask, which the next UpdateToolBox rebuilds from the diagram. When the toolbox reports
 * being refilled, the old entries are removed and the whole set is added again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Syritia.GraphicData;
using Northwoods.Go;
using ToolBox;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
  internal class VariableManager : IDisposable
  {
    /// <summary>
    /// Number of slots per category; each used number is one bit of a ulong mask, so this must stay
    /// at most 64.
    /// </summary>
    int maxVariables = 32;
    /// <summary>
    /// Mask with the low maxVariables bits set, built in the constructor; a category whose
    /// used-number mask equals it has no free number left.
    /// </summary>
    ulong bitTestFeld = 0;
    IToolBox iToolBox;

    SafeEditorController controller;

    /// <summary>
    /// Slot arrays as last pushed to the toolbox, keyed by category; index n-1 holds local variable
    /// number n.
    /// </summary>
    Dictionary<string, VariableProperties[]> oldCategorieList;
    Dictionary<string, VariableProperties[]> newCategorieList;
    /// <summary>
    /// Bitmask of used local numbers per category, bit n-1 for number n; shared by NewVariableName
    /// and UpdateToolBox, and replaced on every UpdateToolBox.
    /// </summary>
    Dictionary<string, ulong> testCategorieList;

    internal int MaxVariables
    {
      get { return maxVariables; }
    }

    internal string PrototypePrefixForDynamics
    {
      get { return iToolBox.PrototypePrefixForDynamics; }
    }

    internal VariableManager(SafeEditorController safeEditorController)
    {
      // Sets bits 0 to 31, so with 32 variables the mask equals 2^32 - 1.
      for (int i = 0; i < maxVariables; i++)
      {
        bitTestFeld |= (ulong)1 << i;
      }
      this.controller = safeEditorController;
      oldCategorieList = new Dictionary<string, VariableProperties[]>();
      newCategorieList = new Dictionary<string, VariableProperties[]>();
      testCategorieList = new Dictionary<string, ulong>();

      iToolBox = ToolBox.ToolBoxControl.Instance;

      if (iToolBox != null)
      {
        iToolBox.ToolBoxFilled += new EventHandler(iToolBox_ToolBoxFilled);
      }
    }

    #region IDisposable Members

    /// <summary>
    /// A new delegate on the same method and target matches the one added in the constructor, so
    /// this detaches the manager from the toolbox singleton.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (iToolBox != null)
        {
          iToolBox.ToolBoxFilled -= new EventHandler(iToolBox_ToolBoxFilled);
          iToolBox = null;
        }
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion


    void iToolBox_ToolBoxFilled(object sender, EventArgs e)
    {
      // Old entries are removed first and the old list is emptied, so UpdateToolBox treats every
      // category as new and adds all its variables again.
      ClearDynamicToolBoxEntries();
      oldCategorieList = new Dictionary<string, VariableProperties[]>();
      UpdateToolBox();
    }


    /// <summary>
    /// Returns the prefix plus the lowest free number of the category without reserving it;
    /// MarkVariableNumberAsUsed claims it. Example: mask 0b1011 has bit 2 clear, giving number 3
    /// and name prefix3. With all 32 bits set the result is the empty string and number 0.
    /// </summary>
    internal string NewVariableName(string prefix, string categorie, out int localVariableNumber)
    {
      localVariableNumber = 0;
      string result = string.Empty;
      if (!testCategorieList.ContainsKey(categorie))
      {
        testCategorieList.Add(categorie, 0);
      }
      for (int i = 0; i < MaxVariables; i++)
      {
        if ((testCategorieList[categorie] & ((ulong)1 << i)) == 0)
        {
          localVariableNumber = i + 1;
          result = prefix;
          result += localVariableNumber.ToString(CultureInfo.InvariantCulture);
          break;
        }
      }
      return result;
    }

    internal void MarkVariableNumberAsUsed(string categorie, int localVariableNumber)
    {
      // The category must already be in the dictionary, as NewVariableName ensures, or the indexer
      // throws; localVariableNumber is expected in the range 1 to 32.
      testCategorieList[categorie] |= (ulong)1 << (localVariableNumber - 1);
    }

    internal void UpdateToolBox()
    {
      newCategorieList = new Dictionary<string, VariableProperties[]>();
      testCategorieList = new Dictionary<string, ulong>();
      List<int> changedInOutVars = new List<int>();

      // Loop over all objects in the diagram
      foreach (GoObject obj in controller.DefaultLayer)
      {
        // If it is a Signal with a local variable number and a category, then add it to the list
        Signal signal = obj as Signal;
        // Signals without a local number or category are not tracked.
        if (signal != null && signal.SignalData.LocalVariableNumber > 0 && signal.SignalData.CategoryName.Length > 0)
        {
          VariableProperties[] vp;
          if (newCategorieList.ContainsKey(signal.SignalData.CategoryName))
          {
            vp = newCategorieList[signal.SignalData.CategoryName];
            if (vp == null)
            {
              vp = new VariableProperties[MaxVariables];
              Array.Clear(vp, 0, MaxVariables);
              newCategorieList[signal.SignalData.CategoryName] = vp;
            }
          }
          else
          {
            vp = new VariableProperties[MaxVariables];
            Array.Clear(vp, 0, MaxVariables);
            newCategorieList.Add(signal.SignalData.CategoryName, vp);
          }
          // Only the first signal found for a number creates the slot and sets its mask bit; later
          // signals with the same number keep that slot's name and safety state.
          if (vp[signal.SignalData.LocalVariableNumber - 1] == null)
          {
            vp[signal.SignalData.LocalVariableNumber - 1] = new VariableProperties(
              signal.SignalData.SignalName, signal.SignalData.SafetyState, signal.SignalData.LocalVariableNumber);

            if (!testCategorieList.ContainsKey(signal.SignalData.CategoryName))
            {
              testCategorieList.Add(signal.SignalData.CategoryName, (ulong)0);
            }
            testCategorieList[signal.SignalData.CategoryName] |= (ulong)1 << (signal.SignalData.LocalVariableNumber - 1);
          }
          // Any output signal using the number marks the slot as output, whichever signal created
          // it.
          if (signal.SignalType == SignalType.OUT_SIGNAL)
          {
            vp[signal.SignalData.LocalVariableNumber - 1].IsUsedAsOutput = true;
          }
        }
      }

      iToolBox.BeginChangeEntries();
      foreach (string categorie in oldCategorieList.Keys)
      {
        // Each old category is enabled here; new categories get their final enable state in the
        // second loop.
        iToolBox.EnableDynamicPrototypeEntry(categorie, true);

        if (!newCategorieList.ContainsKey(categorie))
        {
          VariableProperties[] vp = oldCategorieList[categorie];
          if (vp != null)
          {
            for (int i = 0; i < MaxVariables; i++)
            {
              if (vp[i] != null)
              {
                this.iToolBox.RemoveDynamicItem(categorie, vp[i].Name, vp[i].IsSafe);
              }
            }
          }
        }
        else
        {
          VariableProperties[] vpOld = oldCategorieList[categorie];
          VariableProperties[] vpNew = newCategorieList[categorie];
          if (vpOld != null && vpNew != null)
          {
            // Becomes true at the first slot where a new variable must be added; from then on
            // every remaining new variable is added without comparing.
            bool first = false;
            for (int i = 0; i < MaxVariables; i++)
            {
              if (!first)
              {
                if (vpNew[i] == null && vpOld[i] != null) // Removed variable
                {
                  this.iToolBox.RemoveDynamicItem(categorie, vpOld[i].Name, vpOld[i].IsSafe);
                }
                else
                {
                  // A changed output state is handled as remove plus re-add: clearing vpOld[i]
                  // lets the next check add the new entry, and a successful removal records the
                  // index so the re-added item is set as favorite.
                  if (vpNew[i] != null && vpOld[i] != null && vpNew[i].IsUsedAsOutput != vpOld[i].IsUsedAsOutput) // Value setter state has changed
                  {
                    if (this.iToolBox.RemoveDynamicItem(categorie, vpOld[i].Name, vpOld[i].IsSafe))
                    {
                      changedInOutVars.Add(i);
                    }
                    vpOld[i] = null;
                  }
                  if (vpNew[i] != null && vpOld[i] == null)
                  {
                    AddToToolBox(vpNew[i], categorie, changedInOutVars.Contains(i));
                    // Removing all later old items and then adding the later new ones keeps the
                    // toolbox entries in number order. Example: old {1:A,3:C}, new {1:A,2:B,3:C}:
                    // at slot 2 B is added and C removed, then at slot 3 C is added again, giving
                    // A, B, C.
                    for (int delete = i + 1; delete < MaxVariables; delete++)
                    {
                      if (vpOld[delete] != null)
                      {
                        if (this.iToolBox.RemoveDynamicItem(categorie, vpOld[delete].Name, vpOld[delete].IsSafe))
                        {
                          changedInOutVars.Add(delete);
                        }
                      }
                    }
                    first = true; // Now our Collections are different, so we don't compare them anymore
                  }
                }
              }
              else
              {
                if (vpNew[i] != null)
                {
                  AddToToolBox(vpNew[i], categorie, changedInOutVars.Contains(i));
                }
              }
            }
          }
          else if (vpOld != null && vpNew == null)
          {
            for (int i = 0; i < MaxVariables; i++)
            {
              if (vpOld[i] != null)
              {
                this.iToolBox.RemoveDynamicItem(categorie, vpOld[i].Name, vpOld[i].IsSafe);
              }
            }
          }
          else if (vpOld == null && vpNew != null)
          {
            for (int i = 0; i < MaxVariables; i++)
            {
              if (vpNew[i] != null)
              {
                AddToToolBox(vpNew[i], categorie, false);
              }
            }
          }
        }
      }
      foreach (string categorie in newCategorieList.Keys)
      {
        if (!oldCategorieList.ContainsKey(categorie))
        {
          VariableProperties[] vp = newCategorieList[categorie];
          if (vp != null)
          {
            for (int i = 0; i < MaxVariables; i++)
            {
              if (vp[i] != null)
              {
                AddToToolBox(vp[i], categorie, false);
              }
            }
          }
        }
        // The category entry stays enabled until all 32 numbers are in use; the key exists because
        // the first signal of each category sets a bit.
        this.iToolBox.EnableDynamicPrototypeEntry(categorie, !(testCategorieList[categorie] == bitTestFeld));
      }
      this.iToolBox.EndChangeEntries();
      oldCategorieList = null;
      // The new arrays become the baseline for the next comparison.
      oldCategorieList = newCategorieList;
    }

    /// <summary>
    /// Removes every item recorded in oldCategorieList but leaves the list itself unchanged.
    /// </summary>
    internal void ClearDynamicToolBoxEntries()
    {
      this.iToolBox.BeginChangeEntries();
      foreach (string categorie in oldCategorieList.Keys)
      {
        VariableProperties[] vp = oldCategorieList[categorie];
        if (vp != null)
        {
          for (int i = 0; i < MaxVariables; i++)
          {
            if (vp[i] != null)
            {
              this.iToolBox.RemoveDynamicItem(categorie, vp[i].Name, vp[i].IsSafe);
            }
          }
        }
      }
      this.iToolBox.EndChangeEntries();
    }

    private void AddToToolBox(VariableProperties varProp, string categorie, bool addToFavorites)
    {
      if (varProp != null)
      {
        // Variables written by an output signal are offered as Output, all others as InOut; the
        // local number is passed as the description text.
        InOutDirection directionOfVariable = InOutDirection.InOut;
        if (varProp.IsUsedAsOutput)
        {
          directionOfVariable = InOutDirection.Output;
        }
        this.iToolBox.AddDynamicEntry(
          categorie, // string dynamicPrototypeCategoryName
          "", // string dynamicPrototypeName
          varProp.Name, // string dynamicCategoryName
          varProp.Name, // string dynamicPrototypeDisplayName
          varProp.LocalNumber.ToString(CultureInfo.InvariantCulture), // string dynamicPrototypeDescription
          varProp.Name, // string dynamicPrototypeTagName
          varProp.IsSafe, // bool isSafe
          false, // bool isDatatype
          true, // bool editableInName
          directionOfVariable, // InOutDirection signalType
          true, // bool redeclarable
          0, // uint dynamicPrototypetVersion
          addToFavorites); // bool setAsFavorite
      }
    }
  }
}
