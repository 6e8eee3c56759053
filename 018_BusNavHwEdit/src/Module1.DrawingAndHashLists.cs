internal partial class Module1
{
    #region GDI+ bitmap

    /// <summary>
    /// Locks pixels of the GDI+ bitmap whose native handle the wrapper keeps at offset 4. On
    /// failure, the status is also stored at offset 8 of the wrapper before being returned, so the
    /// wrapper keeps the last error.
    /// </summary>
    internal static unsafe Gdiplus.Status LockBitmapBits(Gdiplus.Bitmap* b, Gdiplus.Rect* rect, uint flags, int format, Gdiplus.BitmapData* lockedBitmapData)
    {
        Gdiplus.Status status = GdipBitmapLockBits(*(Gdiplus.GpBitmap**)((byte*)b + 4), rect, flags, format, lockedBitmapData);
        if (status != Gdiplus.Status.Ok)
        {
            *(Gdiplus.Status*)((byte*)b + 8) = status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    /// <summary>
    /// Releases a lock taken by LockBitmapBits and records a failing status in the wrapper the same
    /// way.
    /// </summary>
    internal static unsafe Gdiplus.Status UnlockBitmapBits(Gdiplus.Bitmap* b, Gdiplus.BitmapData* lockedBitmapData)
    {
        Gdiplus.Status status = GdipBitmapUnlockBits(*(Gdiplus.GpBitmap**)((byte*)b + 4), lockedBitmapData);
        if (status != Gdiplus.Status.Ok)
        {
            *(Gdiplus.Status*)((byte*)b + 8) = status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    #endregion

    #region CImage

    /// <summary>
    /// The cache is four handle slots. Each slot is emptied atomically with InterlockedExchange, so
    /// a cached handle goes to at most one caller. When every slot is empty, a new memory DC
    /// compatible with the screen is created.
    /// </summary>
    internal static unsafe HDC__* AcquireCachedDC(ATL.CImage.CDCCache* b)
    {
        HDC__** slots = (HDC__**)b;
        for (int i = 0; i < 4; i++)
        {
            HDC__* hDC = (HDC__*)InterlockedExchange((int*)(slots + i), 0);
            if (hDC != null)
            {
                return hDC;
            }
        }
        return CreateCompatibleDC(null);
    }

    /// <summary>
    /// Puts a handle back by swapping it into slot 0 and carrying any displaced handle on to the
    /// next slot. With all four slots full, the returned handle takes slot 0, the old slot-0 handle
    /// moves to slot 1, and so on, and the handle pushed out of slot 3 is deleted.
    /// </summary>
    internal static unsafe void ReleaseCachedDC(ATL.CImage.CDCCache* b, HDC__* hDC)
    {
        HDC__** slots = (HDC__**)b;
        for (int i = 0; i < 4; i++)
        {
            HDC__* previous = (HDC__*)InterlockedExchange((int*)(slots + i), (int)hDC);
            if (previous == null)
            {
                return;
            }
            hDC = previous;
        }
        DeleteDC(hDC);
    }

    /// <summary>
    /// Returns 0 without touching the image when no destination is given. GetImageDC and
    /// ReleaseImageDC bracket the copy so the image DC read at offset 36 is valid during BitBlt.
    /// </summary>
    internal static unsafe int BlitToDC(ATL.CImage* b, HDC__* hDestDC, int xDest, int yDest, int nDestWidth, int nDestHeight, int xSrc, int ySrc, uint dwROP)
    {
        if (hDestDC == null)
        {
            return 0;
        }
        GetImageDC(b);
        int result = BitBlt(hDestDC, xDest, yDest, nDestWidth, nDestHeight, *(HDC__**)((byte*)b + 36), xSrc, ySrc, dwROP);
        ReleaseImageDC(b);
        return result;
    }

    internal static unsafe int CreateImage(ATL.CImage* b, int nWidth, int nHeight, int nBPP, uint dwFlags)
    {
        return CreateImageEx(b, nWidth, nHeight, nBPP, 0u, null, dwFlags);
    }

    /// <summary>
    /// Draws the whole image, taking the source size from the width at offset 12 and the height at
    /// offset 16.
    /// </summary>
    internal static unsafe int DrawImage(ATL.CImage* b, HDC__* hDestDC, int xDest, int yDest, int nDestWidth, int nDestHeight)
    {
        int width = *(int*)((byte*)b + 12);
        int height = *(int*)((byte*)b + 16);
        return DrawImage(b, hDestDC, xDest, yDest, nDestWidth, nDestHeight, 0, 0, width, height);
    }

    /// <summary>
    /// The image DC is acquired only around the GetPixel call and released right after.
    /// </summary>
    internal static unsafe uint GetPixelColor(ATL.CImage* b, int x, int y)
    {
        GetImageDC(b);
        uint color = GetPixel(*(HDC__**)((byte*)b + 36), x, y);
        ReleaseImageDC(b);
        return color;
    }

    /// <summary>
    /// The loaded handle is stored at offset 4 before UpdateBitmapInfo runs with the default
    /// orientation.
    /// </summary>
    internal static unsafe void LoadFromResourceName(ATL.CImage* b, HINSTANCE__* hInstance, sbyte* pszResourceName)
    {
        // IMAGE_BITMAP, LR_CREATEDIBSECTION
        *(void**)((byte*)b + 4) = LoadImageA(hInstance, pszResourceName, 0u, 0, 0, 8192u);
        UpdateBitmapInfo(b, ATL.CImage.DIBOrientation.DIBOR_DEFAULT);
    }

    /// <summary>
    /// Passes the numeric ID in place of a name pointer, as the Win32 integer-resource convention
    /// allows; the ushort cast keeps only the low 16 bits.
    /// </summary>
    internal static unsafe void LoadFromResourceId(ATL.CImage* b, HINSTANCE__* hInstance, uint nIDResource)
    {
        LoadFromResourceName(b, hInstance, (sbyte*)(ushort)nIDResource);
    }

    /// <summary>
    /// The color table is written through the image DC, so it is bracketed by GetImageDC and
    /// ReleaseImageDC.
    /// </summary>
    internal static unsafe void SetColorTable(ATL.CImage* b, uint iFirstColor, uint nColors, tagRGBQUAD* prgbColors)
    {
        GetImageDC(b);
        SetDIBColorTable(*(HDC__**)((byte*)b + 36), iFirstColor, nColors, prgbColors);
        ReleaseImageDC(b);
    }

    /// <summary>
    /// Uses the full image as the source, like the short DrawImage form.
    /// </summary>
    internal static unsafe int DrawTransparentImage(ATL.CImage* b, HDC__* hDestDC, int xDest, int yDest, int nDestWidth, int nDestHeight, uint crTransparent)
    {
        int width = *(int*)((byte*)b + 12);
        int height = *(int*)((byte*)b + 16);
        return DrawTransparentImage(b, hDestDC, xDest, yDest, nDestWidth, nDestHeight, 0, 0, width, height, crTransparent);
    }

    internal static unsafe int DrawTransparentImage(ATL.CImage* b, HDC__* hDestDC, int xDest, int yDest, int nDestWidth, int nDestHeight, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, uint crTransparent)
    {
        if (hDestDC == null)
        {
            return 0;
        }
        GetImageDC(b);
        // uint.MaxValue means no color was given, so the image's own transparent color is used.
        if (crTransparent == uint.MaxValue)
        {
            crTransparent = GetTransparentColor(b);
        }
        int result = TransparentBlt(hDestDC, xDest, yDest, nDestWidth, nDestHeight, *(HDC__**)((byte*)b + 36), xSrc, ySrc, nSrcWidth, nSrcHeight, crTransparent);
        ReleaseImageDC(b);
        return result;
    }

    #endregion

    #region Signal arrays

    /// <summary>
    /// Both overloads treat their array as a CPtrArray and remove all its pointers.
    /// </summary>
    internal static unsafe void ClearPtrArray(TwinSignalArray2* b)
    {
        RemoveAllPointers((CPtrArray*)b);
    }

    internal static unsafe void ClearPtrArray(ChannelSignalArray* b)
    {
        RemoveAllPointers((CPtrArray*)b);
    }

    #endregion

    #region Device graphic

    /// <summary>
    /// Does nothing for a null rect. The rectangle is the origin (offsets 236 and 240) plus the
    /// size (228 and 232); origin 10,20 with size 30,40 gives left 10, top 20, right 40, bottom 60.
    /// </summary>
    internal static unsafe void GetBounds(CDeviceGraphic* b, tagRECT* pRC)
    {
        if (pRC != null)
        {
            byte* graphic = (byte*)b;
            int width = *(int*)(graphic + 228);
            int height = *(int*)(graphic + 232);
            int x = *(int*)(graphic + 236);
            int y = *(int*)(graphic + 240);
            pRC->top = y;
            pRC->left = x;
            pRC->bottom = height + y;
            pRC->right = width + x;
        }
    }

    /// <summary>
    /// Replaces the origin that GetBounds uses; OffsetOrigin below shifts it instead.
    /// </summary>
    internal static unsafe void SetOrigin(CDeviceGraphic* b, int nX, int nY)
    {
        *(int*)((byte*)b + 236) = nX;
        *(int*)((byte*)b + 240) = nY;
    }

    internal static unsafe void OffsetOrigin(CDeviceGraphic* b, int nDx, int nDy)
    {
        *(int*)((byte*)b + 236) += nDx;
        *(int*)((byte*)b + 240) += nDy;
    }

    /// <summary>
    /// Offset 224 is one of the flags DrawIndicators checks before drawing; passing -1 for a
    /// position makes DrawIndicators use its default.
    /// </summary>
    internal static unsafe void SetDrawState(CDeviceGraphic* b, bool bDrawAddressSwitch, int nXPos, int nYPos)
    {
        *(bool*)((byte*)b + 224) = bDrawAddressSwitch;
        *(int*)((byte*)b + 272) = nXPos;
        *(int*)((byte*)b + 276) = nYPos;
    }

    internal static unsafe void DrawIndicators(CDeviceGraphic* b, CDC* pzDC)
    {
        byte* graphic = (byte*)b;
        // Draws only when there is a DC, both flag bytes at 225 and 224 equal 1, and at least one
        // indicator bit is set.
        if (pzDC == null || *(graphic + 225) != 1 || *(graphic + 224) != 1 || *(int*)(graphic + 268) == 0)
        {
            return;
        }

        int indicatorBits = *(int*)(graphic + 268);
        HDC__* hDC = *(HDC__**)((byte*)pzDC + 4);
        int switchWidth = *(int*)(graphic + 68);
        int switchHeight = *(int*)(graphic + 72);

        int xPos = *(int*)(graphic + 272);
        if (xPos == -1)
        {
            // The default x centers the switch image in the graphic width and adds 2; width 100
            // with a 40-wide switch gives 32.
            xPos = (*(int*)(graphic + 228) - switchWidth) / 2 + 2;
        }
        int yPos = *(int*)(graphic + 276);
        if (yPos == -1)
        {
            yPos = 107;
        }
        int right = xPos + switchWidth;
        // The switch image at offset 56 is drawn first, and the indicators sit 9 pixels below its
        // top.
        DrawImage((ATL.CImage*)(graphic + 56), hDC, xPos, yPos, switchWidth, switchHeight);

        ATL.CImage* indicatorOn = (ATL.CImage*)(graphic + 104);
        ATL.CImage* indicatorOff = (ATL.CImage*)(graphic + 152);
        int indicatorWidth = *(int*)(graphic + 116);
        int indicatorHeight = *(int*)(graphic + 120);
        int indicatorTop = yPos + 9;
        // Bit i-1 of indicatorBits picks the on or off image for indicator i. Indicators are laid
        // out right to left from the switch's right edge, in steps of indicator width plus 2. With
        // width 6, indicator 1 starts 8 pixels left of that edge and indicator 10 starts 80 pixels
        // left.
        for (int i = 1; i <= 10; i++)
        {
            ATL.CImage* image = (indicatorBits & (1 << (i - 1))) != 0 ? indicatorOn : indicatorOff;
            DrawImage(image, hDC, right - (indicatorWidth + 2) * i, indicatorTop, indicatorWidth, indicatorHeight);
        }
    }

    #endregion

    #region String conversion

    /// <summary>
    /// The buffer pointer at offset 0 is first aimed at the inline storage at offset 4, which
    /// ResizeBuffer recognises as the fixed buffer; FreeString later frees only a buffer that
    /// differs from it.
    /// </summary>
    internal static unsafe StringBuffer* InitString(StringBuffer* b, sbyte* psz)
    {
        *(char**)b = (char*)((byte*)b + 4);
        ConvertFromAnsi(b, psz, 3u);
        return b;
    }

    internal static unsafe void FreeString(StringBuffer* b)
    {
        char* buffer = *(char**)b;
        if (buffer != (char*)((byte*)b + 4))
        {
            free(buffer);
        }
    }

    /// <summary>
    /// A null source leaves a null buffer. The length includes the terminator, and the inline
    /// buffer counts as 128 characters.
    /// </summary>
    internal static unsafe void ConvertFromAnsi(StringBuffer* b, sbyte* psz, uint nCodePage)
    {
        char** buffer = (char**)b;
        char* fixedBuffer = (char*)((byte*)b + 4);
        if (psz == null)
        {
            *buffer = null;
            return;
        }

        int length = lstrlenA(psz) + 1;
        ResizeBuffer(buffer, length, fixedBuffer, 128);
        // MultiByteToWideChar returns 0 on failure. Only an insufficient-buffer failure is
        // retried, after asking for the required length with a null output buffer; any other
        // failure, or a failed retry, throws the last error.
        if (MultiByteToWideChar(nCodePage, 0u, psz, length, *buffer, length) != 0)
        {
            return;
        }
        // ERROR_INSUFFICIENT_BUFFER
        if (GetLastError() == 122u)
        {
            int required = MultiByteToWideChar(nCodePage, 0u, psz, length, null, 0);
            ResizeBuffer(buffer, required, fixedBuffer, 128);
            if (MultiByteToWideChar(nCodePage, 0u, psz, length, *buffer, required) != 0)
            {
                return;
            }
        }
        ThrowLastError();
    }

    /// <summary>
    /// Uses the inline buffer when nLength fits in nFixedBufferLength and heap memory otherwise,
    /// with lengths in 2-byte characters. A heap buffer is reallocated with _recalloc while still
    /// too large, or freed once the length fits. The inline buffer is replaced by a fresh calloc
    /// block only when the length exceeds it.
    /// </summary>
    internal static unsafe void ResizeBuffer(char** ppBuff, int nLength, char* pszFixedBuffer, int nFixedBufferLength)
    {
        // E_INVALIDARG
        if (ppBuff == null)
        {
            ThrowIfFailed(-2147024809);
        }
        if (nLength < 0)
        {
            ThrowIfFailed(-2147024809);
        }
        if (pszFixedBuffer == null)
        {
            ThrowIfFailed(-2147024809);
        }

        char* current = *ppBuff;
        if (current != pszFixedBuffer)
        {
            if (nLength > nFixedBufferLength)
            {
                char* resized = (char*)_recalloc(current, (uint)nLength, 2u);
                if (resized == null)
                {
                    // E_OUTOFMEMORY
                    ThrowIfFailed(-2147024882);
                }
                *ppBuff = resized;
            }
            else
            {
                free(current);
                *ppBuff = pszFixedBuffer;
            }
        }
        else if (nLength > nFixedBufferLength)
        {
            *ppBuff = (char*)calloc((uint)nLength, 2u);
        }
        else
        {
            *ppBuff = pszFixedBuffer;
        }

        // A null buffer here means the allocation failed, and it is reported as out of memory.
        if (*ppBuff == null)
        {
            ThrowIfFailed(-2147024882);
        }
    }

    /// <summary>
    /// Turns the Win32 error into an HRESULT: values that read as zero or negative as an int pass
    /// through unchanged, while others keep their low 16 bits under 0x80070000, so error 122
    /// becomes 0x8007007A.
    /// </summary>
    internal static void ThrowLastError()
    {
        uint error = GetLastError();
        uint hr;
        if ((int)error <= 0)
        {
            hr = error;
        }
        else
        {
            hr = (error & 0xFFFFu) | 0x80070000u;
        }
        ThrowIfFailed((int)hr);
    }

    #endregion

    #region Device context

    /// <summary>
    /// These DC helpers read the native HDC at offset 4 of the wrapper and pass GDI objects by
    /// their safe handles.
    /// </summary>
    internal static unsafe void DrawFrameRect(CDC* b, tagRECT* lpRect, CBrush* pBrush)
    {
        FrameRect(*(HDC__**)((byte*)b + 4), lpRect, (HBRUSH__*)GetSafeHandle((CGdiObject*)pBrush));
    }

    internal static unsafe int DrawFrameRegion(CDC* b, CRgn* pRgn, CBrush* pBrush, int nWidth, int nHeight)
    {
        return FrameRgn(*(HDC__**)((byte*)b + 4), (HRGN__*)GetSafeHandle((CGdiObject*)pRgn), (HBRUSH__*)GetSafeHandle((CGdiObject*)pBrush), nWidth, nHeight);
    }

    /// <summary>
    /// The new brush is attached to the wrapper, and the attach result is returned; the bitmap, DC
    /// and region helpers below follow the same pattern.
    /// </summary>
    internal static unsafe int SetSolidBrush(CBrush* b, uint crColor)
    {
        return AttachGdiObject((CGdiObject*)b, (void*)CreateSolidBrush(crColor));
    }

    internal static unsafe CBitmap* SelectBitmap(CDC* b, CBitmap* pBitmap)
    {
        return (CBitmap*)SelectGdiObject(*(HDC__**)((byte*)b + 4), GetSafeHandle((CGdiObject*)pBitmap));
    }

    internal static unsafe int CreateCompatibleBitmap2(CBitmap* b, CDC* pDC, int nWidth, int nHeight)
    {
        return AttachGdiObject((CGdiObject*)b, (void*)CreateCompatibleBitmap(*(HDC__**)((byte*)pDC + 4), nWidth, nHeight));
    }

    /// <summary>
    /// Returns null for a null wrapper, so CreateCompatibleDCFrom with no source DC creates a DC
    /// compatible with the screen.
    /// </summary>
    internal static unsafe HDC__* GetDCHandle(CDC* b)
    {
        if (b == null)
        {
            return null;
        }
        return *(HDC__**)((byte*)b + 4);
    }

    internal static unsafe int CreateCompatibleDCFrom(CDC* b, CDC* pDC)
    {
        return AttachDC(b, CreateCompatibleDC(GetDCHandle(pDC)));
    }

    internal static unsafe int CreateRectRegion(CRgn* b, int x1, int y1, int x2, int y2)
    {
        return AttachGdiObject((CGdiObject*)b, (void*)CreateRectRgn(x1, y1, x2, y2));
    }

    #endregion

    #region Online signal

    /// <summary>
    /// Clears the leading short and stores the device. It then looks up the additional item for the
    /// signal index in the description at offset 304 of the device, and stores both the item and
    /// its signal description.
    /// </summary>
    internal static unsafe COnlineSignal* InitSignal(COnlineSignal* b, CDeviceEntity* pzDevice, uint ulDeviceSignalIndex)
    {
        *(short*)b = 0;
        *(CDeviceEntity**)((byte*)b + 4) = pzDevice;
        CDeviceDescription* description = (CDeviceDescription*)((byte*)pzDevice + 304);
        T_ADDITIONAL_ITEM* item = GetAdditionalItem(description, ulDeviceSignalIndex);
        *(T_ADDITIONAL_ITEM**)((byte*)b + 12) = item;
        *(void**)((byte*)b + 8) = GetSignalDescription(description, item);
        return b;
    }

    internal static unsafe void ReleaseSignal(COnlineSignal* b)
    {
    }

    #endregion

    #region Adapter list and int array

    /// <summary>
    /// Returns -1 when nDevice is not below the count at offset 16; otherwise it reads from the int
    /// array at offset 8, whose own bounds check also rejects negative indexes.
    /// </summary>
    internal static unsafe int GetItemAt(CP210xHelper* b, int nDevice)
    {
        int instance = -1;
        if (nDevice < *(int*)((byte*)b + 16))
        {
            instance = *GetElementPtr((IntArray*)((byte*)b + 8), nDevice);
        }
        return instance;
    }

    /// <summary>
    /// Appends by writing at the index equal to the current size, and returns that index.
    /// </summary>
    internal static unsafe int AddElement(IntArray* b, int newElement)
    {
        int index = *(int*)((byte*)b + 8);
        SetAtGrow(b, index, newElement);
        return index;
    }

    /// <summary>
    /// A clear low bit in the archive flags at offset 24 means storing. Storing writes the count
    /// and then the elements. Loading reads the count, resizes with the growth step kept (-1), and
    /// then reads the elements into the resized storage.
    /// </summary>
    internal static unsafe void SerializeArray(IntArray* b, CArchive* ar)
    {
        bool storing = (*(int*)((byte*)ar + 24) & 1) == 0;
        if (storing)
        {
            WriteCount(ar, (uint)*(int*)((byte*)b + 8));
        }
        else
        {
            uint count = ReadCount(ar);
            SetSize(b, (int)count, -1);
        }
        SerializeElements(ar, *(int**)((byte*)b + 4), *(int*)((byte*)b + 8));
    }

    /// <summary>
    /// Negative sizes throw. Offsets 4, 8, 12 and 16 hold the data, size, capacity and growth step.
    /// Shrinking to zero frees the storage, and growing within capacity zero-fills only the new
    /// tail.
    /// </summary>
    internal static unsafe void SetSize(IntArray* b, int nNewSize, int nGrowBy)
    {
        if (nNewSize < 0)
        {
            AfxThrowInvalidArgException();
        }

        int** data = (int**)((byte*)b + 4);
        int* size = (int*)((byte*)b + 8);
        int* maxSize = (int*)((byte*)b + 12);
        int* growBy = (int*)((byte*)b + 16);

        if (nGrowBy >= 0)
        {
            *growBy = nGrowBy;
        }

        if (nNewSize == 0)
        {
            if (*data != null)
            {
                FreeArrayMemory(*data);
                *data = null;
            }
            *maxSize = 0;
            *size = 0;
        }
        else if (*data == null)
        {
            // The first allocation is at least the growth step, so small later growth fits without
            // reallocating.
            int allocSize = nNewSize > *growBy ? nNewSize : *growBy;
            *data = (int*)AllocateArrayMemory((uint)(allocSize * 4));
            memset(*data, 0, (uint)(allocSize * 4));
            *size = nNewSize;
            *maxSize = allocSize;
        }
        else if (nNewSize <= *maxSize)
        {
            if (nNewSize > *size)
            {
                memset(*data + *size, 0, (uint)((nNewSize - *size) << 2));
            }
            *size = nNewSize;
        }
        else
        {
            // A zero growth step means size/8 clamped to the range 4 to 1024. Example: size and
            // capacity 100 growing to 101 gives step 12 and a new capacity of 112; a request
            // larger than that becomes the capacity itself.
            int grow = *growBy;
            if (grow == 0)
            {
                grow = *size / 8;
                if (grow < 4)
                {
                    grow = 4;
                }
                else if (grow > 1024)
                {
                    grow = 1024;
                }
            }
            int newMax = nNewSize < *maxSize + grow ? *maxSize + grow : nNewSize;
            if (newMax < *maxSize)
            {
                AfxThrowInvalidArgException();
            }

            // Old elements are copied and the new tail zero-filled before the old block is freed
            // and the fields updated.
            int* newData = (int*)AllocateArrayMemory((uint)(newMax * 4));
            SafeMemCopy(newData, (uint)(newMax * 4), *data, (uint)(*size << 2));
            memset(newData + *size, 0, (uint)((nNewSize - *size) << 2));
            FreeArrayMemory(*data);
            *data = newData;
            *size = nNewSize;
            *maxSize = newMax;
        }
    }

    /// <summary>
    /// Indexes that are negative or not below the size throw instead of returning a pointer.
    /// </summary>
    internal static unsafe int* GetElementPtr(IntArray* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((byte*)b + 8))
        {
            return *(int**)((byte*)b + 4) + nIndex;
        }
        AfxThrowInvalidArgException();
        return null;
    }

    /// <summary>
    /// A null element pointer is accepted only with a zero count. Transfers are chunked at
    /// 536870911 elements so the byte count, chunk * 4 = 2147483644 at most, stays within uint.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, int* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        bool storing = (*(int*)((byte*)ar + 24) & 1) == 0;
        uint remaining = (uint)nCount;
        int* current = pElements;
        while (remaining > 0u)
        {
            uint chunk = remaining < 536870911u ? remaining : 536870911u;
            if (storing)
            {
                WriteBytes(ar, current, chunk * 4u);
            }
            else
            {
                ReadBytes(ar, current, chunk * 4u);
            }
            remaining -= chunk;
            current += chunk;
        }
    }

    #endregion

    #region CRC

    /// <summary>
    /// The accumulator starts at 0, and each UpdateCrc feeds the previous value back into
    /// calculateCrc, so blocks can be added one at a time in order.
    /// </summary>
    internal static unsafe CrcAccumulator* InitCrc(CrcAccumulator* b)
    {
        *(uint*)b = 0u;
        return b;
    }

    internal static unsafe void ReleaseCrc(CrcAccumulator* b)
    {
    }

    internal static unsafe void UpdateCrc(CrcAccumulator* b, void* pvblock, uint ulLength)
    {
        *(uint*)b = calculateCrc(pvblock, ulLength, *(uint*)b);
    }

    #endregion

    #region Hashed list

    internal static unsafe void ClearListWrapper(ListWrapper* b)
    {
        DestroyNodeList((NodeList*)b);
    }

    internal static unsafe ListIteratorValue* BeginIterator(NodeList* b, ListIteratorValue* e)
    {
        ListHeader* list = (ListHeader*)((byte*)b + 8);
        // The first element is the head node's next link, at offset 0 of the head.
        MakeIterator((ListIterator*)e, **(std.ListNodes._Node***)((byte*)list + 20), list);
        return e;
    }

    /// <summary>
    /// Clears the entries and then reinitialises the table with 8 buckets.
    /// </summary>
    internal static unsafe void ResetList(NodeList* b)
    {
        ClearListEntries((ListHeader*)((byte*)b + 8));
        InitBuckets(b, 8u);
    }

    /// <summary>
    /// Comparing iterators with a null or differing container raises an invalid-parameter report;
    /// otherwise they are equal when their node pointers at offset 4 match.
    /// </summary>
    internal static unsafe bool IteratorEquals(ListIterator* b, ListIterator* _Right)
    {
        void* container = *(void**)b;
        if (container == null || container != *(void**)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)b + 4) == *(void**)((byte*)_Right + 4);
    }

    internal static unsafe void FreeTable(std.VectorStorage* b)
    {
        FreeNodeBuffer((std.VectorStorageBase*)b);
    }

    internal static unsafe void FreeNode(std.NodeStorage* b)
    {
        delete(*(void**)b);
    }

    internal static unsafe void FreeNodeBuffer(std.VectorStorageBase* b)
    {
        delete(*(void**)b);
    }

    /// <summary>
    /// Builds an iterator on the node stored at offset 4 of the position entry.
    /// </summary>
    internal static unsafe ListIteratorValue* GetIteratorAt(NodeList* b, ListIteratorValue* e, NodeList._List_position* _Pos)
    {
        MakeIterator((ListIterator*)e, *(std.ListNodes._Node**)((byte*)_Pos + 4), (ListHeader*)((byte*)b + 8));
        return e;
    }

    /// <summary>
    /// The hash is masked with the value at offset 60; a result at or above the bucket count at
    /// offset 64 loses the mask's top bit. With mask 15 and 10 buckets, a masked hash of 12 becomes
    /// 12 - 8 = 4.
    /// </summary>
    internal static unsafe uint ComputeBucket(NodeList* b, uint* _Keyval)
    {
        uint mask = *(uint*)((byte*)b + 60);
        uint bucket = HashKey((HashTable2*)((byte*)b + 4), _Keyval) & mask;
        if (*(uint*)((byte*)b + 64) <= bucket)
        {
            bucket -= (mask >> 1) + 1u;
        }
        return bucket;
    }

    /// <summary>
    /// Deletes the head node at offset 20 after clearing the entries, and nulls the pointer so no
    /// stale head remains.
    /// </summary>
    internal static unsafe void ClearNodes(ListHeader* b)
    {
        ClearListEntries(b);
        delete(*(void**)((byte*)b + 20));
        *(void**)((byte*)b + 20) = null;
    }

    internal static unsafe void FreeNodeBlock(std.NodeAllocator* b, std.ListNodes._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Entries are 8 bytes, so the count is the byte span between the pointers at offsets 12 and 16
    /// shifted right by 3; an out-of-range position raises an invalid-parameter report.
    /// </summary>
    internal static unsafe NodeList._List_position* GetElementAt(VectorBase* b, uint _Pos)
    {
        byte* first = *(byte**)((byte*)b + 12);
        byte* last = *(byte**)((byte*)b + 16);
        if (_Pos >= (uint)((last - first) >> 3))
        {
            _invalid_parameter_noinfo();
        }
        return (NodeList._List_position*)(first + _Pos * 8u);
    }

    /// <summary>
    /// Deletes the block and nulls all three pointers so the vector reads as empty.
    /// </summary>
    internal static unsafe void ClearVector(VectorBase* b)
    {
        void* first = *(void**)((byte*)b + 12);
        if (first != null)
        {
            delete(first);
        }
        *(void**)((byte*)b + 12) = null;
        *(void**)((byte*)b + 16) = null;
        *(void**)((byte*)b + 20) = null;
    }

    /// <summary>
    /// Rejects an iterator with no container or one sitting on the container's head node at offset
    /// 20; the value lies 8 bytes into the node.
    /// </summary>
    internal static unsafe std.ListValue* GetIteratorValue(ListIterator* b)
    {
        if (*(void**)b == null)
        {
            _invalid_parameter_noinfo();
        }
        byte* node = *(byte**)((byte*)b + 4);
        if (node == *(byte**)((byte*)GetContainer((std._Iterator_base_aux*)b) + 20))
        {
            _invalid_parameter_noinfo();
        }
        return (std.ListValue*)(node + 8);
    }

    /// <summary>
    /// Compares only node pointers, with no container check, unlike IteratorEquals.
    /// </summary>
    internal static unsafe bool IteratorNotEquals(NodeList._List_position* b, ListIterator* _Right)
    {
        return *(void**)((byte*)b + 4) != *(void**)((byte*)_Right + 4);
    }

    /// <summary>
    /// Element count at offset 32 divided by the bucket count at offset 64.
    /// </summary>
    internal static unsafe float GetLoadFactor(NodeList* b)
    {
        return (float)*(uint*)((byte*)b + 32) / (float)*(uint*)((byte*)b + 64);
    }

    /// <summary>
    /// The three pointers are reset first. A zero capacity returns false without allocating, and
    /// counts above 536870911 throw. Otherwise the first and last pointers start at the new block,
    /// and the end pointer lies capacity * 8 bytes later.
    /// </summary>
    internal static unsafe bool ReserveCapacity(VectorBase* b, uint _Capacity)
    {
        *(void**)((byte*)b + 12) = null;
        *(void**)((byte*)b + 16) = null;
        *(void**)((byte*)b + 20) = null;
        if (_Capacity == 0u)
        {
            return false;
        }
        if (_Capacity > 536870911u)
        {
            ThrowLengthError();
        }
        NodeList._List_position* buffer = AllocatePositions(_Capacity, null);
        *(NodeList._List_position**)((byte*)b + 12) = buffer;
        *(NodeList._List_position**)((byte*)b + 16) = buffer;
        *(byte**)((byte*)b + 20) = (byte*)buffer + _Capacity * 8u;
        return true;
    }

    internal static unsafe void FreeBlock(QueueBase* b, NodeList._List_position* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Stores the node first and then copies the container pointer from the list header; a null
    /// list raises an invalid-parameter report.
    /// </summary>
    internal static unsafe ListIterator* MakeIterator(ListIterator* b, std.ListNodes._Node* _Pnode, ListHeader* _Plist)
    {
        *(void**)b = null;
        *(std.ListNodes._Node**)((byte*)b + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(void**)b = *(void**)_Plist;
        return b;
    }

    internal static unsafe bool IsDifferentIterator(ListIterator* b, ListIterator* _Right)
    {
        return !IteratorEquals(b, _Right);
    }

    #endregion

    #region Vector and container helpers

    /// <summary>
    /// Allocates the auxiliary container object, links it back to b when the allocation succeeded,
    /// and stores it in b even when null. AllocateContainerEx below does the same for the deque.
    /// </summary>
    internal static unsafe std.QueueContainer* AllocateContainer(std.QueueContainer* b, QueueBase* _Al)
    {
        std._Aux_cont* container = (std._Aux_cont*)AllocateObject(1u, null);
        if (container != null)
        {
            *(std.QueueContainer**)container = b;
        }
        *(std._Aux_cont**)b = container;
        return b;
    }

    internal static unsafe bool IsNotEqualList(VectorIterator* b, VectorIterator* _Right)
    {
        return !IsEqualList(b, _Right);
    }

    internal static unsafe std.DequeContainer* AllocateContainerEx(std.DequeContainer* b, DequeBase* _Al)
    {
        std._Aux_cont* container = (std._Aux_cont*)AllocateObject(1u, null);
        if (container != null)
        {
            *(std.DequeContainer**)container = b;
        }
        *(std._Aux_cont**)b = container;
        return b;
    }

    /// <summary>
    /// Returns 0 when no block is allocated. Otherwise it counts 8-byte entries up to the pointer
    /// at offset 20, which ReserveCapacity sets to the end of the block.
    /// </summary>
    internal static unsafe uint GetSize(VectorBase* b)
    {
        byte* first = *(byte**)((byte*)b + 12);
        if (first == null)
        {
            return 0u;
        }
        return (uint)((*(byte**)((byte*)b + 20) - first) >> 3);
    }

    /// <summary>
    /// Fills _Count entries from _Ptr with _Val and returns the position just past them.
    /// </summary>
    internal static unsafe NodeList._List_position* CopyRange(VectorBase* b, NodeList._List_position* _Ptr, uint _Count, NodeList._List_position* _Val)
    {
        FillPositions(_Ptr, _Count, _Val, (QueueBase*)((byte*)b + 8));
        return (NodeList._List_position*)((byte*)_Ptr + _Count * 8u);
    }

    /// <summary>
    /// The pointer must lie between the first and last pointers at offsets 12 and 16 of the vector,
    /// both ends included.
    /// </summary>
    internal static unsafe VectorIterator* MakeListIterator(VectorIterator* b, NodeList._List_position* _Ptr, std._Container_base_aux* _Pvector)
    {
        *(void**)b = null;
        if (_Pvector == null
            || _Ptr < *(NodeList._List_position**)((byte*)_Pvector + 12)
            || _Ptr > *(NodeList._List_position**)((byte*)_Pvector + 16))
        {
            _invalid_parameter_noinfo();
        }
        *(void**)b = *(void**)_Pvector;
        *(NodeList._List_position**)((byte*)b + 4) = _Ptr;
        return b;
    }

    internal static unsafe bool IsEqualList(VectorIterator* b, VectorIterator* _Right)
    {
        void* container = *(void**)b;
        if (container == null || container != *(void**)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)b + 4) == *(void**)((byte*)_Right + 4);
    }

    internal static unsafe NodeList._List_position* EraseRange(VectorBase* b, NodeList._List_position* _First, NodeList._List_position* _Last, NodeList._List_position* _Ptr)
    {
        return MovePositions(_First, _Last, _Ptr, (QueueBase*)((byte*)b + 8));
    }

    #endregion

    #region Property

    /// <summary>
    /// Writes the count held at offset 36 and always returns 0.
    /// </summary>
    internal static unsafe int GetElementCount(CProperty* b, uint* pulNumOfElements)
    {
        *pulNumOfElements = *(uint*)((byte*)b + 36);
        return 0;
    }

    #endregion

    #region Hashed map

    internal static unsafe void ClearNodeList(MapWrapper* b)
    {
        DestroyNodeMap((NodeMap*)b);
    }

    /// <summary>
    /// The begin iterator is built from the head pointer at offset 20 of the map header, as
    /// BeginIterator does for the list.
    /// </summary>
    internal static unsafe MapIteratorValue* BeginMapIterator(NodeMap* b, MapIteratorValue* e)
    {
        MapHeader* map = (MapHeader*)((byte*)b + 8);
        InitListIterator((std.ListEntries.ConstIterator*)(MapIterator*)e, (std.ListEntryNodes._Node*)*(std.MapNodes._Node**)((byte*)map + 20), (std.ListEntries*)map);
        return e;
    }

    /// <summary>
    /// Clears the entries and reinitialises the map with 8 buckets, as ResetList does for the list.
    /// </summary>
    internal static unsafe void ClearMap(NodeMap* b)
    {
        ClearMapEntries((MapHeader*)((byte*)b + 8));
        InitMapBuckets(b, 8u);
    }

    internal static unsafe bool IsEqualMapIterator(MapIterator* b, MapIterator* _Right)
    {
        void* container = *(void**)b;
        if (container == null || container != *(void**)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)b + 4) == *(void**)((byte*)_Right + 4);
    }

    internal static unsafe bool IsNotEqualMapIterator(MapIterator* b, MapIterator* _Right)
    {
        return !IsEqualMapIterator(b, _Right);
    }

    internal static unsafe void FreeTableBlock(std.MapVectorStorage* b)
    {
        FreeTableRoot((std.MapVectorStorageBase*)b);
    }

    internal static unsafe void FreeTableNode(std.MapNodeStorage* b)
    {
        delete(*(void**)b);
    }

    internal static unsafe void FreeTableRoot(std.MapVectorStorageBase* b)
    {
        delete(*(void**)b);
    }

    internal static unsafe MapIteratorValue* GetMapIteratorAt(NodeMap* b, MapIteratorValue* e, NodeMap._List_position* _Pos)
    {
        InitListIterator((std.ListEntries.ConstIterator*)(MapIterator*)e, (std.ListEntryNodes._Node*)*(std.MapNodes._Node**)((byte*)_Pos + 4), (std.ListEntries*)(MapHeader*)((byte*)b + 8));
        return e;
    }

    /// <summary>
    /// Same bucket rule as ComputeBucket, using the map's mask and bucket count at offsets 60 and
    /// 64.
    /// </summary>
    internal static unsafe uint ComputeMapBucket(NodeMap* b, uint* _Keyval)
    {
        uint mask = *(uint*)((byte*)b + 60);
        uint bucket = HashKey((HashTable2*)((byte*)b + 4), _Keyval) & mask;
        if (*(uint*)((byte*)b + 64) <= bucket)
        {
            bucket -= (mask >> 1) + 1u;
        }
        return bucket;
    }

    /// <summary>
    /// Deletes the head node at offset 20 after clearing the entries, and nulls the pointer.
    /// </summary>
    internal static unsafe void ClearMapNodes(MapHeader* b)
    {
        ClearMapEntries(b);
        delete(*(void**)((byte*)b + 20));
        *(void**)((byte*)b + 20) = null;
    }

    internal static unsafe void FreeMapNodeBlock(std.MapNodeAllocator* b, std.MapNodes._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    #endregion
}
