/*
 * Reads and writes native objects directly through fixed byte offsets: GDI+ wrapper structs, an
 * image buffer, array containers, a wide-string buffer and several dialog classes. The GDI+
 * wrappers keep a native handle in one slot and a last-status slot next to it. Each call records a
 * non-Ok result there, and TakeImageStatus hands that result back once and clears it. GDI+
 * start-up is reference counted under a critical section, and device contexts are recycled through
 * a four-slot lock-free cache. The dialog handlers move data between member fields and controls
 * with DDX, then enable or disable controls from that data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Syncfusion;
using System.Resources;
internal partial class Module1
{
	/// <summary>
	/// Copies the X and Y floats at offsets 0 and 4 from point into b and returns b, so a call can
	/// be used inside an expression.
	/// </summary>
	internal static unsafe Gdiplus.PointF* CopyPointF(Gdiplus.PointF* b, Gdiplus.PointF* point)
	{
		*(float*)b = *(float*)point;
		*(float*)((int)b + 4) = *(float*)((int)point + 4);
		return b;
	}

	/// <summary>
	/// Same two-field copy as CopyPointF, for the integer X and Y.
	/// </summary>
	internal static unsafe Gdiplus.Point* CopyPoint(Gdiplus.Point* b, Gdiplus.Point* point)
	{
		*(int*)((int)b + 0) = *(int*)((int)point + 0);
		*(int*)((int)b + 4) = *(int*)((int)point + 4);
		return b;
	}

	/// <summary>
	/// Fills the Rect layout X, Y, Width, Height at offsets 0, 4, 8 and 12 and returns b.
	/// </summary>
	internal static unsafe Gdiplus.Rect* SetRectValues(Gdiplus.Rect* b, int x, int y, int width, int height)
	{
		*(int*)((int)b + 0) = x;
		*(int*)((int)b + 4) = y;
		*(int*)((int)b + 8) = width;
		*(int*)((int)b + 12) = height;
		return b;
	}

	internal static uint GetPixelFormatBitsPerPixel(int pixfmt)
	{
		// Bits 8 to 15 of the format hold the bits per pixel; for an input of 0x2000 the result is
		// 0x20, that is 32.
		return (uint)(pixfmt >> 8 & 255);
	}

	internal static int IsIndexedPixelFormat(int pixfmt)
	{
		// Bit 16 is the indexed flag; the mask keeps the result at 0 or 1.
		return pixfmt >> 16 & 1;
	}

	/// <summary>
	/// Bit 21 of a GDI+ pixel format marks a canonical format. The result is 0 or 1.
	/// </summary>
	internal static int IsCanonicalPixelFormat(int pixfmt)
	{
		return pixfmt >> 21 & 1;
	}

	/// <summary>
	/// An Image keeps its native handle at offset 4 and its last status at offset 8. Only a failure
	/// overwrites the stored status, so an earlier error stays until TakeImageStatus reads it.
	/// </summary>
	internal static unsafe Gdiplus.Status SetImageStatus(Gdiplus.Image* b, Gdiplus.Status status)
	{
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((int)b + 8) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	/// <summary>
	/// The handle slot is zeroed first so that it is null if cloning fails. GdipCloneStringFormat
	/// writes the new handle into offset 0 of b, and its result goes into the status slot at offset
	/// 4. The source handle is read from offset 0 of source.
	/// </summary>
	internal static unsafe Gdiplus.StringFormat* CloneStringFormat(Gdiplus.StringFormat* b, Gdiplus.StringFormat* source)
	{
		*(int*)b = 0;
		*(int*)((int)b + 4) = (int)GdipCloneStringFormat(*(int*)source, (Gdiplus.GpStringFormat**)b);
		return b;
	}

	internal static unsafe void AttachPath(Gdiplus.GraphicsPath* b, Gdiplus.GpPath* nativePath)
	{
		*(int*)b = (int)nativePath;
	}

	/// <summary>
	/// A GraphicsPath has its handle at offset 0, so its status slot is at offset 4, unlike Image
	/// where it is at 8.
	/// </summary>
	internal static unsafe Gdiplus.Status SetPathStatus(Gdiplus.GraphicsPath* b, Gdiplus.Status status)
	{
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((int)b + 4) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	/// <summary>
	/// Passes the native graphics handle at offset 0 to GdipDeleteGraphics.
	/// </summary>
	internal static unsafe void DisposeGraphics(Gdiplus.Graphics* b)
	{
        int num = *((int*)b + 0);
		GdipDeleteGraphics(num);
	}

	/// <summary>
	/// A null image is passed to GDI+ as a null native handle, so GdipDrawImageI decides the
	/// outcome. A failure is stored in the Graphics status slot at offset 4 and also returned.
	/// </summary>
	internal static unsafe Gdiplus.Status DrawImageAt(Gdiplus.Graphics* b, Gdiplus.Image* image, int x, int y)
	{
		Gdiplus.GpImage* intPtr;
		if (image != null)
		{
			intPtr = (Gdiplus.GpImage*)*(int*)((int)image + 4);
		}
		else
		{
			intPtr = null;
		}
		Gdiplus.GpImage* intPtr1 = intPtr;
        int num = *(int*)b;
		Gdiplus.Status status = GdipDrawImageI(num, intPtr1, x, y);
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((int)b + 4) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	internal static unsafe void AttachGraphics(Gdiplus.Graphics* b, Gdiplus.GpGraphics* graphics)
	{
		*(int*)b = (int)graphics;
	}

	internal static unsafe Gdiplus.Status SetGraphicsStatus(Gdiplus.Graphics* b, Gdiplus.Status status)
	{
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((int)b + 4) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	/// <summary>
	/// size is the byte size of the buffer at palette. A failure is kept at offset 8 of the image,
	/// as in SetImageStatus.
	/// </summary>
	internal static unsafe Gdiplus.Status GetImagePalette(Gdiplus.Image* b, Gdiplus.ColorPalette* palette, int size)
	{
        int num = *(int*)((int)b + 4); 
		Gdiplus.Status status = GdipGetImagePalette(num, palette, size);
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((int)b + 8) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	/// <summary>
	/// Reads and resets the stored status to 0, which is Status.Ok, so each recorded error is
	/// reported only once.
	/// </summary>
	internal static unsafe Gdiplus.Status TakeImageStatus(Gdiplus.Image* b)
	{
		Gdiplus.Status num = (Gdiplus.Status)(*(int*)((int)b + 8));
		*(int*)((int)b + 8) = 0;
		return num;
	}

	internal static unsafe void AttachImage(Gdiplus.Image* b, Gdiplus.GpImage* nativeImage)
	{
		*(int*)((int)b + 4) = (int)nativeImage;
	}

	/// <summary>
	/// A Bitmap uses the Image layout, with the handle at 4 and the status at 8. Each successful
	/// lock must be matched by UnlockBitmapBits with the same BitmapData.
	/// </summary>
	internal static unsafe Gdiplus.Status LockBitmapBits(Gdiplus.Bitmap* b, Gdiplus.Rect* rect, uint flags, int format, Gdiplus.BitmapData* lockedBitmapData)
	{
        int num = *(int*)((int)b + 4); 
		Gdiplus.Status status = GdipBitmapLockBits(num, rect, flags, format, lockedBitmapData);
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((int)b + 8) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	internal static unsafe Gdiplus.Status UnlockBitmapBits(Gdiplus.Bitmap* b, Gdiplus.BitmapData* lockedBitmapData)
	{

		int num = *(int*)((int)b + 4);
		Gdiplus.Status status = GdipBitmapUnlockBits(num, lockedBitmapData);
		if (status != Gdiplus.Status.Ok)
		{
			*(int*)((int)b + 8) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	/// <summary>
	/// Rounds the bits in one row up to a multiple of 32, then converts them to bytes. For width 10
	/// at 24 bpp: 240 + 31 = 271, 271 / 32 = 8, and 8 &lt;&lt; 2 = 32 bytes, which pads the 30 data
	/// bytes to a DWORD boundary.
	/// </summary>
	internal static int CalcDibStride(int nWidth, int nBPP)
	{
		return (nWidth * nBPP + 31) / 32 << 2;
	}

	/// <summary>
	/// The GDI+ token is at offset 0 and the critical section starts at offset 4. Shutdown runs
	/// only for a nonzero token, and the token is then zeroed, so a second call does nothing.
	/// </summary>
	internal static unsafe void ShutdownGdiplus(ATL.CImage.CInitGDIPlus* b)
	{
		uint num;
		ATL.CImage.CInitGDIPlus* intPtr = (ATL.CImage.CInitGDIPlus*)((int)b + 4);
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
		num = *(uint*)b;
		if (num != 0)
		{
			GdiplusShutdown(num);
		}
		*(int*)b = 0;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
	}

	/// <summary>
	/// The count at offset 28 is changed only while the section is held, so concurrent add and
	/// release calls cannot lose updates.
	/// </summary>
	internal static unsafe void AddGdiplusReference(ATL.CImage.CInitGDIPlus* b)
	{
		ATL.CImage.CInitGDIPlus* intPtr = (ATL.CImage.CInitGDIPlus*)((int)b + 4);
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
		*(int*)((int)b + 28) = *(int*)((int)b + 28) + 1;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
	}

	/// <summary>
	/// When the decrement reaches zero, GDI+ is shut down with the stored token and the token is
	/// cleared. The nested Enter/Leave on the same section works because a Win32 critical section
	/// can be re-entered by the thread that owns it, and each Enter has a matching Leave.
	/// </summary>
	internal static unsafe void ReleaseGdiplusReference(ATL.CImage.CInitGDIPlus* b)
	{
		ATL.CImage.CInitGDIPlus* intPtr = (ATL.CImage.CInitGDIPlus*)((int)b + 4);
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
		*(int*)((int)b + 28) = *(int*)((int)b + 28) - 1;
		if (*(int*)((int)b + 28) == 0)
		{
			EnterCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
			uint num = *(uint*)b;
			if (num != 0)
			{
				GdiplusShutdown(num);
			}
			*(int*)b = 0;
			LeaveCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
		}
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)intPtr);
	}

	/// <summary>
	/// Scans the four cache slots, atomically swapping each one with null. The first nonzero DC
	/// found belongs to this caller alone, so two threads never receive the same cached DC. If all
	/// slots are empty, a new memory DC compatible with the screen is created.
	/// </summary>
	internal static unsafe HDC__* AcquireCachedDC(ATL.CImage.CDCCache* b)
	{
		int num = 0;
		ATL.CImage.CDCCache* dCCachePointer = b;
		do
		{
			HDC__* value = (HDC__*)InterlockedExchange((int*)dCCachePointer, 0);
			if (value != null)
			{
				return value;
			}
			num++;
			dCCachePointer = (ATL.CImage.CDCCache*)((int)dCCachePointer + 4);
		}
		while (num < 4);
        return CreateCompatibleDC(null);
	}

	/// <summary>
	/// Pushes c into slot 0 and carries any displaced DC on to the next slot, stopping at the first
	/// empty slot. With all slots full [A,B,C,D], releasing E gives [E,A,B,C], and D is deleted
	/// because no slot is left for it.
	/// </summary>
	internal static unsafe void ReleaseCachedDC(ATL.CImage.CDCCache* b, HDC__* c)
	{
		HDC__* num;
		ATL.CImage.CDCCache* dCCachePointer;
		int num1 = 0;
		dCCachePointer = b;
		do
		{
            num = (HDC__*)InterlockedExchange((int*)dCCachePointer, (int)c);
			if (num == null)
			{
				return;
			}
            c = num;
			num1++;
			dCCachePointer = (ATL.CImage.CDCCache*)((int)dCCachePointer + 4);
		}
		while (num1 < 4);
		DeleteDC(num);
	}

	/// <summary>
	/// Stores the HBITMAP at offset 4; UpdateBitmapInfo then fills the other image fields from it
	/// using the given orientation.
	/// </summary>
	internal static unsafe void AttachBitmap(ATL.CImage* b, HBITMAP__* hBitmap, ATL.CImage.DIBOrientation eOrientation)
	{
		*(int*)((int)b + 4) = (int)hBitmap;
		UpdateBitmapInfo(b, eOrientation);
	}

	/// <summary>
	/// Delegates to CreateImageBufferEx, passing 0 and null for its two extra arguments.
	/// </summary>
	internal static unsafe int CreateImageBuffer(ATL.CImage* b, int nWidth, int nHeight, int nBPP, uint dwFlags)
	{
		return CreateImageBufferEx(b, nWidth, nHeight, nBPP, 0, null, dwFlags);
	}

    /// <summary>
    /// Runs only when a bitmap is attached. The handle is saved first, every field is reset (offset
    /// 32 to -1, the bytes at 28 and 29 to 0), and the saved bitmap is deleted last.
    /// </summary>
    internal static unsafe void DestroyImageBuffer(ATL.CImage* b)
	{
		uint num = *(uint*)((int)b + 4);
		if (num != 0)
		{
            uint num1 = num;
			*(int*)((int)b + 4) = 0;
			*(int*)((int)b + 8) = 0;
			*(int*)((int)b + 12) = 0;
			*(int*)((int)b + 16) = 0;
			*(int*)((int)b + 24) = 0;
			*(int*)((int)b + 20) = 0;
			*(int*)((int)b + 32) = -1;
			*(sbyte*)((int)b + 29) = 0;
			*(sbyte*)((int)b + 28) = 0;
			DeleteObject(num1);
		}
	}

	/// <summary>
	/// Resets the same fields as DestroyImageBuffer but does not delete the handle; the caller
	/// takes ownership of it. The result is null when nothing was attached.
	/// </summary>
	internal static unsafe HBITMAP__* DetachBitmap(ATL.CImage* b)
	{
		HBITMAP__* num = (HBITMAP__*)*(int*)((int)b + 4);
		*(int*)((int)b + 4) = 0;
		*(int*)((int)b + 8) = 0;
		*(int*)((int)b + 12) = 0;
		*(int*)((int)b + 16) = 0;
		*(int*)((int)b + 24) = 0;
		*(int*)((int)b + 20) = 0;
		*(int*)((int)b + 32) = -1;
		*(sbyte*)((int)b + 29) = 0;
		*(sbyte*)((int)b + 28) = 0;
		return num;
	}

	/// <summary>
	/// The getters below read the layout used above: bits pointer at 8, width at 12, height at 16,
	/// bits per pixel at 20.
	/// </summary>
	internal static unsafe void* GetBits(ATL.CImage* b)
	{
		return (void*)*(int*)((int)b + 8);
	}

	internal static unsafe int GetHeight(ATL.CImage* b)
	{
		return *(int*)((int)b + 16);
	}

	internal static unsafe int GetBitsPerPixel(ATL.CImage* b)
	{
		return *(int*)((int)b + 20);
	}

	internal static unsafe int GetWidth(ATL.CImage* b)
	{
		return *(int*)((int)b + 12);
	}

	internal static unsafe byte GetFileFlag(HdFile* b)
	{
		return *(byte*)((int)b + 4);
	}

	/// <summary>
	/// A nonzero byte at offset 276 overrides the base byte at offset 4.
	/// </summary>
	internal static unsafe byte GetEffectiveFlag(HdFileIO* b)
	{
        if(*(byte*)((int)b + 276) == 0)
            return *(byte*)((int)b + 4);
		else
			return *(byte*)((int)b + 276);

	}

	/// <summary>
	/// Three-level precedence: the byte at 280 if nonzero, else the one at 276 if nonzero, else the
	/// one at 4. For 0, 0 and 7 the result is 7.
	/// </summary>
	internal static unsafe byte GetReadFlag(HdReadAsc *b)
    {
        int num, condDictDestValue, condDictSrcValue; 
        num = *(byte*)((int)b + 280);
        if (num == 0)
        {
            condDictSrcValue = *(byte*)((int)b + 276);
            if (condDictSrcValue != 0)
            {
                condDictDestValue = condDictSrcValue;
            }
            else
            {
                condDictDestValue = *(byte*)((int)b + 4);
            }
            return (byte)condDictDestValue;
        }
        else
        {
            condDictDestValue = num;
            return (byte)condDictDestValue;
        }
    }


    /// <summary>
    /// Binds eight dialog item IDs to control members spaced 84 bytes apart, from 176 to 764; ID 2
    /// is bound to the member at 596.
    /// </summary>
    internal static unsafe void DoDataExchange(CELearningDialog *b, CDataExchange *pDX)
    {
        DDX_Control(pDX, 924, (CWnd *)((int)b + 176));
        DDX_Control(pDX, 1032, (CWnd *)((int)b + 260));
        DDX_Control(pDX, 1034, (CWnd *)((int)b + 344));
        DDX_Control(pDX, 1036, (CWnd *)((int)b + 428));
        DDX_Control(pDX, 1043, (CWnd *)((int)b + 512));
        DDX_Control(pDX, 1051, (CWnd *)((int)b + 764));
        DDX_Control(pDX, 2, (CWnd *)((int)b + 596));
        DDX_Control(pDX, 1040, (CWnd *)((int)b + 680));
    }


    /// <summary>
    /// Returns the class's static message map; b is not read.
    /// </summary>
    internal static unsafe AFX_MSGMAP * GetMessageMap(CELearningDialog *b)
    {
        return ELearningDialogMessageMap();
    }


    /// <summary>
    /// Reloads only while the control at offset 176 is visible, so a hidden list is not refilled.
    /// </summary>
    internal static unsafe void RefreshIfVisible(CELearningDialog *b)
    {
        if (IsWindowVisible((CWnd *)((int)b + 176)) != 0)
        {
            ReloadItems(b);
        }
    }

    /// <summary>
    /// Offset 292 is the window handle inside the control at 260, because the helpers here read a
    /// CWnd handle at offset 32. The handler sends CB_GETCURSEL (0x147), then CB_GETITEMDATA
    /// (0x150) for that index, stores the item data at offset 160 and shows the matching item.
    /// </summary>
    internal static unsafe void LoadItemsIntoList(CELearningDialog *b)
    {
        HWND__ *hwnd1;
        int num = SendMessageA(*(int*)((int)b + 292), 0x147, 0, 0);
        hwnd1 = *(HWND__ **)((int)b + 292);
        *(int*)((int)b + 160) = SendMessageA(hwnd1, 0x150, (uint)num, 0);
        ShowSelectedItem(b);
    }

    internal static unsafe void Refresh(CELearningDialog *b)
    {
        ReloadItems(b);
    }


    /// <summary>
    /// Toggles six of the eight bound controls; the ones at 512 and 680 are left as they are.
    /// </summary>
    internal static unsafe void EnableControls(CELearningDialog *b, int bEnable)
    {
        EnableWindow((CWnd *)((int)b + 176), bEnable);
        EnableWindow((CWnd *)((int)b + 260), bEnable);
        EnableWindow((CWnd *)((int)b + 344), bEnable);
        EnableWindow((CWnd *)((int)b + 428), bEnable);
        EnableWindow((CWnd *)((int)b + 596), bEnable);
        EnableWindow((CWnd *)((int)b + 764), bEnable);
    }


    /// <summary>
    /// Clears the list box (handle at 208, LB_RESETCONTENT) and the combo box (handle at 292,
    /// CB_RESETCONTENT). When the count at offset 128 is below 1, the first two controls stay
    /// disabled and nothing is refilled. Otherwise they are enabled, refilled and the selection is
    /// shown.
    /// </summary>
    internal static unsafe void UpdateControlState(CELearningDialog *b)
    {
        SendMessageA(*(int*)((int)b + 208), 0x184, 0, 0);
        SendMessageA(*(int*)((int)b + 292), 0x14b, 0, 0);
        if (*(int*)((int)b + 128) < 1)
        {
            EnableWindow((CWnd*)((int)b + 176), 0);
            EnableWindow((CWnd*)((int)b + 260), 0);
        }
        else
        {
            EnableWindow((CWnd*)((int)b + 176), 1);
            EnableWindow((CWnd*)((int)b + 260), 1);
            FillItemControls(b);
            ShowSelectedItem(b);
        }
    }

    /// <summary>
    /// Sends the help request with the dialog's own window handle at offset 32, then returns
    /// whatever the base CWnd handler returns.
    /// </summary>
    internal static unsafe int OnHelpInfo(CELearningDialog* b, tagHELPINFO* pHelpInfo)
    {
        UtlHelpRequest(*(int*)((int)b + 32), 0x4c4f);
        return CWndOnHelpInfo((CWnd*)b, pHelpInfo);
    }

    /// <summary>
    /// Points the buffer at its inline storage just after the pointer before converting, so
    /// ReallocBuffer sees the fixed buffer. Code page 3 is CP_THREAD_ACP.
    /// </summary>
    internal static unsafe WideStringBuffer* InitFromAnsi(WideStringBuffer* b, sbyte* psz)
    {
        *(int*)b = (int)b + 4;
        ConvertAnsiToWide(b, psz, 3);
        return b;
    }

    /// <summary>
    /// Frees only a heap buffer. While the pointer still equals the inline storage address, nothing
    /// is released.
    /// </summary>
    internal static unsafe void FreeStringBuffer(WideStringBuffer *b)
    {
        char * charPtr1 = (char*)*(int*)b;
        if (charPtr1 != (char *)((int)b + 4))
        {
            free((void*)charPtr1);
        }
    }

    internal static unsafe char* GetStringBuffer(WideStringBuffer *b)
    {
        return (char*)*(int*)b;
    }

    /// <summary>
    /// A null input stores a null pointer. Otherwise the length includes the terminator, and up to
    /// 128 wide chars fit inline. If MultiByteToWideChar fails with ERROR_INSUFFICIENT_BUFFER
    /// (0x7A), the required size is queried and the conversion is retried once. Any other error, or
    /// a second failure, throws through ThrowLastError.
    /// </summary>
    internal static unsafe void ConvertAnsiToWide(WideStringBuffer *b, sbyte *psz, uint nCodePage)
    {
        if (psz == null)
        {
            *(int*)b = 0;
        }
        else
        {
            int num = lstrlenA(psz) + 1;
            ReallocBuffer((char **)b, num, (char *)((int)b + 4), 128);
            if (0 == MultiByteToWideChar(nCodePage, 0, psz, num, *(int*)b, num))
            {
                bool converted = false;
                if (GetLastError() == 0x7a)
                {
                    int num2 = MultiByteToWideChar(nCodePage, 0, psz, num, 0, 0);
                    ReallocBuffer((char **)b, num2, (char *)((int)b + 4), 128);
                    converted = 0 != MultiByteToWideChar(nCodePage, 0, psz, num, *(int*)b, num2);
                }
                if (!converted)
                {
                    ThrowLastError();
                }
            }
        }
    }

    internal static unsafe NativeBlock* AssignFrom(NativeBlock* b, NativeBlock* c)
    {
        return b;
    }

    /// <summary>
    /// nAlign must be a power of two for the mask to work. For n = 13 and nAlign = 8: 20 &amp; ~7 =
    /// 16.
    /// </summary>
    internal static uint AlignUp(uint n, uint nAlign)
    {
        return nAlign + n - 1 & ~ (nAlign - 1);
    }

    /// <summary>
    /// ObjectArray keeps its data pointer at offset 4 and its element count at offset 8.
    /// </summary>
    internal static unsafe int GetCount(ObjectArray* b)
    {
        return *(int*)((int)b + 8);
    }


    /// <summary>
    /// Returns -1 for an empty array.
    /// </summary>
    internal static unsafe int GetUpperBound(ObjectArray* b)
    {
        return *(int*)((int)b + 8) - 1;
    }


    internal static unsafe void RemoveAllElements(ObjectArray* b)
    {
        SetSize(b, 0, -1);
    }


    /// <summary>
    /// Returns the old count, which is the index the new element takes; SetAtGrow enlarges the
    /// array when needed.
    /// </summary>
    internal static unsafe int AddElement(ObjectArray* b, eLearning* newElement)
    {
        int num;
        num = *(int*)((int)b + 8);
        SetAtGrow(b, num, newElement);
        return num;
    }


    /// <summary>
    /// Valid indexes are 0 to count - 1, with a 4-byte stride; any other index throws instead of
    /// returning a pointer.
    /// </summary>
    internal static unsafe eLearning** GetElementPointerAt(ObjectArray* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((int)b + 8))
            return (eLearning**)(*(int*)((int)b + 4) + nIndex * 4);
        else
        {
            AfxThrowInvalidArgException();
            return null;
        }
    }

    /// <summary>
    /// Bit 0 of the archive mode at offset 24 marks loading. Storing writes the count before the
    /// elements. Loading reads the count and resizes the array before the elements are read into
    /// it.
    /// </summary>
    internal static unsafe void SerializeElements(ObjectArray* b, CArchive* c)
    {
        if ((*(int*)((int)c + 24) & 1) == 0)
        {
            WriteCount(c, (uint)*(int*)((int)b + 8));
        }
        else
        {
            uint num = ReadCount(c);
            SetSize(b, (int)num, -1);
        }
        SerializeObjectPointers(c, *(eLearning***)((int)b + 4), *(int*)((int)b + 8));
    }

    internal static unsafe int GetCount(IntArray* b)
    {
        return *(int*)((int)b + 8);
    }


    internal static unsafe int GetUpperBound(IntArray* b)
    {
        return *(int*)((int)b + 8) - 1;
    }


    internal static unsafe void RemoveAll(IntArray* b)
    {
        SetSize(b, 0, -1);
    }


    /// <summary>
    /// Returns the index of the appended value, which equals the count before the call.
    /// </summary>
    internal static unsafe int Add(IntArray* b, int newElement)
    {
        int num;
        num = *(int*)((int)b + 8);
        SetAtGrow(b, num, newElement);
        return num;
    }

    /// <summary>
    /// Same bounds rule as the object array: an index outside 0 to count - 1 throws.
    /// </summary>
    internal static unsafe int* GetAt(IntArray* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((int)b + 8))
            return (int*)(*(int*)((int)b + 4) + nIndex * 4);
        else
        {
            AfxThrowInvalidArgException();
            return null;
        }
    }

    /// <summary>
    /// Same count-then-elements order as SerializeElements, so stored and loaded archives line up.
    /// </summary>
    internal static unsafe void Serialize(IntArray* b, CArchive* c)
    {
        if ((*(int*)((int)c + 24) & 1) == 0)
        {
            WriteCount(c, (uint)*(int*)((int)b + 8));
        }
        else
        {
            uint num = ReadCount(c);
            SetSize(b, (int)num, -1);
        }
        SerializeInts(c, *(int**)((int)b + 4), *(int*)((int)b + 8));
    }

    internal static unsafe void FreeBuffer(char* pBuff, char* pszFixedBuffer, int nFixedBufferLength)
    {
        if (pBuff != pszFixedBuffer)
        {
            free((void*)pBuff);
        }
    }

    /// <summary>
    /// A null ppBuff, a negative length or a null fixed buffer throws E_INVALIDARG. Lengths up to
    /// nFixedBufferLength use the fixed buffer; larger ones use zeroed heap memory of nLength wide
    /// chars. Moving from heap back to fixed frees the heap block without copying contents.
    /// Heap-to-heap growth goes through _recalloc. Any allocation failure throws E_OUTOFMEMORY.
    /// </summary>
    internal static unsafe void ReallocBuffer(char** ppBuff, int nLength, char* pszFixedBuffer, int nFixedBufferLength)
    {
        if (ppBuff == null)
        {
            AtlThrow(-2147024809);
        }
        if (nLength < 0)
        {
            AtlThrow(-2147024809);
        }
        if (pszFixedBuffer == null)
        {
            AtlThrow(-2147024809);
        }
        char* num = *ppBuff;
        if (num == pszFixedBuffer)
        {
            if (nLength <= nFixedBufferLength)
            {
                *ppBuff = pszFixedBuffer;
            }
            else
            {
                *ppBuff = (char*)calloc((uint)nLength, 2);
            }
        }
        else if (nLength <= nFixedBufferLength)
        {
            free(num);
            *ppBuff = pszFixedBuffer;
        }
        else
        {
            char* charPtr = (char*)_recalloc(num, (uint)nLength, 2);
            if (charPtr == null)
            {
                AtlThrow(-2147024882);
            }
            *ppBuff = charPtr;
        }
        // Catches a failed calloc on the fixed-to-heap path, which is not checked where it is
        // made.
        if (*ppBuff == null)
        {
            AtlThrow(-2147024882);
        }
    }

    internal static unsafe eLearning** ElementPointerAt(ObjectArray* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((int)b + 8))
            return (eLearning**)(*(int*)((int)b + 4) + nIndex * 4);
        else
        {
            AfxThrowInvalidArgException();
            return null;
        }
    }

    /// <summary>
    /// A null buffer with a nonzero count throws. The elements move in chunks of at most 536870911
    /// entries, so chunk * 4 always fits in a uint. With a count of 3 there is one 12-byte
    /// transfer. On load, a short read raises an archive exception and stops.
    /// </summary>
    internal static unsafe void SerializeObjectPointers(CArchive* ar, eLearning** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint num = (uint)nCount;
        eLearning** eLearningPtr = pElements;
        uint num2;
        uint num3;
        if ((*(int*)((int)ar + 24) & 1) == 0)
        {
            if (num > 0)
            {
                do
                {
                    if (num < 536870911)
                    {
                        num2 = num;
                    }
                    else
                    {
                        num2 = 536870911;
                    }
                    WriteBytes(ar, eLearningPtr, num2 * 4);
                    num = num - num2;
                    eLearningPtr = (eLearning**)((uint)eLearningPtr + num2 * 4);
                }
                while (num > 0);
            }
        }
        else
        {
            num3 = (uint)nCount;
            eLearning** eLearningPtr1 = pElements;
            if (num3 > 0)
            {
                do
                {
                    if (num3 < 536870911)
                    {
                        num2 = num3;
                    }
                    else
                    {
                        num2 = 536870911;
                    }
                    uint num4 = num2 * 4;
                    if (ReadBytes(ar, eLearningPtr1, num4) != num4)
                    {
                        AfxThrowArchiveException(3, 0);
                        return;
                    }
                    num3 = num3 - num2;
                    eLearningPtr1 = (eLearning**)((uint)eLearningPtr1 + num2 * 4);
                }
                while (num3 > 0);
            }
        }
    }

    internal static unsafe int* GetIntPointerAt(IntArray* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((int)b + 8))
            return (int*)(*(int*)((int)b + 4) + nIndex * 4);
        else
        {
            AfxThrowInvalidArgException();
            return null;
        }
    }

    /// <summary>
    /// Same chunked transfer as SerializeObjectPointers, for 4-byte integers.
    /// </summary>
    internal static unsafe void SerializeInts(CArchive* ar, int* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint num = (uint)nCount;
        int* numPtr = pElements;
        uint num2;
        uint num3;
        if ((*(int*)((int)ar + 24) & 1) == 0)
        {
            if (num > 0)
            {
                do
                {
                    if (num < 536870911)
                    {
                        num2 = num;
                    }
                    else
                    {
                        num2 = 536870911;
                    }
                    WriteBytes(ar, numPtr, num2 * 4);
                    num = num - num2;
                    numPtr = (int*)((uint)numPtr + num2 * 4);
                }
                while (num > 0);
            }
        }
        else
        {
            num3 = (uint)nCount;
            int* numPtr1 = pElements;
            if (num3 > 0)
            {
                do
                {
                    if (num3 < 536870911)
                    {
                        num2 = num3;
                    }
                    else
                    {
                        num2 = 536870911;
                    }
                    uint num4 = num2 * 4;
                    if (ReadBytes(ar, numPtr1, num4) != num4)
                    {
                        AfxThrowArchiveException(3, 0);
                        return;
                    }
                    num3 = num3 - num2;
                    numPtr1 = (int*)((uint)numPtr1 + num2 * 4);
                }
                while (num3 > 0);
            }
        }
    }

    /// <summary>
    /// 0x18C is LB_SELECTSTRING. It searches after nStartAfter for an item starting with lpszItem,
    /// selects that item, and returns its index or -1.
    /// </summary>
    internal static unsafe int FindItemAfter(CListBox* b, int nStartAfter, sbyte* lpszItem)
    {
        return SendMessageA(*(int*)((int)b + 32), 0x18c, (uint)nStartAfter, lpszItem);
    }

    internal static unsafe void ResetComboContent(CComboBox * b)
    {
        SendMessageA(*(int*)((int)b + 32), 0x14b, 0, 0);
    }

    internal static unsafe void ResetListContent(CListBox* b)
    {
        SendMessageA(*(int*)((int)b + 32), 0x184, 0, 0);
    }

    internal static unsafe int GetUpperBound(CStringArray* b)
    {
        return *(int*)((int)b + 8) - 1;
    }

    internal static unsafe int AddItem(CStringArray* b, CollectionItem* newElement)
    {
        int num;
        num = *(int*)((int)b + 8);
        SetAtGrow(b, num, newElement);
        return num;
    }

    /// <summary>
    /// Sends STM_SETIMAGE (0x172) with wParam 0, meaning a bitmap, and returns the image handle the
    /// control held before.
    /// </summary>
    internal static unsafe HBITMAP__ * SetBitmap(CStatic* b, HBITMAP__ *hBitmap)
    {
        return (HBITMAP__*)SendMessageA(*(int*)((int)b + 32), 0x172, 0, hBitmap);
    }
    /// <summary>
    /// Math.Abs throws OverflowException for int.MinValue, because its positive value does not fit
    /// in an int.
    /// </summary>
    internal static int AbsoluteValue(int _X)
    {
        return Math.Abs(_X);
    }

    /// <summary>
    /// Converts a positive Win32 code to an HRESULT by keeping its low 16 bits and ORing in
    /// 0x80070000; for example, 5 becomes 0x80070005. A code of 0 passes through as 0.
    /// </summary>
    internal static void ThrowLastError()
    {
        uint num = GetLastError();
        uint num1 = num;
        if ((int)num <= 0)
        {
            num1 = num;
        }
        else
        {
            num1 = num & 65535 | 2147942400;
        }
        AtlThrow((int)num1);
    }

    /// <summary>
    /// Returns the previous pointer value, swapped atomically as a 32-bit value.
    /// </summary>
    internal static unsafe void* InterlockedExchangePointer(void** pp, void* pNew)
    {
        return InterlockedExchange((int*)pp, pNew);
    }


    internal static unsafe void NoOpInit(CMwtPrjBaseDialog* b)
    {
    }

    /// <summary>
    /// Each GetRuntimeClassN here returns the same shared dialog runtime class.
    /// </summary>
    internal static unsafe CRuntimeClass * GetRuntimeClass3()
    {
        return GetDialogRuntimeClass();
    }

    internal static unsafe AFX_MSGMAP * GetMessageMap(CMwtPrjBaseDialog* b)
    {
        return PrjBaseDialogMessageMap();
    }

    internal static unsafe CRuntimeClass * GetRuntimeClass4()
    {
        return GetDialogRuntimeClass();
    }


    internal static unsafe void NoOpInit(CMwtOpenPrjDlg* b)
    {
    }

    internal static unsafe AFX_MSGMAP * GetMessageMap(CMwtOpenPrjDlg* b)
    {
        return OpenPrjDlgMessageMap();
    }

    internal static unsafe CRuntimeClass *GetRuntimeClass5()
    {
        return GetDialogRuntimeClass();
    }

    internal static unsafe void DoNothingDataExchange(CMwtSavePrjDlg* b, CDataExchange* pDX)
    {
    }

    internal static unsafe AFX_MSGMAP * GetMessageMap(CMwtSavePrjDlg* b)
    {
        return SavePrjDlgMessageMap();
    }

    internal static unsafe CRuntimeClass *GetRuntimeClass6()
    {
        return GetDialogRuntimeClass();
    }

    internal static unsafe AFX_MSGMAP * GetMessageMap(CMwtDeletePrjDlg* b)
    {
        return DeletePrjDlgMessageMap();
    }

    internal static unsafe void NoOpInit(CMwtDeletePrjDlg* b)
    {
    }

    /// <summary>
    /// Ends the dialog through the cancel path as soon as it is called.
    /// </summary>
    internal static unsafe void InitDialog(CMwtShutDownDlg* b)
    {
        DialogOnCancel((CDialog*)b);
    }

    internal static unsafe void DoNothingDataExchange(CMwtShutDownDlg *b, CDataExchange *pDX)
    {
    }

    internal static unsafe AFX_MSGMAP * GetMessageMap(CMwtShutDownDlg *b)
    {
        return ShutDownDlgMessageMap();
    }

    /// <summary>
    /// CRect stores left, top, right and bottom at offsets 0, 4, 8 and 12, so the width is right
    /// minus left.
    /// </summary>
    internal static unsafe int GetRectWidth(CRect *b)
    {
        return *(int*)((int)b + 8) - *(int*)((int)b + 0);
    }

    /// <summary>
    /// Converts edges to position and size; {10,20,110,70} becomes x 10, y 20, width 100, height
    /// 50.
    /// </summary>
    internal static unsafe void MoveWindowRect(CWnd* b, tagRECT* lpRect, int bRepaint)
    {
        int num;
        int num1 = *(int*)((int)lpRect + 4);
        num = *(int*)lpRect;
        MoveWindow(b, num, num1, *(int*)((int)lpRect + 8) - num, *(int*)((int)lpRect + 12) - num1, bRepaint);
    }

    internal static unsafe void GetWindowRectValue(CWnd *b, tagRECT *lpRect)
    {
        GetWindowRect(*(int*)((int)b + 32), lpRect);
    }

    internal static unsafe int GetRectHeight(CRect *b)
    {
        return *(int*)((int)b + 12) - *(int*)((int)b + 4);
    }

    internal static unsafe void GetClientRectValue(CWnd *b, tagRECT *lpRect)
    {
        GetClientRect(*(int*)((int)b + 32), lpRect);
    }

    /// <summary>
    /// Here c is the rectangle and b is the bottom edge.
    /// </summary>
    internal static unsafe CRect* SetRectBounds(CRect *c, int l, int t, int r, int b)
    {
        *(int*)(c + 0) = l;
        *(int*)((int)c + 4) = t;
        *(int*)((int)c + 8) = r;
        *(int*)((int)c + 12) = b;
        return c;
    }

    /// <summary>
    /// The DC handle of a CDC is read at offset 4. Use this to release a DC obtained through
    /// GetWindowDC.
    /// </summary>
    internal static unsafe int ReleaseWindowDC(CWnd *b, CDC *pDC)
    {
        return ReleaseDC(*(int*)((int)b + 32), *(int*)((int)pDC + 4));
    }

    internal static unsafe CFont *FromFontHandle(HFONT__ *hFont)
    {
        return (CFont*)GdiObjectFromHandle((void*)hFont);
    }

    /// <summary>
    /// WM_GETFONT (0x31) returns a null handle when the control draws with the system font.
    /// </summary>
    internal static unsafe CFont * GetWindowFont(CWnd *b)
    {
        return (CFont*)GdiObjectFromHandle((void*)SendMessageA(*(int*)((int)b + 32), 0x31, 0, 0));
    }

    internal static unsafe CDC * GetWindowDC(CWnd *b)
    {
        return DCFromHandle(GetDC(*(int*)((int)b + 32)));
    }

    /// <summary>
    /// Binds edits 908 to 914 to seven string members at 284 to 308. The first six allow 5
    /// characters and the last allows 3, so a complete entry is 6 * 5 + 3 = 33 characters, the
    /// total UpdateOkButton checks for.
    /// </summary>
    internal static unsafe void DoDataExchange(CMwtRegister *b, CDataExchange *pDX)
    {
        DDX_Control(pDX, 2, (CWnd *)((int)b + 116));
        DDX_Control(pDX, 1, (CWnd *)((int)b + 200));
        CollectionItem *num1, num2, num3, num4, num5, num6;
        num6 = (CollectionItem*)((int)b + 284);
        DDX_Text(pDX, 908, num6);
        DDV_MaxChars(pDX, num6, 5);

        num5 = (CollectionItem*)((int)b + 288);
        DDX_Text(pDX, 909, num5);
        DDV_MaxChars(pDX, num5, 5);

        num4 = (CollectionItem*)((int)b + 292);
        DDX_Text(pDX, 910, num4);
        DDV_MaxChars(pDX, num4, 5);

        num3 = (CollectionItem*)((int)b + 296);
        DDX_Text(pDX, 911, num3);
        DDV_MaxChars(pDX, num3, 5);

        num2 = (CollectionItem*)((int)b + 300);
        DDX_Text(pDX, 912, num2);
        DDV_MaxChars(pDX, num2, 5);

        num1 = (CollectionItem*)((int)b + 304);
        DDX_Text(pDX, 913, num1);
        DDV_MaxChars(pDX, num1, 5);

        CollectionItem* num7;
        num7 = (CollectionItem*)((int)b + 308);
        DDX_Text(pDX, 914, num7);
        DDV_MaxChars(pDX, num7, 3);
    }

    internal static unsafe AFX_MSGMAP * GetMessageMap(CMwtRegister *b)
    {
        return RegisterMessageMap();
    }

    /// <summary>
    /// Pulls all control text into the members. Once field 908 holds its full 5 characters, focus
    /// jumps to 909. The five handlers below follow the same chain up to 914.
    /// </summary>
    internal static unsafe void OnCode1Changed(CMwtRegister* b)
    {
        UpdateData((CWnd*)b, 1);
        if (GetLength((ControlHandle*)((int)b + 284)) == 5)
        {
            SetFocus(GetDlgItem((CWnd*)b, 909));
        }
        UpdateOkButton(b);
    }

    internal static unsafe void OnCode2Changed(CMwtRegister* b)
    {
        UpdateData((CWnd*)b, 1);
        if (GetLength((ControlHandle*)((int)b + 288)) == 5)
        {
            SetFocus(GetDlgItem((CWnd*)b, 910));
        }
        UpdateOkButton(b);
    }

    internal static unsafe void OnCode3Changed(CMwtRegister* b)
    {
        UpdateData((CWnd*)b, 1);
        if (GetLength((ControlHandle*)((int)b + 292)) == 5)
        {
            SetFocus(GetDlgItem((CWnd*)b, 911));
        }
        UpdateOkButton(b);
    }

    internal static unsafe void OnCode4Changed(CMwtRegister* b)
    {
        UpdateData((CWnd*)b, 1);
        if (GetLength((ControlHandle*)((int)b + 296)) == 5)
        {
            SetFocus(GetDlgItem((CWnd*)b, 912));
        }
        UpdateOkButton(b);
    }

    internal static unsafe void OnCode5Changed(CMwtRegister* b)
    {
        UpdateData((CWnd*)b, 1);
        if (GetLength((ControlHandle*)((int)b + 300)) == 5)
        {
            SetFocus(GetDlgItem((CWnd*)b, 913));
        }
        UpdateOkButton(b);
    }

    /// <summary>
    /// The last 5-character field passes focus to the 3-character field 914.
    /// </summary>
    internal static unsafe void OnCode6Changed(CMwtRegister* b)
    {
        UpdateData((CWnd*)b, 1);
        if (GetLength((ControlHandle*)((int)b + 304)) == 5)
        {
            SetFocus(GetDlgItem((CWnd*)b, 914));
        }
        UpdateOkButton(b);
    }

    /// <summary>
    /// Used where no focus move is wanted; it only resyncs the data and the OK state.
    /// </summary>
    internal static unsafe void OnEditChanged(CMwtRegister* b)
    {
        UpdateData((CWnd*)b, 1);
        UpdateOkButton(b);
    }

    /// <summary>
    /// The OK button at offset 200 is enabled only when the seven lengths add up to exactly 33.
    /// With the DDV caps, that means every field is full; 5+5+5+5+5+4+3 = 32 leaves it disabled.
    /// </summary>
    internal static unsafe void UpdateOkButton(CMwtRegister* b)
    {
        int num = GetLength((ControlHandle*)((int)b + 304)) + GetLength((ControlHandle*)((int)b + 308)) + GetLength((ControlHandle*)((int)b + 300)) + GetLength((ControlHandle*)((int)b + 296)) + GetLength((ControlHandle*)((int)b + 292)) + GetLength((ControlHandle*)((int)b + 288));
        if (GetLength((ControlHandle*)((int)b + 284)) + num == 33)
        {
            EnableWindow((CWnd*)((int)b + 200), 1);
            return;
        }
        EnableWindow((CWnd*)((int)b + 200), 0);
    }

    /// <summary>
    /// Base initialisation runs first, then OK is disabled until the code is complete. Returning 1
    /// lets Windows give focus to the first control.
    /// </summary>
    internal static unsafe int OnInitDialog(CMwtRegister* b)
    {
        DialogOnInitDialog((CDialog*)b);
        EnableWindow((CWnd*)((int)b + 200), 0);
        return 1;
    }

    /// <summary>
    /// DestroyDialog runs only when the field at offset 312 is nonzero.
    /// </summary>
    internal static unsafe void ReleaseResources(CMwtRegister* b)
    {
        if (*(int*)((int)b + 312) != 0)
        {
            DestroyDialog((CPlcPwdDlg*)(CDialog*)b);
        }
    }

    internal static unsafe void DoDataExchange(MwtShortcutDlg* b, CDataExchange* pDX)
    {
    }

    internal static unsafe AFX_MSGMAP * GetMessageMap(MwtShortcutDlg* b)
    {
        return ShortcutDlgMessageMap();
    }


    /// <summary>
    /// Sends LB_GETCURSEL (0x188) to list 43065; -1 means nothing is selected, and a message box is
    /// shown instead. Otherwise LB_GETITEMDATA (0x199) gives the position of one entry to remove
    /// from the table at offset 120. The list is then rebuilt and the field at offset 124 is set to
    /// 1.
    /// </summary>
    internal static unsafe void OnAssignKey(MwtShortcutDlg* b)
    {
        int num;
        CListBox* wndPtr = (CListBox*)GetDlgItem((CWnd*)b, 43065);
        num = SendMessageA(*(int*)((int)wndPtr + 32), 0x188, 0, 0);
        if (num == -1)
        {
            AfxMessageBox(20526, 48, uint.MaxValue);
        }
        else
        {
            int spPath = SendMessageA(*(int*)((int)wndPtr + 32), 0x199, (uint)num, 0);
            RemoveAccelRange((AccelTable*)*(int*)((int)b + 120), spPath, 1);
            RefreshShortcutList(b);
            *(int*)((int)b + 124) = 1;
        }
    }

    internal static unsafe void OnCancelDialog(SECAssignKeyDlg *b)
    {
        DialogOnCancel((CDialog*)b);
    }

    internal static unsafe int GetCount(AccelTable * b)
    {
        return *(int*)((int)b + 8);
    }

    /// <summary>
    /// Accelerator entries are 6 bytes apart, starting at the pointer stored at offset 4; an index
    /// outside 0 to count - 1 throws.
    /// </summary>
    internal static unsafe tagACCEL* GetAt(AccelTable * b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int *)((int )b + 8))
			return (tagACCEL*)(nIndex * 6 + *(int *)((int)b + 4));
		AfxThrowInvalidArgException();
		return null;
    }
}
