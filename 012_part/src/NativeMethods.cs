// The native functions the editor's host interfaces call; they run only inside the Windows host.
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Syritia.ST.Graphic.GraphicSafeEditor;

/// <summary>
/// Entry points exported by 012_part.dll. Every method is static extern, so each call goes straight
/// into native code with the default DllImport settings: the Winapi calling convention and ANSI
/// strings. The class is unsafe because of the raw pointer parameters and the sbyte* return.
/// </summary>
internal static unsafe class NativeMethods
{
    /// <summary>
    /// The window handle and both message parameters are 32-bit ints, the same type as the int
    /// hwndView field of GeWindow.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern int PostMessageA(int hWnd, uint msg, int wParam, int lParam);

    /// <summary>
    /// The window is an untyped pointer, the same type as the vdde_window fields of GeWindow and
    /// CGeWrapper. U1 sends the flag as one byte instead of the four-byte Win32 BOOL that bool
    /// marshals to by default.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void SetWorksheetChanged(void* window, [MarshalAs(UnmanagedType.U1)] bool set);

    [DllImport("012_part.dll")]
    internal static extern void SetNetworkStateChanged(void* window);

    /// <summary>
    /// kind is passed as the enum's underlying int. Its only named value,
    /// ge_ArrangementDataKindNone, is 0.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void ReArrangePages(void* window, ArrangementDataKind kind);

    [DllImport("012_part.dll")]
    internal static extern void SetHelpId(GeWindow* view, int helpId);

    [DllImport("012_part.dll")]
    internal static extern void HelpRequest(GeWindow* view, int helpId);

    /// <summary>
    /// Returns a raw pointer to narrow signed-byte characters rather than a managed string. Nothing
    /// in this declaration copies or frees that memory, so the caller reads it in place.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern sbyte* prdGetProductName();

    [DllImport("012_part.dll")]
    internal static extern void ValidateSignalSettings(GeWindow* view, ArrayList signalDataList);

    /// <summary>
    /// This method and ReadSinglePropertyInt use the same uint property key and carry the value as
    /// a plain 32-bit int.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void WriteSinglePropertyInt(uint property, int value);

    [DllImport("012_part.dll")]
    internal static extern int ReadSinglePropertyInt(uint property);

    /// <summary>
    /// The U1 return attribute here, and on every other bool-returning method in this class, makes
    /// the marshaller read a single byte. Without it the default four-byte BOOL would be read,
    /// taking three more bytes than the native side writes.
    /// </summary>
    [DllImport("012_part.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool GetArrangeObjectsForPrint(GeWindow* view);

    [DllImport("012_part.dll")]
    internal static extern void SetArrangeObjectsForPrint(GeWindow* view, [MarshalAs(UnmanagedType.U1)] bool value);

    [DllImport("012_part.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool GetMoveNetwoksOnTopForPrint(GeWindow* view);

    [DllImport("012_part.dll")]
    internal static extern void SetMoveNetwoksOnTopForPrint(GeWindow* view, [MarshalAs(UnmanagedType.U1)] bool value);

    [DllImport("012_part.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsWiringControlEnabled(GeWindow* view);

    [DllImport("012_part.dll")]
    internal static extern int GetAutoNetworkGrowingGridCount(GeWindow* view);

    [DllImport("012_part.dll")]
    internal static extern int GetVariableStatusResultListCount(GeWindow* view);

    [DllImport("012_part.dll")]
    internal static extern void CanvasHasChanged(GeWindow* view);

    [DllImport("012_part.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CheckPlcLogOn(GeWindow* view);

    [DllImport("012_part.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CheckProjectLogOn(GeWindow* view);

    /// <summary>
    /// No CharSet is given, so this string and every other string parameter in this class is passed
    /// to the native side as an ANSI narrow string.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void EmergencyExit(string message);

    [DllImport("012_part.dll")]
    internal static extern void ForceDiagnosticSignalReset(GeWindow* view, string signalAddress);

    [DllImport("012_part.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ForceDiagnosticSignalToTrue(GeWindow* view, string signalAddress);

    [DllImport("012_part.dll")]
    internal static extern string GetTooltipForSignal(GeWindow* view, string signalName);

    [DllImport("012_part.dll")]
    internal static extern void OpenSignalInfo(GeWindow* view, string signalName);

    [DllImport("012_part.dll")]
    internal static extern void SetHelpString(GeWindow* view, string helpString);

    [DllImport("012_part.dll")]
    internal static extern void SetMousePos(GeWindow* view, string position);

    [DllImport("012_part.dll")]
    internal static extern void SetPagePos(GeWindow* view, string position);

    [DllImport("012_part.dll")]
    internal static extern StringCollection GetFBData(string fbName);

    [DllImport("012_part.dll")]
    internal static extern string GetAbsolutLibraryPath(string fbName);

    [DllImport("012_part.dll")]
    internal static extern string GetAbsolutLibraryName(string fbName);

    [DllImport("012_part.dll")]
    internal static extern Hashtable GetAllLibraries();

    [DllImport("012_part.dll")]
    internal static extern string GetSignalInfo(GeWindow* view, string signalName);

    [DllImport("012_part.dll")]
    internal static extern StringCollection GetVariableData(GeWindow* view, string variableReference);
}
