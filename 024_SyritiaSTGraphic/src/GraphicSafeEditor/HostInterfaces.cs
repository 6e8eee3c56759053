using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Which instance names the editor shows. VisibleOn and Fb both mean that function block
    /// instance names are shown (the menu sets Fb, the visibility test reads VisibleOn).
    /// </summary>
    [Flags]
    public enum InstanceNameVisibility
    {
        None = 0,
        Variable = 1,
        Fb = 2,
        VisibleOn = Fb
    }

    /// <summary>
    /// Services the host gives the editor (status bar, help, logon state, print settings).
    /// </summary>
    public interface IGeInfo
    {
        bool ArrangeObjectsForPrint { get; set; }
        bool MoveNetwoksOnTopForPrint { get; set; }
        bool IsWiringControlEnabled { get; }
        int AutoNetworkGrowingGridCount { get; }
        int MaxForcedSignalsCount { get; }
        int VariableStatusResultListCount { get; }
        string ProductName { get; }
        InstanceNameVisibility InstanceNameVisibility { get; set; }

        void CallMPDebugDialog(long objNumber);
        void CanvasHasChanged();
        bool CheckPlcLogOn();
        bool CheckProjectLogOn();
        void EmergencyExit(string message);
        void ForceDiagnosticSignalReset(string signalAddress);
        bool ForceDiagnosticSignalToTrue(string signalAddress);
        string GetTooltipForSignal(string signalName);
        void HelpRequest(long helpId);
        void OpenSignalInfo(string signalName);
        void SetHelpId(long helpId);
        void SetHelpString(string helpString);
        void SetMousePos(string position);
        void SetPagePos(string position);
        void SetNetworkStateChanged();
        void SetWorksheetChanged(bool set);
        void ValidateSignalSettings(ArrayList signalDataList);
    }

    /// <summary>
    /// Library and function block data the host gives the editor.
    /// </summary>
    public interface IPouInfo
    {
        StringCollection GetFBData(string fbName);
        string GetAbsolutLibraryPath(string fbName);
        string GetAbsolutLibraryName(string fbName);
        Hashtable GetAllLibraries();
    }

    /// <summary>
    /// Variable and signal data the host gives the editor.
    /// </summary>
    public interface IVarDataInfo
    {
        string GetSignalInfo(string signalName);
        StringCollection GetVariableData(string variableReference);
    }

    /// <summary>
    /// Host side of the editor test interface.
    /// </summary>
    public interface INetGETest
    {
        void ModifyDataForArrangeOnPages();
    }

    /// <summary>
    /// Editor side that takes the host's IPouInfo.
    /// </summary>
    public interface IPouInfoClient
    {
        IPouInfo PouInfoPurchaser { get; set; }
    }

    /// <summary>
    /// Editor side that takes the host's IVarDataInfo.
    /// </summary>
    public interface IVarDataInfoClient
    {
        IVarDataInfo VarDataInfoPurchaser { get; set; }
    }

    /// <summary>
    /// Editor side that takes the host's IGeInfo and the host's notifications.
    /// </summary>
    public interface IGeInfoClient
    {
        IGeInfo GeInfoPurchaser { get; set; }

        void SetWorksheetChanged(bool set);
        void SetNetworkStateChanged();
        void BusNavHWChangedNotification();
        void SignalDataDescriptionChangedNotification();
        void PreCompileNotification();
        void CompileStartedNotification();
        void CompileFinishedNotification();
        void JumpToObject(long objectNumber);
        void ClearDynamicToolBoxEntries();
        void RepairCommentsWhileLogon();
        void CollectVisibleOnlineObjects(List<long> onlineList);
        void RefreshChangedOnlineValues(SortedList<long, string> valueList);
        void OnlineOn();
        void OnlineOff();
        void LogOnProject(bool on);
    }

    /// <summary>
    /// Editor side of the test interface: takes the host's INetGETest and reads or overwrites the
    /// editor's CRCs.
    /// </summary>
    public interface INetGETestClient
    {
        INetGETest NetGETestPurchaser { get; set; }

        void ReadUndoRedoCrcs(List<uint> undoRedoStackCRCs, out uint undoSteps, out uint redoSteps);
        void OverwriteUndoRedoCrcs(List<uint> undoRedoStackCRCs);
        uint ReadEditorCrc();
        void OverwriteEditorCrc(uint crc);
        uint ReadTopologieCrc();
        void OverwriteTopologieCrc(uint crc);
        uint ReadClipboardCrc();
        void OverwriteClipboardCrc(uint crc);
        void ReadSafeNetworkCrcs(SortedList<uint, uint> SFCrcs);
        void OverwriteSafeNetworkCrcs(SortedList<uint, uint> SFCrcs);
    }
}
