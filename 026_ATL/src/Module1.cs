/*
 * Gives managed code typed access to native objects by reading and writing fields at fixed byte
 * offsets, with each native pointer held as a 32-bit int. Most smart-pointer wrappers are handled
 * the same way: a Reset method zeroes the stored value, a Slot method exposes its address for
 * out-parameters, a Get method reads it back, and a pair of methods compares it with a raw
 * pointer. Several CMwtApp helpers share state. The flag byte at +377, the state ints at +185 and
 * +365, the handles at +216 and +396, and the lock bytes at +12 and +13 are each read or written
 * by more than one method. Other helpers copy _bstr_t and _variant_t values, forward window calls
 * to Win32 through the handle at +32, and reach the managed toolbox and error-state objects, the
 * latter through GCHandle values stored in native memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Syritia.ST.CommonServices.PsrTrisafe;

internal partial class Module1
{
	/// <summary>
	/// Hands the device context handle at +12 over to the caller. The old value is read first, then
	/// +16 and +12 are both zeroed, so a second detach returns zero.
	/// </summary>
	internal unsafe static HDC__* DetachDeviceContext(stingray.foundation.CGraphicsContext* self)
	{
		var hdc = *(int*)((long)self + 12L);
		*(int*)((long)self + 16L) = 0;
		*(int*)((long)self + 12L) = 0;
		return (HDC__*)hdc;
	}

	/// <summary>
	/// Returns true without reading self.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAttached(stingray.foundation.CGraphicsContext* self)
	{
		return true;
	}

	/// <summary>
	/// Passes the GDI handle stored at +4 to the Win32 DeleteObject and maps its nonzero success
	/// result to true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DeleteGdiObject(GdiObjectHandle* self)
	{
		var deleted = ((DeleteObject(*(int*)((long)self + 4L)) != 0) ? 1 : 0);
		int result = deleted;
		return result != 0;
	}

	/// <summary>
	/// Returns the old handle from +4 after zeroing it and clearing the flag byte at +8, which
	/// IsFlagSet reads and ClearFlag also resets.
	/// </summary>
	internal unsafe static void* DetachHandle(FlaggedHandle* self)
	{
		var handle = *(int*)((long)self + 4L);
		*(int*)((long)self + 4L) = 0;
		*(sbyte*)((long)self + 8L) = 0;
		return (void*)handle;
	}

	/// <summary>
	/// Returns false without reading self.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullHandle(FlaggedHandle* self)
	{
		return false;
	}

	/// <summary>
	/// Returns self and reads nothing from other, so no bytes are copied. The other Assign…Copy
	/// methods behave the same way.
	/// </summary>
	[SpecialName]
	internal unsafe static AssignOperand* AssignFrom(AssignOperand* self, AssignOperand* other)
	{
		return self;
	}

	/// <summary>
	/// True while the byte at +8 is nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFlagSet(FlaggedHandle* self)
	{
		return *(byte*)((long)self + 8L) != 0;
	}

	internal unsafe static void ClearFlag(FlaggedHandle* self)
	{
		*(sbyte*)((long)self + 8L) = 0;
	}

	/// <summary>
	/// Stores the value as a one-byte bool at +3024 of the main frame.
	/// </summary>
	internal unsafe static void SetSuspended(CMainFrame* self, [MarshalAs(UnmanagedType.U1)] bool bSuspend)
	{
		*(bool*)((long)self + 3024L) = bSuspend;
	}

	/// <summary>
	/// A null name returns false without calling GetBNSinglePropertyString. Otherwise the call is
	/// made with property 3111 and limit 255, and only a zero status counts as success.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UtlCLibFwUpdateAssembly(sbyte* szAssemblyName)
	{
		var result = false;
		if (szAssemblyName != null)
		{
			var status = GetBNSinglePropertyString(3111u, szAssemblyName, 255u);
			result = status == 0;
		}
		return result;
	}

	/// <summary>
	/// Zeroes the stored 32-bit pointer value, so GetSecurityManager afterwards yields null. Every
	/// Reset…Init and Reset…Ptr method below does the same for its type, and none reads its nNull
	/// argument.
	/// </summary>
	internal unsafe static SecurityManagerInitializer* ResetSecurityManagerInit(SecurityManagerInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Returns the address of the stored pointer itself, so a create or query call can write its
	/// out-parameter straight into it. Every …Slot method here works this way.
	/// </summary>
	internal unsafe static ISecurityManager** SecurityManagerSlot(SecurityManagerPtr* self)
	{
		return (ISecurityManager**)self;
	}

	/// <summary>
	/// Reinterprets the stored four bytes as a pointer without touching any reference count. The
	/// other Get… accessors for smart pointers work the same way.
	/// </summary>
	internal unsafe static SecurityManagerRef* GetSecurityManager(SecurityManagerPtr* self)
	{
		return (SecurityManagerRef*)(*(int*)self);
	}

	internal unsafe static BusNavPtrInitializer* ResetBusNavInit(BusNavPtrInitializer* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IBusNav** BusNavSlot(BusNavPtr* self)
	{
		return (IBusNav**)self;
	}

	internal unsafe static BusNavRef* GetBusNav(BusNavPtr* self)
	{
		return (BusNavRef*)(*(int*)self);
	}

	internal unsafe static DeviceTypeListInitializer* ResetDeviceTypeListInit(DeviceTypeListInitializer* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IBusNavDeviceTypeList** DeviceTypeListSlot(DeviceTypeListPtr* self)
	{
		return (IBusNavDeviceTypeList**)self;
	}

	internal unsafe static DeviceTypeListRef* GetDeviceTypeList(DeviceTypeListPtr* self)
	{
		return (DeviceTypeListRef*)(*(int*)self);
	}

	/// <summary>
	/// Returns true when the stored value differs from pT truncated to 32 bits, so this is the
	/// inequality test. IsDeviceTypeListSame is the equality test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDeviceTypeListEqual(DeviceTypeListPtr* self, IBusNavDeviceTypeList* pT)
	{
		return (uint)((*(int*)self != (int)((long)pT)) ? 1u : 0u)!=0u;
	}

	internal unsafe static DeviceTypeList2Initializer* ResetDeviceTypeList2Init(DeviceTypeList2Initializer* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IBusNavDeviceTypeList2** DeviceTypeList2Slot(DeviceTypeList2Ptr* self)
	{
		return (IBusNavDeviceTypeList2**)self;
	}

	internal unsafe static DeviceTypeList2Ref* GetDeviceTypeList2(DeviceTypeList2Ptr* self)
	{
		return (DeviceTypeList2Ref*)(*(int*)self);
	}

	/// <summary>
	/// Inequality test, as in IsDeviceTypeListEqual.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDeviceTypeList2Equal(DeviceTypeList2Ptr* self, IBusNavDeviceTypeList2* pT)
	{
		return (uint)((*(int*)self != (int)((long)pT)) ? 1u : 0u)!=0u;
	}

	internal unsafe static SdioManagerInitializer* ResetSdioManagerInit(SdioManagerInitializer* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static SdioManagerRef* GetSdioManager(SdioManagerPtr* self)
	{
		return (SdioManagerRef*)(*(int*)self);
	}

	/// <summary>
	/// Inequality test: true when the stored value and pT differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSdioManagerEqual(SdioManagerPtr* self, ISDIOManager* pT)
	{
		return (uint)((*(int*)self != (int)((long)pT)) ? 1u : 0u)!=0u;
	}

	internal unsafe static SdioDataInitializer* ResetSdioDataInit(SdioDataInitializer* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ISDIOData** SdioDataSlot(SdioDataPtr* self)
	{
		return (ISDIOData**)self;
	}

	internal unsafe static SdioDataRef* GetSdioData(SdioDataPtr* self)
	{
		return (SdioDataRef*)(*(int*)self);
	}

	internal unsafe static SecurityManagerPtr* ResetSecurityManagerPtr(SecurityManagerPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static BusNavPtr* ResetBusNavPtr(BusNavPtr* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static DeviceTypeListPtr* ResetDeviceTypeListPtr(DeviceTypeListPtr* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Equality test on the 32-bit values. For example, an empty holder compared with a null pT
	/// gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDeviceTypeListSame(DeviceTypeListPtr* self, IBusNavDeviceTypeList* pT)
	{
		return *(int*)self == (int)((long)pT);
	}

	internal unsafe static DeviceTypeList2Ptr* ResetDeviceTypeList2Ptr(DeviceTypeList2Ptr* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDeviceTypeList2Same(DeviceTypeList2Ptr* self, IBusNavDeviceTypeList2* pT)
	{
		return *(int*)self == (int)((long)pT);
	}

	internal unsafe static SdioManagerPtr* ResetSdioManagerPtr(SdioManagerPtr* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSdioManagerSame(SdioManagerPtr* self, ISDIOManager* pT)
	{
		return *(int*)self == (int)((long)pT);
	}

	internal unsafe static SdioDataPtr* ResetSdioDataPtr(SdioDataPtr* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// COM treats negative HRESULTs as failures, and only those reach _com_issue_error. Zero and
	/// positive codes return normally.
	/// </summary>
	internal unsafe static void ThrowOnComError(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	/// <summary>
	/// The copy constructor: shares the source's data block instead of copying it. The reference
	/// count at +8 of the block is raised atomically. A null block is shared as null with no count
	/// change. Self is new and holds no block yet.
	/// </summary>
	[SpecialName]
	internal unsafe static _bstr_t* ConstructBstrTCopy(_bstr_t* self, _bstr_t* s)
	{
		// Copies the raw block pointer first, so self and s afterwards name the same block.
		var data = *(int*)s;
		*(int*)self = data;
		if (data != 0)
		{
			InterlockedIncrement(data + 8);
		}
		return self;
	}

	/// <summary>
	/// Raises the shared count at +8 of the data block atomically. A self holding no block is left
	/// alone.
	/// </summary>
	internal unsafe static void AddRefBstr(_bstr_t* self)
	{
		var data = (uint)(*(int*)self);
		if (data != 0)
		{
			InterlockedIncrement(data + 8);
		}
	}

	/// <summary>
	/// Raises the count at +8 atomically and then reads it back. For example, a count of 1 becomes
	/// 2 and 2 is returned.
	/// </summary>
	internal unsafe static uint GetBstrRefCount(_bstr_t.Data_t* self)
	{
		var refCount = (int*)((long)self + 8L);
		InterlockedIncrement(refCount);
		return (uint)(*(int*)refCount);
	}

	/// <summary>
	/// The copy constructor. VariantInit runs first so VariantCopy never tries to clear whatever
	/// bytes the new self held. A failing HRESULT throws through _com_issue_error, so the method
	/// only returns on success.
	/// </summary>
	[SpecialName]
	internal unsafe static _variant_t* ConstructVariantTCopy(_variant_t* self, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)self);
		var hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return self;
	}

	/// <summary>
	/// Returns 1 only when all of these hold: the message at +4 is 256, wParam at +8 is 112, bit 14
	/// of the high half of lParam at +14 is clear, and GetKeyState reports keys 16, 17 and 18 all
	/// up. GetKeyState is negative while a key is held. Any other case returns 0.
	/// </summary>
	internal unsafe static int IsCopyShortcutMessage(CMwtApp* self, tagMSG* lpMsg)
	{
		var result = false;
		if (*(uint*)((long)lpMsg + 4L) == 256u 
			&& *(uint*)((long)lpMsg + 8L) == 112u 
			&& (*(short*)((long)lpMsg + 14L) & 16384) == 0 
			&& GetKeyState(16) >= 0 
			&& GetKeyState(17) >= 0 
			&& GetKeyState(18) >= 0)
		{
			result = true;
		}
		return result ? 1 : 0;
	}

	/// <summary>
	/// Releases the collection item embedded at +16 of the pane info.
	/// </summary>
	internal unsafe static void ReleaseMessageLock(tagPaneInfoEx* self)
	{
		ReleaseCollectionItem((CollectionItem*)((long)self + 16L));
	}

	/// <summary>
	/// Passes the value at +224 to NotifySuccess or NotifyFailure depending on bSuc, and returns 0
	/// on both paths.
	/// </summary>
	internal unsafe static int FinishSession(CMwtApp* self, [MarshalAs(UnmanagedType.U1)] bool bSuc)
	{
		if (bSuc)
		{
			NotifySuccess(*(int*)((long)self + 224L));
		}
		else
		{
			NotifyFailure(*(int*)((long)self + 224L));
		}
		return 0;
	}

	/// <summary>
	/// Moves self back 180 bytes before calling IsAppFlagSet, whose +377 read therefore tests the
	/// byte at self+197.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsActiveApp(CMwtApp* self)
	{
		return IsAppFlagSet((CMwtApp*)((long)self - 180L));
	}

	/// <summary>
	/// Returns RunHandle's result for the handle at +216. StartAppTimer uses the same helper on
	/// +396.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsRunningWithMainFrame(CMwtApp* self)
	{
		return RunHandle(*(int*)((long)self + 216L));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsActiveAndReady(CMwtApp* self)
	{
		var result = false;
		// Uses the same shifted flag as IsActiveApp. Only when that flag is set does the int at
		// +185 matter, and it must be zero. A clear flag returns false without reading +185.
		if (IsAppFlagSet((CMwtApp*)((long)self - 180L)))
		{
			result = *(int*)((long)self + 185L) == 0;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSpecialModeReady(CMwtApp* self)
	{
		// The int at +185 must equal 204. If it does not, the && returns false before
		// IsHandleReady is called on the handle at +216.
		return *(int*)((long)self + 185L) == 204 && IsHandleReady(*(int*)((long)self + 216L));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsMainFrameReady(CMwtApp* self)
	{
		return IsHandleReady(*(int*)((long)self + 216L));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsShutdownRequested(CMwtApp* self)
	{
		// Reads the byte at +380.
		return *(byte*)((long)self + 380L) != 0;
	}

	/// <summary>
	/// Returns 1 when the pointer-sized field at +96 is null, otherwise 0.
	/// </summary>
	internal unsafe static int IsZeroCounter(CMwtApp* self)
	{
		var result = false;
		if (*(void**)((long)self + 96L) == null)
		{
			result = true;
		}
		return result ? 1 : 0;
	}

	/// <summary>
	/// Returns the fixed negative HRESULT -2147467259 without reading self. ReleaseCachedHandle,
	/// GetTickCount, TryLock and ClearToolBoxCategories return the same value on failure.
	/// </summary>
	internal unsafe static int GetErrorNotImplemented(CMwtApp* self)
	{
		return -2147467259;
	}

	/// <summary>
	/// The handle is read 144 bytes before self. Zero gives the failure code without calling
	/// ReleaseHandle; any other value is released and 0 is returned.
	/// </summary>
	internal unsafe static int ReleaseCachedHandle(CMwtApp* self)
	{
		var result = -2147467259;
		var handle = (uint)(*(int*)((long)self - 144L));
		if (handle != 0)
		{
			ReleaseHandle(handle);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// A null out-pointer gets the failure code and nothing is written. Otherwise the 32-bit value
	/// at +8 is copied out.
	/// </summary>
	internal unsafe static int GetTickCount(CMwtApp* self, uint* pdwTickCount)
	{
		if (pdwTickCount == null)
		{
			return -2147467259;
		}
		*(int*)pdwTickCount = *(int*)((long)self + 8L);
		return 0;
	}

	internal unsafe static int ReturnZero(CMwtApp* self)
	{
		return 0;
	}

	/// <summary>
	/// The byte at +13 is a busy guard. While it is set, the call changes nothing and returns the
	/// failure code. Otherwise it sets the guard, computes the result from the lock byte at +12,
	/// stores bLock at +12 and clears the guard. A result of 0 means the state changed and 1 means
	/// it already matched. For example, locking while +12 is 0 gives 0, and locking again gives 1.
	/// </summary>
	internal unsafe static int TryLock(CMwtApp* self, [MarshalAs(UnmanagedType.U1)] bool bLock)
	{
		var mwtApp = self;
		var result = -2147467259;
		if (*(byte*)((long)self + 13L) == 0)
		{
			*(sbyte*)((long)self + 13L) = 1;
			if (bLock)
			{
				var ptr = (bool*)((long)mwtApp + 12L);
				result = (*(byte*)ptr == 0) ? 0 : 1;
			}
			else
			{
				var ptr = (bool*)((long)mwtApp + 12L);
				result = (*(byte*)ptr != 0) ? 0 : 1;
			}
			*(bool*)((long)mwtApp + 12L) = bLock;
			*(sbyte*)((long)self + 13L) = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns 1 only when both the guard at +13 and the lock byte at +12 are zero.
	/// </summary>
	internal unsafe static int IsUnlocked(CMwtApp* self)
	{
		var result = false;
		if (*(byte*)((long)self + 13L) == 0 && *(byte*)((long)self + 12L) == 0)
		{
			result = true;
		}
		return result ? 1 : 0;
	}

	/// <summary>
	/// Does nothing when no toolbox instance exists.
	/// </summary>
	internal unsafe static void SetToolBoxEnabled(CMwtApp* self, [MarshalAs(UnmanagedType.U1)] bool bEnable)
	{
		var box = ToolBox.ToolBoxControl.Instance;
		if (box != null)
		{
			box.IsEnabled = bEnable;
		}
	}

	/// <summary>
	/// Writes the byte at +209 that GetStartupFlag reads.
	/// </summary>
	internal unsafe static void SetStartupFlag(CMwtApp* self, [MarshalAs(UnmanagedType.U1)] bool bSet)
	{
		*(bool*)((long)self + 209L) = bSet;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetStartupFlag(CMwtApp* self)
	{
		return *(byte*)((long)self + 209L) != 0;
	}

	/// <summary>
	/// Unlocks every locked category, clears the toolbox and returns 0. Without a toolbox instance
	/// it returns the failure code.
	/// </summary>
	internal unsafe static int ClearToolBoxCategories(CMwtApp* self)
	{
		var result = -2147467259;
		var box = ToolBox.ToolBoxControl.Instance;
		if (box != null)
		{
			// Iterates over a copy, so the loop does not depend on LockedCategories staying
			// unchanged while UnlockCategory runs.
			List<string> lockedCategories = new List<string>(box.LockedCategories);
			var i = 0;
			// Skips the do-while when the list is empty, because its body would otherwise index
			// element 0.
			if (0 < lockedCategories.Count)
			{
				do
				{
					box.UnlockCategory(lockedCategories[i]);
					i++;
				}
				while (i < lockedCategories.Count);
			}
			box.ClearAll();
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns the fixed HRESULT -2147467263 without reading self.
	/// </summary>
	internal unsafe static int GetErrorAccessDenied(CMwtApp* self)
	{
		return -2147467263;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreStringsEqual(CollectionItem* str1, CollectionItem* str2)
	{
		// CompareStrings returns 0 for equal text. The text of str2 is fetched through
		// GetStringData first; the overloads taking sbyte* pass the string directly.
		var psz = GetStringData((ControlHandle*)str2);
		return !(CompareStrings(str1, psz) != 0);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreStringsEqual(CollectionItem* str1, sbyte* psz2)
	{
		return !(CompareStrings(str1, psz2) != 0);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreStringsDifferent(CollectionItem* str1, CollectionItem* str2)
	{
		// Any nonzero comparison result counts as different.
		var psz = GetStringData((ControlHandle*)str2);
		var different = ((CompareStrings(str1, psz) != 0) ? 1 : 0);
		return different != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreStringsDifferent(CollectionItem* str1, sbyte* psz2)
	{
		var different = ((CompareStrings(str1, psz2) != 0) ? 1 : 0);
		return different != 0;
	}

	/// <summary>
	/// Appends through SetAtGrow at the index equal to the current count at +8, then returns that
	/// index. With a count of 3, the element lands at index 3 and 3 is returned.
	/// </summary>
	internal unsafe static int AddPointer(PointerArrayBase* self, CUtlFactory* newElement)
	{
		var index = *(int*)((long)self + 8L);
		SetAtGrow((CPtrArray*)self, index, (void*)newElement);
		return index;
	}

	internal unsafe static IMwtUnknown** GetPointerSlot(PointerArrayAccessor* self, int nIndex)
	{
		// The count at +8 bounds the index and the data pointer at +4 is the base. Slots are 4
		// bytes wide, so index 2 with base 0x1000 gives 0x1008. A negative or too-large index goes
		// to AfxThrowInvalidArgException, and null is returned only if that call comes back.
		if (nIndex >= 0 && nIndex < *(int*)((long)self + 8L))
		{
			return (IMwtUnknown**)(nIndex * 4 + *(int*)((long)self + 4L));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static ComponentManagementInitializer* ResetPointerArrayInit(ComponentManagementInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IComponentManagement* GetComponentManagement(ComponentManagementPtr* self)
	{
		return (IComponentManagement*)(*(int*)self);
	}

	internal unsafe static IComponentManagement** ComponentManagementSlot(ComponentManagementPtr* self)
	{
		return (IComponentManagement**)self;
	}

	internal unsafe static ComponentManagementRef* GetComponentManagementRef(ComponentManagementPtr* self)
	{
		return (ComponentManagementRef*)(*(int*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsComponentManagementEqual(ComponentManagementPtr* self, IComponentManagement* pT)
	{
		// Inequality test on the stored 32-bit value.
		return (uint)((*(int*)self != (int)((long)pT)) ? 1u : 0u) !=0u;
	}

	internal unsafe static OnlineEventInitializer* ResetOnlineEventInit(OnlineEventInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IBusNavOnlineEvent** OnlineEventSlot(OnlineEventPtr* self)
	{
		return (IBusNavOnlineEvent**)self;
	}

	internal unsafe static OnlineEventRef* GetOnlineEvent(OnlineEventPtr* self)
	{
		return (OnlineEventRef*)(*(int*)self);
	}

	internal unsafe static SdioManagerInitializer* ResetSdioManagerInit(SdioManagerInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static SdioDataInitializer* ResetSdioDataInit(SdioDataInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ISDIOData* GetSdioDataInterface(SdioDataPtr* self)
	{
		return (ISDIOData*)(*(int*)self);
	}

	internal unsafe static ProjectInfoInitializer* ResetProjectInfoInit(ProjectInfoInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IProjectInfo** ProjectInfoSlot(ProjectInfoPtr* self)
	{
		return (IProjectInfo**)self;
	}

	internal unsafe static ProjectInfoRef* GetProjectInfo(ProjectInfoPtr* self)
	{
		return (ProjectInfoRef*)(*(int*)self);
	}

	internal unsafe static SignalInfoInitializer* ResetSignalInfoInit(SignalInfoInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ISignalInfo** SignalInfoSlot(SignalInfoPtr* self)
	{
		return (ISignalInfo**)self;
	}

	internal unsafe static SignalInfoRef* GetSignalInfo(SignalInfoPtr* self)
	{
		return (SignalInfoRef*)(*(int*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBusNavEqual(BusNavPtr* self, IBusNav* pT)
	{
		// Inequality test; IsBusNavSame is the equality test.
		return (uint)((*(int*)self != (int)((long)pT)) ? 1u : 0u) != 0u;
	}

	internal unsafe static SdioDevicesInitializer* ResetSdioDevicesInit(SdioDevicesInitializer* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ISDIODevices** SdioDevicesSlot(DioDevicesHolder* self)
	{
		return (ISDIODevices**)self;
	}

	internal unsafe static SdioDevicesRef* GetSdioDevices(DioDevicesHolder* self)
	{
		return (SdioDevicesRef*)(*(int*)self);
	}

	internal unsafe static BusNavPropInitializer* ResetBusNavPropInit(BusNavPropInitializer* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IBusNavProp** BusNavPropSlot(BusNavPropPtr* self)
	{
		return (IBusNavProp**)self;
	}

	internal unsafe static BusNavPropRef* GetBusNavProp(BusNavPropPtr* self)
	{
		return (BusNavPropRef*)(*(int*)self);
	}

	[SpecialName]
	internal unsafe static AssignStringOperand* AssignStringOperandCopy(AssignStringOperand* self, AssignStringOperand* other)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static AssignWideStringOperand* AssignWideStringOperandCopy(AssignWideStringOperand* self, AssignWideStringOperand* other)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static AssignBufferOperand* AssignBufferOperandCopy(AssignBufferOperand* self, AssignBufferOperand* other)
	{
		return self;
	}

	internal unsafe static ComponentManagementPtr* ResetComponentManagementPtr(ComponentManagementPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsComponentManagementSame(ComponentManagementPtr* self, IComponentManagement* pT)
	{
		return *(int*)self == (int)((long)pT);
	}

	internal unsafe static OnlineEventPtr* ResetOnlineEventPtr(OnlineEventPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static SdioManagerPtr* ResetSdioManagerPtr(SdioManagerPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static SdioDataPtr* ResetSdioDataPtr(SdioDataPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ProjectInfoPtr* ResetProjectInfoPtr(ProjectInfoPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static SignalInfoPtr* ResetSignalInfoPtr(SignalInfoPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBusNavSame(BusNavPtr* self, IBusNav* pT)
	{
		return *(int*)self == (int)((long)pT);
	}

	internal unsafe static DioDevicesHolder* ResetSdioDevicesPtr(DioDevicesHolder* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static BusNavPropPtr* ResetBusNavPropPtr(BusNavPropPtr* self, int nNull)
	{
		*(int*)self = 0;
		return self;
	}

	[SpecialName]
	internal unsafe static AssignStreamOperand* AssignStreamOperandCopy(AssignStreamOperand* self, AssignStreamOperand* other)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static AssignRangeOperand* AssignRangeOperandCopy(AssignRangeOperand* self, AssignRangeOperand* other)
	{
		return self;
	}

	internal unsafe static void** GetPointerSlotChecked(CPtrArray* self, int nIndex)
	{
		// Same bounds check and address arithmetic as GetPointerSlot.
		if (nIndex >= 0 && nIndex < *(int*)((long)self + 8L))
		{
			return (void**)(nIndex * 4 + *(int*)((long)self + 4L));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static void** GetPointerSlotUnchecked(CPtrArray* self, int nIndex)
	{
		// Runs the same bounds check as GetPointerSlotChecked, so out-of-range indices throw here
		// as well.
		if (nIndex >= 0 && nIndex < *(int*)((long)self + 8L))
		{
			return (void**)(nIndex * 4 + *(int*)((long)self + 4L));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static int AddPointerToArray(CPtrArray* self, void* newElement)
	{
		// Same append-at-count behaviour as AddPointer.
		var index = *(int*)((long)self + 8L);
		SetAtGrow(self, index, newElement);
		return index;
	}

	/// <summary>
	/// Forwards to the ANSI DeleteFileA and returns its result unchanged.
	/// </summary>
	internal unsafe static int DeleteFile(sbyte* lpFileName)
	{
		return DeleteFileA(lpFileName);
	}

	internal unsafe static int GetCustomToolBarHeight(SECCustomToolBar* self)
	{
		// Reads the height from +528 of the toolbar.
		return *(int*)((long)self + 528L);
	}

	/// <summary>
	/// Every CWnd helper here reads the window handle at +32 and passes it to the matching Win32
	/// call.
	/// </summary>
	internal unsafe static int IsWindowVisibleWnd(CWnd* self)
	{
		return IsWindowVisible(*(int*)((long)self + 32L));
	}

	internal unsafe static int PostMessageToWnd(CWnd* self, uint message, uint wParam, int lParam)
	{
		return PostMessageA(*(int*)((long)self + 32L), message, wParam, lParam);
	}

	internal unsafe static IStream* GetStreamPointer(StreamPtr* self)
	{
		return (IStream*)(*(int*)self);
	}

	internal unsafe static int IsWindowIconic(CWnd* self)
	{
		return IsIconic(*(int*)((long)self + 32L));
	}

	internal unsafe static int SetWindowForeground(CWnd* self)
	{
		return SetForegroundWindow(*(int*)((long)self + 32L));
	}

	internal unsafe static int IsChildWindow(CWnd* self, CWnd* pWnd)
	{
		HWND__* childHandle;
		// A null pWnd becomes a null child handle instead of being dereferenced.
		if (pWnd == null)
		{
			childHandle = null;
		}
		else
		{
			childHandle = (HWND__*)(*(int*)((long)pWnd + 32L));
		}
		return IsChild(*(int*)((long)self + 32L), childHandle);
	}

	internal unsafe static CWnd* GetFocusedWindow()
	{
		// Maps the focused window handle to a CWnd through WindowFromHandle.
		return WindowFromHandle(GetFocus());
	}

	internal unsafe static CWnd* GetParentWindow(CWnd* self)
	{
		return WindowFromHandle(GetParent(*(int*)((long)self + 32L)));
	}

	internal unsafe static CDocTemplate* GetDocTemplate(CDocument* self)
	{
		// Reads the template pointer at +40 of the document.
		return (CDocTemplate*)(*(int*)((long)self + 40L));
	}

	internal unsafe static int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
	{
		// Forwards to the ANSI MessageBoxA.
		return MessageBoxA(hWnd, lpText, lpCaption, uType);
	}

	internal unsafe static int ShowMessageBox(CWnd* self, sbyte* lpszText, sbyte* lpszCaption, uint nType)
	{
		return ShowWindowMessageBox(self, lpszText, lpszCaption, nType);
	}

	internal unsafe static int GetPointerArrayCount(CPtrArray* self)
	{
		// Returns the count at +8, the same value the slot accessors check indices against.
		return *(int*)((long)self + 8L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsMainFrameFlagSet(CMainFrame* self)
	{
		// Reads the byte at +3051 of the main frame.
		return *(byte*)((long)self + 3051L) != 0;
	}

	/// <summary>
	/// Zeroes ten 4-byte fields at offsets 0 through 36, the first 40 bytes, and returns self.
	/// </summary>
	internal unsafe static COnlParameters* ResetOnlParameters(COnlParameters* self)
	{
		*(int*)self = 0;
		*(int*)((long)self + 4L) = 0;
		*(int*)((long)self + 8L) = 0;
		*(int*)((long)self + 12L) = 0;
		*(int*)((long)self + 16L) = 0;
		*(int*)((long)self + 20L) = 0;
		*(int*)((long)self + 24L) = 0;
		*(int*)((long)self + 28L) = 0;
		*(int*)((long)self + 32L) = 0;
		*(int*)((long)self + 36L) = 0;
		return self;
	}

	internal unsafe static int ClearAppFlag(CMwtApp* self)
	{
		// Writes the byte at +205 only when it is set, and returns 0 either way.
		if (*(byte*)((long)self + 205L) != 0)
		{
			*(sbyte*)((long)self + 205L) = 0;
		}
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAppFlagSet(CMwtApp* self)
	{
		// IsActiveApp and IsActiveAndReady reach this byte at +377 through a pointer shifted back
		// 180 bytes.
		return *(byte*)((long)self + 377L) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAppStateNormal(CMwtApp* self)
	{
		// Compares the int at +365 with 204, the same value IsSpecialModeReady expects at +185.
		return *(int*)((long)self + 365L) == 204;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAppFlagSet2(CMwtApp* self)
	{
		return *(byte*)((long)self + 382L) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAppStateZero(CMwtApp* self)
	{
		// True when the int at +365 is zero.
		return (uint)(*(int*)((long)self + 365L) == 0 ? 1u : 0u) != 0u;
	}

	internal unsafe static void ToggleAppFlag(CMwtApp* self)
	{
		// Reads the flag through IsAppFlagSet and passes its negation to SetAppFlag. For example,
		// a set flag leads to SetAppFlag(false).
		var newValue = ((!IsAppFlagSet(self)) ? 1 : 0);
		SetAppFlag(self, newValue != 0);
	}

	internal unsafe static void ResetAppFlag(CMwtApp* self)
	{
		ResetAppFlagCore(self);
	}

	internal unsafe static void StartAppTimer(CMwtApp* self)
	{
		// StartAppTimer, StopAppTimer and ResetAppTimer all act on the handle at +396.
		RunHandle(*(int*)((long)self + 396L));
	}

	internal unsafe static void StopAppTimer(CMwtApp* self)
	{
		StopHandle(*(int*)((long)self + 396L));
	}

	internal unsafe static void ResetAppTimer(CMwtApp* self)
	{
		ResetHandle(*(int*)((long)self + 396L));
	}

	internal unsafe static void ShowErrorStateIfNeeded(CMwtApp* self)
	{
		var expected = true;
		// Compares HasErrorState with true. When they match, the int at +388 is turned back into a
		// GCHandle and its Target is cast to IPsrErrorState. That cast expects the value to come
		// from a GCHandle that is still allocated.
		if (HasErrorState(self) == expected)
		{
			var handlePtr = new IntPtr(*(int*)((long)self + 388L));
			var handle = (GCHandle)handlePtr;
			((IPsrErrorState)handle.Target).ShowErrorStateDialog();
		}
	}

	internal unsafe static IPsrErrorState GetErrorState(ErrorStateHandle* self)
	{
		// Converts the GCHandle value stored at offset 0 and returns its target object.
		// GetErrorStateCopy does exactly the same, so both return the same object.
		var handlePtr = new IntPtr(*(int*)self);
		var handle = (GCHandle)handlePtr;
		return (IPsrErrorState)handle.Target;
	}

	internal unsafe static IPsrErrorState GetErrorStateCopy(ErrorStateHandle* self)
	{
		var handlePtr = new IntPtr(*(int*)self);
		var handle = (GCHandle)handlePtr;
		return (IPsrErrorState)handle.Target;
	}

	internal unsafe static BusNavPropInitializer* ResetBusNavPropInit(BusNavPropInitializer* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IBusNavProp* GetBusNavPropPointer(BusNavPropPtr* self)
	{
		return (IBusNavProp*)(*(int*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBusNavPropEqual(BusNavPropPtr* self, IBusNavProp* pT)
	{
		// Inequality test; IsBusNavPropSame is the equality test.
		return (uint)((*(int*)self != (int)((long)pT)) ? 1u : 0u) !=0u;
	}

	internal unsafe static BusNavPropPtr* ResetBusNavPropPtr(BusNavPropPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBusNavPropSame(BusNavPropPtr* self, IBusNavProp* pT)
	{
		return *(int*)self == (int)((long)pT);
	}

	internal unsafe static CApplication* InitApplication(CApplication* self)
	{
		*(int*)((long)self + 12L) = 0;
		InitComHandleCollection((ComHandleCollection*)((long)self + 16L));
		return self;
	}

	internal unsafe static void AddRefApplication(CApplication* self)
	{
		// A plain read-modify-write of the count at +12, unlike the interlocked _bstr_t count.
		// ReleaseApplication subtracts one in the same way.
		var refCount = *(int*)((long)self + 12L);
		*(int*)((long)self + 12L) = refCount + 1;
	}

	internal unsafe static void ReleaseApplication(CApplication* self)
	{
		var refCount = *(int*)((long)self + 12L);
		*(int*)((long)self + 12L) = refCount - 1;
	}

	internal unsafe static PreTranslateHolder* PassThroughPreTranslate(PreTranslateHolder* self)
	{
		// Each PassThrough… method returns its argument unchanged.
		return self;
	}

	internal unsafe static MessageFilterHolder* PassThroughMessageFilter(MessageFilterHolder* self)
	{
		return self;
	}

	internal unsafe static IComponentManagement* PassThroughComponentManagement(IComponentManagement* self)
	{
		return self;
	}

	internal unsafe static IConnectionPointContainer* PassThroughConnectionPoint(IConnectionPointContainer* self)
	{
		return self;
	}

	internal unsafe static IApplication* PassThroughApplication(IApplication* self)
	{
		return self;
	}

	internal unsafe static SECToolBarManager* GetToolBarManager(CMainFrame* self)
	{
		// Reads the toolbar manager pointer at +272 of the main frame.
		return (SECToolBarManager*)(*(int*)((long)self + 272L));
	}

	internal unsafe static IExtendContextMenu* PassThroughExtendContextMenu(IExtendContextMenu* self)
	{
		return self;
	}

	internal unsafe static StringToULongHashFun* InitHashTable(StringToULongHashFun* self, uint size)
	{
		*(int*)self = (int)size;
		// Any size from 0 to 3 stores 5. Larger sizes start from 2*size+1 and step by 2 until no
		// odd divisor from 3 up to half the candidate divides it, so the stored value is prime.
		// For size 4: 9 is divisible by 3, so the candidate becomes 11. 11 survives divisors 3 and
		// 5, then 7 exceeds 11>>1 = 5, and 11 is stored.
		if (size <= 3u)
		{
			*(int*)self = 5;
		}
		else
		{
			uint candidate;
			uint divisor = 3u;
			candidate = size * 2u + 1u;
			if (6u <= (candidate & 4294967294u))
			{
				do
				{
					// A divisor hit moves to the next odd candidate and restarts trial division at
					// 3, because the new number has to be tested from the smallest divisor.
					if (candidate % divisor == 0)
					{
						divisor = 3u;
						candidate += 2u;
					}
					else
					{
						divisor += 2u;
					}
				}
				while (divisor <= (candidate >> 1));
			}
			*(int*)self = (int)candidate;
		}
		return self;
	}

	internal unsafe static uint GetHashTableSize(StringToULongHashFun* self)
	{
		// Returns the size stored by InitHashTable.
		return (uint)(*(int*)self);
	}

	internal unsafe static void ClearList(ListBase* self)
	{
		// Clears the list storage at the same address as the list.
		ClearListStorage((ListStorage*)self);
	}

	internal unsafe static void AddRefFramework(CFramework* self)
	{
		// Increments the count at +4 with the same plain arithmetic as AddRefApplication.
		// ReleaseFramework decrements it.
		var refCount = *(int*)((long)self + 4L);
		*(int*)((long)self + 4L) = refCount + 1;
	}

	internal unsafe static void ReleaseFramework(CFramework* self)
	{
		var refCount = *(int*)((long)self + 4L);
		*(int*)((long)self + 4L) = refCount - 1;
	}

	internal unsafe static ICfControlContainer* PassThroughControlContainer(ICfControlContainer* self)
	{
		return self;
	}

	internal unsafe static IMwtAddIn* PassThroughAddIn(IMwtAddIn* self)
	{
		return self;
	}

	internal unsafe static IPreTranslateMessage* PassThroughPreTranslateMessage(IPreTranslateMessage* self)
	{
		return self;
	}

	internal unsafe static IMwtFramework* PassThroughFramework(IMwtFramework* self)
	{
		return self;
	}

}
