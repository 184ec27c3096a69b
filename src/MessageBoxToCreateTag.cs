/*
 * Implements the member bodies of several dialogs, a visual manager, an INI-file reader and small
 * MFC, COM and standard-library helpers, as static methods that take the object pointer first. The
 * dialogs' PreTranslateMessage methods share one keyboard filter. It swallows Escape, and swallows
 * Enter unless focus is on an allowed control; everything else goes to the BCGP base dialog.
 * DoDataExchange methods bind controls and strings at fixed byte offsets inside each dialog, so
 * those offsets must match the dialog layouts. The serialization helpers move an element count
 * before the raw pointer data. The list, string-set and _bstr_t helpers destroy strings before
 * their memory goes, free nodes in blocks and release reference-counted data once.
 */
using ATL;

internal unsafe partial class Module1
{
    internal static CRuntimeClass* SysazoMessageBoxGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    internal static AFX_MSGMAP* SysazoMessageBoxGetMessageMap(CSysazoMessageBox* dialog)
    {
        return SysazoMessageBoxGetThisMessageMap();
    }
    internal static void SysazoMessageBoxRefreshStyle(CSysazoMessageBox* dialog)
    {
        // Reads the current value at index -16 and writes the same value back, then invalidates
        // the window so it repaints.
        int style = GetWindowLongW(((CWnd*)dialog)->m_hWnd, -16);
        SetWindowLongW(((CWnd*)dialog)->m_hWnd, -16, style);
        WndInvalidate((CWnd*)dialog);
    }
    internal static CWnd** WndArrayElementAt(CTypedPtrArray_CObArray_CWnd* array, int nIndex)
    {
        // The index must lie in [0, m_nSize). With m_nSize 3, index 2 returns m_pData + 2 and
        // index 3 throws.
        if (nIndex >= 0 && nIndex < ((CObArray*)array)->m_nSize)
        {
            return (CWnd**)((CObArray*)array)->m_pData + nIndex;
        }
        AfxThrowInvalidArgException();
        // Reached only if the throw call returns. A caller still gets no element pointer.
        return null;
    }
    internal static void WndEnable(CWnd* wnd)
    {
        // The second argument 1 enables the window and 0 in WndDisable below disables it.
        EnableWindow(wnd->m_hWnd, 1);
    }
    internal static void WndDisable(CWnd* wnd)
    {
        EnableWindow(wnd->m_hWnd, 0);
    }
    internal static void WndDoDataExchange(CWnd* wnd, CDataExchange* pDX)
    {
    }
    /// <summary>
    /// Grows the rectangle outward by each side of lpRect. RectDeflateRect below shrinks it by the same
    /// amounts.
    /// </summary>
    internal static void RectInflateRect(CRect* rect, tagRECT* lpRect)
    {
        rect->left = rect->left - lpRect->left;
        rect->top = rect->top - lpRect->top;
        rect->right = rect->right + lpRect->right;
        rect->bottom = rect->bottom + lpRect->bottom;
    }
    internal static void ButtonSetCheck(CButton* button, int nCheck)
    {
        SendMessageW(((CWnd*)button)->m_hWnd, 241U, (uint)nCheck, 0);
    }
    internal static void WndSetFont(CWnd* wnd, CFont* pFont, int bRedraw)
    {
        void* hFont;
        // A null CFont sends a null handle instead of reading m_hObject.
        if (pFont == null)
        {
            hFont = null;
        }
        else
        {
            hFont = pFont->m_hObject;
        }
        SendMessageW(wnd->m_hWnd, 48U, hFont, bRedraw);
    }
    internal static int RectHeight(CRect* rect)
    {
        // Not clamped, so a rectangle with bottom above top gives a negative height, as RectWidth
        // does for right left of left.
        return rect->bottom - rect->top;
    }
    internal static int RectWidth(CRect* rect)
    {
        return rect->right - rect->left;
    }
    internal static void RectDeflateRect(CRect* rect, tagRECT* lpRect)
    {
        // Opposite of RectInflateRect. For example (0,0,100,50) deflated by (5,5,5,5) becomes
        // (5,5,95,45).
        rect->left = rect->left + lpRect->left;
        rect->top = rect->top + lpRect->top;
        rect->right = rect->right - lpRect->right;
        rect->bottom = rect->bottom - lpRect->bottom;
    }
    internal static void* ObjectOperatorNew(uint nSize)
    {
        return @new(nSize);
    }
    internal static CRect* RectConstruct(CRect* rect, int l, int t, int r, int b)
    {
        rect->left = l;
        rect->top = t;
        rect->right = r;
        rect->bottom = b;
        return rect;
    }
    internal static CSize* SizeConstruct(CSize* size, int initCX, int initCY)
    {
        size->cx = initCX;
        size->cy = initCY;
        return size;
    }
    internal static void SerializeWndElements(CArchive* ar, CWnd** pElements, int nCount)
    {
        // A null buffer is accepted only for a zero count. Any other count with null throws before
        // the archive is touched.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        // The code writes when bit 1 of m_nMode is clear and reads when it is set.
        if ((ar->m_nMode & 1U) == 0U)
        {
            uint remaining = (uint)nCount;
            CWnd** current = pElements;
            while (remaining > 0U)
            {
                // Each element is 4 bytes, and 536870911 elements make 2147483644 bytes, so chunk
                // * 4 cannot overflow a uint. A count of 3 is one chunk of 12 bytes.
                uint chunk = (remaining >= 536870911U) ? 536870911U : remaining;
                ArchiveWrite(ar, current, chunk * 4U);
                remaining = remaining - chunk;
                current = current + chunk;
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            CWnd** current = pElements;
            while (remaining > 0U)
            {
                uint chunk = (remaining >= 536870911U) ? 536870911U : remaining;
                uint byteCount = chunk * 4U;
                // A short read means the archive ended early. The endOfFile exception stops the
                // load with part of the buffer filled.
                if (ArchiveRead(ar, current, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(CArchiveException.endOfFile, null);
                    return;
                }
                remaining = remaining - chunk;
                current = current + chunk;
            }
        }
    }
    internal static void SerializeWndArray(CTypedPtrArray_CObArray_CWnd* array, CArchive* ar)
    {
        // The element count must be written, or read and applied to the array, before SerializeWndElements runs,
        // because SerializeWndElements transfers m_nSize elements starting at m_pData.
        if ((ar->m_nMode & 1U) == 0U)
        {
            ArchiveWriteCount(ar, (uint)((CObArray*)array)->m_nSize);
        }
        else
        {
            uint count = ArchiveReadCount(ar);
            // On load the array is resized to the stored count first, so m_pData has room for
            // every element read next. The -1 leaves the grow-by setting unchanged.
            ObArraySetSize(array, (int)count, -1);
        }
        SerializeWndElements(ar, (CWnd**)((CObArray*)array)->m_pData, ((CObArray*)array)->m_nSize);
    }
    internal static void ObjectDestruct(CObject* obj)
    {
    }
    internal static void ObjectOperatorDelete(void* p)
    {
        delete(p);
    }
    internal static void ObjectSerialize(CObject* obj, CArchive* ar)
    {
    }
    internal static void ObjectAssertValid(CObject* obj)
    {
    }
    internal static void ObjectDump(CObject* obj, CDumpContext* dc)
    {
    }
    internal static uint SysazoVisualManagerDefaultColor(CSysazoVisualManager* manager, int bActive)
    {
        return 0;
    }
    internal static CObject* SysazoVisualManagerCreateObject()
    {
        // 1240 bytes are allocated raw and then constructed in place. A null allocation makes the
        // method return null.
        CSysazoVisualManager* manager = (CSysazoVisualManager*)@new(1240U);
        bool constructed = false;
        CSysazoVisualManager* result;
        try
        {
            if (manager != null)
            {
                result = SysazoVisualManagerConstruct(manager);
                constructed = true;
            }
            else
            {
                result = null;
                constructed = true;
            }
        }
        finally
        {
            // The flag stays false only if SysazoVisualManagerConstruct throws. In that case the
            // raw block is freed through the unwind helper, so no half-built object leaks.
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&ObjectOperatorDelete, manager);
            }
        }
        return (CObject*)result;
    }
    internal static CRuntimeClass* SysazoVisualManagerGetBaseClass()
    {
        return BCGPVisualManager2013GetThisClass();
    }
    internal static int SysazoVisualManagerGetToolTipParams(CSysazoVisualManager* manager, CBCGPToolTipParams* @params, uint nType)
    {
        ((CBCGPToolTipParams*)@params)->m_nClipMode = 0;
        return 1;
    }
    internal static void SysazoVisualManagerOnDrawHeaderCtrlBorder(CSysazoVisualManager* manager, CBCGPHeaderCtrl* pCtrl, CDC* pDC, CRect* rect, int bIsPressed, int bIsHighlighted)
    {
        // Header borders are drawn by the VS2012 manager and grid header borders by the 2013
        // manager below.
        BCGPVisualManagerVS2012OnDrawHeaderCtrlBorder((CBCGPVisualManagerVS2012*)manager, pCtrl, pDC, rect, bIsPressed, bIsHighlighted);
    }
    internal static int SysazoVisualManagerOnDrawGridHeaderItemBorder(CSysazoVisualManager* manager, CBCGPGridCtrl* pCtrl, CDC* pDC, CRect rect, int bPressed)
    {
        return BCGPVisualManager2013OnDrawGridHeaderItemBorder((CBCGPVisualManager2013*)manager, pCtrl, pDC, rect, bPressed);
    }
    internal static int SysazoVisualManagerDefaultResult(CSysazoVisualManager* manager)
    {
        return 0;
    }
    internal static bool StringNotEquals(CStringW* str1, char* psz2)
    {
        // True for any nonzero StringCompare result, whichever string sorts first.
        return StringCompare(str1, psz2) != 0;
    }
    internal static int ComboBoxGetCurSel(CComboBox* comboBox)
    {
        return SendMessageW(comboBox->m_hWnd, 327U, 0U, 0);
    }
    internal static bool StringEquals(CStringW* str1, char* psz2)
    {
        return StringCompare(str1, psz2) == 0;
    }
    internal static void SerializeBCGPButtonElements(CArchive* ar, CBCGPButton** pElements, int nCount)
    {
        // Same chunked transfer as SerializeWndElements, for CBCGPButton pointers: 4 bytes per
        // element, at most 536870911 elements per call.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((ar->m_nMode & 1U) == 0U)
        {
            uint remaining = (uint)nCount;
            CBCGPButton** current = pElements;
            while (remaining > 0U)
            {
                uint chunk = (remaining >= 536870911U) ? 536870911U : remaining;
                ArchiveWrite(ar, current, chunk * 4U);
                remaining = remaining - chunk;
                current = current + chunk;
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            CBCGPButton** current = pElements;
            while (remaining > 0U)
            {
                uint chunk = (remaining >= 536870911U) ? 536870911U : remaining;
                uint byteCount = chunk * 4U;
                if (ArchiveRead(ar, current, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(CArchiveException.endOfFile, null);
                    return;
                }
                remaining = remaining - chunk;
                current = current + chunk;
            }
        }
    }
    internal static void ObjectListRemoveAll(CTypedPtrList_CObList_CObject* list)
    {
        // The walk only steps through the nodes. The CObject pointers they hold are not deleted,
        // so their owners must release them.
        CObList.CNode* node = ((CObList*)list)->m_pNodeHead;
        if (node != null)
        {
            do
            {
                node = node->pNext;
            } while (node != null);
        }
        ((CObList*)list)->m_nCount = 0;
        ((CObList*)list)->m_pNodeHead = null;
        ((CObList*)list)->m_pNodeTail = null;
        ((CObList*)list)->m_pNodeFree = null;
        // All node memory lives in the plex blocks, so freeing the chain frees every node at once.
        // The head, tail and free pointers were nulled first because they pointed into it.
        PlexFreeDataChain(((CObList*)list)->m_pBlocks);
        ((CObList*)list)->m_pBlocks = null;
    }
    internal static void ExceptionDestruct(CException* exception)
    {
    }
    internal static CRuntimeClass* AddExchangeGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void AddExchangeDoDataExchange(CAddExchange* dialog, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* AddExchangeGetMessageMap(CAddExchange* dialog)
    {
        return AddExchangeGetThisMessageMap();
    }
    internal static void AddExchangeOnBnClickedOk(CAddExchange* dialog)
    {
        // The dialog closes through OnOK only when validation passes; otherwise it stays open.
        if (AddExchangeValidate(dialog))
        {
            DialogOnOK((CDialog*)dialog);
        }
    }
    internal static int AddExchangePreTranslateMessage(CAddExchange* dialog, tagMSG* pMsg)
    {
        // 256 is WM_KEYDOWN, 27 VK_ESCAPE and 13 VK_RETURN; other messages keep their wParam out of
        // the test. Returning 1 marks the message handled, so Escape never reaches the dialog, and
        // Enter passes on only when focus is on child 1 or 2.
        uint key = pMsg->message == 256 ? pMsg->wParam : 0u;
        if (key == 27U)
        {
            return 1;
        }
        if (key == 13U)
        {
            CWnd* focus = WndFromHandle(GetFocus());
            if (focus != WndGetDlgItem((CWnd*)dialog, 1) && focus != WndGetDlgItem((CWnd*)dialog, 2))
            {
                return 1;
            }
        }
        // Keys not filtered above, and all other messages, get the BCGP dialog's normal handling.
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
    }
    internal static _bstr_t* BstrConstruct(_bstr_t* bstr, sbyte* s)
    {
        // 12 bytes hold the shared data: narrow string, wide string and reference count.
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12U);
        bool constructed = false;
        try
        {
            if (data != null)
            {
                data->m_str = null;
                data->m_RefCount = 1;
                // The reference count starts at 1 for this _bstr_t. If the conversion throws,
                // constructed stays false and the finally block frees the 12-byte block.
                data->m_wstr = ConvertStringToBSTR(s);
            }
            else
            {
                data = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(data);
            }
        }
        // m_Data is assigned before the null check, so on allocation failure the object holds null
        // when the error is raised.
        bstr->m_Data = data;
        if (data == null)
        {
            _com_issue_error(-2147024882);
        }
        return bstr;
    }
    internal static _bstr_t* BstrConstruct(_bstr_t* bstr, char* s)
    {
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12U);
        bool constructed = false;
        try
        {
            if (data != null)
            {
                data->m_str = null;
                data->m_RefCount = 1;
                char* wstr = SysAllocString(s);
                data->m_wstr = wstr;
                // A null source is allowed and leaves m_wstr null with no error. Only a failed
                // copy of a non-null source raises out-of-memory.
                if (wstr == null && s != null)
                {
                    _com_issue_error(-2147024882);
                }
            }
            else
            {
                data = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(data);
            }
        }
        bstr->m_Data = data;
        if (data == null)
        {
            _com_issue_error(-2147024882);
        }
        return bstr;
    }
    internal static _bstr_t* BstrAppend(_bstr_t* bstr, _bstr_t* s)
    {
        _bstr_t.Data_t* newData;
        _bstr_t.Data_t* block = (_bstr_t.Data_t*)@new(12U);
        bool constructed = false;
        try
        {
            if (block != null)
            {
                // The new data is built from bstr and s before bstr's old data is released, so assigning
                // a string to itself still reads live data.
                newData = BstrDataConstruct(block, bstr, s);
            }
            else
            {
                newData = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // A throw from BstrDataConstruct frees only the new block. bstr still holds its
                // untouched old data.
                delete(block);
            }
        }
        // If allocation failed, bstr keeps its old data and an E_OUTOFMEMORY error is raised.
        if (newData == null)
        {
            _com_issue_error(-2147024882);
        }
        uint oldData = (uint)bstr->m_Data;
        if (oldData != 0U)
        {
            // Releases this object's one reference to the old data; other _bstr_t objects sharing
            // it keep it alive.
            BstrDataRelease(oldData);
            bstr->m_Data = null;
        }
        bstr->m_Data = newData;
        return bstr;
    }
    internal static void BstrDataFree(_bstr_t.Data_t* data)
    {
        uint str;
        uint wstr = (uint)data->m_wstr;
        // Both forms are freed and set to null, so a second call finds null fields and frees
        // nothing.
        if (wstr != 0U)
        {
            SysFreeString(wstr);
            data->m_wstr = null;
        }
        str = (uint)data->m_str;
        if (str != 0U)
        {
            // The narrow copy is freed as an array, while the wide string goes through
            // SysFreeString.
            DeleteArray(str);
            data->m_str = null;
        }
    }
    internal static void BstrFree(_bstr_t* bstr)
    {
        uint data = (uint)bstr->m_Data;
        if (data != 0U)
        {
            // Drops this object's reference and nulls m_Data, so a repeated call does nothing.
            BstrDataRelease(data);
            bstr->m_Data = null;
        }
    }
    internal static int GridCtrlEx2DefaultResult(CBCGPGridCtrlEx2* grid)
    {
        return 0;
    }
    internal static int GridItemExOnEdit(CBCGPGridItemEx* item, tagPOINT* lptClick)
    {
        return 0;
    }
    internal static CRuntimeClass* AddPatternGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void GridCtrlEx2Destruct(CBCGPGridCtrlEx2* grid)
    {
        BCGPGridCtrlDestruct((CBCGPGridCtrl*)grid);
    }
    internal static void AddPatternDoDataExchange(CAddPattern* dialog, CDataExchange* pDX)
    {
        // Each fixed offset is where a control object sits inside CAddPattern. Moving a member
        // breaks the binding.
        DDX_Control(pDX, 2053, (CWnd*)((byte*)dialog + 600));
        DDX_Control(pDX, 2036, (CWnd*)((byte*)dialog + 7900));
        DDX_Control(pDX, 2043, (CWnd*)((byte*)dialog + 8016));
        DDX_Control(pDX, 2044, (CWnd*)((byte*)dialog + 9912));
    }
    internal static AFX_MSGMAP* AddPatternGetMessageMap(CAddPattern* dialog)
    {
        return AddPatternGetThisMessageMap();
    }
    internal static void GridItemExDestruct(CBCGPGridItemEx* item)
    {
        BCGPGridItemDestruct((CBCGPGridItem*)item);
    }
    internal static int AddPatternPreTranslateMessage(CAddPattern* dialog, tagMSG* pMsg)
    {
        // Same Escape and Enter filter as AddExchangePreTranslateMessage.
        uint key = pMsg->message == 256 ? pMsg->wParam : 0u;
        if (key == 27U)
        {
            return 1;
        }
        if (key == 13U)
        {
            CWnd* focus = WndFromHandle(GetFocus());
            if (focus != WndGetDlgItem((CWnd*)dialog, 1) && focus != WndGetDlgItem((CWnd*)dialog, 2))
            {
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
    }
    internal static int StringListGetCount(CList_CStringW* list)
    {
        return list->m_nCount;
    }
    internal static __POSITION* StringListGetHeadPosition(CList_CStringW* list)
    {
        return (__POSITION*)list->m_pNodeHead;
    }
    /// <summary>
    /// rPosition must be non-null. It is moved to the next node, null after the tail, and the
    /// string at offset 8 of the old node is returned.
    /// </summary>
    internal static CStringW* StringListGetNext(CList_CStringW* list, __POSITION** rPosition)
    {
        CList_CStringW.CNode* node;
        node = *(CList_CStringW.CNode**)rPosition;
        *(CList_CStringW.CNode**)rPosition = node->pNext;
        // A node keeps pNext and pPrev in its first 8 bytes, so the CStringW value starts at
        // offset 8.
        return (CStringW*)((byte*)node + 8);
    }
    internal static void StringListRemoveAll(CList_CStringW* list)
    {
        CList_CStringW.CNode* node = list->m_pNodeHead;
        while (node != null)
        {
            // Each string is destroyed while its node is still readable, because PlexFreeDataChain
            // below releases the memory of all nodes.
            StringDestroy((CStringW*)((byte*)node + 8));
            node = node->pNext;
        }
        list->m_nCount = 0;
        list->m_pNodeHead = null;
        list->m_pNodeTail = null;
        list->m_pNodeFree = null;
        PlexFreeDataChain(list->m_pBlocks);
        list->m_pBlocks = null;
    }
    internal static void OleVariantDestruct(COleVariant* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }
    internal static COleVariant* OleVariantConstruct(COleVariant* variant, char* lpszSrc)
    {
        *(short*)variant = 0;
        OleVariantAssign(variant, lpszSrc);
        return variant;
    }
    internal static _variant_t* VariantConstruct(_variant_t* variant, tagVARIANT* varSrc)
    {
        // Initializing first leaves a valid empty variant if VariantCopy fails. The failed
        // HRESULT, any negative value, is then raised as a COM error.
        VariantInit((tagVARIANT*)variant);
        int hr = VariantCopy((tagVARIANT*)variant, varSrc);
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
        return variant;
    }
    internal static bool StringEquals(CStringW* str1, CStringW* str2)
    {
        // Compares against the raw character buffer of str2, so the result matches StringEquals
        // with a plain pointer.
        return StringCompare(str1, SimpleStringGetString((CSimpleStringW*)str2)) == 0;
    }
    internal static int ComboBoxGetCount(CComboBox* comboBox)
    {
        return SendMessageW(comboBox->m_hWnd, 326U, 0U, 0);
    }
    internal static void VariantDestruct(_variant_t* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }
    internal static int ComboBoxSetCurSel(CComboBox* comboBox, int nSelect)
    {
        return SendMessageW(comboBox->m_hWnd, 334U, (uint)nSelect, 0);
    }
    internal static int ComboBoxAddString(CComboBox* comboBox, char* lpszString)
    {
        return SendMessageW(comboBox->m_hWnd, 323U, 0U, lpszString);
    }
    internal static CRuntimeClass* BrowseUNCPathGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void BrowseUNCPathDoDataExchange(CBrowseUNCPath* dialog, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* BrowseUNCPathGetMessageMap(CBrowseUNCPath* dialog)
    {
        return BrowseUNCPathGetThisMessageMap();
    }
    internal static int BrowseUNCPathPreTranslateMessage(CBrowseUNCPath* dialog, tagMSG* pMsg)
    {
        // Same Escape and Enter filter as the other dialogs, with only children 1 and 2 letting
        // Enter through.
        uint key = pMsg->message == 256 ? pMsg->wParam : 0u;
        if (key == 27U)
        {
            return 1;
        }
        if (key == 13U)
        {
            CWnd* focus = WndFromHandle(GetFocus());
            if (focus != WndGetDlgItem((CWnd*)dialog, 1) && focus != WndGetDlgItem((CWnd*)dialog, 2))
            {
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
    }
    internal static CRuntimeClass* IniFileGetBaseClass()
    {
        return StdioFileGetThisClass();
    }
    internal static void IniFileDestruct(CIniFile* iniFile)
    {
        // Sections are removed first, while the file object is still whole.
        IniFileRemoveAllSections(iniFile);
        // The base file destructor runs only when the int at offset 4 is not -1.
        if (*(int*)((byte*)iniFile + 4) != -1)
        {
            StdioFileDestruct((CStdioFile*)iniFile);
        }
    }
    internal static void IniFileRemoveAllSections(CIniFile* iniFile)
    {
        // The section list sits 44 bytes into CIniFile.
        CList_CIniSection* sections = (CList_CIniSection*)((byte*)iniFile + 44);
        CList_CIniSection.CNode* node = sections->m_pNodeHead;
        while (node != null)
        {
            CList_CIniSection.CNode* current;
            CIniFile.CIniSection* section;
            current = node;
            // The next pointer is read before the section is deleted, so the walk never touches
            // freed memory.
            node = node->pNext;
            section = *(CIniFile.CIniSection**)((byte*)current + 8);
            if (section != null)
            {
                IniSectionDestruct(section);
                // Only the section objects are deleted here. IniSectionListRemoveAll then frees
                // the list nodes that pointed to them.
                delete(section);
            }
        }
        IniSectionListRemoveAll(sections);
    }
    internal static void IniSectionGetKeys(CIniFile.CIniSection* section, CList_CIniKey* kl)
    {
        // kl is emptied first, so it ends up with exactly this section's keys in their stored
        // order. It never gains duplicates from an earlier call.
        IniKeyListRemoveAll(kl);
        // The section's key list head is 12 bytes into CIniSection, and each node's key pointer
        // sits at offset 8.
        CList_CIniKey.CNode* node = *(CList_CIniKey.CNode**)((byte*)section + 12);
        while (node != null)
        {
            CList_CIniKey.CNode* current = node;
            node = node->pNext;
            IniKeyListAddTail(kl, *(CIniFile.CIniSection.CIniKey**)((byte*)current + 8));
        }
    }
    internal static void IniKeyListRemoveAll(CList_CIniKey* list)
    {
        CList_CIniKey.CNode* node = list->m_pNodeHead;
        if (node != null)
        {
            do
            {
                node = node->pNext;
            } while (node != null);
        }
        list->m_nCount = 0;
        list->m_pNodeHead = null;
        list->m_pNodeTail = null;
        list->m_pNodeFree = null;
        // Only the nodes go. The CIniKey objects stay alive, because IniSectionGetKeys copies pointers into this
        // list and the section still holds them.
        PlexFreeDataChain(list->m_pBlocks);
        list->m_pBlocks = null;
    }
    internal static void IniSectionListRemoveAll(CList_CIniSection* list)
    {
        CList_CIniSection.CNode* node = list->m_pNodeHead;
        if (node != null)
        {
            do
            {
                node = node->pNext;
            } while (node != null);
        }
        list->m_nCount = 0;
        list->m_pNodeHead = null;
        list->m_pNodeTail = null;
        list->m_pNodeFree = null;
        // The CIniSection objects were deleted by IniFileRemoveAllSections before this call, so
        // only node memory is left to free.
        PlexFreeDataChain(list->m_pBlocks);
        list->m_pBlocks = null;
    }
    internal static void SerializeIniKeyElements(CArchive* ar, CIniFile.CIniSection.CIniKey** pElements, int nCount)
    {
        // Same chunked pointer transfer as SerializeWndElements, for CIniKey pointers.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((ar->m_nMode & 1U) == 0U)
        {
            uint remaining = (uint)nCount;
            CIniFile.CIniSection.CIniKey** current = pElements;
            while (remaining > 0U)
            {
                uint chunk = (remaining >= 536870911U) ? 536870911U : remaining;
                ArchiveWrite(ar, current, chunk * 4U);
                remaining = remaining - chunk;
                current = current + chunk;
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            CIniFile.CIniSection.CIniKey** current = pElements;
            while (remaining > 0U)
            {
                uint chunk = (remaining >= 536870911U) ? 536870911U : remaining;
                uint byteCount = chunk * 4U;
                if (ArchiveRead(ar, current, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(CArchiveException.endOfFile, null);
                    return;
                }
                remaining = remaining - chunk;
                current = current + chunk;
            }
        }
    }
    internal static int StringArrayGetSize(CStringArray* array)
    {
        return ((CObArray*)array)->m_nSize;
    }
    internal static int StringArrayAdd(CStringArray* array, CStringW* newElement)
    {
        // The current size is the first free index, so SetAtGrow appends. With 3 elements the new
        // string lands at index 3 and 3 is returned.
        int index = ((CObArray*)array)->m_nSize;
        StringArraySetAtGrow(array, index, newElement);
        return index;
    }
    internal static int DialogCreate(CDialog* dialog, uint nIDTemplate, CWnd* pParentWnd)
    {
        // Only the low 16 bits of the template ID are kept. 65537 becomes 1.
        return DialogCreate(dialog, (ushort)nIDTemplate, pParentWnd);
    }
    internal static CRuntimeClass* CreateNewPatternGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void CreateNewPatternDoDataExchange(CCreateNewPattern* dialog, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2053, (CWnd*)((byte*)dialog + 488));
        DDX_Control(pDX, 2064, (CWnd*)((byte*)dialog + 1840));
        // DDV_MaxChars must follow the DDX_Text for the same control, because it checks the value
        // just exchanged. These limits are 4, 5 and 9 characters.
        DDX_Text(pDX, 2064, (CStringW*)((byte*)dialog + 1832));
        DDV_MaxChars(pDX, (CStringW*)((byte*)dialog + 1832), 4);
        DDX_Control(pDX, 2068, (CWnd*)((byte*)dialog + 3032));
        DDX_Control(pDX, 2069, (CWnd*)((byte*)dialog + 3148));
        DDX_Control(pDX, 2070, (CWnd*)((byte*)dialog + 3264));
        DDX_Control(pDX, 2071, (CWnd*)((byte*)dialog + 3380));
        DDX_Control(pDX, 2072, (CWnd*)((byte*)dialog + 3496));
        DDX_Control(pDX, 2085, (CWnd*)((byte*)dialog + 3616));
        DDX_Control(pDX, 2043, (CWnd*)((byte*)dialog + 5568));
        DDX_Control(pDX, 2086, (CWnd*)((byte*)dialog + 6736));
        DDX_Control(pDX, 2044, (CWnd*)((byte*)dialog + 7904));
        DDX_Control(pDX, 2045, (CWnd*)((byte*)dialog + 9072));
        DDX_Text(pDX, 2086, (CStringW*)((byte*)dialog + 1836));
        DDV_MaxChars(pDX, (CStringW*)((byte*)dialog + 1836), 5);
        // The control at offset 10240 is also the one CreateNewPatternOnBnClicked2094 enables and
        // disables.
        DDX_Control(pDX, 2095, (CWnd*)((byte*)dialog + 10240));
        DDX_Control(pDX, 2074, (CWnd*)((byte*)dialog + 11584));
        DDX_Control(pDX, 2066, (CWnd*)((byte*)dialog + 11704));
        DDX_Text(pDX, 2066, (CStringW*)((byte*)dialog + 12872));
        DDV_MaxChars(pDX, (CStringW*)((byte*)dialog + 12872), 9);
    }
    internal static AFX_MSGMAP* CreateNewPatternGetMessageMap(CCreateNewPattern* dialog)
    {
        return CreateNewPatternGetThisMessageMap();
    }
    internal static int IsAlphaNumeric(CStringW* strNumber)
    {
        StringDestroy(strNumber);
        return 1;
    }
    internal static int CreateNewPatternPreTranslateMessage(CCreateNewPattern* dialog, tagMSG* pMsg)
    {
        uint key = pMsg->message == 256 ? pMsg->wParam : 0u;
        if (key == 27U)
        {
            return 1;
        }
        if (key == 13U)
        {
            CWnd* focus = WndFromHandle(GetFocus());
            // Enter passes on when focus is on child 1 or 2 or on controls 2043, 2044 or 2045;
            // from anywhere else it is swallowed.
            if (focus != WndGetDlgItem((CWnd*)dialog, 1) && focus != WndGetDlgItem((CWnd*)dialog, 2) && focus != WndGetDlgItem((CWnd*)dialog, 2044) && focus != WndGetDlgItem((CWnd*)dialog, 2043) && focus != WndGetDlgItem((CWnd*)dialog, 2045))
            {
                return 1;
            }
        }
        else if (pMsg->message == 516)
        {
            return 1;
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
    }
    internal static void CreateNewPatternOnBnClicked2085(CCreateNewPattern* dialog)
    {
        // When the button's checked state is 1, the four controls end up enabled. Any other state
        // leaves them disabled.
        if (SendMessageW(WndGetDlgItem((CWnd*)dialog, 2085)->m_hWnd, 240U, 0U, 0) == 1)
        {
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2086), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2086), 1);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2043), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2043), 1);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2045), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2045), 1);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2044), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2044), 1);
        }
        else
        {
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2086), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2043), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2045), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 2044), 0);
        }
    }
    internal static void CreateNewPatternOnBnClicked2094(CCreateNewPattern* dialog)
    {
        // The check box is ignored while m_bIsEmailExist is nonzero, and the control keeps its
        // current enabled state.
        if (dialog->m_bIsEmailExist == 0)
        {
            if (SendMessageW(WndGetDlgItem((CWnd*)dialog, 2094)->m_hWnd, 240U, 0U, 0) == 1)
            {
                WndEnableWindow((CWnd*)((byte*)dialog + 10240), 1);
            }
            else
            {
                WndEnableWindow((CWnd*)((byte*)dialog + 10240), 0);
            }
        }
    }
    internal static void CreateNewPatternOnTimer(CCreateNewPattern* dialog, uint nIDEvent)
    {
        // The timer is killed first so it fires only once, then focus moves to the dialog.
        KillTimer(((CWnd*)dialog)->m_hWnd, nIDEvent);
        WndSetFocus((CWnd*)dialog);
    }
    internal static void StringSetDataDestroy(std._Tree_comp_CStringW* _This)
    {
        // Frees only the head node. Any element nodes must already be erased.
        delete(_This->_Myhead);
    }
    internal static std._Tree_CStringW* StringSetConstruct(std._Tree_CStringW* _This, std.less_CStringW* _Parg, std.allocator_CStringW* _Al)
    {
        *(std._Tree_node_CStringW**)_This = null;
        *(int*)((byte*)_This + 4) = 0;
        *(std._Tree_node_CStringW**)_This = TreeBuyHeadNode((std._Tree_alloc_CStringW*)_This);
        return _This;
    }
    internal static bool StringSetIteratorEquals(std._Tree_unchecked_const_iterator_CStringW* _This, std._Tree_unchecked_const_iterator_CStringW* _Right)
    {
        // Iterators are equal when they point at the same node, including the head node used as
        // end.
        return _This->_Ptr == _Right->_Ptr;
    }
    internal static std._Tree_comp_CStringW* StringSetDataConstruct(std._Tree_comp_CStringW* _This, std.less_CStringW* __unnamed000, std.allocator_CStringW* _Al)
    {
        _This->_Myhead = null;
        _This->_Mysize = 0;
        _This->_Myhead = TreeBuyHeadNode((std._Tree_alloc_CStringW*)_This);
        return _This;
    }
    internal static void StringSetFreeNode(std._Tree_alloc_CStringW* _This, std._Tree_node_CStringW* _Pnode)
    {
        delete(_Pnode);
    }
    internal static std._Tree_const_iterator_CStringW* StringSetIteratorConstruct(std._Tree_const_iterator_CStringW* _This, std._Tree_node_CStringW* _Pnode, std._Tree_val_CStringW* _Plist)
    {
        _This->_Ptr = _Pnode;
        return _This;
    }
    internal static void StringSetErase(std._Tree_CStringW* _This, std._Tree_node_CStringW* _Rootnode)
    {
        std._Tree_node_CStringW* next = _Rootnode;
        // A nonzero byte at offset 13 marks the head node that ends every branch. The loop
        // recurses into the child at offset 8 and walks down the child at offset 0.
        while (*((byte*)next + 13) == 0)
        {
            StringSetErase(_This, *(std._Tree_node_CStringW**)((byte*)next + 8));
            next = *(std._Tree_node_CStringW**)next;
            // The CStringW value at offset 16 is destroyed before its 20-byte node is freed.
            StringDestroy((CStringW*)((byte*)_Rootnode + 16));
            delete(_Rootnode);
            _Rootnode = next;
        }
    }
    internal static std._Tree_node_CStringW* StringSetAllocateNodes(uint _Count, std._Tree_node_CStringW* __unnamed001)
    {
        void* block = null;
        if (_Count != 0)
        {
            // 214748364 nodes of 20 bytes is 4294967280 bytes, the largest count whose size still
            // fits in a uint. Above that, block stays null and RaiseOutOfMemory is reached. A zero count returns
            // null without error.
            if (214748364U >= _Count)
            {
                block = @new(_Count * 20U);
            }
            if (block == null)
            {
                RaiseOutOfMemory();
                return null;
            }
        }
        return (std._Tree_node_CStringW*)block;
    }
    internal static void delete(void* ptr, void* place)
    {
    }
    internal static CRuntimeClass* CreateTagGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void CreateTagDoDataExchange(CCreateTag* dialog, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2043, (CWnd*)((byte*)dialog + 6472));
        DDX_Control(pDX, 2055, (CWnd*)((byte*)dialog + 8464));
        DDX_Control(pDX, 2068, (CWnd*)((byte*)dialog + 10464));
        DDX_Control(pDX, 2069, (CWnd*)((byte*)dialog + 10580));
    }
    internal static AFX_MSGMAP* CreateTagGetMessageMap(CCreateTag* dialog)
    {
        return CreateTagGetThisMessageMap();
    }
    internal static int CreateTagPreTranslateMessage(CCreateTag* dialog, tagMSG* pMsg)
    {
        uint key = pMsg->message == 256 ? pMsg->wParam : 0u;
        if (key == 27U)
        {
            return 1;
        }
        if (key == 13U)
        {
            CWnd* focus = WndFromHandle(GetFocus());
            if (focus != WndGetDlgItem((CWnd*)dialog, 1) && focus != WndGetDlgItem((CWnd*)dialog, 2) && focus != WndGetDlgItem((CWnd*)dialog, 2043))
            {
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
    }
    internal static void StringListFreeNode(CList_CStringW* list, CList_CStringW.CNode* pNode)
    {
        // The string is destroyed, then the node's first field is reused as the free-list link, so
        // the node goes back to m_pNodeFree instead of being freed.
        StringDestroy((CStringW*)((byte*)pNode + 8));
        *(CList_CStringW.CNode**)pNode = list->m_pNodeFree;
        list->m_pNodeFree = pNode;
        list->m_nCount = list->m_nCount - 1;
        // When the last element goes, StringListRemoveAll releases every block at once,
        // free-listed nodes included.
        if (list->m_nCount == 0)
        {
            StringListRemoveAll(list);
        }
    }
}
