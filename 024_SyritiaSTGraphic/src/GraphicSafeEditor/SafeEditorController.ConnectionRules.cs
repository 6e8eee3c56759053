/*
 * Holds the safe editor controller's connection rules and its safe-network housekeeping.
 * IsExplizitFeedback decides whether a new link between two safe parameters would create feedback,
 * either because both sit on one function block or because it would close a cycle found by walking
 * successor blocks. IsLinkTypesConnectionAllowed decides whether an output data type may feed an
 * input data type, and it sets the editor help string when it refuses. The other methods work over
 * DefaultLayer: they delete or merge a safe network inside a view transaction, and they refresh
 * display flags and instance numbers on the nodes. Both delete and merge must call
 * RebuildSafeNetworkManager before the transaction finishes, so that the manager and the node
 * network numbers match the new layout.
 */
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using Syritia.GraphicData;
	using Syritia.GraphicData.Internal;
	using Syritia.ST.AFIntegration;
	using Syritia.ST.CommonServices;
	using Syritia.ST.CommonServices.LibraryManager;
	using Syritia.ST.Graphic.GraphicEditorBase;

	/// <summary>
	/// GraphicSafeEditor's controller class.
	/// </summary>
	internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
	{
		//---------------------------------------------  internal methods  --------------------------------------------

		/// <summary>
		/// Checks whether the explicit feedback of safe block types Start, Port is allowed.
		/// </summary>
		/// <param name="linkStartObject">The start object of the link to be tested.</param>
		/// <param name="linkEndObject">The end object of the link to be tested.</param>
		/// <returns>True if both parameters belong to the same fb or would result in a loop, otherwise false.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		internal bool IsExplizitFeedback(LinkObject linkStartObject, LinkObject linkEndObject)
		{
			// Stays false when the two directions are not one Right and one Left, or when either
			// end is not a GraphicSafeParameter.
			bool isLoop = false;

			GraphicSafeParameter param1 = null;
			GraphicSafeParameter param2 = null;

			// Get GraphicSafeParameters
			if (LinkDirection.Right(linkStartObject.direction) && LinkDirection.Left(linkEndObject.direction))
			{
				// The pair is put in a fixed order, so param1 always comes from the object whose
				// direction is Right and param2 from the one whose direction is Left, whichever
				// end the link was drawn from.
				param1 = linkStartObject.IObject as GraphicSafeParameter;
				param2 = linkEndObject.IObject as GraphicSafeParameter;
			}
			else if (LinkDirection.Left(linkStartObject.direction) && LinkDirection.Right(linkEndObject.direction))
			{
				param1 = linkEndObject.IObject as GraphicSafeParameter;
				param2 = linkStartObject.IObject as GraphicSafeParameter;
			}

			// If either cast failed, no feedback is reported.
			if (param1 != null && param2 != null)
			{
				// If it is in same FB there is a loop
				long fbu1 = param1.Parent;
				long fbu2 = param2.Parent;
				// Two parameters with the same Parent belong to one function block, so any link
				// between them counts as a loop.
				if (fbu1 == fbu2)
				{
					isLoop = true;
				}
				else
				{
					// If directly in FB
					List<long> successors = new List<long>();
					// Collects every block reachable from fbu2 through existing output
					// connections. If fbu1 is among them, the new link would close a cycle.
					try
					{
						GetAllSuccessorFBNumbersForFB(fbu2, successors);
					}
					catch (Exception)
					{
						// A failure during the walk counts as a loop. The Contains check below
						// still runs on whatever was collected before the exception.
						isLoop = true;
					}

					if (successors.Contains(fbu1))
					{
						isLoop = true;
					}
				}
			}

			return isLoop;
		}

		/// <summary>
		/// Gets all graphical successor numbers for the specified function block number.
		/// </summary>
		/// <param name="FBNumber">The function block number.</param>
		/// <param name="successorNumbers">The collection the successor numbers will be added to.</param>
		private void GetAllSuccessorFBNumbersForFB(long FBNumber, List<long> successorNumbers)
		{
			// Breadth-first worklist: i indexes the next unprocessed entry. The list is seeded
			// with the start block itself, so the result always contains FBNumber.
			int i = 0;
			int n = 1;

			successorNumbers.Add(FBNumber);

			do
			{
				// Takes a snapshot of the count for this pass. Entries appended during the pass
				// are handled in the next do-while round, and the walk ends when a round adds
				// nothing. Example: [5] becomes [5,7,9] when block 5 feeds blocks 7 and 9. If 7
				// feeds back into 5, 5 is already present, so the round adds nothing and the loop
				// stops with i = 3.
				n = successorNumbers.Count;
				for (; i < n; i++)
				{
					// Numbers that do not resolve to a FunctionBlock stay in the list but add no
					// successors.
					FunctionBlock fb = GetGraphicNode(successorNumbers[i]) as FunctionBlock;
					if (fb != null)
					{
						for (int j = 0; j < fb.FunctionBlockData.ChildList.Count; j++)
						{
							Parameter outputParam = GetGraphicNode(fb.FunctionBlockData.ChildList[j]) as Parameter;
							if (outputParam != null &&
							    outputParam.ParameterData.Connection == FPConnection.Output)
							{
								for (int k = 0; k < outputParam.ParameterData.SuccessorList.Count; k++)
								{
									Parameter successorP = GetGraphicNode(outputParam.ParameterData.SuccessorList[k]) as Parameter;
									// The Parent of the connected input parameter is the block
									// that receives the signal. The Contains check prevents
									// duplicates, which keeps the walk finite even when the graph
									// has cycles.
									if (successorP != null && !successorNumbers.Contains(successorP.ParameterData.Parent))
									{
										successorNumbers.Add(successorP.ParameterData.Parent);
									}
								}
							}
						}
					}
				}
			} while (successorNumbers.Count > i);
		}

		/// <summary>
		/// Checks whether the datatypes of in- and output parameters fits.
		/// </summary>
		/// <param name="outDataType">output data type.</param>
		/// <param name="inDataType">input data type.</param>
		/// <returns>True if the types are compatible, otherwise false.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		internal bool IsLinkTypesConnectionAllowed(string outDataType, string inDataType)
		{
			bool connectCompatible = false;
			// A null type on either side returns false without setting a help string.
			if (outDataType == null || inDataType == null)
			{
				return connectCompatible;
			}
			// The block is entered only when neither type is one of the 18 known names (9 safe, 9
			// regular). In that case it returns true with an "UnknownObjectType" hint. When just
			// one side is unknown, control falls through and the switch below rejects it.
			if (inDataType != "ANY_SAFEBIT" && inDataType != "ANY_SAFENUM" && inDataType != "SAFEELEMENTARY" &&
			    inDataType != DataTypeSafeBool && inDataType != DataTypeSafeByte && inDataType != DataTypeSafeInt &&
			    inDataType != DataTypeSafeWord && inDataType != DataTypeSafeDWord && inDataType != DataTypeSafeTime &&
			    inDataType != "ANY_BIT" && inDataType != "ANY_NUM" && inDataType != "ELEMENTARY" &&
			    inDataType != DataTypeBool && inDataType != DataTypeByte && inDataType != DataTypeInt &&
			    inDataType != DataTypeWord && inDataType != DataTypeDWord && inDataType != DataTypeTime &&

			    outDataType != "ANY_SAFEBIT" && outDataType != "ANY_SAFENUM" && outDataType != "SAFEELEMENTARY" &&
			    outDataType != DataTypeSafeBool && outDataType != DataTypeSafeByte && outDataType != DataTypeSafeInt &&
			    outDataType != DataTypeSafeWord && outDataType != DataTypeSafeDWord && outDataType != DataTypeSafeTime &&
			    outDataType != "ANY_BIT" && outDataType != "ANY_NUM" && outDataType != "ELEMENTARY" &&
			    outDataType != DataTypeBool && outDataType != DataTypeByte && outDataType != DataTypeInt &&
			    outDataType != DataTypeWord && outDataType != DataTypeDWord && outDataType != DataTypeTime)

			{
				SetHelpString(ResourceService.GetString("UnknownObjectType"));
				return true;
			}

			// Not allowed is.. start-connect..(UGroup/SGroup)-..UGroup/SGroup (because ELEMENTARY cannot buffer a safebit/safenum).
			// But start- connect - UGroup/SGroup ist allowed.
			if ((outDataType == "ANY_BIT" || outDataType == "ANY_NUM" || outDataType == "ELEMENTARY" ||
			     outDataType == DataTypeBool || outDataType == DataTypeByte || outDataType == DataTypeInt ||
			     outDataType == DataTypeWord || outDataType == DataTypeDWord || outDataType == DataTypeTime) &&
			    (inDataType == "ANY_SAFEBIT" || inDataType == "ANY_SAFENUM" || inDataType == "SAFEELEMENTARY" ||
			     inDataType == DataTypeSafeBool || inDataType == DataTypeSafeByte || inDataType == DataTypeSafeInt ||
			     inDataType == DataTypeSafeWord || inDataType == DataTypeSafeDWord || inDataType == DataTypeSafeTime))
			{
				// Example: an output of DataTypeBool into an input of DataTypeSafeBool is rejected
				// here, before the switch is reached.
				SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
				return connectCompatible;
			}

			// Type check for regular -> safe|regular
			connectCompatible = true;
			// The outer switch selects the output type and the inner switch lists the input types
			// it accepts. Any other input sets the help string and returns false. Example:
			// DataTypeByte into DataTypeInt is refused, while DataTypeInt into "ANY_NUM" is
			// accepted.
			switch (outDataType)
			{
				// Accepts the bit-like regular inputs, but not DataTypeInt, DataTypeTime or
				// "ANY_NUM".
				case "ANY_BIT":
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeByte:
						case DataTypeBool:
						case DataTypeWord:
						case DataTypeDWord:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case "ANY_NUM":
					switch (inDataType)
					{
						case "ANY_NUM":
						case "ELEMENTARY":
						case DataTypeInt:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				// Accepts all nine regular input names.
				case "ELEMENTARY":
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ANY_NUM":
						case "ELEMENTARY":
						case DataTypeByte:
						case DataTypeBool:
						case DataTypeInt:
						case DataTypeWord:
						case DataTypeDWord:
						case DataTypeTime:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeBool:
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeBool:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeByte:
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeByte:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeInt:
					switch (inDataType)
					{
						case "ANY_NUM":
						case "ELEMENTARY":
						case DataTypeInt:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeWord:
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeWord:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeDWord:
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeDWord:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				// Only "ELEMENTARY" or DataTypeTime are accepted. Neither "ANY_BIT" nor "ANY_NUM"
				// takes a time value.
				case DataTypeTime:
					switch (inDataType)
					{
						case "ELEMENTARY":
						case DataTypeTime:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;

				// Type check for safe -> safe|regular
				case "ANY_SAFEBIT":
					// A safe output may feed both the safe and the regular names of its family.
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeByte:
						case DataTypeBool:
						case DataTypeWord:
						case DataTypeDWord:
						case "ANY_SAFEBIT":
						case "SAFEELEMENTARY":
						case DataTypeSafeBool:
						case DataTypeSafeByte:
						case DataTypeSafeWord:
						case DataTypeSafeDWord:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case "ANY_SAFENUM":
					switch (inDataType)
					{
						case "ANY_NUM":
						case "ELEMENTARY":
						case DataTypeInt:
						case "ANY_SAFENUM":
						case "SAFEELEMENTARY":
						case DataTypeSafeInt:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				// Accepts every one of the 18 known names.
				case "SAFEELEMENTARY":
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ANY_NUM":
						case "ELEMENTARY":
						case DataTypeByte:
						case DataTypeBool:
						case DataTypeInt:
						case DataTypeWord:
						case DataTypeDWord:
						case DataTypeTime:
						case "ANY_SAFEBIT":
						case "ANY_SAFENUM":
						case "SAFEELEMENTARY":
						case DataTypeSafeBool:
						case DataTypeSafeByte:
						case DataTypeSafeInt:
						case DataTypeSafeWord:
						case DataTypeSafeDWord:
						case DataTypeSafeTime:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeSafeBool:
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeBool:
						case "ANY_SAFEBIT":
						case "SAFEELEMENTARY":
						case DataTypeSafeBool:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeSafeByte:
					// Unlike DataTypeSafeBool, DataTypeSafeWord and DataTypeSafeDWord, this case
					// also accepts "ANY_SAFENUM", but not the regular "ANY_NUM".
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeByte:
						case "ANY_SAFEBIT":
						case "ANY_SAFENUM":
						case "SAFEELEMENTARY":
						case DataTypeSafeByte:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeSafeInt:
					switch (inDataType)
					{
						case "ANY_NUM":
						case "ELEMENTARY":
						case DataTypeInt:
						case "ANY_SAFENUM":
						case "SAFEELEMENTARY":
						case DataTypeSafeInt:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeSafeWord:
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeWord:
						case "ANY_SAFEBIT":
						case "SAFEELEMENTARY":
						case DataTypeSafeWord:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeSafeDWord:
					switch (inDataType)
					{
						case "ANY_BIT":
						case "ELEMENTARY":
						case DataTypeDWord:
						case "ANY_SAFEBIT":
						case "SAFEELEMENTARY":
						case DataTypeSafeDWord:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				case DataTypeSafeTime:
					switch (inDataType)
					{
						// "SAFEELEMENTARY" is not in this list, so a safe time output cannot feed
						// it.
						case "ELEMENTARY":
						case DataTypeTime:
						case DataTypeSafeTime:
							break;
						default:
							SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
							connectCompatible = false;
							break;
					}
					break;
				default:
					// Reached only when the output type is outside the 18 known names, which can
					// happen here only if the input type is known.
					SetHelpString(ResourceService.GetString("ConnectionBetweenTheseTypesNotPossible"));
					connectCompatible = false;
					break;
			}

			return connectCompatible;
		}

		/// <summary>
		/// This method should be called before the window gets destroyed. Use it for freeing resources and removing handlers etc.
		/// </summary>
		internal void ClearEvents()
		{
			// Removes the same handlers that the editor attached. This should run before the
			// window is destroyed so that the graphic data and the library manager no longer call
			// into this controller.
			MyGraphView.MyGraphicData.EditorProperties.PropertiesRepaint -= EditorProperties_PropertiesRepaint;
			MyGraphView.MyGraphicData.EditorProperties.PropertiesRefurbish -= EditorProperties_PropertiesRefurbish;
			ILibraryManager libraryService = AFHost.GetService(typeof(ILibraryManager)) as ILibraryManager;
			if (libraryService != null)
			{
				// A newly built delegate can remove the earlier one because delegate equality
				// compares the target and the method.
				libraryService.ChangesApplied -= new EventHandler<EventArgs>(libraryManager_ChangesApplied);
			}
		}

		//---------------------------------------------  private methods  ---------------------------------------------

		/// <summary>
		/// Refreshes the network number of each function block.
		/// </summary>
		private void RefreshExecutionSettings()
		{
			// Does nothing while network numbers are hidden.
			if (ShowNetworkNumber)
			{
				foreach (object obj in DefaultLayer)
				{
					GraphicNode gobj = obj as GraphicNode;
					if (gobj != null)
					{
						gobj.RefreshNetworkNumber();
					}
				}
			}
		}

		/// <summary>
		/// Deletes the specified SafeNetwork.
		/// </summary>
		/// <param name="sNw">The SafeNetwork that should be deleted.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		internal void DeleteSafeNetwork(SafeNetwork sNw)
		{
			// A null, locked or certified network, or the bottom network, is left untouched and no
			// transaction is started.
			if (sNw == null || sNw.Locked || sNw.Certified || sNw.IsSafeNetworkBottom)
			{
				return;
			}

			// The network covers the vertical band from Top to Top + NetWorkHeight. Example: Top
			// 100 and height 40 give the band 100 to 140, and only objects lying fully inside it
			// are removed.
			float sNwTop = sNw.Top;
			float sNwBottom = sNw.Top + sNw.NetWorkHeight;

			MyView.StartTransaction();
			try
			{
				// Objects are only collected in this loop and are removed in the next one, so
				// DefaultLayer is not changed while it is being enumerated.
				Queue<Northwoods.Go.GoNode> queue = new Queue<Northwoods.Go.GoNode>();
				foreach (object obj in DefaultLayer)
				{
					GraphicNode gNode = obj as GraphicNode;
					if (gNode != null)
					{
						// Only top-level nodes (Parent 0) are queued. Their children are flagged
						// through ChildList further down.
						if (gNode.Top >= sNwTop && gNode.Bottom <= sNwBottom &&
							gNode.IBase.Parent == 0)
						{
							queue.Enqueue(gNode);
						}
					}
					else
					{
						MultiStroke stroke = obj as MultiStroke;
						if (stroke != null && stroke.Top >= sNwTop && stroke.Bottom <= sNwBottom)
						{
							queue.Enqueue(stroke);
							// Strokes are flagged Deleted as soon as they are queued. Nodes are
							// flagged when they are dequeued.
							stroke.IConnection.Deleted = true;
						}
					}
				}

				while (queue.Count > 0)
				{
					Northwoods.Go.GoNode obj = queue.Dequeue();
					GraphicNode gNode = obj as GraphicNode;
					if (gNode != null)
					{
						gNode.IBase.Deleted = true;

						// Remove all children
						foreach (long childNumber in gNode.IBase.ChildList)
						{
							GraphicNode childNode = this.GetGraphicNode(childNumber);
							if (childNode != null)
							{
								childNode.IBase.Deleted = true;
							}

							// childNode may be null here, but the as-cast then yields null, so
							// only existing Comment children are removed from the view.
							Comment cmt = childNode as Comment;
							if (cmt != null)
							{
								cmt.Remove();
							}
						}
					}
					obj.Remove();
				}

				// Network numbering is suppressed while lower nodes shift up by the network
				// height, for example 40 units. The numbers are set again by
				// RebuildSafeNetworkManager after the move.
				this.ActualSafeNetworkManager.DontSetNetworkNumbers = true;

				// Move all nodes which are lower then the network and are in the same GraphicObject
				MoveNodesVertical(sNw.Top, -sNw.NetWorkHeight);

				this.ActualSafeNetworkManager.DontSetNetworkNumbers = false;
			}
			catch (Exception)
			{
				// On any exception the transaction is rolled back and the rebuild is skipped.
				MyView.AbortTransaction();
				return;
			}

			// Rebuilds and repaints before the transaction finishes, so the recorded "Delete
			// SafeNetwork" step includes the renumbering.
			RebuildSafeNetworkManager();
			MyView.Invalidate();

			MyView.FinishTransaction("Delete SafeNetwork");
		}

		/// <summary>
		/// Merges the specified SafeNetwork.
		/// </summary>
		/// <param name="sNw">The SafeNetwork that should be merged.</param>
		internal void MergeSafeNetwork(SafeNetwork sNw)
		{
			// Uses the same guards as DeleteSafeNetwork: protected networks and the bottom network
			// cannot be merged.
			if (sNw == null || sNw.Locked || sNw.Certified || sNw.IsSafeNetworkBottom)
			{
				return;
			}

			MyView.StartTransaction();

			// Delete the safenetwork
			sNw.Remove();
			// Only the network object is removed. The Deleted flag makes the rebuild skip it.
			// Nodes that lay inside it keep their positions and get a network number again from
			// their Top.
			sNw.Deleted = true;

			RebuildSafeNetworkManager();
			MyView.Invalidate();

			MyView.FinishTransaction("Merge SafeNetwork");
		}

		/// <summary>
		/// Rebuilds the SafeNetworkManager.
		/// </summary>
		private void RebuildSafeNetworkManager()
		{
			// The manager is emptied and refilled from the non-deleted networks in DefaultLayer.
			// SetSafeNetworkProperties runs before any node asks for a number, so the requests
			// resolve against the current set of networks.
			this.ActualSafeNetworkManager.Clear();
			foreach (object obj in DefaultLayer)
			{
				SafeNetwork sNw = obj as SafeNetwork;
				if (sNw != null && !sNw.Deleted)
				{
					this.ActualSafeNetworkManager.AddExistingSafeNetwork(sNw);
				}
			}
			this.ActualSafeNetworkManager.SetSafeNetworkProperties();

			// Update all GraphicObjects
			foreach (object obj in DefaultLayer)
			{
				GraphicNode gobj = obj as GraphicNode;
				if (gobj != null && !(gobj is SafeNetwork))
				{
					// Each non-network node looks up its network from its own Top, so any vertical
					// move must happen before this call.
					gobj.RequestSafeNetworkNumber(gobj.Top);
					gobj.ShowNetworkNumber = ShowNetworkNumber;
					// The hover reference is cleared because the object it points to may have been
					// removed or renumbered.
					mouseHoverObj = null;
				}
			}
			ResetPrintSelectedNetworks();
		}

		/// <summary>
		/// Refreshes the debug informations (network of jumps,its, instancenames) of all GraphicNodes.
		/// </summary>
		private void RefreshDebugInfos()
		{
			// Layout is suspended so that the per-node flag changes are applied as one batch.
			MyGraphView.SuspendLayout();
			foreach (object obj in DefaultLayer)
			{
				GraphicNode gobj = obj as GraphicNode;
				if (gobj != null)
				{
					gobj.ShowObjectNumber = ShowObjNumber;
					gobj.ShowNetworkNumber = ShowNetworkNumber;
					FunctionBlock fb = gobj as FunctionBlock;
					if (fb != null)
					{
						fb.ShowDiagCode = ShowDiagCode;
					}
					// Display debug informatipons for "invisible" iws and jumps
					// which are grouped with "invisble 'ioins'" 
					foreach (Northwoods.Go.GoObject objToShow in gobj)
					{
						GraphicNode gNode = objToShow as GraphicNode;
						if (gNode != null)
						{
							gNode.ShowObjectNumber = ShowObjNumber;
						}
						if (objToShow is Signal)
						{
							gNode.ShowNetworkNumber = false;
						}
					}
				}
			}
			MyGraphView.ResumeLayout();
		}

		/// <summary>
		/// Gets the next free instance number for a given prefix.
		/// </summary>
		/// <param name="prefix">The prefix for the instance number, e.g. "TON".</param>
		/// <returns>The next free instance number.</returns>
		internal int GetNextFreeInstanceNumberForPrefix(string prefix)
		{
			// Collects, in ascending order without duplicates, the positive numbers that follow
			// prefix in instance names (ordinal, case-sensitive match), then returns the first gap
			// starting from 1. prefix must not be null because its Length is read. Example with
			// prefix "TON": TON3, TON1, TON1 and TONx give [1,3], so the result is 2. With [1,2,3]
			// the result is 4, and an empty list gives 1.
			int ret = 0;
			List<int> usedInstNumbers = new List<int>();
			if (usedInstNumbers != null)
			{
				foreach (object obj in DefaultLayer)
				{
					FunctionBlock fb = obj as FunctionBlock;
					if (fb != null &&
						!String.IsNullOrEmpty(fb.FunctionBlockData.InstanceName) &&
						fb.FunctionBlockData.InstanceName.Length >= prefix.Length &&
						String.CompareOrdinal(prefix, 0, fb.FunctionBlockData.InstanceName, 0, prefix.Length) == 0)
					{
						string num = fb.FunctionBlockData.InstanceName.Substring(prefix.Length);
						int i;
						// Names whose suffix does not parse, or parses to zero or less, are
						// ignored.
						if (Int32.TryParse(num, out i) && i > 0)
						{
							// bubble sorting (inserting)
							bool inserted = false;
							// Insertion keeps the list sorted. An equal value ends the search
							// without inserting, so duplicates are skipped.
							for (int j = 0; !inserted && j < usedInstNumbers.Count; j++)
							{
								if (usedInstNumbers[j] == i)
								{
									inserted = true;
								}
								else if (usedInstNumbers[j] > i)
								{
									usedInstNumbers.Insert(j, i);
									inserted = true;
								}
							}
							if (!inserted)
							{
								usedInstNumbers.Add(i);
							}
						}
					}
				}

				// Get next free.
				for (ret++; usedInstNumbers.Count > ret - 1; ret++)
				{
					// Entry ret-1 must equal ret while the numbers run 1, 2, 3 without a gap. The
					// first mismatch is the lowest free number.
					if (usedInstNumbers[ret - 1] != ret)
					{
						break;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Refreshes the visibility of instancenames of all GraphicNodes.
		/// </summary>
		private void RefreshInstanceNames()
		{
			// Applies AreInstanceNamesVisible to every FunctionBlock in DefaultLayer, with layout
			// suspended for the batch.
			MyGraphView.SuspendLayout();
			foreach (object obj in DefaultLayer)
			{
				FunctionBlock fb = obj as FunctionBlock;
				if (fb != null)
				{
					fb.InstanceNameVisible = AreInstanceNamesVisible;
				}
			}
			MyGraphView.ResumeLayout();
		}

		/// <summary>
		/// Check DataType of all signals
		/// </summary>
		/// <param name="signalDataList">list of signal data</param>
		private void ValidateSignalSettings(ArrayList signalDataList)
		{
			// The check itself is carried out by geInfoPurchaser.
			geInfoPurchaser.ValidateSignalSettings(signalDataList);
		}
	}
}
