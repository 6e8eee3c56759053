// Native types of this part whose members the code names (fields it reads by name, nested enums); the
// rest are in NativeTypes.cs. Their layout lives in the native half, which runs only inside the Windows host.
using System.Runtime.InteropServices;

namespace Gdiplus
{
    /// <summary>
    /// Ok is the sole member and gets value 0, so a zero-filled or default Status already reads as
    /// Ok.
    /// </summary>
    internal enum Status
    {
        Ok,
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct Graphics
    {
        /// <summary>
        /// No GpGraphics is declared in namespace Gdiplus, so this pointer binds to the empty
        /// global GpGraphics; a pointer field is why the struct must be marked unsafe.
        /// </summary>
        internal GpGraphics* nativeGraphics;
        internal Status lastResult;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct Image
    {
        /// <summary>
        /// Lookup finds Gdiplus.GpImage before the global GpImage, so this points at a different
        /// type from any global GpImage*, and the two don't convert without a cast.
        /// </summary>
        internal GpImage* nativeImage;
        internal Status lastResult;
    }
}

namespace CoreRuntime
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Progress
    {
        /// <summary>
        /// not_started is the only member, value 0, which is also default(State).
        /// </summary>
        internal enum State
        {
            not_started,
        }
    }
}

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CImage
    {
        /// <summary>
        /// DIBOR_DEFAULT is 0; CImage also gains CDCCache and CInitGDIPlus from its other partial
        /// declaration in NativeTypes.cs.
        /// </summary>
        internal enum DIBOrientation
        {
            DIBOR_DEFAULT,
        }
    }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorStorage
    {
        /// <summary>
        /// Positions are held as 32-bit uint values, not pointers; DequeOwnerBase repeats this
        /// exact field list, so the two match in shape but stay separate types that don't convert.
        /// </summary>
        internal uint _Myfirst;
        internal uint _Mylast;
        internal uint _Myend;
        /// <summary>
        /// This is std._Compressed_pair, declared in namespace std below.
        /// </summary>
        internal _Compressed_pair _Mypair;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DequeOwnerBase
    {
        internal uint _Myfirst;
        internal uint _Mylast;
        internal uint _Myend;
        internal _Compressed_pair _Mypair;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _Compressed_pair
    {
        /// <summary>
        /// No std._Vector_val exists, so this binds to the empty global _Vector_val.
        /// </summary>
        internal _Vector_val _Myval2;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct ListHandle
    {
        /// <summary>
        /// Pointer plus int offset; std.ListIterator shares this shape, while the global
        /// ListIterator in NativeTypes.cs is a separate empty type.
        /// </summary>
        internal void* _Mycont;
        internal int _Myoff;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct ListIterator
    {
        internal void* _Mycont;
        internal int _Myoff;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal unsafe partial struct DwordArray
{
    internal int m_nSize;
    internal int m_nMaxSize;
    internal int m_nGrowBy;
    internal uint* m_pData;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal unsafe partial struct NodeList
{
    internal int m_nCount;
    internal CNode* m_pNodeHead;
    internal CNode* m_pNodeTail;
    internal CNode* m_pNodeFree;
    internal void* m_pBlocks;

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CNode
    {
        /// <summary>
        /// The self-reference compiles only because it is a pointer; a CNode held by value would
        /// form a layout cycle the compiler rejects.
        /// </summary>
        internal CNode* pNext;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDeviceDescription
{
    internal uint m_ulConfigNSISlotWidth;
    internal uint m_ulConfigNSQSlotWidth;
    internal uint m_ulConfigSISlotWidth;
    internal uint m_ulConfigSQSlotWidth;
    internal uint m_ulConfigDISlotWidth;
    internal uint m_ulConfigDQSlotWidth;
    internal uint m_ulConfigFBQSlotWidth;
    internal byte m_ucSiemensDiagClass;
    internal byte m_ucNoOfInputsSlaveIO;
    internal byte m_ucNoOfOutputsSlaveIO;
    /// <summary>
    /// This flag is bool, while m_bUsePDevIDForPD and m_bPDevIDsManual are int, so this one is
    /// tested as true/false and those by comparing with zero.
    /// </summary>
    internal bool m_bUseCustDiagAddr;
    /// <summary>
    /// Held by value; its first seven fields repeat the names and order of T_BUSNAV_IOBUFFERS, but
    /// the types don't convert, so copying goes field by field.
    /// </summary>
    internal T_BUSNAV_CTO m_CTO;
    internal uint m_CTOSubslots;
    internal uint m_ulPDevIDs;
    internal int m_bUsePDevIDForPD;
    internal int m_bPDevIDsManual;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_BUSNAV_CTO
{
    internal uint ulInputDQ;
    internal uint ulOutputDQ;
    internal uint ulInputSI;
    internal uint ulOutputSI;
    internal uint ulInputDI;
    internal uint ulOutputDI;
    internal uint ulFirstByteQualifier;
    internal uint ulAccessPoint;
    internal uint ulAdr;
    internal uint ulLogAdr;
    internal uint ulPort;
    internal uint ulSlID;
    internal uint ulSubSlot;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal unsafe partial struct CDeviceEntity
{
    internal int m_nEntityNumber;
    internal int m_bIsOnline;
    internal int m_bDrawAddressSwitch;
    internal int m_nSlotWidth;
    internal int m_nNoOfSlots;
    /// <summary>
    /// Points to the empty global T_DEVICE_HOTSPOT, so the pointer can be compared or passed on but
    /// yields no fields when dereferenced.
    /// </summary>
    internal T_DEVICE_HOTSPOT* m_pzMarkedSignalHotspot;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct D_SDIODEVICE_PARAM
{
    /// <summary>
    /// Embedded by value; DeviceParamEnumList is declared empty.
    /// </summary>
    internal DeviceParamEnumList rgSlotType;
}
