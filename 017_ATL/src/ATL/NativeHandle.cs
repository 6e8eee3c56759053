/*
 * A four-byte native value type whose copy and destroy operations pass the raw pointers unchanged
 * to static routines on Module1, with no managed logic of their own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Security.Permissions;

namespace ATL
{
	/// <summary>
	/// Size=4 pins the managed size of this struct to four bytes regardless of its fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=4)]
	[NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
	internal struct NativeHandle
	{
    [SpecialName]
    public unsafe static void CopyFrom ( NativeHandle* param0, NativeHandle* param1 )
    {
      Module1.asd ( param0, param1 ) ;
    }

    [SpecialName]
    public unsafe static void Destroy ( NativeHandle* param0 )
    {
      Module1.ata ( param0 ) ;
    }
	}
}
