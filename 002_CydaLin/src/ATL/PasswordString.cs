/*
 * Declares a four-byte sequential struct whose copy and release go through native helper calls,
 * each static method passing its raw pointers unchanged to Module1.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace ATL
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct PasswordString
    {
        [SpecialName]
        public unsafe static void CopyFrom(PasswordString* destination, PasswordString* source)
        {
            Module1.aau(destination, source);
        }

        [SpecialName]
        public unsafe static void Release(PasswordString* value)
        {
            Module1.abt(value);
        }
    }
}
