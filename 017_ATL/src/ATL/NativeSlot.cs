/*
 * A four-byte native value type whose copy and release operations pass the raw pointers to static
 * routines on Module1 without doing any work themselves.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Security.Permissions;

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size=4)]
	[NativeCppClass, Microsoft.VisualC.DebugInfoInPDB, MiscellaneousBits(64)]
	internal struct NativeSlot
	{
    [SpecialName]
    public unsafe static void CopyFrom ( NativeSlot* param0, NativeSlot* param1 )
    {
      Module1.agw (param0, param1); 
    }

    [SpecialName]
    public unsafe static void Release ( NativeSlot* param0 )
    {
      // Only the pointer type changes here: the same address is reinterpreted as dq* and no data
      // is converted.
      Module1.agx ( ( dq* ) param0 ) ;
    }
	}
}
