/*
 * Keeps managed objects reachable from native structures and moves native arrays to and from an
 * archive. Each handle structure holds, in its first four bytes, a GCHandle converted to an
 * integer: the Init methods allocate it, Assign swaps the object it refers to, Get reads it back,
 * and Free releases it and zeroes the slot. Smart-pointer helpers read, clear or compare a raw
 * interface pointer stored at offset 0. The Serialize methods share one scheme: bit 0 of the int
 * at offset 24 of the archive selects the direction, the element count is written or read first,
 * and then the element buffer moves in chunks. The rest are small accessors that read or write
 * fixed byte offsets inside native objects.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
  /// <summary>
  /// Allocates a GCHandle that keeps target alive and stores it as an int in the handle's first
  /// four bytes. The returned pointer is the same address, so calls can be chained. Every Init must
  /// be matched by exactly one FreeInfoHandle, or the object stays reachable.
  /// </summary>
  internal unsafe static InfoHandle* InitInfoHandle(InfoHandle* handle, GeInfo target)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) target));
    return handle;
  }

  [DebuggerStepThrough]
  internal unsafe static void FreeInfoHandle(InfoHandle* handle)
  {
    // The stored int is turned back into the GCHandle allocated by InitInfoHandle.
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    // Releases the handle so the collector may reclaim the object once nothing else refers to it.
    // The slot is then zeroed, so a second Free reads 0, which GCHandle rejects rather than
    // freeing a stale handle.
    gcHandle.Free();
    *(int*) handle = 0;
  }

  /// <summary>
  /// Points the existing handle at a new object without allocating, so no new Free is owed. The
  /// handle must already have been set up by InitInfoHandle.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static InfoHandle* AssignInfoHandle(InfoHandle* handle, GeInfo target)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Copies the object that source refers to into handle's own GCHandle. Afterwards both handles
  /// refer to the same GeInfo but remain separate allocations, and each still needs its own Free.
  /// </summary>
  internal unsafe static InfoHandle* AssignInfoHandle(InfoHandle* handle, InfoHandle* source)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) source);
    GeInfo target = (GeInfo) gcHandle.Target;
    GCHandle gcHandle1 = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle1.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Returns the object held by the handle, which is null if the handle was allocated with no
  /// target.
  /// </summary>
  internal unsafe static GeInfo GetInfo(InfoHandle* handle)
  {
    return (GeInfo) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  /// <summary>
  /// Allocates a handle that refers to null, so it can later receive an object through
  /// AssignPouHandle. Until then GetPouInfo returns null.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static PouHandle* InitPouHandle(PouHandle* handle)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return handle;
  }

  internal unsafe static PouHandle* InitPouHandle(PouHandle* handle, GePouInfo target)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) target));
    return handle;
  }

  /// <summary>
  /// Releases the GCHandle and zeroes the slot; every Init overload must be paired with one call
  /// here.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static void FreePouHandle(PouHandle* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Free();
    *(int*) handle = 0;
  }

  /// <summary>
  /// Changes only the handle's target; the handle itself and its slot value stay the same.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static PouHandle* AssignPouHandle(PouHandle* handle, GePouInfo target)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Reads the object from source and sets it as handle's target, leaving two handles to one
  /// object.
  /// </summary>
  internal unsafe static PouHandle* AssignPouHandle(PouHandle* handle, PouHandle* source)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) source);
    GePouInfo target = (GePouInfo) gcHandle.Target;
    GCHandle gcHandle1 = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle1.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Returns the object held by the handle, or null while it still holds the target given by the
  /// parameterless Init.
  /// </summary>
  internal unsafe static GePouInfo GetPouInfo(PouHandle* handle)
  {
    return (GePouInfo) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  /// <summary>
  /// Same handle pattern as the Pou handles, for GeVarDataInfo objects: allocate to null here, fill
  /// in later with AssignVarDataHandle.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static VarDataHandle* InitVarDataHandle(VarDataHandle* handle)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return handle;
  }

  internal unsafe static VarDataHandle* InitVarDataHandle(VarDataHandle* handle, GeVarDataInfo target)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) target));
    return handle;
  }

  /// <summary>
  /// Releases and zeroes the slot; the slot must not be used again until an Init overload runs.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static void FreeVarDataHandle(VarDataHandle* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Free();
    *(int*) handle = 0;
  }

  /// <summary>
  /// Replaces the target in place, so no Free is needed for the object previously held.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static VarDataHandle* AssignVarDataHandle(VarDataHandle* handle, GeVarDataInfo target)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Shares source's object: both handles then refer to it, and each is freed independently.
  /// </summary>
  internal unsafe static VarDataHandle* AssignVarDataHandle(VarDataHandle* handle, VarDataHandle* source)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) source);
    GeVarDataInfo target = (GeVarDataInfo) gcHandle.Target;
    GCHandle gcHandle1 = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle1.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Casts the target back; null if nothing has been assigned yet.
  /// </summary>
  internal unsafe static GeVarDataInfo GetVarDataInfo(VarDataHandle* handle)
  {
    return (GeVarDataInfo) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  /// <summary>
  /// Allocates a client handle that refers to null; GetTestClient returns null until a target is
  /// assigned.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static ClientHandle* InitClientHandle(ClientHandle* handle)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return handle;
  }

  internal unsafe static ClientHandle* InitClientHandle(ClientHandle* handle, Syritia.ST.Graphic.GraphicSafeEditor.INetGETestClient target)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) target));
    return handle;
  }

  /// <summary>
  /// Releases the client handle and zeroes the first four bytes.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static void FreeClientHandle(ClientHandle* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Free();
    *(int*) handle = 0;
  }

  /// <summary>
  /// Swaps in a new client object through the existing GCHandle.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static ClientHandle* AssignClientHandle(ClientHandle* handle, Syritia.ST.Graphic.GraphicSafeEditor.INetGETestClient target)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Copies source's client object into handle, so both refer to the same client.
  /// </summary>
  internal unsafe static ClientHandle* AssignClientHandle(ClientHandle* handle, ClientHandle* source)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) source);
    Syritia.ST.Graphic.GraphicSafeEditor.INetGETestClient target = (Syritia.ST.Graphic.GraphicSafeEditor.INetGETestClient) gcHandle.Target;
    GCHandle gcHandle1 = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle1.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Test handles have only this null-target Init; the GeTest object is supplied afterwards through
  /// AssignTestHandle.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static TestHandle* InitTestHandle(TestHandle* handle)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return handle;
  }

  [DebuggerStepThrough]
  internal unsafe static void FreeTestHandle(TestHandle* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Free();
    *(int*) handle = 0;
  }

  /// <summary>
  /// Sets the GeTest object on a handle that InitTestHandle must already have allocated.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static TestHandle* AssignTestHandle(TestHandle* handle, GeTest target)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Target = (object) target;
    return handle;
  }

  /// <summary>
  /// Returns the GeTest held by the handle, or null before any assignment.
  /// </summary>
  internal unsafe static GeTest GetTest(TestHandle* handle)
  {
    return (GeTest) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  /// <summary>
  /// Writes zero over the stored interface pointer and returns the same address. The same pattern
  /// repeats for the other pointer types below.
  /// </summary>
  internal unsafe static ATL.jx* ClearComPtr(ATL.jx* pointer)
  {
    *(int*) pointer = 0;
    return pointer;
  }

  internal unsafe static ATL.jp* ClearComPtr(ATL.jp* pointer)
  {
    *(int*) pointer = 0;
    return pointer;
  }

  /// <summary>
  /// Compares raw addresses only: true when the pointer stored at offset 0 is a different address
  /// from other.
  /// </summary>
  internal unsafe static bool IsNotVarData(ATL.jt* pointer, IVarData* other)
  {
    return (int) *(int*) pointer != (int) other;
  }

  internal unsafe static ATL.jy* ClearComPtr(ATL.jy* pointer)
  {
    *(int*) pointer = 0;
    return pointer;
  }

  /// <summary>
  /// Reinterprets the smart pointer as the address of its stored interface pointer, so a caller can
  /// write an interface pointer straight into the slot.
  /// </summary>
  internal unsafe static IVarDataEdit** GetVarDataEditAddress(ATL.VarDataEditPtr* pointer)
  {
    return (IVarDataEdit**) pointer;
  }

  /// <summary>
  /// Returns the stored interface pointer typed as VarDataEditRef*; it is null after
  /// ClearVarDataEditPtr.
  /// </summary>
  internal unsafe static ATL.VarDataEditRef* GetVarDataEditMember(ATL.VarDataEditPtr* pointer)
  {
    return (ATL.VarDataEditRef*) (*(int*) pointer);
  }

  internal unsafe static bool IsNotVarDataEdit(ATL.VarDataEditPtr* pointer, IVarDataEdit* other)
  {
    return (int) *(int*) pointer != (int) other;
  }

  /// <summary>
  /// Allocates a GCHandle for the client object; it must be paired with FreePouClientHandle.
  /// </summary>
  internal unsafe static PouClientHandle* InitPouClientHandle(PouClientHandle* handle, Syritia.ST.Graphic.GraphicSafeEditor.IPouInfoClient target)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) target));
    return handle;
  }

  /// <summary>
  /// Releases the client handle and zeroes the slot.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static void FreePouClientHandle(PouClientHandle* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Free();
    *(int*) handle = 0;
  }

  internal unsafe static Syritia.ST.Graphic.GraphicSafeEditor.IPouInfoClient GetPouInfoClient(PouClientHandle* handle)
  {
    return (Syritia.ST.Graphic.GraphicSafeEditor.IPouInfoClient) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  internal unsafe static VarDataClientHandle* InitVarDataClientHandle(VarDataClientHandle* handle, Syritia.ST.Graphic.GraphicSafeEditor.IVarDataInfoClient target)
  {
    *(int*) handle = (int) GCHandle.ToIntPtr(GCHandle.Alloc((object) target));
    return handle;
  }

  /// <summary>
  /// Releases the handle created by InitVarDataClientHandle and zeroes the slot.
  /// </summary>
  [DebuggerStepThrough]
  internal unsafe static void FreeVarDataClientHandle(VarDataClientHandle* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) handle);
    gcHandle.Free();
    *(int*) handle = 0;
  }

  internal unsafe static Syritia.ST.Graphic.GraphicSafeEditor.IVarDataInfoClient GetVarDataInfoClient(VarDataClientHandle* handle)
  {
    return (Syritia.ST.Graphic.GraphicSafeEditor.IVarDataInfoClient) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  internal unsafe static bool IsNotComponentManagement(ATL.bg* pointer, IComponentManagement* other)
  {
    return (int) *(int*) pointer != (int) other;
  }

  /// <summary>
  /// Reads a GCHandle from the first four bytes of the ji structure and casts its target to the
  /// print interface.
  /// </summary>
  internal unsafe static Syritia.ST.Graphic.IGraphicEditorPrint GetEditorPrint(ji* handle)
  {
    return (Syritia.ST.Graphic.IGraphicEditorPrint) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  internal unsafe static Syritia.ST.Graphic.GraphicSafeEditor.INetGETestClient GetTestClient(ClientHandle* handle)
  {
    return (Syritia.ST.Graphic.GraphicSafeEditor.INetGETestClient) ((GCHandle) new IntPtr(*(int*) handle)).Target;
  }

  /// <summary>
  /// Zeroes the stored pointer and returns the same address.
  /// </summary>
  internal unsafe static ATL.SignalInfoPtr* ClearSignalInfoPtr(ATL.SignalInfoPtr* pointer)
  {
    *(int*) pointer = 0;
    return pointer;
  }

  /// <summary>
  /// Returns the raw stored pointer, null after ClearSignalInfoPtr.
  /// </summary>
  internal unsafe static ISignalInfo* GetSignalInfo(ATL.SignalInfoPtr* pointer)
  {
    return (ISignalInfo*) (*(int*) pointer);
  }

  internal unsafe static bool IsNotSignalInfo(ATL.SignalInfoPtr* pointer, ISignalInfo* other)
  {
    return (int) *(int*) pointer != (int) other;
  }

  /// <summary>
  /// Zeroes the stored pointer of the jt smart pointer; IsVarData(pointer, null) is true
  /// afterwards.
  /// </summary>
  internal unsafe static ATL.jt* ClearVarDataPtr(ATL.jt* pointer)
  {
    *(int*) pointer = 0;
    return pointer;
  }

  internal unsafe static IVarData* GetVarData(ATL.jt* pointer)
  {
    return (IVarData*) (*(int*) pointer);
  }

  /// <summary>
  /// Address equality only; the two Is/IsNot pairs always give opposite answers for the same
  /// arguments.
  /// </summary>
  internal unsafe static bool IsVarData(ATL.jt* pointer, IVarData* other)
  {
    return (int) *(int*) pointer == (int) other;
  }

  internal unsafe static ATL.VarDataEditPtr* ClearVarDataEditPtr(ATL.VarDataEditPtr* pointer)
  {
    *(int*) pointer = 0;
    return pointer;
  }

  internal unsafe static IVarDataEdit* GetVarDataEdit(ATL.VarDataEditPtr* pointer)
  {
    return (IVarDataEdit*) (*(int*) pointer);
  }

  internal unsafe static bool IsVarDataEdit(ATL.VarDataEditPtr* pointer, IVarDataEdit* other)
  {
    return (int) *(int*) pointer == (int) other;
  }

  internal unsafe static bool IsComponentManagement(ATL.bg* pointer, IComponentManagement* other)
  {
    return (int) *(int*) pointer == (int) other;
  }

  internal unsafe static bool IsSignalInfo(ATL.SignalInfoPtr* pointer, ISignalInfo* other)
  {
    return (int) *(int*) pointer == (int) other;
  }

  /// <summary>
  /// The array keeps its element buffer pointer at offset 4 and its count at offset 8. When archive
  /// bit 0 is clear, the current count is passed to dln; when it is set, the count comes from dlm
  /// and is passed to cmy with -1 before the elements move. The element pass then uses the count
  /// and buffer as they stand at that point.
  /// </summary>
  internal unsafe static void SerializeRectangles(RectangleArray* array, CArchive* archive)
  {
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      Module1.dln(archive, (uint) *(int*) ((byte*) array + 8));
    }
    else
    {
      uint newSize = Module1.dlm(archive);
      Module1.cmy(array, (int) newSize, -1);
    }
    // Offsets 4 and 8 are read only after the size step, so the element pass sees the buffer and
    // count produced by cmy.
    Module1.SerializeRectangleElements(archive, (UiRectangle*) (*(int*) ((byte*) array + 4)), *(int*) ((byte*) array + 8));
  }

  /// <summary>
  /// Count of elements, stored at offset 8 of the array.
  /// </summary>
  internal unsafe static int GetLineCount(LineCoorArray* array)
  {
    return *(int*) ((byte*) array + 8);
  }

  /// <summary>
  /// An empty array gives -1, so a loop from 0 to this bound runs zero times.
  /// </summary>
  internal unsafe static int GetLineUpperBound(LineCoorArray* array)
  {
    return *(int*) ((byte*) array + 8) - 1;
  }

  /// <summary>
  /// Passes the current count as the position to cwf and returns it as the new element's index; for
  /// example, a count of 5 gives index 5.
  /// </summary>
  internal unsafe static int AddLine(LineCoorArray* array, e.__l5.LineCoor* newElement)
  {
    int size = *(int*) ((byte*) array + 8);
    Module1.cwf(array, size, newElement);
    return size;
  }

  /// <summary>
  /// Indexes the pointer buffer at offset 4 in 4-byte steps; index 2 gives buffer+8. An index below
  /// 0 or at or past the count raises the invalid-argument exception, and the null return only
  /// follows if that call returns.
  /// </summary>
  internal unsafe static e.__l5.LineCoor** GetLineAt(LineCoorArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (e.__l5.LineCoor**) (*(int*) ((byte*) array + 4) + index * 4);
    Module1.AfxThrowInvalidArgException();
    return (e.__l5.LineCoor**) 0;
  }

  /// <summary>
  /// Same count-then-elements scheme as SerializeRectangles, with cwd handling the size that is
  /// read.
  /// </summary>
  internal unsafe static void SerializeLines(LineCoorArray* array, CArchive* archive)
  {
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      Module1.dln(archive, (uint) *(int*) ((byte*) array + 8));
    }
    else
    {
      uint newSize = Module1.dlm(archive);
      Module1.cwd(array, (int) newSize, -1);
    }
    Module1.SerializeLineElements(archive, (e.__l5.LineCoor**) (*(int*) ((byte*) array + 4)), *(int*) ((byte*) array + 8));
  }

  /// <summary>
  /// Count minus one, so an empty array gives -1.
  /// </summary>
  internal unsafe static int GetLongUpperBound(LongArray* array)
  {
    return *(int*) ((byte*) array + 8) - 1;
  }

  /// <summary>
  /// Returns the index at which the value is placed, equal to the count before the call.
  /// </summary>
  internal unsafe static int AddLong(LongArray* array, long newElement)
  {
    int size = *(int*) ((byte*) array + 8);
    Module1.cwj(array, size, newElement);
    return size;
  }

  /// <summary>
  /// Long elements are 8 bytes, so index 3 resolves to buffer+24.
  /// </summary>
  internal unsafe static long* GetLongAt(LongArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (long*) (*(int*) ((byte*) array + 4) + index * 8);
    Module1.AfxThrowInvalidArgException();
    return (long*) 0;
  }

  /// <summary>
  /// Count-then-elements scheme for 8-byte values; cwh receives the size that is read.
  /// </summary>
  internal unsafe static void SerializeLongs(LongArray* array, CArchive* archive)
  {
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      Module1.dln(archive, (uint) *(int*) ((byte*) array + 8));
    }
    else
    {
      uint newSize = Module1.dlm(archive);
      Module1.cwh(array, (int) newSize, -1);
    }
    Module1.SerializeLongElements(archive, (long*) (*(int*) ((byte*) array + 4)), *(int*) ((byte*) array + 8));
  }

  /// <summary>
  /// Count-then-elements scheme for message pointers; cwl receives the size that is read.
  /// </summary>
  internal unsafe static void SerializeMessages(MessageArray* array, CArchive* archive)
  {
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      Module1.dln(archive, (uint) *(int*) ((byte*) array + 8));
    }
    else
    {
      uint newSize = Module1.dlm(archive);
      Module1.cwl(array, (int) newSize, -1);
    }
    Module1.SerializeMessageElements(archive, (IOwMessageStruct**) (*(int*) ((byte*) array + 4)), *(int*) ((byte*) array + 8));
  }

  /// <summary>
  /// Moves count 16-byte rectangles as raw bytes. A null buffer is rejected only when count is
  /// non-zero, so an empty array with no buffer passes through with no transfer.
  /// </summary>
  internal unsafe static void SerializeRectangleElements(CArchive* archive, UiRectangle* elements, int count)
  {
    if (count != 0 && elements == null)
      Module1.AfxThrowInvalidArgException();
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        // 134217727 elements of 16 bytes is 2147483632 bytes, which keeps each chunk's byte count
        // below 2^31. For count 3, one chunk of 48 bytes is moved.
        uint chunk = remaining < 134217727U ? remaining : 134217727U;
        uint bytes = chunk * 16U;
        Module1.dll(archive, (void*) current, bytes);
        remaining -= chunk;
        current += bytes;
      }
    }
    else
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        uint chunk = remaining < 134217727U ? remaining : 134217727U;
        uint bytes = chunk * 16U;
        // On the path where the archive flag is set, a short transfer raises an archive exception
        // with code 3 instead of continuing with a partly filled buffer.
        if (Module1.dlk(archive, (void*) current, bytes) != bytes)
        {
          Module1.AfxThrowArchiveException(3, 0);
          break;
        }
        remaining -= chunk;
        current += bytes;
      }
    }
  }

  /// <summary>
  /// Identical to GetLineAt: bounds-checked access to 4-byte slots.
  /// </summary>
  internal unsafe static e.__l5.LineCoor** GetLineElementAt(LineCoorArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (e.__l5.LineCoor**) (*(int*) ((byte*) array + 4) + index * 4);
    Module1.AfxThrowInvalidArgException();
    return (e.__l5.LineCoor**) 0;
  }

  /// <summary>
  /// Moves the array's 4-byte pointer values themselves, not the LineCoor objects they point to.
  /// </summary>
  internal unsafe static void SerializeLineElements(CArchive* archive, e.__l5.LineCoor** elements, int count)
  {
    if (count != 0 && elements == null)
      Module1.AfxThrowInvalidArgException();
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        // 536870911 elements of 4 bytes is 2147483644 bytes, the largest multiple of 4 below 2^31.
        uint chunk = remaining < 536870911U ? remaining : 536870911U;
        uint bytes = chunk * 4U;
        Module1.dll(archive, (void*) current, bytes);
        remaining -= chunk;
        current += bytes;
      }
    }
    else
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        uint chunk = remaining < 536870911U ? remaining : 536870911U;
        uint bytes = chunk * 4U;
        // A byte count different from the one requested stops the loop with an archive exception.
        if (Module1.dlk(archive, (void*) current, bytes) != bytes)
        {
          Module1.AfxThrowArchiveException(3, 0);
          break;
        }
        remaining -= chunk;
        current += bytes;
      }
    }
  }

  /// <summary>
  /// Same bounds rule as GetLongAt, with 8-byte elements.
  /// </summary>
  internal unsafe static long* GetLongElementAt(LongArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (long*) (*(int*) ((byte*) array + 4) + index * 8);
    Module1.AfxThrowInvalidArgException();
    return (long*) 0;
  }

  /// <summary>
  /// Raw 8-byte transfer of the longs; the byte order is whatever the host memory holds.
  /// </summary>
  internal unsafe static void SerializeLongElements(CArchive* archive, long* elements, int count)
  {
    if (count != 0 && elements == null)
      Module1.AfxThrowInvalidArgException();
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        // 268435455 × 8 is 2147483640, so each chunk stays below 2^31 bytes; 10 longs go in a
        // single 80-byte chunk.
        uint chunk = remaining < 268435455U ? remaining : 268435455U;
        uint bytes = chunk * 8U;
        Module1.dll(archive, (void*) current, bytes);
        remaining -= chunk;
        current += bytes;
      }
    }
    else
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        uint chunk = remaining < 268435455U ? remaining : 268435455U;
        uint bytes = chunk * 8U;
        if (Module1.dlk(archive, (void*) current, bytes) != bytes)
        {
          Module1.AfxThrowArchiveException(3, 0);
          break;
        }
        remaining -= chunk;
        current += bytes;
      }
    }
  }

  /// <summary>
  /// Moves only the 4-byte message pointer values, with the same 536870911-element chunk limit as
  /// the line pointers.
  /// </summary>
  internal unsafe static void SerializeMessageElements(CArchive* archive, IOwMessageStruct** elements, int count)
  {
    if (count != 0 && elements == null)
      Module1.AfxThrowInvalidArgException();
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        uint chunk = remaining < 536870911U ? remaining : 536870911U;
        uint bytes = chunk * 4U;
        Module1.dll(archive, (void*) current, bytes);
        remaining -= chunk;
        current += bytes;
      }
    }
    else
    {
      uint remaining = (uint) count;
      byte* current = (byte*) elements;
      while (remaining > 0U)
      {
        uint chunk = remaining < 536870911U ? remaining : 536870911U;
        uint bytes = chunk * 4U;
        if (Module1.dlk(archive, (void*) current, bytes) != bytes)
        {
          Module1.AfxThrowArchiveException(3, 0);
          break;
        }
        remaining -= chunk;
        current += bytes;
      }
    }
  }

  /// <summary>
  /// Turns a short read into an archive exception with code 3; callers may rely on the buffer being
  /// fully filled when it returns.
  /// </summary>
  internal unsafe static void EnsureRead(CArchive* archive, void* buffer, uint count)
  {
    if (Module1.dlk(archive, buffer, count) == count)
      return;
    Module1.AfxThrowArchiveException(3, 0);
  }

  /// <summary>
  /// Inverts bit 0 of the flags at offset 24: flags 0 gives 1, and flags 1 gives 0. This is the
  /// same bit that selects the branch in every Serialize method above.
  /// </summary>
  internal unsafe static int IsStoring(CArchive* archive)
  {
    return ~*(int*) ((byte*) archive + 24) & 1;
  }

  /// <summary>
  /// Forwards to SendMessageA, the ANSI entry point, and returns its result unchanged.
  /// </summary>
  internal unsafe static int SendMessage(WindowNative* hWnd, uint Msg, uint wParam, int lParam)
  {
    return Module1.SendMessageA(hWnd, Msg, wParam, lParam);
  }

  /// <summary>
  /// Bounds-checked access to the 4-byte slots of the uint array; an out-of-range index raises the
  /// invalid-argument exception.
  /// </summary>
  internal unsafe static uint* GetUIntAt(CUIntArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (uint*) (*(int*) ((byte*) array + 4) + index * 4);
    Module1.AfxThrowInvalidArgException();
    return (uint*) 0;
  }

  internal unsafe static uint* GetUIntElementAt(CUIntArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (uint*) (*(int*) ((byte*) array + 4) + index * 4);
    Module1.AfxThrowInvalidArgException();
    return (uint*) 0;
  }

  internal unsafe static int GetUIntUpperBound(CUIntArray* array)
  {
    return *(int*) ((byte*) array + 8) - 1;
  }

  internal unsafe static int GetStringUpperBound(CStringArray* array)
  {
    return *(int*) ((byte*) array + 8) - 1;
  }

  /// <summary>
  /// Returns the prior count as the new element's index after passing it to dlo.
  /// </summary>
  internal unsafe static int AddUInt(CUIntArray* array, uint newElement)
  {
    int size = *(int*) ((byte*) array + 8);
    Module1.dlo(array, size, newElement);
    return size;
  }

  /// <summary>
  /// Writes the enum's int value at offset 284 of the line object.
  /// </summary>
  internal unsafe static void SetLineDirection(GdLine* line, gd.GdDirection direction)
  {
    *(int*) ((byte*) line + 284) = (int) direction;
  }

  internal unsafe static void SetLineArt(GdLine* line, gd.GdLineArt lineArt)
  {
    *(int*) ((byte*) line + 224) = (int) lineArt;
  }

  /// <summary>
  /// Passes the current count as the position to dly and returns that index.
  /// </summary>
  internal unsafe static int AddString(CStringArray* array, Handle* newElement)
  {
    int size = *(int*) ((byte*) array + 8);
    Module1.dly(array, size, newElement);
    return size;
  }

  /// <summary>
  /// Returns the address of the 4-byte string slot at the index, not a copy; writes through it
  /// change the array.
  /// </summary>
  internal unsafe static Handle* GetStringAt(CStringArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (Handle*) (*(int*) ((byte*) array + 4) + index * 4);
    Module1.AfxThrowInvalidArgException();
    return (Handle*) 0;
  }

  internal unsafe static Handle* GetStringElementAt(CStringArray* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (Handle*) (*(int*) ((byte*) array + 4) + index * 4);
    Module1.AfxThrowInvalidArgException();
    return (Handle*) 0;
  }

  internal unsafe static int GetStringCount(CStringArray* array)
  {
    return *(int*) ((byte*) array + 8);
  }

  internal unsafe static void SetTextAlign(GdTextLine* textLine, UiTextAlign textAlign)
  {
    *(int*) ((byte*) textLine + 220) = (int) textAlign;
  }

  internal unsafe static void SetTextType(GdTextLine* textLine, gd.GdTextTyp textType)
  {
    *(int*) ((byte*) textLine + 216) = (int) textType;
  }

  /// <summary>
  /// Returns the address of the text at offset 247 inside the object, not a copy.
  /// </summary>
  internal unsafe static sbyte* GetFpDataType(FpData* fp)
  {
    return (sbyte*) fp + 247;
  }

  /// <summary>
  /// Copies bytes up to and including the zero terminator into offset 247; "AB" writes three bytes
  /// at 247 to 249. The length is limited only by where the terminator falls.
  /// </summary>
  internal unsafe static void SetFpDataType(FpData* fp, sbyte* dataType)
  {
    sbyte* source = dataType;
    sbyte value;
    do
    {
      value = *source;
      *((sbyte*) fp + 247 + (source - dataType)) = value;
      ++source;
    }
    while (value != 0);
  }

  /// <summary>
  /// The two status fields lie two bytes apart, at 308 and 310.
  /// </summary>
  internal unsafe static GdFpStatus* GetFpSecondStatus(FpData* fp)
  {
    return (GdFpStatus*) ((byte*) fp + 310);
  }

  internal unsafe static GdFpStatus* GetFpFirstStatus(FpData* fp)
  {
    return (GdFpStatus*) ((byte*) fp + 308);
  }

  internal unsafe static void SetFpSide(FpData* fp, gd.GdSeite side)
  {
    *(int*) ((byte*) fp + 304) = (int) side;
  }

  internal unsafe static void SetFpMin(FpData* fp, byte min)
  {
    *((byte*) fp + 299) = min;
  }

  /// <summary>
  /// Same terminator-inclusive copy as SetFpDataType, into offset 213.
  /// </summary>
  internal unsafe static void SetFpText(FpData* fp, sbyte* text)
  {
    sbyte* source = text;
    sbyte value;
    do
    {
      value = *source;
      *((sbyte*) fp + 213 + (source - text)) = value;
      ++source;
    }
    while (value != 0);
  }

  /// <summary>
  /// Always clears bit 3 (value 8) first, then sets it again only when enabled is non-zero. Flags
  /// 13 with enabled 0 become 5; with enabled 1 they stay 13.
  /// </summary>
  internal unsafe static void SetObjectFlag(GdObject* gdObject, int enabled)
  {
    *(int*) ((byte*) gdObject + 100) &= -9;
    uint flags = (uint) *(int*) ((byte*) gdObject + 100);
    if (enabled == 0)
      return;
    *(int*) ((byte*) gdObject + 100) = (int) flags | 8;
  }

  /// <summary>
  /// Returns the addresses of the name text inside the block, at 230 and 282, which callers can
  /// read or write in place.
  /// </summary>
  internal unsafe static sbyte* GetBlockFirstName(GdBlock* block)
  {
    return (sbyte*) block + 230;
  }

  internal unsafe static sbyte* GetBlockSecondName(GdBlock* block)
  {
    return (sbyte*) block + 282;
  }

  internal unsafe static void SetBlockType(GdBlock* block, gd.GdBlockType type)
  {
    *(int*) ((byte*) block + 224) = (int) type;
  }

  /// <summary>
  /// X goes at offset 0 and Y at offset 4.
  /// </summary>
  internal unsafe static CPoint* InitPoint(CPoint* point, int initX, int initY)
  {
    *(int*) point = initX;
    *(int*) ((byte*) point + 4) = initY;
    return point;
  }

  internal unsafe static uint GetListCount(GdIntDoubleList* list)
  {
    return (uint) *(int*) ((byte*) list + 16);
  }

  internal unsafe static uint GetObjectNumber(GdObject* gdObject)
  {
    return (uint) *(int*) ((byte*) gdObject + 164);
  }

  internal unsafe static void SetBlockCount(GdBlock* block, byte count)
  {
    *((byte*) block + 229) = count;
  }

  internal unsafe static gd.GdObjectTyp GetObjectType(GdObject* gdObject)
  {
    return (gd.GdObjectTyp)(*(int*) ((byte*) gdObject + 88));
  }

  /// <summary>
  /// True only when dmo returns 0 for the two strings.
  /// </summary>
  internal unsafe static bool StringEquals(Handle* text, sbyte* other)
  {
    return Module1.dmo(text, other) == 0;
  }

  /// <summary>
  /// Leaves the coordinates as they are; callers must set them before reading.
  /// </summary>
  internal unsafe static CPoint* InitPoint(CPoint* point)
  {
    return point;
  }

  /// <summary>
  /// All of these message handlers ignore their extra arguments and only call djv on the window.
  /// </summary>
  internal unsafe static void OnSize(Window* window, uint type, int width, int height)
  {
    Module1.djv(window);
  }

  internal unsafe static void OnKeyDown(Window* window, uint character, uint repeatCount, uint flags)
  {
    Module1.djv(window);
  }

  /// <summary>
  /// The int at offset 32 of the window is passed to the Win32 EnableWindow call as the window
  /// handle; 0 disables and 1 enables it.
  /// </summary>
  internal unsafe static void DisableNativeWindow(Window* window)
  {
    Module1.EnableWindow(*(int*) ((byte*) window + 32), 0);
  }

  internal unsafe static void EnableNativeWindow(Window* window)
  {
    Module1.EnableWindow(*(int*) ((byte*) window + 32), 1);
  }

  /// <summary>
  /// The template id is narrowed to 16 bits, so 65541 becomes 5.
  /// </summary>
  internal unsafe static int CreateDialog(CDialog* dialog, uint templateId, Window* parentWindow)
  {
    return Module1.cya(dialog, (ushort) templateId, parentWindow);
  }

  /// <summary>
  /// The int at offset 8 of the device context is passed to GetDeviceCaps as the device handle.
  /// </summary>
  internal unsafe static int GetDeviceCapability(DeviceContext* deviceContext, int index)
  {
    return Module1.GetDeviceCaps(*(int*) ((byte*) deviceContext + 8), index);
  }

  /// <summary>
  /// Reads the application pointer from offset 4 of the module state returned by AfxGetModuleState.
  /// </summary>
  internal unsafe static CWinApp* AfxGetApp()
  {
    return (CWinApp*) (*(int*) ((byte*) Module1.AfxGetModuleState() + 4));
  }

  internal unsafe static CRect* InitRect(CRect* rect)
  {
    return rect;
  }

  /// <summary>
  /// Unlike the other handlers, this one returns djv's result to the caller.
  /// </summary>
  internal unsafe static int OnEraseBackground(Window* window, DeviceContext* deviceContext)
  {
    return Module1.djv(window);
  }

  internal unsafe static void CallDefault(Window* window)
  {
    Module1.djv(window);
  }

  internal unsafe static void OnKeyUp(Window* window, uint character, uint repeatCount, uint flags)
  {
    Module1.djv(window);
  }

  internal unsafe static void OnContextMenu(Window* window, Window* targetWindow, CPoint position)
  {
    Module1.djv(window);
  }

  internal unsafe static void OnChar(Window* window, uint character, uint repeatCount, uint flags)
  {
    Module1.djv(window);
  }

  internal unsafe static void OnKillFocus(Window* window, Window* newWindow)
  {
    Module1.djv(window);
  }

  /// <summary>
  /// Two message numbers are handled here and return 1: the first does nothing else, and the second
  /// first calls cqh on the window. Every other message goes to dnj, whose result is returned.
  /// </summary>
  internal unsafe static int WindowProc(GeWindow* window, uint message, uint wParam, int lParam)
  {
    if (message == 869U)
      return 1;
    if (message == 1774U)
    {
      Module1.cqh(window);
      return 1;
    }
    return Module1.dnj((Window*) window, message, wParam, lParam);
  }
}
