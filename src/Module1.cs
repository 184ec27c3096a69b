using ATL;

internal unsafe partial class Module1
{
    internal static CRuntimeClass* cli()
    {
        return BCGPDialogGetThisClass();
    }
    internal static AFX_MSGMAP* clp(CSysazoMessageBox* b)
    {
        return clq();
    }
    internal static void clr(CSysazoMessageBox* b)
    {
        int l = GetWindowLongW((void*)((CWnd*)b)->m_hWnd, -16);
        SetWindowLongW((void*)((CWnd*)b)->m_hWnd, -16, l);
        ehi((CWnd*)b);
    }
    internal static CWnd** cmr(CTypedPtrArray_CObArray_CWnd* b, int nIndex)
    {
        // Valid indexes are 0 to m_nSize - 1. Anything else, including negatives, throws an
        // invalid-argument exception.
        if (nIndex >= 0 && nIndex < ((CObArray*)b)->m_nSize)
        {
            return (CWnd**)((CObArray*)b)->m_pData + nIndex;
        }
        AfxThrowInvalidArgException();
        return null;
    }
    internal static void cms(CWnd* b)
    {
        EnableWindow((void*)b->m_hWnd, 1);
    }
    internal static void cmt(CWnd* b)
    {
        EnableWindow((void*)b->m_hWnd, 0);
    }
    internal static void cmu(CWnd* b, CDataExchange* pDX)
    {
    }
    /// <summary>
    /// Grows the rectangle outward by each side of lpRect. cnc below shrinks it by the same
    /// amounts.
    /// </summary>
    internal static void cmv(CRect* b, tagRECT* lpRect)
    {
        ((CRect*)b)->left = ((CRect*)b)->left - lpRect->left;
        ((CRect*)b)->top = ((CRect*)b)->top - ((tagRECT*)lpRect)->top;
        ((CRect*)b)->right = ((CRect*)b)->right + lpRect->right;
        ((CRect*)b)->bottom = ((CRect*)b)->bottom + ((tagRECT*)lpRect)->bottom;
    }
    internal static void cmw(CButton* b, int nCheck)
    {
        // 241 is BM_SETCHECK. nCheck is 0 for unchecked, 1 for checked or 2 for indeterminate.
        SendMessageW((void*)((CWnd*)b)->m_hWnd, 241U, (uint)nCheck, 0);
    }
    internal static void cmx(CWnd* b, CFont* pFont, int bRedraw)
    {
        void* l;
        if (pFont == null)
        {
            l = null;
        }
        else
        {
            l = pFont->m_hObject;
        }
        // 48 is WM_SETFONT. A null font sends a null handle.
        SendMessageW((void*)((CWnd*)b)->m_hWnd, 48U, l, bRedraw);
    }
    internal static int cmz(CRect* b)
    {
        return ((CRect*)b)->bottom - ((CRect*)b)->top;
    }
    internal static int cna(CRect* b)
    {
        return ((CRect*)b)->right - ((CRect*)b)->left;
    }
    internal static void cnc(CRect* b, tagRECT* lpRect)
    {
        ((CRect*)b)->left = ((CRect*)b)->left + lpRect->left;
        ((CRect*)b)->top = ((CRect*)b)->top + ((tagRECT*)lpRect)->top;
        ((CRect*)b)->right = ((CRect*)b)->right - lpRect->right;
        ((CRect*)b)->bottom = ((CRect*)b)->bottom - ((tagRECT*)lpRect)->bottom;
    }
    internal static void* cnd(uint nSize)
    {
        return @new(nSize);
    }
    internal static CRect* cne(CRect* p, int l, int t, int r, int b)
    {
        ((CRect*)p)->left = l;
        ((CRect*)p)->top = t;
        ((CRect*)p)->right = r;
        ((CRect*)p)->bottom = b;
        return p;
    }
    internal static CSize* cnf(CSize* b, int initCX, int initCY)
    {
        ((CSize*)b)->cx = initCX;
        ((CSize*)b)->cy = initCY;
        return b;
    }
    internal static void cni(CArchive* ar, CWnd** pElements, int nCount)
    {
        // A null buffer is accepted only for a zero count, which moves nothing.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        // Mode bit 1 set means the archive is loading. A clear bit stores the pointer values as
        // raw 4-byte words.
        if ((((CArchive*)ar)->m_nMode & 1U) == 0U)
        {
            uint l = (uint)nCount;
            CWnd** t = pElements;
            while (l > 0U)
            {
                // 536870911 elements times 4 bytes is 2147483644, so each chunk's byte count stays
                // below 2^31 and the multiplication cannot overflow 32 bits. Larger counts are
                // moved in several passes.
                uint s = (l >= 536870911U) ? 536870911U : l;
                ArchiveWrite(ar, t, s * 4U);
                l = l - s;
                t = t + s;
            }
        }
        else
        {
            uint b = (uint)nCount;
            CWnd** r = pElements;
            while (b > 0U)
            {
                uint p = (b >= 536870911U) ? 536870911U : b;
                uint size = p * 4U;
                // A short read aborts with archive exception cause 3, and elements already read
                // stay in the array.
                if (ArchiveRead(ar, r, size) != size)
                {
                    AfxThrowArchiveException(3, null);
                    return;
                }
                b = b - p;
                r = r + p;
            }
        }
    }
    internal static void cnj(CTypedPtrArray_CObArray_CWnd* b, CArchive* A_0)
    {
        // The element count must be written, or read and applied to the array, before cni runs,
        // because cni transfers m_nSize elements starting at m_pData.
        if ((((CArchive*)A_0)->m_nMode & 1U) == 0U)
        {
            ArchiveWriteCount(A_0, (uint)((CObArray*)b)->m_nSize);
        }
        else
        {
            uint l;
            l = ArchiveReadCount(A_0);
            cnh(b, (int)l, -1);
        }
        cni(A_0, (CWnd**)((CObArray*)b)->m_pData, ((CObArray*)b)->m_nSize);
    }
    internal static void cnn(CObject* b)
    {
    }
    internal static void cnq(void* p)
    {
        delete(p);
    }
    internal static void cns(CObject* b, CArchive* ar)
    {
    }
    internal static void cnt(CObject* b)
    {
    }
    internal static void cnu(CObject* b, CDumpContext* dc)
    {
    }
    internal static uint cnw(CSysazoVisualManager* b, int bActive)
    {
        return 0;
    }
    internal static CObject* cnx()
    {
        CSysazoVisualManager* b = (CSysazoVisualManager*)@new(1240U);
        bool p = false;
        CSysazoVisualManager* l;
        try
        {
            if (b != null)
            {
                l = cof(b);
                p = true;
            }
            else
            {
                l = null;
                p = true;
            }
        }
        finally
        {
            // If the constructor throws, the 1240-byte block is released through the unwind
            // helper. A null allocation returns null instead.
            if (!p)
            {
                ___CxxCallUnwindDelDtor(&cnq, b);
            }
        }
        return (CObject*)l;
    }
    internal static CRuntimeClass* cny()
    {
        return ekw();
    }
    internal static int col(CSysazoVisualManager* b, CBCGPToolTipParams* @params, uint nType)
    {
        ((CBCGPToolTipParams*)@params)->m_nClipMode = 0;
        return 1;
    }
    internal static void cov(CSysazoVisualManager* b, CBCGPHeaderCtrl* pCtrl, CDC* pDC, CRect* rect, int bIsPressed, int bIsHighlighted)
    {
        ejc((CBCGPVisualManagerVS2012*)b, pCtrl, pDC, rect, bIsPressed, bIsHighlighted);
    }
    internal static int cow(CSysazoVisualManager* b, CBCGPGridCtrl* pCtrl, CDC* pDC, CRect rect, int bPressed)
    {
        return ejb((CBCGPVisualManager2013*)b, pCtrl, pDC, rect, bPressed);
    }
    internal static int coy(CSysazoVisualManager* b)
    {
        return 0;
    }
    internal static bool cpb(aa* str1, char* psz2)
    {
        return eiu(str1, psz2) != 0L;
    }
    internal static int cpc(CComboBox* b)
    {
        // 327 is CB_GETCURSEL, which returns CB_ERR (-1) when nothing is selected.
        return SendMessageW((void*)((CWnd*)b)->m_hWnd, 327U, 0U, 0);
    }
    internal static bool cpd(aa* str1, char* psz2)
    {
        return eiu(str1, psz2) == 0L;
    }
    internal static void cpj(CArchive* ar, CBCGPButton** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((((CArchive*)ar)->m_nMode & 1U) == 0U)
        {
            uint l = (uint)nCount;
            CBCGPButton** t = pElements;
            while (l > 0U)
            {
                // Same chunking as the CWnd overload: at most 536870911 pointers (2147483644
                // bytes) per transfer, so the size never overflows.
                uint s = (l >= 536870911U) ? 536870911U : l;
                ArchiveWrite(ar, t, s * 4U);
                l = l - s;
                t = t + s;
            }
        }
        else
        {
            uint b = (uint)nCount;
            CBCGPButton** r = pElements;
            while (b > 0U)
            {
                uint p = (b >= 536870911U) ? 536870911U : b;
                uint size = p * 4U;
                if (ArchiveRead(ar, r, size) != size)
                {
                    AfxThrowArchiveException(3, null);
                    return;
                }
                b = b - p;
                r = r + p;
            }
        }
    }
    internal static void cpn(CTypedPtrList_CObList_CObject* b)
    {
        CObList.CNode* l;
        l = ((CObList*)b)->m_pNodeHead;
        if (l != null)
        {
            do
            {
                l = l->pNext;
            } while (l != null);
        }
        ((CObList*)b)->m_nCount = 0;
        ((CObList*)b)->m_pNodeHead = null;
        ((CObList*)b)->m_pNodeTail = null;
        ((CObList*)b)->m_pNodeFree = null;
        // Only the node blocks are freed. Objects the nodes point to are not, so their owner must
        // delete them beforehand.
        PlexFreeDataChain(((CObList*)b)->m_pBlocks);
        ((CObList*)b)->m_pBlocks = null;
    }
    internal static void cpt(CException* b)
    {
    }
    internal static CRuntimeClass* cpw()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void cqb(CAddExchange* b, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* cqc(CAddExchange* b)
    {
        return cqd();
    }
    internal static void cqf(CAddExchange* b)
    {
        if (cqg(b))
        {
            ell((CDialog*)b);
        }
    }
    internal static int cqh(CAddExchange* b, tagMSG* pMsg)
    {
        // 256 is WM_KEYDOWN, 27 VK_ESCAPE and 13 VK_RETURN; other messages keep their wParam out of
        // the test. Returning 1 marks the message handled, so Escape never reaches the dialog, and
        // Enter passes on only when focus is on child 1 or 2.
        uint l = pMsg->message == 256 ? (uint)pMsg->wParam : 0u;
        if (l == 27U)
        {
            return 1;
        }
        if (l == 13U)
        {
            CWnd* p;
            p = WndFromHandle(GetFocus());
            if (p != WndGetDlgItem((CWnd*)b, 1) && p != WndGetDlgItem((CWnd*)b, 2))
            {
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)b, pMsg);
    }
    internal static _bstr_t* cqi(_bstr_t* b, sbyte* s)
    {
        _bstr_t.Data_t* l = (_bstr_t.Data_t*)@new(12U);
        bool r = false;
        try
        {
            if (l != null)
            {
                ((_bstr_t.Data_t*)l)->m_str = null;
                ((_bstr_t.Data_t*)l)->m_RefCount = 1;
                ((_bstr_t.Data_t*)l)->m_wstr = eli(s);
            }
            else
            {
                l = null;
            }
            r = true;
        }
        finally
        {
            // Deleting here frees the block only when something between allocation and the end of
            // the try block threw.
            if (!r)
            {
                delete(l);
            }
        }
        ((_bstr_t*)b)->m_Data = l;
        // m_Data is set even when it is null, so the object is in a defined state before
        // E_OUTOFMEMORY is raised.
        if (l == null)
        {
            _com_issue_error(-2147024882);
        }
        return b;
    }
    internal static _bstr_t* cqi(_bstr_t* b, char* s)
    {
        _bstr_t.Data_t* l = (_bstr_t.Data_t*)@new(12U);
        bool ar = false;
        try
        {
            if (l != null)
            {
                ((_bstr_t.Data_t*)l)->m_str = null;
                ((_bstr_t.Data_t*)l)->m_RefCount = 1;
                char* r;
                r = SysAllocString(s);
                ((_bstr_t.Data_t*)l)->m_wstr = r;
                // A null source legitimately yields a null BSTR. Only a failed copy of a non-null
                // string raises an error.
                if (r == null && s != null)
                {
                    _com_issue_error(-2147024882);
                }
            }
            else
            {
                l = null;
            }
            ar = true;
        }
        finally
        {
            if (!ar)
            {
                delete(l);
            }
        }
        ((_bstr_t*)b)->m_Data = l;
        if (l == null)
        {
            _com_issue_error(-2147024882);
        }
        return b;
    }
    internal static _bstr_t* cqk(_bstr_t* b, _bstr_t* s)
    {
        _bstr_t.Data_t* l;
        _bstr_t.Data_t* p = (_bstr_t.Data_t*)@new(12U);
        bool t = false;
        try
        {
            if (p != null)
            {
                // The new data is built from b and s before b's old data is released, so assigning
                // a string to itself still reads live data.
                l = cqj(p, b, s);
            }
            else
            {
                l = null;
            }
            t = true;
        }
        finally
        {
            if (!t)
            {
                delete(p);
            }
        }
        // If allocation failed, b keeps its old data and an E_OUTOFMEMORY error is raised.
        if (l == null)
        {
            _com_issue_error(-2147024882);
        }
        uint r;
        r = (uint)((_bstr_t*)b)->m_Data;
        if (r != 0U)
        {
            cqm(r);
            ((_bstr_t*)b)->m_Data = null;
        }
        ((_bstr_t*)b)->m_Data = l;
        return b;
    }
    internal static void cql(_bstr_t.Data_t* b)
    {
        uint l;
        uint p;
        p = (uint)((_bstr_t.Data_t*)b)->m_wstr;
        // Each buffer is nulled after freeing so a second call does not free it twice.
        if (p != 0U)
        {
            SysFreeString(p);
            ((_bstr_t.Data_t*)b)->m_wstr = null;
        }
        l = (uint)((_bstr_t.Data_t*)b)->m_str;
        if (l != 0U)
        {
            eie(l);
            ((_bstr_t.Data_t*)b)->m_str = null;
        }
    }
    internal static void cqn(_bstr_t* b)
    {
        uint l;
        l = (uint)((_bstr_t*)b)->m_Data;
        if (l != 0U)
        {
            cqm(l);
            ((_bstr_t*)b)->m_Data = null;
        }
    }
    internal static int cqp(CBCGPGridCtrlEx2* b)
    {
        return 0;
    }
    internal static int cqq(CBCGPGridItemEx* b, tagPOINT* lptClick)
    {
        return 0;
    }
    internal static CRuntimeClass* cqr()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void cqv(CBCGPGridCtrlEx2* b)
    {
        BCGPGridCtrlDestruct((CBCGPGridCtrl*)b);
    }
    internal static void cqy(CAddPattern* b, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2053, (CWnd*)((byte*)b + 600));
        DDX_Control(pDX, 2036, (CWnd*)((byte*)b + 7900));
        DDX_Control(pDX, 2043, (CWnd*)((byte*)b + 8016));
        DDX_Control(pDX, 2044, (CWnd*)((byte*)b + 9912));
    }
    internal static AFX_MSGMAP* cqz(CAddPattern* b)
    {
        return cra();
    }
    internal static void crm(CBCGPGridItemEx* b)
    {
        elq((CBCGPGridItem*)b);
    }
    internal static int crn(CAddPattern* b, tagMSG* pMsg)
    {
        uint l = pMsg->message == 256 ? (uint)pMsg->wParam : 0u;
        if (l == 27U)
        {
            return 1;
        }
        if (l == 13U)
        {
            CWnd* p;
            p = WndFromHandle(GetFocus());
            if (p != WndGetDlgItem((CWnd*)b, 1) && p != WndGetDlgItem((CWnd*)b, 2))
            {
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)b, pMsg);
    }
    internal static int crr(dv* b)
    {
        return ((dv*)b)->m_nCount;
    }
    internal static __POSITION* crt(dv* b)
    {
        return (__POSITION*)((dv*)b)->m_pNodeHead;
    }
    internal static aa* cru(dv* b, __POSITION** rPosition)
    {
        dv.CNode* l;
        // Precondition: *rPosition is non-null. It advances to the next node, or to null after the
        // tail. The element sits 8 bytes into the node.
        l = *(dv.CNode**)rPosition;
        *(dv.CNode**)rPosition = l->pNext;
        return (aa*)((byte*)l + 8);
    }
    internal static void crz(dv* b)
    {
        dv.CNode* l;
        l = ((dv*)b)->m_pNodeHead;
        while (l != null)
        {
            StringDestroy((aa*)((byte*)l + 8));
            l = l->pNext;
        }
        ((dv*)b)->m_nCount = 0;
        ((dv*)b)->m_pNodeHead = null;
        ((dv*)b)->m_pNodeTail = null;
        ((dv*)b)->m_pNodeFree = null;
        PlexFreeDataChain(((dv*)b)->m_pBlocks);
        ((dv*)b)->m_pBlocks = null;
    }
    internal static void csc(COleVariant* b)
    {
        VariantClear((tagVARIANT*)b);
    }
    internal static COleVariant* csd(COleVariant* b, char* lpszSrc)
    {
        *(short*)b = 0;
        elt(b, lpszSrc);
        return b;
    }
    internal static _variant_t* cse(_variant_t* b, tagVARIANT* varSrc)
    {
        // VariantCopy clears its destination first, so the destination must be initialised. A
        // failing HRESULT is raised as a COM error.
        VariantInit((tagVARIANT*)b);
        int l;
        l = VariantCopy((tagVARIANT*)b, varSrc);
        if (l < 0L)
        {
            _com_issue_error(l);
        }
        return b;
    }
    internal static bool cpd(aa* str1, aa* str2)
    {
        return eiu(str1, SimpleStringGetString((bg*)str2)) == 0L;
    }
    internal static int csf(CComboBox* b)
    {
        // 326 is CB_GETCOUNT.
        return SendMessageW((void*)((CWnd*)b)->m_hWnd, 326U, 0U, 0);
    }
    internal static void csg(_variant_t* b)
    {
        VariantClear((tagVARIANT*)b);
    }
    internal static int csi(CComboBox* b, int nSelect)
    {
        // 334 is CB_SETCURSEL. Passing -1 clears the selection.
        return SendMessageW((void*)((CWnd*)b)->m_hWnd, 334U, (uint)nSelect, 0);
    }
    internal static int csj(CComboBox* b, char* lpszString)
    {
        // 323 is CB_ADDSTRING. The returned index depends on whether the combo box sorts.
        return SendMessageW((void*)((CWnd*)b)->m_hWnd, 323U, 0U, lpszString);
    }
    internal static CRuntimeClass* csl()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void csq(CBrowseUNCPath* b, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* csr(CBrowseUNCPath* b)
    {
        return css();
    }
    internal static int csw(CBrowseUNCPath* b, tagMSG* pMsg)
    {
        uint l = pMsg->message == 256 ? (uint)pMsg->wParam : 0u;
        if (l == 27U)
        {
            return 1;
        }
        if (l == 13U)
        {
            CWnd* p;
            p = WndFromHandle(GetFocus());
            if (p != WndGetDlgItem((CWnd*)b, 1) && p != WndGetDlgItem((CWnd*)b, 2))
            {
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)b, pMsg);
    }
    internal static CRuntimeClass* cta()
    {
        return enr();
    }
    internal static void ctf(CIniFile* b)
    {
        ctj(b);
        // The file is closed only when the handle at offset 4 is not -1, which marks no open file.
        // Sections are freed first in either case.
        if (*(int*)((byte*)b + 4) != -1)
        {
            enk((CStdioFile*)b);
        }
    }
    /// <summary>
    /// The next pointer is saved before the section is destroyed, because the node's memory can be
    /// reused afterwards.
    /// </summary>
    internal static void ctj(CIniFile* b)
    {
        em* sections = (em*)((byte*)b + 44);
        em.CNode* l;
        l = sections->m_pNodeHead;
        while (l != null)
        {
            em.CNode* p;
            CIniFile.CIniSection* r;
            p = l;
            l = l->pNext;
            r = *(CIniFile.CIniSection**)((byte*)p + 8);
            if (r != null)
            {
                ctr(r);
                delete((void*)r);
            }
        }
        // The list itself owns only nodes, so the sections are deleted above before it is reset.
        cud(sections);
    }
    internal static void ctv(CIniFile.CIniSection* b, en* kl)
    {
        // kl is emptied first, so after the call it holds exactly the pointers of this section's
        // key list, in the same order.
        ctz(kl);
        en.CNode* l;
        l = *(en.CNode**)((byte*)b + 12);
        while (l != null)
        {
            en.CNode* p;
            p = l;
            l = l->pNext;
            cty(kl, *(CIniFile.CIniSection.CIniKey**)((byte*)p + 8));
        }
    }
    internal static void ctz(en* b)
    {
        en.CNode* l;
        l = ((en*)b)->m_pNodeHead;
        if (l != null)
        {
            do
            {
                l = l->pNext;
            } while (l != null);
        }
        ((en*)b)->m_nCount = 0;
        ((en*)b)->m_pNodeHead = null;
        ((en*)b)->m_pNodeTail = null;
        ((en*)b)->m_pNodeFree = null;
        // Only the nodes go. The CIniKey objects stay alive, because ctv copies pointers into this
        // list and the section still holds them.
        PlexFreeDataChain(((en*)b)->m_pBlocks);
        ((en*)b)->m_pBlocks = null;
    }
    internal static void cud(em* b)
    {
        em.CNode* l;
        l = ((em*)b)->m_pNodeHead;
        if (l != null)
        {
            do
            {
                l = l->pNext;
            } while (l != null);
        }
        ((em*)b)->m_nCount = 0;
        ((em*)b)->m_pNodeHead = null;
        ((em*)b)->m_pNodeTail = null;
        ((em*)b)->m_pNodeFree = null;
        PlexFreeDataChain(((em*)b)->m_pBlocks);
        ((em*)b)->m_pBlocks = null;
    }
    internal static void cug(CArchive* ar, CIniFile.CIniSection.CIniKey** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((((CArchive*)ar)->m_nMode & 1U) == 0U)
        {
            uint l = (uint)nCount;
            CIniFile.CIniSection.CIniKey** t = pElements;
            while (l > 0U)
            {
                // Same chunking rule: each pass moves at most 536870911 four-byte pointers.
                uint s = (l >= 536870911U) ? 536870911U : l;
                ArchiveWrite(ar, t, s * 4U);
                l = l - s;
                t = t + s;
            }
        }
        else
        {
            uint b = (uint)nCount;
            CIniFile.CIniSection.CIniKey** r = pElements;
            while (b > 0U)
            {
                uint p = (b >= 536870911U) ? 536870911U : b;
                uint size = p * 4U;
                if (ArchiveRead(ar, r, size) != size)
                {
                    AfxThrowArchiveException(3, null);
                    return;
                }
                b = b - p;
                r = r + p;
            }
        }
    }
    internal static int cui(CStringArray* b)
    {
        return ((CObArray*)b)->m_nSize;
    }
    internal static int cuj(CStringArray* b, aa* newElement)
    {
        int l;
        l = ((CObArray*)b)->m_nSize;
        // Appends at index m_nSize and returns that index: with 3 elements, the new one lands at
        // index 3 and 3 is returned.
        eno(b, l, newElement);
        return l;
    }
    internal static int cuk(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
    {
        return cuk(b, (ushort)nIDTemplate, pParentWnd);
    }
    internal static CRuntimeClass* cul()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void cuq(CCreateNewPattern* b, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2053, (CWnd*)((byte*)b + 488));
        DDX_Control(pDX, 2064, (CWnd*)((byte*)b + 1840));
        // Each DDV_MaxChars must directly follow the DDX_Text for the same string, or MFC does not
        // tie the failure message to the right control. The limits are 4, 5 and 9 characters.
        DDX_Text(pDX, 2064, (aa*)((byte*)b + 1832));
        DDV_MaxChars(pDX, (aa*)((byte*)b + 1832), 4);
        DDX_Control(pDX, 2068, (CWnd*)((byte*)b + 3032));
        DDX_Control(pDX, 2069, (CWnd*)((byte*)b + 3148));
        DDX_Control(pDX, 2070, (CWnd*)((byte*)b + 3264));
        DDX_Control(pDX, 2071, (CWnd*)((byte*)b + 3380));
        DDX_Control(pDX, 2072, (CWnd*)((byte*)b + 3496));
        DDX_Control(pDX, 2085, (CWnd*)((byte*)b + 3616));
        DDX_Control(pDX, 2043, (CWnd*)((byte*)b + 5568));
        DDX_Control(pDX, 2086, (CWnd*)((byte*)b + 6736));
        DDX_Control(pDX, 2044, (CWnd*)((byte*)b + 7904));
        DDX_Control(pDX, 2045, (CWnd*)((byte*)b + 9072));
        DDX_Text(pDX, 2086, (aa*)((byte*)b + 1836));
        DDV_MaxChars(pDX, (aa*)((byte*)b + 1836), 5);
        DDX_Control(pDX, 2095, (CWnd*)((byte*)b + 10240));
        DDX_Control(pDX, 2074, (CWnd*)((byte*)b + 11584));
        DDX_Control(pDX, 2066, (CWnd*)((byte*)b + 11704));
        DDX_Text(pDX, 2066, (aa*)((byte*)b + 12872));
        DDV_MaxChars(pDX, (aa*)((byte*)b + 12872), 9);
    }
    internal static AFX_MSGMAP* cur(CCreateNewPattern* b)
    {
        return cus();
    }
    internal static int IsAlphaNumeric(aa* strNumber)
    {
        StringDestroy(strNumber);
        return 1;
    }
    internal static int cva(CCreateNewPattern* b, tagMSG* pMsg)
    {
        uint p = pMsg->message == 256 ? (uint)pMsg->wParam : 0u;
        if (p == 27U)
        {
            return 1;
        }
        if (p == 13U)
        {
            CWnd* l;
            l = WndFromHandle(GetFocus());
            // Enter is also let through for 2043, 2044 and 2045. 516 is WM_RBUTTONDOWN, which this
            // dialog always swallows.
            if (l != WndGetDlgItem((CWnd*)b, 1) && l != WndGetDlgItem((CWnd*)b, 2) && l != WndGetDlgItem((CWnd*)b, 2044) && l != WndGetDlgItem((CWnd*)b, 2043) && l != WndGetDlgItem((CWnd*)b, 2045))
            {
                return 1;
            }
        }
        else if (pMsg->message == 516)
        {
            return 1;
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)b, pMsg);
    }
    internal static void cvb(CCreateNewPattern* b)
    {
        // 240 is BM_GETCHECK. Only a result of exactly 1 counts as checked, so the indeterminate
        // value 2 takes the else branch.
        if (SendMessageW((void*)WndGetDlgItem((CWnd*)b, 2085)->m_hWnd, 240U, 0U, 0) == 1)
        {
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2086), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2086), 1);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2043), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2043), 1);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2045), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2045), 1);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2044), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2044), 1);
        }
        else
        {
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2086), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2043), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2045), 0);
            WndEnableWindow(WndGetDlgItem((CWnd*)b, 2044), 0);
        }
    }
    internal static void cvc(CCreateNewPattern* b)
    {
        if (((CCreateNewPattern*)b)->m_bIsEmailExist == 0)
        {
            // The check box state is applied only while m_bIsEmailExist is 0. Otherwise control
            // 10240 keeps whatever state it has.
            if (SendMessageW((void*)WndGetDlgItem((CWnd*)b, 2094)->m_hWnd, 240U, 0U, 0) == 1)
            {
                WndEnableWindow((CWnd*)((byte*)b + 10240), 1);
            }
            else
            {
                WndEnableWindow((CWnd*)((byte*)b + 10240), 0);
            }
        }
    }
    internal static void cvd(CCreateNewPattern* b, uint nIDEvent)
    {
        // The timer is killed before the work runs, so each SetTimer gives exactly one call.
        KillTimer((void*)((CWnd*)b)->m_hWnd, nIDEvent);
        enx((CWnd*)b);
    }
    internal static void cvf(std.fo* b)
    {
        delete(b->fp);
    }
    internal static std.fn* cvg(std.fn* b, std.fq* _Parg, std.fr* _Al)
    {
        *(std.fs**)b = null;
        *(int*)((byte*)b + 4) = 0;
        *(std.fs**)b = cvs((std.ft*)b);
        return b;
    }
    internal static bool cvi(std.fk* b, std.fk* _Right)
    {
        // Two iterators are equal only when they point at the same node.
        return b->fm == _Right->fm;
    }
    internal static std.fo* cvl(std.fo* b, std.fq* __unnamed000, std.fr* _Al)
    {
        ((std.fo*)b)->fp = null;
        ((std.fo*)b)->fq = 0;
        ((std.fo*)b)->fp = cvs((std.ft*)b);
        return b;
    }
    internal static void cvm(std.ft* b, std.fs* _Pnode)
    {
        delete(_Pnode);
    }
    internal static std.fv* cvn(std.fv* b, std.fs* _Pnode, std.fu* _Plist)
    {
        ((std.fv*)b)->fw = _Pnode;
        return b;
    }
    internal static void cvp(std.fn* b, std.fs* _Rootnode)
    {
        std.fs* l;
        l = _Rootnode;
        // A nonzero byte at offset 13 marks the sentinel node, which is never freed. The subtree
        // at offset 8 is erased recursively, then the loop continues down the pointer at offset 0.
        // Each node's string at offset 16 is destroyed before the node itself.
        while (*((byte*)l + 13) == 0)
        {
            cvp(b, *(std.fs**)((byte*)l + 8));
            l = *(std.fs**)l;
            StringDestroy((aa*)((byte*)_Rootnode + 16));
            delete(_Rootnode);
            _Rootnode = l;
        }
    }
    internal static std.fs* cvu(uint _Count, std.fs* __unnamed001)
    {
        void* l;
        l = null;
        if (_Count != 0)
        {
            // 214748364 nodes of 20 bytes is 4294967280 bytes, the largest count whose size still
            // fits in a uint. Above that, l stays null and RaiseOutOfMemory is reached. A zero count returns
            // null without error.
            if (214748364U >= _Count)
            {
                l = @new(_Count * 20U);
            }
            if (l == null)
            {
                RaiseOutOfMemory();
                return null;
            }
        }
        return (std.fs*)l;
    }
    internal static void delete(void* A_0, void* A_1)
    {
    }
    internal static CRuntimeClass* cvz()
    {
        return BCGPDialogGetThisClass();
    }
    internal static void cwe(CCreateTag* b, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2043, (CWnd*)((byte*)b + 6472));
        DDX_Control(pDX, 2055, (CWnd*)((byte*)b + 8464));
        DDX_Control(pDX, 2068, (CWnd*)((byte*)b + 10464));
        DDX_Control(pDX, 2069, (CWnd*)((byte*)b + 10580));
    }
    internal static AFX_MSGMAP* cwf(CCreateTag* b)
    {
        return cwg();
    }
    internal static int cwo(CCreateTag* b, tagMSG* pMsg)
    {
        uint l = pMsg->message == 256 ? (uint)pMsg->wParam : 0u;
        if (l == 27U)
        {
            return 1;
        }
        if (l == 13U)
        {
            CWnd* p;
            p = WndFromHandle(GetFocus());
            // Enter is also let through when focus is on 2043.
            if (p != WndGetDlgItem((CWnd*)b, 1) && p != WndGetDlgItem((CWnd*)b, 2) && p != WndGetDlgItem((CWnd*)b, 2043))
            {
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)b, pMsg);
    }
    internal static void cwr(dv* b, dv.CNode* A_0)
    {
        // The string is destroyed before the node is pushed onto the free list. When the last
        // element goes, the whole list is reset and its blocks are freed.
        StringDestroy((aa*)((byte*)A_0 + 8));
        *(dv.CNode**)A_0 = ((dv*)b)->m_pNodeFree;
        ((dv*)b)->m_pNodeFree = A_0;
        ((dv*)b)->m_nCount = ((dv*)b)->m_nCount - 1;
        if (((dv*)b)->m_nCount == 0)
        {
            crz(b);
        }
    }
}
