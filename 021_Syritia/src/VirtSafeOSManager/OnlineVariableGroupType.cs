namespace Syritia.VirtSafeOSManager
{
    /// <summary>
    /// The group of an online variable: the protocol parser sets it from the variable's address,
    /// the virtual SafeOS manager maps it to a control code. Each part spells some names its own way.
    /// </summary>
    public enum OnlineVariableGroupType
    {
        // A fresh variable (reset state Undefined) is what the parser's None checks keep out of a list.
        None = 0,
        Undefined = 0,
        SafeInput,
        SafeOutput,

        // The parser writes NonSafe, the manager Nonsafe.
        NonSafeInput,
        NonsafeInput = NonSafeInput,
        NonSafeOutput,
        NonsafeOutput = NonSafeOutput,
        SafeIOInput,
        SafeIOOutput,

        // The manager gives SystemState the marker control code (43 + marker block) that the parser's Marker variables carry.
        Marker,
        SystemState = Marker,
        DiagnosticInput,
        DiagnosticOutput,
    }
}
