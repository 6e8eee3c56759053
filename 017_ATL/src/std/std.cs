/*
 * Three native value types, each with a static CopyFrom that takes two pointers and has an empty
 * body. Copying through any of them therefore leaves both memory locations unchanged.
 */
using Microsoft.VisualC;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace std
{
  [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
  internal struct NativeCopyHelperA
  {
    /// <summary>
    /// Empty body: neither pointer is read or written, so null pointers pass without effect.
    /// </summary>
    [SpecialName]
    public unsafe static void CopyFrom ( NativeCopyHelperA* param0, NativeCopyHelperA* param1 )
    {
    }
  }

  [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
  internal struct NativeCopyHelperB
  {
    [SpecialName]
    public unsafe static void CopyFrom ( NativeCopyHelperB* param0, NativeCopyHelperB* param1 )
    {
    }
  }

  [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
  internal struct NativeCopyHelperC
  {
    [SpecialName]
    public unsafe static void CopyFrom ( NativeCopyHelperC* param0, NativeCopyHelperC* param1 )
    {
    }
  }
}
