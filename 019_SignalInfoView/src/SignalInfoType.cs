/*
 * Classifies a signal; None comes first, so it is the enum's zero default.
 */
using System.Diagnostics.CodeAnalysis;

namespace SignalInfoView
{
    public enum SignalInfoType
    {
        None,
        Input,
        Output,
        NotifyOutput,
    }
}
