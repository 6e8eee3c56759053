/*
 * Small native helpers that read and write fixed byte offsets inside tree, editor, find, template
 * and notify objects, plus helpers for container and smart-pointer structs. Many CPrmTree methods
 * receive a pointer that sits a fixed distance into the object (416, 420, 432, 436 or 444 bytes).
 * They subtract that distance before calling the routines that do the real work. Other methods
 * read an int handle from a slot such as +116, +124, +128, +132, +548 or +568 and pass it to
 * lookup helpers. COM-style methods return 0 on success and a negative HRESULT on failure, and
 * most check an out-pointer for null before writing through it. The counter pairs bqr/bqs and
 * bre/brf, and PrmTreePreventCompile, need the caller to balance each increment with a decrement.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{

  /// <summary>
  /// Stores hLib in the int slot at byte 372 as given, with no check, so 0 is stored like any other
  /// value.
  /// </summary>
  internal static unsafe void PrmTreeSetLibHandle( CPrmTreeBase* h, int hLib )
  {
    *(int*)( (nint)h + 372 ) = hLib;
  }

  /// <summary>
  /// The byte at 360 takes precedence, and the byte at 4 is used only when 360 holds zero. For
  /// example, 360=0 and 4=3 returns 3, while 360=2 returns 2 whatever byte 4 holds.
  /// </summary>
  internal static unsafe byte PrmTreeState( CPrmTreeBase* h )
  {
    byte uchRet;

    // Read first; a nonzero value here ends the lookup.
    uchRet = *(byte*)( (nint)h + 360 );
    if ( uchRet == 0 )
    {
      uchRet = *(byte*)( (nint)h + 4 );
    }
    return uchRet;
  }

  /// <summary>
  /// bqr and bqs step the same int at 456 up and down with plain, non-atomic arithmetic and no
  /// lower bound, so each bqr needs one matching bqs. ComObjectAddRef(ATL.ya*) increments the same
  /// slot.
  /// </summary>
  internal static unsafe void bqr( CPrmTree* h )
  {
    *(int*)( (nint)h + 456 ) = *(int*)( (nint)h + 456 ) + 1;
  }

  internal static unsafe void bqs( CPrmTree* h )
  {
    *(int*)( (nint)h + 456 ) = *(int*)( (nint)h + 456 ) - 1;
  }

  /// <summary>
  /// Returns h unchanged. It only serves as a typed pass-through.
  /// </summary>
  internal static unsafe IUnknown* bqt( IUnknown* h )
  {
    return h;
  }

  /// <summary>
  /// Only stores the pointer in slot 32. No reference is taken on pEditor and none is released on
  /// the previous value, so lifetime stays with the caller. EditorManagerGetEditor reads the same
  /// slot back.
  /// </summary>
  internal static unsafe void EditorManagerSetEditor( CPrmEditorManager* h, IMwtUnknown* pEditor )
  {
    *(IMwtUnknown**)( (nint)h + 32 ) = pEditor;
  }

  internal static unsafe IMwtUnknown* EditorManagerGetEditor( CPrmEditorManager* h )
  {
    return *(IMwtUnknown**)( (nint)h + 32 );
  }

  /// <summary>
  /// Sets byte 85 to 1. Nothing in this file clears it again.
  /// </summary>
  internal static unsafe void bqy( CPrmLocalFind* h )
  {
    *(byte*)( (nint)h + 85 ) = 1;
  }

  internal static unsafe ISupportErrorInfo* bqz( ISupportErrorInfo* h )
  {
    return h;
  }

  internal static unsafe ILocalFind* brb( ILocalFind* h )
  {
    return h;
  }

  internal static unsafe void AutoDeleteCriticalSectionDestroy( ATL.CComAutoDeleteCriticalSection* h )
  {
    // Byte 24 records whether the section at offset 0 is live. It is cleared before
    // DeleteCriticalSection, so a second call finds 0 and does not delete again.
    byte* initialized = (byte*)( (nint)h + 24 );
    if ( *initialized != 0 )
    {
      *initialized = 0;
      DeleteCriticalSection( (_RTL_CRITICAL_SECTION*)h );
    }
  }

  /// <summary>
  /// bre and brf step the int at 12 up and down with no atomic operation and no lower bound, so
  /// calls must be paired.
  /// </summary>
  internal static unsafe void bre( CPrmGlobalFind* h )
  {
    *(int*)( (nint)h + 12 ) = *(int*)( (nint)h + 12 ) + 1;
  }

  internal static unsafe void brf( CPrmGlobalFind* h )
  {
    *(int*)( (nint)h + 12 ) = *(int*)( (nint)h + 12 ) - 1;
  }

  [return: MarshalAs( UnmanagedType.U1 )]
  internal static unsafe bool TemplatesFolderIsEmpty( CTemplatesFolder* h )
  {
    int isEmpty;

    // The ints at +12/+16 and at +36/+40 are used as start and end addresses of 4-byte element
    // arrays. ANDing the difference with -4 tests for at least one whole element. Both arrays must
    // be empty for the result to be true. Example: start 0x100 and end 0x108 give 8, which is
    // nonzero, so the folder is not empty.
    if ( ( *(int*)( (nint)h + 16 ) - *(int*)( (nint)h + 12 ) & -4 ) == 0 && ( *(int*)( (nint)h + 24 + 16 ) - *(int*)( (nint)h + 24 + 12 ) & -4 ) == 0 )
    {
      isEmpty = 1;
    }
    else
    {
      isEmpty = 0;
    }
    return (byte)isEmpty != 0;
  }

  internal static unsafe uint brh( CTemplatesFolder* h )
  {
    // Element count of the first array is the byte span shifted right by 2. For example, start
    // 0x100 and end 0x10C give 12 >> 2 = 3. bri does the same for the array at +36/+40.
    return (uint)( *(int*)( (nint)h + 16 ) - *(int*)( (nint)h + 12 ) >> 2 );
  }

  internal static unsafe uint bri( CTemplatesFolder* h )
  {
    return (uint)( *(int*)( (nint)h + 24 + 16 ) - *(int*)( (nint)h + 24 + 12 ) >> 2 );
  }

  [return: MarshalAs( UnmanagedType.U1 )]
  internal static unsafe bool TemplatesDlgFolderIsNotEmpty( CTemplatesDlg* h )
  {
    int isEmpty;

    // Same two-array test as TemplatesFolderIsEmpty, applied to a folder that starts 320 bytes
    // into the dialog.
    if ( ( *(int*)( (nint)h + 320 + 16 ) - *(int*)( (nint)h + 320 + 12 ) & -4 ) == 0 && ( *(int*)( (nint)h + 320 + 24 + 16 ) - *(int*)( (nint)h + 320 + 24 + 12 ) & -4 ) == 0 )
    {
      isEmpty = 1;
    }
    else
    {
      isEmpty = 0;
    }
    // The result is inverted, so the method returns true when either array holds an element.
    return (byte)isEmpty == 0;
  }

  internal static unsafe void brp( CCloseProjectCommand* h )
  {
    // The pointer is reinterpreted without any offset adjustment before it is passed to cit.
    cit( (IPrmCommand*)h );
  }

  internal static unsafe int brz( CPrmTree* h, IPrmNode* pResource )
  {
    // Returns E_NOTIMPL whatever the arguments are.
    return -2147467263;
  }

  internal static unsafe int bsb( CPrmTree* h )
  {
    int noRolesNeeded;

    // Returns 1 when the int at 384 is zero and 0 otherwise. This is a flag, not a failure
    // HRESULT.
    if ( *(int*)( (nint)h + 384 ) == 0 )
    {
      noRolesNeeded = 1;
    }
    else
    {
      noRolesNeeded = 0;
    }
    return noRolesNeeded;
  }

  internal static unsafe int bsf( CPrmTree* h )
  {
    // Steps back 416 bytes to reach the object cma expects. The return value is 0 whatever cma
    // does.
    cma( (CPrmTree*)( (nint)h - 416 ) );
    return 0;
  }

  internal static unsafe void bsk( CTemplates* h )
  {
    cts( (CTemplatesFolder*)h );
  }

  internal static unsafe int bsp( CPrmTree* h )
  {
    uint libraryHandle;

    libraryHandle = (uint)( *(int*)( (nint)h + 132 ) );
    // When the handle at 132 is 0, cqb is skipped, and 0 is returned either way.
    if ( libraryHandle != 0u )
    {
      cqb( libraryHandle );
    }
    return 0;
  }

  /// <summary>
  /// The int at 164 is a nesting count, and the byte at 160 blocks new requests. Example: count 0,
  /// prevent gives 0 and count 1; prevent again gives 1 and count 2; release gives count 1 and
  /// returns 1; release gives count 0 and returns 0; a further release returns E_FAIL with no
  /// underflow.
  /// </summary>
  internal static unsafe int PrmTreePreventCompile( CPrmTree* h, [MarshalAs( UnmanagedType.U1 )] bool preventCompile )
  {
    int iRet;
    uint preventCount;

    iRet = -2147467259;
    if ( preventCompile )
    {
      // While byte 160 is nonzero, a prevent request returns E_FAIL and leaves the count
      // unchanged.
      if ( *(byte*)( (nint)h + 160 ) == 0 )
      {
        preventCount = (uint)( *(int*)( (nint)h + 164 ) );
        if ( preventCount != 0u )
        {
          // A return of 1 means the count was already nonzero, and 0 means this call was the
          // first.
          iRet = 1;
        }
        else
        {
          iRet = 0;
        }
        *(int*)( (nint)h + 164 ) = (int)preventCount + 1;
      }
    }
    else
    {
      preventCount = (uint)( *(int*)( (nint)h + 164 ) );
      if ( preventCount != 0u )
      {
        preventCount = preventCount - 1u;
        *(int*)( (nint)h + 164 ) = (int)preventCount;
        if ( preventCount != 0u )
        {
          iRet = 1;
        }
        else
        {
          iRet = 0;
        }
      }
      else
      {
        // Releasing at count 0 fails instead of wrapping around to uint.MaxValue.
        iRet = -2147467259;
      }
    }
    return iRet;
  }

  internal static unsafe int PrmTreeGetProjectProperties( CPrmTree* h, IMwtProperties** ppIProperties )
  {
    // h is not used. The lookup depends only on the 0 passed as the second argument.
    return GetProjectProperties( ppIProperties, 0 );
  }

  internal static unsafe int btj( CPrmTree* h )
  {
    int hRes;
    CPrmTree* tree;

    hRes = -2147467259;
    // The int 48 bytes before h must be nonzero. Otherwise E_FAIL is returned and neither cme nor
    // clj is called. btk applies the same gate before cmf and clj.
    if ( *(int*)( (nint)h - 48 ) != 0 )
    {
      tree = (CPrmTree*)( (nint)h - 416 );
      // cme runs before clj, and receives uint.MaxValue as its second argument.
      cme( tree, uint.MaxValue );
      clj( tree );
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int btk( CPrmTree* h )
  {
    int hRes;
    CPrmTree* tree;

    hRes = -2147467259;
    if ( *(int*)( (nint)h - 48 ) != 0 )
    {
      tree = (CPrmTree*)( (nint)h - 416 );
      cmf( tree );
      clj( tree );
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int btn( CPrmTree* h )
  {
    uint projectHandle;
    int hRes;
    int notShared;

    // Returns E_FAIL when the handle at 132 is 0. Otherwise it returns 1 when cpz is false and 0
    // when it is true, and both of those count as success under the HRESULT convention.
    hRes = -2147467259;
    projectHandle = (uint)( *(int*)( (nint)h + 132 ) );
    if ( projectHandle != 0u )
    {
      if ( !cpz( projectHandle ) )
      {
        notShared = 1;
      }
      else
      {
        notShared = 0;
      }
      hRes = notShared;
    }
    return hRes;
  }

  internal static unsafe int btp( CPrmTree* h, IMwtUnknown* pEditor, IPrmNode** ppNode )
  {
    CPrmNode* node;
    int hRes;

    hRes = -2147467259;
    if ( pEditor != null && ppNode != null )
    {
      // cpn looks up the node for pEditor under the handle at 132. The out value is the node
      // address plus 28, which byb undoes by subtracting 28. On failure *ppNode is left untouched.
      node = cpn( *(int*)( (nint)h + 132 ), pEditor );
      if ( node != null )
      {
        *ppNode = (IPrmNode*)( (nint)node + 28 );
        hRes = 0;
      }
    }
    return hRes;
  }

  internal static unsafe int btq( CPrmTree* h, IPrmTree** ppIPrmTree )
  {
    int hRes;

    hRes = -2147467259;
    if ( ppIPrmTree != null )
    {
      *ppIPrmTree = *(IPrmTree**)( (nint)h + 144 );
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int btr( CPrmTree* h )
  {
    // ckw gets the object 416 bytes back, then cro gets the int at 140. Both calls happen and 0 is
    // returned.
    ckw( (CPrmTree*)( (nint)h - 416 ) );
    cro( *(int*)( (nint)h + 140 ) );
    return 0;
  }

  internal static unsafe int bts( CPrmTree* h )
  {
    // Delegates with 0 and true on the object 416 bytes back, and always reports 0.
    bkt( (CPrmTree*)( (nint)h - 416 ), 0, true );
    return 0;
  }

  internal static unsafe int btt( CPrmTree* h )
  {
    int hRes;

    hRes = -2147467259;
    if ( clz( (CPrmTree*)( (nint)h - 416 ) ) )
    {
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int btu( CPrmTree* h, ushort wFlags )
  {
    int hRes;

    hRes = -2147467259;
    // Passes both the adjusted object and the int 48 bytes before h, the same slot that btj and
    // btk test.
    if ( cmp( (CPrmTree*)( (nint)h - 416 ), *(int*)( (nint)h - 48 ), wFlags ) )
    {
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int btv( CPrmTree* h, ushort wFlags )
  {
    int hRes;

    // Maps cpp's bool result onto 0 or E_FAIL, using the handle at 132. btx does the same with
    // cpq.
    if ( !cpp( *(int*)( (nint)h + 132 ), wFlags ) )
    {
      hRes = -2147467259;
    }
    else
    {
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int btx( CPrmTree* h )
  {
    int hRes;

    if ( !cpq( *(int*)( (nint)h + 132 ) ) )
    {
      hRes = -2147467259;
    }
    else
    {
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe sbyte* PrmTreeGetLibName( CPrmTree* h, IMwtUnknown* p )
  {
    // Unlike PrmTreeGetLibHandle, passes p and the handle at 128 to cpo with no null or zero
    // check. The resulting library handle goes straight to prjLibName.
    return prjLibName( (uint)cpo( *(int*)( (nint)h + 128 ), p ) );
  }

  /// <summary>
  /// Returns null when p is null, when the handle at 128 is 0, or when cpn finds no node. Otherwise
  /// it returns text taken through cgf from the string member at node+44.
  /// </summary>
  internal static unsafe sbyte* bud( CPrmTree* h, IMwtUnknown* p )
  {
    uint projectHandle;
    CPrmNode* node;
    sbyte* name;

    name = null;
    if ( p != null )
    {
      projectHandle = (uint)( *(int*)( (nint)h + 128 ) );
      if ( projectHandle != 0u )
      {
        node = cpn( projectHandle, p );
        if ( node != null )
        {
          name = cgf( (ATL.ed*)( (nint)node + 44 ) );
        }
      }
    }
    return name;
  }

  internal static unsafe sbyte* bue( CPrmTree* h, IMwtUnknown* p )
  {
    uint projectHandle;
    CPrmNode* node;
    CPrmNode* parent;
    sbyte* name;

    name = null;
    if ( p != null )
    {
      projectHandle = (uint)( *(int*)( (nint)h + 128 ) );
      if ( projectHandle != 0u )
      {
        node = cpn( projectHandle, p );
        // The node is passed to cjf even when cpn returned null. The tree is the object 420 bytes
        // back. The name comes from the string at parent+40.
        parent = cjf( (CPrmTreeBase*)( (nint)h - 420 ), node );
        if ( parent != null )
        {
          name = cgf( (ATL.ed*)( (nint)parent + 40 ) );
        }
      }
    }
    return name;
  }

  internal static unsafe sbyte* buf( CPrmTree* h, IMwtUnknown* p )
  {
    uint projectHandle;
    CPrmNode* node;
    CPrmNode* parent;
    sbyte* name;

    name = null;
    if ( p != null )
    {
      projectHandle = (uint)( *(int*)( (nint)h + 128 ) );
      if ( projectHandle != 0u )
      {
        node = cpn( projectHandle, p );
        // Same as bue, except that cjg replaces cjf.
        parent = cjg( (CPrmTreeBase*)( (nint)h - 420 ), node );
        if ( parent != null )
        {
          name = cgf( (ATL.ed*)( (nint)parent + 40 ) );
        }
      }
    }
    return name;
  }

  internal static unsafe sbyte* bug( CPrmTree* h, IMwtUnknown* p )
  {
    uint projectHandle;
    CPrmNode* node;
    CPrmTreeBase* tree;
    CPrmNode* parent;
    sbyte* name;

    name = null;
    if ( p != null )
    {
      projectHandle = (uint)( *(int*)( (nint)h + 128 ) );
      if ( projectHandle != 0u )
      {
        node = cpn( projectHandle, p );
        if ( node != null )
        {
          // Uses the tree pointer stored in the node itself at +116, not one derived from h.
          tree = *(CPrmTreeBase**)( (nint)node + 116 );
          // crw is tried first, and cjf is tried only when crw returns null. The name is then read
          // from parent+48.
          parent = crw( tree, node );
          if ( parent == null )
          {
            parent = cjf( tree, node );
          }
          if ( parent != null )
          {
            name = cgf( (ATL.ed*)( (nint)parent + 48 ) );
          }
        }
      }
    }
    return name;
  }

  internal static unsafe sbyte* buh( CPrmTree* h, IMwtUnknown* p )
  {
    uint projectHandle;
    CPrmNode* node;
    CPrmTreeBase* tree;
    CPrmNode* parent;
    sbyte* name;

    name = null;
    if ( p != null )
    {
      projectHandle = (uint)( *(int*)( (nint)h + 128 ) );
      if ( projectHandle != 0u )
      {
        node = cpn( projectHandle, p );
        if ( node != null )
        {
          tree = *(CPrmTreeBase**)( (nint)node + 116 );
          // Same fallback order as bug, with cjg as the second lookup. The name comes from
          // parent+52.
          parent = crw( tree, node );
          if ( parent == null )
          {
            parent = cjg( tree, node );
          }
          if ( parent != null )
          {
            name = cgf( (ATL.ed*)( (nint)parent + 52 ) );
          }
        }
      }
    }
    return name;
  }

  internal static unsafe uint bui( CPrmTree* h, IMwtUnknown* pInterface )
  {
    // Returns 0 whatever the arguments are.
    return 0u;
  }

  internal static unsafe uint PrmTreeGetLibHandle( CPrmTree* h, IMwtUnknown* pInterface )
  {
    uint projectHandle;
    uint libraryHandle;

    // Returns 0 when pInterface is null or the handle at 128 is 0. Otherwise it returns the value
    // from cpo.
    libraryHandle = 0u;
    if ( pInterface != null )
    {
      projectHandle = (uint)( *(int*)( (nint)h + 128 ) );
      if ( projectHandle != 0u )
      {
        libraryHandle = (uint)cpo( projectHandle, pInterface );
      }
    }
    return libraryHandle;
  }

  internal static unsafe sbyte* bul( CPrmTree* h, IMwtUnknown* pInterface )
  {
    uint projectHandle;
    CPrmNode* CPrmNode1;
    CPrmNode* CPrmNode2;
    sbyte* name;

    name = null;
    if ( pInterface != null )
    {
      projectHandle = (uint)( *(int*)( (nint)h + 128 ) );
      if ( projectHandle != 0u )
      {
        CPrmNode1 = cpn( projectHandle, pInterface );
        if ( CPrmNode1 != null )
        {
          // Uses crw only, with no fallback. The name is taken from the string at +40 of the node
          // it returns.
          CPrmNode2 = crw( *(CPrmTreeBase**)( (nint)CPrmNode1 + 116 ), CPrmNode1 );
          if ( CPrmNode2 != null )
          {
            name = cgf( (ATL.ed*)( (nint)CPrmNode2 + 40 ) );
          }
        }
      }
    }
    return name;
  }

  internal static unsafe void buq( CPrmTree* h, ILocalFind* pLocalFind, [MarshalAs( UnmanagedType.U1 )] bool init )
  {
    // buq, bur, bus and bxg all pass the handle stored at 568 to their helper, so they share one
    // underlying object.
    ctv( *(int*)( (nint)h + 568 ), pLocalFind, init );
  }

  internal static unsafe void bur( CPrmTree* h, CPrmFindReplaceDlg* pDialog )
  {
    ctx( *(int*)( (nint)h + 568 ), pDialog );
  }

  internal static unsafe void bus( CPrmTree* h )
  {
    cty( *(int*)( (nint)h + 568 ) );
  }

  internal static unsafe int buy( CPrmTree* h, IMwtUnknown* pInterface, uint type, sbyte* detailName )
  {
    // Returns E_NOTIMPL whatever the arguments are.
    return -2147467263;
  }

  internal static unsafe int bva( CPrmTree* h, IMwtUnknown* pInterface, IPrmNode** pIPrmNode )
  {
    int iVar2;
    global::CPrmNode* CPrmNode;
    global::CPrmNode* pIVar3;

    iVar2 = -2147467259;
    if ( pInterface != null )
    {
      // Looks the node up with the handle at 124, which is a different slot from the one bud and
      // its siblings use (128).
      CPrmNode = cpn( *(int*)( (nint)h + 124 ), pInterface );
      if ( CPrmNode != null )
      {
        pIVar3 = (global::CPrmNode*)( (nint)CPrmNode + 28 );
      }
      else
      {
        pIVar3 = null;
      }
      *pIPrmNode = (IPrmNode*)pIVar3;
      iVar2 = 0;
    }
    return iVar2;
  }

  internal static unsafe DebugServerOnlineData* CopyDebugServerOnlineData( DebugServerOnlineData* h, DebugServerOnlineData* other )
  {
    // The eight 4-byte ATL.ba slots at offsets 0 to 28 are each handed to cgn with the matching
    // slot of other.
    for ( int offset = 0; offset < 32; offset += 4 )
    {
      cgn( (ATL.ba*)( (nint)h + offset ), (ATL.ba*)( (nint)other + offset ) );
    }
    *(int*)( (nint)h + 32 ) = *(int*)( (nint)other + 32 );
    *(int*)( (nint)h + 36 ) = *(int*)( (nint)other + 36 );
    cgn( (ATL.ba*)( (nint)h + 40 ), (ATL.ba*)( (nint)other + 40 ) );
    cgn( (ATL.ba*)( (nint)h + 44 ), (ATL.ba*)( (nint)other + 44 ) );
    // Returns h so that assignments can be chained.
    return h;
  }

  internal static unsafe void bvn( CPrmTree* h, sbyte* detailName )
  {
    // bvn and bvo differ only in the bool passed to cmd, true or false. Both step back 432 bytes
    // and pass 0 as the last argument.
    cmd( (CPrmTree*)( (nint)h - 432 ), true, detailName, 0 );
  }

  internal static unsafe void bvo( CPrmTree* h, sbyte* detailName )
  {
    cmd( (CPrmTree*)( (nint)h - 432 ), false, detailName, 0 );
  }

  internal static unsafe void bvp( CPrmTree* h )
  {
    cmg( (CPrmTree*)( (nint)h - 432 ), 0 );
  }

  internal static unsafe void bvq( CPrmTree* h, sbyte* name )
  {
    CPrmNode* pCVar1;

    // Looks the node up by name on the tree 432 bytes back. When no node is found, the method
    // returns without any effect.
    pCVar1 = csr( (CPrmTreeBase*)( (nint)h - 432 ), name );
    if ( pCVar1 != null )
    {
      coy( pCVar1, 1 );
    }
  }

  internal static unsafe void bvr( CPrmTree* h )
  {
    cmj( (CPrmTree*)( (nint)h - 432 ) );
  }

  internal static unsafe void bvs( CPrmTree* h )
  {
    cmk( (CPrmTree*)( (nint)h - 432 ) );
  }

  internal static unsafe void bvt( CPrmTree* h )
  {
    cls( (CPrmTree*)( (nint)h - 432 ) );
  }

  internal static unsafe int bwa( CPrmTree* h, IMwtUnknown* p )
  {
    if ( p == null )
    {
      // A null p gives E_INVALIDARG before any lookup.
      return -2147024809;
    }
    int iVar2;
    global::CPrmNode* CPrmNode;

    // The result defaults to 1. It becomes 0 only when cto returns 0, ctp then finds a node and
    // cor reports true for it, all using the handle at 116.
    iVar2 = 1;
    if ( cto( *(int*)( (nint)h + 116 ), p ) == 0 )
    {
      CPrmNode = ctp( *(int*)( (nint)h + 116 ), p );
      if ( CPrmNode != null && cor( CPrmNode ) )
      {
        iVar2 = 0;
      }
    }
    return iVar2;
  }

  internal static unsafe int bwn( CPrmTree* h, IMwtUnknown* pInterface, sbyte* fileName )
  {
    CPrmTree* pPVar1;

    // pInterface is not used. The steps run in a fixed order: cmd with true and fileName, then
    // clx, then clj, all on the object 436 bytes back. The method always returns 0.
    pPVar1 = (CPrmTree*)( (nint)h - 436 );
    cmd( pPVar1, true, fileName, 0 );
    clx( pPVar1 );
    clj( pPVar1 );
    return 0;
  }

  internal static unsafe int bwp( CPrmTree* h, IMwtUnknown* pInterface, uint* pLibHdl )
  {
    // Both pointers must be non-null, or E_INVALIDARG is returned and nothing is written. The
    // value written is cto's result for the handle at 116, and it can be 0.
    if ( pInterface != null && pLibHdl != null )
    {
      *pLibHdl = (uint)cto( *(int*)( (nint)h + 116 ), pInterface );
      return 0;
    }
    return -2147024809;
  }

  internal static unsafe int bxa( CPrmTree* h, [MarshalAs( UnmanagedType.U1 )] bool createAll )
  {
    int hRes;

    hRes = -2147467259;
    // A nonzero result from bkz on the object 444 bytes back maps to 0, and zero maps to E_FAIL.
    if ( bkz( (CPrmTree*)( (nint)h - 444 ), createAll ) != 0 )
    {
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int bxb( CPrmTree* h, sbyte* pouName, [MarshalAs( UnmanagedType.U1 )] bool bSet )
  {
    CPrmNode* pouNode;
    int hRes;

    // Looks the POU node up by name. When it is found, cow runs if bSet is true and cox runs
    // otherwise. A missing name returns E_FAIL without calling either.
    pouNode = csr( (CPrmTreeBase*)( (nint)h - 444 ), pouName );
    hRes = -2147467259;
    if ( pouNode != null )
    {
      if ( bSet )
      {
        cow( pouNode );
      }
      else
      {
        cox( pouNode );
      }
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe ILocalFind* bxe( CPrmTree* h, IMwtUnknown* pEditor, bool* pInit )
  {
    // bxe and bxf pass the handle at 548 to cpw and cpy respectively, together with the caller's
    // pInit pointer.
    return cpw( *(int*)( (nint)h + 548 ), pEditor, pInit );
  }

  internal static unsafe ILocalFind* bxf( CPrmTree* h, IMwtUnknown* pEditor, bool* pInit )
  {
    return cpy( *(int*)( (nint)h + 548 ), pEditor, pInit );
  }

  internal static unsafe ILocalFind* bxg( CPrmTree* h )
  {
    return ctw( *(int*)( (nint)h + 568 ) );
  }

  internal static unsafe int PrmTreeGetLibTree( CPrmTree* h, uint libHandle, IPrmTree** ppTree )
  {
    int notFound;
    int iVar2;
    CPrmTreeBase* CPrmCommand;
    CPrmTreeBase* pCVar3;

    iVar2 = -2147467259;
    if ( ppTree != null )
    {
      // The lookup uses libHandle as an int on the object 416 bytes back. A found result is offset
      // by 356 to give the IPrmTree pointer.
      CPrmCommand = cmr( (CPrmTree*)( (nint)h - 416 ), (int)libHandle );
      if ( CPrmCommand != null )
      {
        pCVar3 = (CPrmTreeBase*)( (nint)CPrmCommand + 356 );
      }
      else
      {
        pCVar3 = null;
      }
      *ppTree = (IPrmTree*)pCVar3;
      if ( pCVar3 == null )
      {
        notFound = 1;
      }
      else
      {
        notFound = 0;
      }
      // A missing tree writes null and returns 1, not a failure code. Only a null ppTree produces
      // E_FAIL.
      iVar2 = notFound;
    }
    return iVar2;
  }

  internal static unsafe int bxq( CPrmTree* h )
  {
    // Runs clj on the object 416 bytes back and always returns 0.
    clj( (CPrmTree*)( (nint)h - 416 ) );
    return 0;
  }

  internal static unsafe int PrmTreeGetNotify( CPrmTree* h, IPrmNotify** pNotify )
  {
    CPrmNotifyManager* pPVar1;
    int hRes;

    if ( pNotify == null )
    {
      return -2147024809;
    }
    if ( g_pNotifyManager != null )
    {
      // The notify interface sits 16 bytes into the global manager. When that global is null,
      // *pNotify is set to null and E_FAIL is returned.
      pPVar1 = (CPrmNotifyManager*)( (nint)g_pNotifyManager + 16 );
    }
    else
    {
      pPVar1 = null;
    }
    *pNotify = (IPrmNotify*)pPVar1;
    if ( pPVar1 == null )
    {
      hRes = -2147467259;
    }
    else
    {
      hRes = 0;
    }
    return hRes;
  }

  internal static unsafe int PrmTreeGetPouNode( CPrmTree* h, IPrmNode** ppPouNode )
  {
    IPrmNode* pIVar1;
    int iVar2;

    if ( ppPouNode == null )
    {
      // A null out-pointer returns E_POINTER, which is a different code from the E_INVALIDARG used
      // by PrmTreeGetNotify.
      return -2147467261;
    }
    // Reads the node address stored as an int 28 bytes before h and adds 28 to it. A stored 0
    // gives a null node but still returns 0.
    iVar2 = *(int*)( (nint)h - 28 );
    if ( iVar2 != 0 )
    {
      pIVar1 = (IPrmNode*)( iVar2 + 28 );
    }
    else
    {
      pIVar1 = null;
    }
    *ppPouNode = pIVar1;
    return 0;
  }

  internal static unsafe int bxw( CPrmTree* h, uint ulSPlc1Type, uint ulSPlc2Type )
  {
    // Forwards both type values unchanged to ckv on the object 416 bytes back.
    return ckv( (CPrmTree*)( (nint)h - 416 ), ulSPlc1Type, ulSPlc2Type );
  }

  internal static unsafe int bxx( CPrmTree* h, ATL.ba* strSPLC1PlcType, ATL.ba* strSPLC1ProcType )
  {
    // bxx and bxy differ only in the int passed to cku, read from 288 for bxx and from 292 for
    // bxy.
    return cku( (CPrmTree*)( (nint)h - 416 ), (uint)( *(int*)( (nint)h + 288 ) ), strSPLC1PlcType, strSPLC1ProcType );
  }

  internal static unsafe int bxy( CPrmTree* h, ATL.ba* strSPLC2PlcType, ATL.ba* strSPLC2ProcType )
  {
    return cku( (CPrmTree*)( (nint)h - 416 ), (uint)( *(int*)( (nint)h + 292 ) ), strSPLC2PlcType, strSPLC2ProcType );
  }

  internal static unsafe int byb( CPrmTree* h, IPrmNode* pIPrmNode, ATL.ba* strNodePath )
  {
    int iVar1;
    global::CPrmNode* CPrmNode;

    iVar1 = -2147467259;
    if ( pIPrmNode != null )
    {
      // Subtracting 28 reverses the +28 that btp and bva apply, turning the interface pointer back
      // into the node address.
      CPrmNode = (global::CPrmNode*)( (nint)pIPrmNode - 28 );
      if ( cle( (CPrmTree*)( (nint)h - 416 ), CPrmNode, strNodePath ) )
      {
        iVar1 = 0;
      }
    }
    return iVar1;
  }

  internal static unsafe int PrmTreeRegisterProcess( CPrmTree* h, int lProcessId )
  {
    int iVar1;

    iVar1 = -2147467259;
    // A zero id is rejected. A nonzero id replaces whatever id is already stored at 320.
    if ( lProcessId != 0 )
    {
      *(int*)( (nint)h + 320 ) = lProcessId;
      iVar1 = 0;
    }
    return iVar1;
  }

  internal static unsafe int PrmTreeUnregisterProcess( CPrmTree* h, int lProcessId )
  {
    int iVar1;

    iVar1 = -2147467259;
    // Clears the slot only when the given id matches the stored one. Example: with 42 stored,
    // unregister 7 returns E_FAIL and keeps 42, while unregister 42 stores 0 and returns 0.
    if ( lProcessId != 0 && *(int*)( (nint)h + 320 ) == lProcessId )
    {
      *(int*)( (nint)h + 320 ) = 0;
      iVar1 = 0;
    }
    return iVar1;
  }

  /// <summary>
  /// Zeroes the first int and returns h.
  /// </summary>
  internal static unsafe ATL._ATL_SAFE_ALLOCA_IMPL.dt* ConstructSafeAllocBufferManager( ATL._ATL_SAFE_ALLOCA_IMPL.dt* h )
  {
    *(int*)h = 0;
    return h;
  }

  [return: MarshalAs( UnmanagedType.U1 )]
  internal static unsafe bool StringEquals( ATL.ba* str1, ATL.ba* str2 )
  {
    // Returns true when cjy returns 0. str2 is first turned into text through cgf, while
    // PrmTreeStringNotEquals takes raw text.
    return cjy( str1, cgf( (ATL.ed*)str2 ) ) == 0;
  }

  [return: MarshalAs( UnmanagedType.U1 )]
  internal static unsafe bool StringNotEquals( ATL.ba* str1, sbyte* psz2 )
  {
    int iVar1;

    // Returns true exactly when cjy returns nonzero.
    if ( cjy( str1, psz2 ) == 0 )
    {
      iVar1 = 0;
    }
    else
    {
      iVar1 = 1;
    }
    return (byte)iVar1 != 0;
  }

  internal static unsafe void bym( ATL.er* h )
  {
    ATL.CComAutoDeleteCriticalSection* m_csResCritSect;
    byte* initialized;

    // The critical section starts 4 bytes into h, so its guard byte lies at h+28.
    m_csResCritSect = (ATL.CComAutoDeleteCriticalSection*)( (nint)h + 4 );
    initialized = (byte*)( (nint)m_csResCritSect + 24 );
    // Same guard as AutoDeleteCriticalSectionDestroy, applied to the critical section 4 bytes into h.
    if ( *initialized != 0 )
    {
      *initialized = 0;
      DeleteCriticalSection( (_RTL_CRITICAL_SECTION*)m_csResCritSect );
    }
  }

  internal static unsafe uint VectorSize( std.xk* h )
  {
    // Uses the same span-divided-by-4 count as brh. Example: a 20-byte span gives 5.
    return (uint)( *(int*)( (nint)h + 16 ) - *(int*)( (nint)h + 12 ) >> 2 );
  }

  internal static unsafe uint VectorSize( std.xl* h )
  {
    return (uint)( *(int*)( (nint)h + 16 ) - *(int*)( (nint)h + 12 ) >> 2 );
  }

  /// <summary>
  /// Zeroing the first int leaves the object holding a null pointer. h is returned for chaining,
  /// and the other one-slot constructors below follow the same pattern.
  /// </summary>
  internal static unsafe ATL.xd* byq( ATL.xd* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe ISecurityManager** bys( ATL.xo* h )
  {
    // Returns the address of the stored pointer slot so a callee can fill it. byt and the
    // ComPtrMember overloads return the stored pointer itself instead.
    return (ISecurityManager**)h;
  }

  internal static unsafe ATL.xp* byt( ATL.xo* h )
  {
    return *(ATL.xp**)h;
  }

  internal static unsafe ATL.xe* byv( ATL.xe* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe IAxCEditor** ComPtrAddress( ATL.xq* h )
  {
    // Gives the slot's address for use as an out-parameter. It does not clear or release the
    // current value first.
    return (IAxCEditor**)h;
  }

  internal static unsafe ATL.xr* ComPtrMember( ATL.xq* h )
  {
    return *(ATL.xr**)h;
  }

  internal static unsafe ATL.xf* byz( ATL.xf* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe ATL.xt* ComPtrMember( ATL.xs* h )
  {
    return *(ATL.xt**)h;
  }

  internal static unsafe ATL.xg* bzc( ATL.xg* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe ISDIOData** ComPtrAddress( ATL.xu* h )
  {
    return (ISDIOData**)h;
  }

  internal static unsafe ATL.xv* ComPtrMember( ATL.xu* h )
  {
    return *(ATL.xv**)h;
  }

  [return: MarshalAs( UnmanagedType.U1 )]
  internal static unsafe bool ComPtrNotEquals( ATL.xu* h, ISDIOData* pT )
  {
    // Compares only the stored raw pointer with pT. ComPtrEquals is its negation.
    return *(ISDIOData**)h != pT;
  }

  /// <summary>
  /// This increment is atomic. The plain increments in the other ComObjectAddRef overloads are not,
  /// so their callers must not race.
  /// </summary>
  internal static unsafe uint ComObjectAddRef( ATL.xx* h )
  {
    return (uint)InterlockedIncrement( (int*)( (nint)h + 8 ) );
  }

  /// <summary>
  /// Increments the int at 12 non-atomically and returns the new value. Example: 2 becomes 3 and 3
  /// is returned.
  /// </summary>
  internal static unsafe uint ComObjectAddRef( ATL.xy* h )
  {
    *(int*)( (nint)h + 12 ) = *(int*)( (nint)h + 12 ) + 1;
    return (uint)( *(int*)( (nint)h + 12 ) );
  }

  internal static unsafe ATL.xh* bzp( ATL.xh* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe IPrmGlobalReplaceTest* ComPtrValue( ATL.xz* h )
  {
    return *(IPrmGlobalReplaceTest**)h;
  }

  /// <summary>
  /// Increments the same int at 456 that bqr and bqs adjust, and returns the new value.
  /// </summary>
  internal static unsafe uint ComObjectAddRef( ATL.ya* h )
  {
    *(int*)( (nint)h + 456 ) = *(int*)( (nint)h + 456 ) + 1;
    return (uint)( *(int*)( (nint)h + 456 ) );
  }

  internal static unsafe void caa( std.yp* h )
  {
    // Frees the block whose address is held in h's first int.
    delete( *(int*)h );
  }

  internal static unsafe void ContainerBaseAuxAllocDestroy( std.yz* h )
  {
    delete( *(int*)h );
  }

  internal static unsafe void ContainerBaseAuxAllocDestroy( std.zb* h )
  {
    delete( *(int*)h );
  }

  internal static unsafe void ContainerBaseAuxAllocDestroy( std.zd* h )
  {
    delete( *(int*)h );
  }

  /// <summary>
  /// Copies nothing from other. The operator leaves h as it was and returns it, and cai, caj and
  /// cam behave the same way.
  /// </summary>
  [SpecialName]
  internal static unsafe std.yb* cah( std.yb* h, std.yb* other )
  {
    return h;
  }

  [SpecialName]
  internal static unsafe std.yh* cai( std.yh* h, std.yh* other )
  {
    return h;
  }

  [SpecialName]
  internal static unsafe std.yl* caj( std.yl* h, std.yl* other )
  {
    return h;
  }

  internal static unsafe void VectorTidy( std.xm* h )
  {
    uint elements;

    // The storage address sits at 12. It is freed only when nonzero.
    elements = (uint)( *(int*)( (nint)h + 12 ) );
    if ( elements != 0u )
    {
      delete( elements );
    }
    *(int*)( (nint)h + 12 ) = 0;
    *(int*)( (nint)h + 16 ) = 0;
    *(int*)( (nint)h + 20 ) = 0;
  }

  internal static unsafe void cal( std.zh* h )
  {
    delete( *(int*)h );
  }

  [SpecialName]
  internal static unsafe std.yq* cam( std.yq* h, std.yq* other )
  {
    return h;
  }

  internal static unsafe ATL.xo* can( ATL.xo* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe ATL.xq* ConstructComPtr( ATL.xq* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe ATL.xs* ConstructComPtr( ATL.xs* h )
  {
    *(int*)h = 0;
    return h;
  }

  internal static unsafe ATL.xu* ConstructComPtr( ATL.xu* h )
  {
    *(int*)h = 0;
    return h;
  }

  [return: MarshalAs( UnmanagedType.U1 )]
  internal static unsafe bool ComPtrEquals( ATL.xu* h, ISDIOData* pT )
  {
    return *(ISDIOData**)h == pT;
  }

  internal static unsafe ATL.xi* cas( ATL.xi* h )
  {
    *(int*)h = 0;
    return h;
  }

  /// <summary>
  /// The iterator's node slot at +4 gets the int at h+20, and its owner slot at 0 gets h's first
  /// int. The iterator is returned.
  /// </summary>
  internal static unsafe std.wd.wf* ListEnd( std.wd* h, std.wd.wf* iterator )
  {
    *(int*)( (nint)iterator + 4 ) = *(int*)( (nint)h + 20 );
    *(int*)iterator = *(int*)h;
    return iterator;
  }

  internal static unsafe std.yz* ConstructContainerBaseAuxAlloc( std.yz* h, std.yu* _Al )
  {
    // Allocates a 4-byte proxy, writes h into it as a back-pointer, and stores the proxy's address
    // into h's first slot. A null allocation leaves a null proxy in h.
    void* memory = @new( 4u );
    std._Aux_cont* proxy;
    bool constructed = false;

    try
    {
      if ( memory != null )
      {
        *(std.yz**)memory = h;
        proxy = (std._Aux_cont*)memory;
      }
      else
      {
        proxy = null;
      }
      // The flag is set last in the try block, so finally frees the memory only if an exception
      // escapes before this point.
      constructed = true;
    }
    finally
    {
      if ( !constructed )
      {
        delete( memory, memory );
      }
    }
    *(std._Aux_cont**)h = proxy;
    return h;
  }

  internal static unsafe void cay( std.zk* h )
  {
    delete( *(int*)h );
  }

  /// <summary>
  /// Both allocator constructors only return h. The copy form ignores other.
  /// </summary>
  internal static unsafe std.yu* ConstructAllocator( std.yu* h )
  {
    return h;
  }

  [SpecialName]
  internal static unsafe std.yu* ConstructAllocator( std.yu* h, std.yu* other )
  {
    return h;
  }

  internal static unsafe void AllocatorDeallocate( std.jf* h, std._Aux_cont* _Ptr, uint count )
  {
    // count is not used, and the block is freed in one call. The other AllocatorDeallocate
    // overload behaves the same way.
    delete( (void*)_Ptr );
  }

  /// <summary>
  /// Has an empty body, so no element in the range is destroyed.
  /// </summary>
  internal static unsafe void VectorDestroyRange( std.xm* h, CTemplatesDlg.CItem* _First, CTemplatesDlg.CItem* _Last )
  {
  }

  internal static unsafe void AllocatorDeallocate( std.zn* h, CTemplatesDlg.CItem* _Ptr, uint count )
  {
    delete( (void*)_Ptr );
  }

  internal static unsafe ATL.xz* ConstructComPtr( ATL.xz* h )
  {
    *(int*)h = 0;
    return h;
  }

  /// <summary>
  /// The node layout is next pointer at 0, previous pointer at 4 (see GetPrevNode) and stored value
  /// at 8 (see GetNodeValue).
  /// </summary>
  internal static unsafe std.zd._Node** GetNextNode( std.zd._Node* _Pnode )
  {
    return (std.zd._Node**)_Pnode;
  }

  internal static unsafe std.zd._Node** GetPrevNode( std.zd._Node* _Pnode )
  {
    return (std.zd._Node**)( (nint)_Pnode + 4 );
  }

  internal static unsafe std.zb* ConstructContainerBaseAuxAlloc( std.zb* h, std.yu* _Al )
  {
    // Same proxy setup as the yz overload.
    void* memory = @new( 4u );
    std._Aux_cont* proxy;
    bool constructed = false;

    try
    {
      if ( memory != null )
      {
        *(std.zb**)memory = h;
        proxy = (std._Aux_cont*)memory;
      }
      else
      {
        proxy = null;
      }
      constructed = true;
    }
    finally
    {
      if ( !constructed )
      {
        delete( memory, memory );
      }
    }
    *(std._Aux_cont**)h = proxy;
    return h;
  }

  internal static unsafe void AllocatorDeallocate( std.zq* h, std.zd._Node* _Ptr, uint count )
  {
    delete( (void*)_Ptr );
  }

  internal static unsafe void AllocatorConstruct( std.zr* h, std.zd._Node** _Ptr, std.zd._Node** _Val )
  {
    // Copies *_Val only when the target is non-null. _Val itself is not checked.
    if ( _Ptr != null )
    {
      *_Ptr = *_Val;
    }
  }

  /// <summary>
  /// Has an empty body. Node pointers need no teardown.
  /// </summary>
  internal static unsafe void AllocatorDestroy( std.zr* h, std.zd._Node** _Ptr )
  {
  }

  internal static unsafe std.wd.wf* ConstructListIterator( std.wd.wf* h, std.zd._Node* _Pnode, std.wd* _Plist )
  {
    *(int*)h = 0;
    *(std.zd._Node**)( (nint)h + 4 ) = _Pnode;
    if ( _Plist == null )
    {
      _invalid_parameter_noinfo();
    }
    *(int*)h = *(int*)_Plist;
    return h;
  }

  internal static unsafe std.zd._Node* GetIteratorNode( std.wd.we* h )
  {
    return *(std.zd._Node**)( (nint)h + 4 );
  }

  internal static unsafe CPrmNode** GetNodeValue( std.zd._Node* _Pnode )
  {
    return (CPrmNode**)( (nint)_Pnode + 8 );
  }

  internal static unsafe uint ListMaxSize( std.wd* h )
  {
    // Returns the fixed value 1073741823, which is 2^30 − 1 (0x3FFFFFFF), and ignores h.
    return 1073741823u;
  }

  internal static unsafe std.zd* ConstructContainerBaseAuxAlloc( std.zd* h, std.yu* _Al )
  {
    // Same proxy setup as the yz overload.
    void* memory = @new( 4u );
    std._Aux_cont* proxy;
    bool constructed = false;

    try
    {
      if ( memory != null )
      {
        *(std.zd**)memory = h;
        proxy = (std._Aux_cont*)memory;
      }
      else
      {
        proxy = null;
      }
      constructed = true;
    }
    finally
    {
      if ( !constructed )
      {
        delete( memory, memory );
      }
    }
    *(std._Aux_cont**)h = proxy;
    return h;
  }
}
