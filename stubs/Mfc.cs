// Stand-in for the MFC, ATL, OLE and C runtime functions that the program calls: memory, CStringW,
// CObList-style lists with their CPlex blocks, arrays, CArchive over a memory buffer, exceptions,
// BSTR and VARIANT, data exchange, menus, GDI objects and a CDC that records what is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

/// <summary>An MFC or C++ exception, with its class name and cause (or HRESULT).</summary>
class MfcException : Exception
{
    public readonly string Kind;
    public readonly int Cause;
    public MfcException(string kind, int cause) : base(kind + " " + cause) { Kind = kind; Cause = cause; }
}

internal unsafe partial class Module1
{
    internal static void* @new(uint size)
    {
        void* p = (void*)Marshal.AllocHGlobal((int)Math.Max(size, 1));
        for (uint i = 0; i < size; i++) ((byte*)p)[i] = 0;
        return p;
    }

    internal static void delete(void* p)
    {
        if (p != null) Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>operator delete[].</summary>
    internal static void DeleteArray(uint p) => delete((void*)p);

    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* p) => dtor(p);

    internal static void* memmove(void* dest, void* src, uint count)
    {
        byte* d = (byte*)dest, s = (byte*)src;
        if (d < s) for (uint i = 0; i < count; i++) d[i] = s[i];
        else for (uint i = count; i > 0; i--) d[i - 1] = s[i - 1];
        return dest;
    }

    internal static char* lstrcpynW(char* dest, char* src, int max)
    {
        if (max <= 0) return dest;
        int i = 0;
        for (; i < max - 1 && src[i] != 0; i++) dest[i] = src[i];
        dest[i] = '\0';
        return dest;
    }

    static readonly char* emptyString = (char*)@new(2);

    // CStringW: one pointer to its own zero-ended characters; null is the empty string.
    internal static char* SimpleStringGetString(CSimpleStringW* s) => s->m_pszData != null ? s->m_pszData : emptyString;
    internal static int SimpleStringGetLength(CSimpleStringW* s) => new string(SimpleStringGetString(s)).Length;
    internal static bool SimpleStringIsEmpty(CSimpleStringW* s) => SimpleStringGetLength(s) == 0;

    internal static void StringDestroy(CStringW* s)
    {
        delete(s->m_pszData);
        s->m_pszData = null;
    }

    internal static CStringW* StringAssign(CStringW* s, char* text)
    {
        int n = text == null ? 0 : new string(text).Length;
        char* p = n == 0 ? null : (char*)@new((uint)(n + 1) * 2);
        for (int i = 0; i < n; i++) p[i] = text[i];
        StringDestroy(s);
        s->m_pszData = p;
        return s;
    }

    internal static CStringW* StringAssign(CStringW* s, CStringW* source) => StringAssign(s, source->m_pszData);

    /// <summary>CStringW copy constructor: the target holds no string yet.</summary>
    internal static CStringW* StringCopyConstruct(CStringW* s, CStringW* source)
    {
        s->m_pszData = null;
        return StringAssign(s, source);
    }

    internal static CStringW* StringTrim(CSimpleStringW* s)
    {
        fixed (char* p = new string(SimpleStringGetString(s)).Trim()) return StringAssign((CStringW*)s, p);
    }

    /// <summary>CStringW::Compare: ordinal, 0 when equal.</summary>
    internal static int StringCompare(CStringW* s, char* text) => Math.Sign(string.CompareOrdinal(Str(s), new string(text)));

    internal static void AfxThrowInvalidArgException() => throw new MfcException("CInvalidArgException", 0);
    internal static void AfxThrowMemoryException() => throw new MfcException("CMemoryException", 0);
    internal static void AfxThrowOleException(int hr) => throw new MfcException("COleException", hr);
    internal static void AfxThrowArchiveException(int cause, char* fileName) => throw new MfcException("CArchiveException", cause);
    internal static void _com_issue_error(int hr) => throw new COMException("_com_error", hr);

    // BSTR: a 4-byte length in bytes, then the characters and a terminator.
    internal static char* SysAllocString(char* s)
    {
        if (s == null) return null;
        int n = new string(s).Length;
        int* b = (int*)@new((uint)(4 + n * 2 + 2));
        *b = n * 2;
        char* p = (char*)(b + 1);
        for (int i = 0; i < n; i++) p[i] = s[i];
        return p;
    }

    internal static void SysFreeString(uint bstr)
    {
        if (bstr != 0) delete((int*)bstr - 1);
    }

    /// <summary>_com_util::ConvertStringToBSTR from an ANSI string.</summary>
    internal static char* ConvertStringToBSTR(sbyte* s)
    {
        if (s == null) return null;
        fixed (char* p = new string(s)) return SysAllocString(p);
    }

    /// <summary>_bstr_t::Data_t(s1, s2): a new string that is s1 followed by s2.</summary>
    internal static _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* d, _bstr_t* s1, _bstr_t* s2)
    {
        string s = (s1->m_Data == null || s1->m_Data->m_wstr == null ? "" : new string(s1->m_Data->m_wstr)) + (s2->m_Data == null || s2->m_Data->m_wstr == null ? "" : new string(s2->m_Data->m_wstr));
        fixed (char* p = s) d->m_wstr = SysAllocString(p);
        d->m_str = null;
        d->m_RefCount = 1;
        return d;
    }

    /// <summary>_bstr_t::Data_t::Release: the last reference frees the strings and the data.</summary>
    internal static void BstrDataRelease(uint data)
    {
        _bstr_t.Data_t* d = (_bstr_t.Data_t*)data;
        if (--d->m_RefCount == 0)
        {
            BstrDataFree(d);
            delete(d);
        }
    }

    internal static void VariantInit(tagVARIANT* v) => v->vt = 0;

    internal static int VariantClear(tagVARIANT* v)
    {
        if (v->vt == 8) SysFreeString((uint)v->bstrVal);
        *v = default;
        return 0;
    }

    internal static int VariantCopy(tagVARIANT* dest, tagVARIANT* src)
    {
        if (dest == src) return 0;
        VariantClear(dest);
        *dest = *src;
        if (src->vt == 8) dest->bstrVal = SysAllocString(src->bstrVal);
        return 0;
    }

    /// <summary>COleVariant = string: a BSTR variant.</summary>
    internal static void OleVariantAssign(COleVariant* v, char* s)
    {
        VariantClear((tagVARIANT*)v);
        ((tagVARIANT*)v)->vt = 8;
        ((tagVARIANT*)v)->bstrVal = SysAllocString(s);
    }

    internal static void PlexFreeDataChain(CPlex* p)
    {
        while (p != null)
        {
            CPlex* next = p->pNext;
            delete(p);
            p = next;
        }
    }

    /// <summary>CList::AddTail for a list of 4-byte elements: nodes come from CPlex blocks of m_nBlockSize.</summary>
    internal static __POSITION* IniKeyListAddTail(CList_CIniKey* list, CIniFile.CIniSection.CIniKey* element)
    {
        CObList* l = (CObList*)list;
        if (l->m_pNodeFree == null)
        {
            int n = l->m_nBlockSize > 0 ? l->m_nBlockSize : 10;
            CPlex* block = (CPlex*)@new((uint)(4 + n * sizeof(CObList.CNode)));
            block->pNext = l->m_pBlocks;
            l->m_pBlocks = block;
            CObList.CNode* nodes = (CObList.CNode*)(block + 1);
            for (int i = n - 1; i >= 0; i--)
            {
                nodes[i].pNext = l->m_pNodeFree;
                l->m_pNodeFree = &nodes[i];
            }
        }
        CObList.CNode* node = l->m_pNodeFree;
        l->m_pNodeFree = node->pNext;
        node->pPrev = l->m_pNodeTail;
        node->pNext = null;
        node->data = element;
        if (l->m_pNodeTail != null) l->m_pNodeTail->pNext = node; else l->m_pNodeHead = node;
        l->m_pNodeTail = node;
        l->m_nCount++;
        return (__POSITION*)node;
    }

    /// <summary>CObArray::SetSize for 4-byte elements: new elements are zero; the block grows by at least nGrowBy.</summary>
    static void ArraySetSize(CObArray* a, int size, int growBy)
    {
        if (size < 0) AfxThrowInvalidArgException();
        if (growBy >= 0) a->m_nGrowBy = growBy;
        if (size > a->m_nMaxSize)
        {
            int max = Math.Max(size, a->m_nMaxSize + Math.Max(a->m_nGrowBy, Math.Max(4, Math.Min(1024, a->m_nSize / 8))));
            void** data = (void**)@new((uint)max * 4);
            for (int i = 0; i < a->m_nSize; i++) data[i] = a->m_pData[i];
            delete(a->m_pData);
            a->m_pData = data;
            a->m_nMaxSize = max;
        }
        for (int i = a->m_nSize; i < size; i++) a->m_pData[i] = null;
        a->m_nSize = size;
    }

    internal static void IntArraySetSize(CIntArray* a, int size, int growBy) => ArraySetSize((CObArray*)a, size, growBy);
    internal static void ObArraySetSize(CTypedPtrArray_CObArray_CWnd* a, int size, int growBy) => ArraySetSize((CObArray*)a, size, growBy);

    /// <summary>CStringArray::SetAtGrow.</summary>
    internal static void StringArraySetAtGrow(CStringArray* a, int index, CStringW* s)
    {
        if (index >= ((CObArray*)a)->m_nSize) ArraySetSize((CObArray*)a, index + 1, -1);
        StringAssign((CStringW*)&((CObArray*)a)->m_pData[index], s);
    }

    // CArchive over a memory buffer: stores append to it, loads read from m_nPos.
    internal static void ArchiveWrite(CArchive* ar, void* p, uint n)
    {
        byte* buf = (byte*)@new((uint)ar->m_nLen + n);
        memmove(buf, ar->m_lpBuf, (uint)ar->m_nLen);
        memmove(buf + ar->m_nLen, p, n);
        delete(ar->m_lpBuf);
        ar->m_lpBuf = buf;
        ar->m_nLen += (int)n;
    }

    internal static uint ArchiveRead(CArchive* ar, void* p, uint n)
    {
        uint count = Math.Min(n, (uint)(ar->m_nLen - ar->m_nPos));
        memmove(p, ar->m_lpBuf + ar->m_nPos, count);
        ar->m_nPos += (int)count;
        return count;
    }

    /// <summary>A count under 0xFFFF is one WORD; a larger one is 0xFFFF, then a DWORD.</summary>
    internal static void ArchiveWriteCount(CArchive* ar, uint count)
    {
        ushort w = (ushort)Math.Min(count, 0xFFFFu);
        ArchiveWrite(ar, &w, 2);
        if (w == 0xFFFF) ArchiveWrite(ar, &count, 4);
    }

    internal static uint ArchiveReadCount(CArchive* ar)
    {
        ushort w = 0;
        uint count = 0;
        if (ArchiveRead(ar, &w, 2) != 2 || w == 0xFFFF && ArchiveRead(ar, &count, 4) != 4) AfxThrowArchiveException(CArchiveException.endOfFile, null);
        return w == 0xFFFF ? count : w;
    }

    static readonly byte* moduleState = (byte*)@new(8);
    internal static void* AfxGetModuleState() => moduleState;

    /// <summary>CWinApp constructor: the application is the module state's at +4.</summary>
    internal static CWinApp* WinAppConstruct(CWinApp* app)
    {
        *(CWinApp**)(moduleState + 4) = app;
        return app;
    }

    static readonly void* instance = (void*)0x400000;
    internal static void* AfxFindResourceHandle(char* name, char* type) => instance;
    internal static void* AfxFindResourceHandle(ushort name, int type) => instance;

    internal static void DDX_Control(CDataExchange* pDX, int id, CWnd* w)
    {
        if (w->m_hWnd != null) return;
        HWND__* h = WndGetDlgItem(pDX->m_pDlgWnd, id)->m_hWnd;
        Row(h).Obj = w;
        w->m_hWnd = h;
    }

    internal static void DDX_Text(CDataExchange* pDX, int id, CStringW* s)
    {
        CWnd* c = WndGetDlgItem(pDX->m_pDlgWnd, id);
        pDX->m_idLastControl = id;
        if (pDX->m_bSaveAndValidate != 0) WndGetWindowText(c, s); else Row(c->m_hWnd).Text = Str(s);
    }

    /// <summary>On save, a longer text is refused: a message, the focus on the control, and the exchange fails.</summary>
    internal static void DDV_MaxChars(CDataExchange* pDX, CStringW* s, int max)
    {
        if (pDX->m_bSaveAndValidate == 0 || SimpleStringGetLength((CSimpleStringW*)s) <= max) return;
        fixed (char* m = "Enter no more than " + max + " characters.") AfxMessageBox(m);
        focus = (int)WndGetDlgItem(pDX->m_pDlgWnd, pDX->m_idLastControl)->m_hWnd;
        throw new MfcException("CUserException", 0);
    }

    /// <summary>The date-time control's text is yyyy-MM-dd HH:mm; an unreadable one fails the exchange.</summary>
    internal static void DDX_DateTimeCtrl(CDataExchange* pDX, int id, ATL.COleDateTime* date)
    {
        Wnd r = Row(WndGetDlgItem(pDX->m_pDlgWnd, id)->m_hWnd);
        if (pDX->m_bSaveAndValidate == 0) { r.Text = date->m_status == 0 ? DateTime.FromOADate(date->m_dt).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : ""; return; }
        if (!DateTime.TryParse(r.Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t))
        {
            fixed (char* m = "Enter a date and time as yyyy-MM-dd HH:mm.") AfxMessageBox(m);
            throw new MfcException("CUserException", 0);
        }
        date->m_dt = t.ToOADate();
        date->m_status = 0;
    }

    /// <summary>CDialog::OnOK.</summary>
    internal static void DialogOnOK(CDialog* dlg)
    {
        if (UpdateData((CWnd*)dlg, 1) != 0) EndDialog((CWnd*)dlg, 1);
    }

    /// <summary>CDialog constructor for a template id: the id is kept at offset 36, the vtable at 0.</summary>
    internal static CWnd* DialogConstruct(CWnd* dlg, int idd, void** vtable)
    {
        dlg->vptr = vtable;
        *(int*)((byte*)dlg + 36) = idd;
        return dlg;
    }

    internal static int ComboBoxCreate(CComboBox* combo, uint style, tagRECT* rect, CWnd* parent, uint id)
    {
        Windows[NewWnd((int)parent->m_hWnd, (int)id, (CWnd*)combo)].Style = style;
        return 1;
    }

    internal static void ComboBoxGetLBText(CComboBox* combo, int index, CStringW* s)
    {
        Wnd r = Row(combo->m_hWnd);
        if (index < 0 || index >= r.Items.Count) AfxThrowInvalidArgException();
        SetStr(s, r.Items[index].Text);
    }

    /// <summary>CListCtrl::SetCheck.</summary>
    internal static int ListCtrlSetCheck(CListCtrl* list, int index, int check)
    {
        List<Item> items = Row(list->m_hWnd).Items;
        if (index < 0 || index >= items.Count) return 0;
        items[index].Checked = check != 0;
        return 1;
    }

    /// <summary>CListCtrl::InsertItem(mask, item, text, state, state mask, image, data): mask 1 text, 4 data, 8 state.</summary>
    internal static int ListCtrlInsertItem(CListCtrl* list, uint mask, int nItem, char* text, uint state, uint stateMask, int image, int lParam)
    {
        List<Item> items = Row(list->m_hWnd).Items;
        int i = Math.Max(0, Math.Min(nItem, items.Count));
        items.Insert(i, new Item { Text = (mask & 1) != 0 ? new string(text) : "", Data = (mask & 4) != 0 ? lParam : 0, Selected = (mask & 8) != 0 && (state & stateMask & 2) != 0 });
        return i;
    }

    internal static CFile* FileConstruct(CFile* file)
    {
        file->m_hFile = (void*)-1;
        file->m_strFileName = default;
        return file;
    }

    /// <summary>CStdioFile destructor: closes the file when one is open, then frees its path.</summary>
    internal static void StdioFileDestruct(CStdioFile* file)
    {
        ((CFile*)file)->m_hFile = (void*)-1;
        StringDestroy(&((CFile*)file)->m_strFileName);
    }

    // Menus: each menu is a list of submenu handles; a window's system menu is made on first ask.
    internal static readonly List<List<int>> Menus = new List<List<int>> { null };
    static readonly Dictionary<int, nint> menuObjects = new Dictionary<int, nint>();

    static HMENU__* NewMenu()
    {
        Menus.Add(new List<int>());
        return (HMENU__*)(Menus.Count - 1);
    }

    internal static HMENU__* LoadMenuW(void* instance, char* name) => NewMenu();
    internal static HMENU__* GetSubMenu(HMENU__* menu, int pos) => pos >= 0 && pos < Menus[(int)menu].Count ? (HMENU__*)Menus[(int)menu][pos] : null;

    internal static HMENU__* GetSystemMenu(HWND__* hWnd, int bRevert)
    {
        Wnd r = Row(hWnd);
        if (bRevert != 0) r.SysMenu = null; else if (r.SysMenu == null) r.SysMenu = NewMenu();
        return r.SysMenu;
    }

    internal static int MenuAttach(CMenu* menu, HMENU__* h)
    {
        menu->m_hMenu = h;
        return h != null ? 1 : 0;
    }

    /// <summary>CMenu::FromHandle: one CMenu object for each handle.</summary>
    internal static CMenu* MenuFromHandle(HMENU__* h)
    {
        if (h == null) return null;
        if (!menuObjects.TryGetValue((int)h, out nint m))
        {
            menuObjects[(int)h] = m = (nint)@new((uint)sizeof(CMenu));
            ((CMenu*)m)->m_hMenu = h;
        }
        return (CMenu*)m;
    }

    // GDI: handles are numbers; a CDC records each drawing call made on it.
    static int gdiHandles = 0x1000;
    internal static readonly Dictionary<nint, List<string>> Drawn = new Dictionary<nint, List<string>>();
    static readonly Dictionary<nint, nint> dcs = new Dictionary<nint, nint>();
    internal static HBITMAP__* LoadBitmapW(void* instance, ushort id) => (HBITMAP__*)++gdiHandles;

    /// <summary>CGdiObject::Attach.</summary>
    internal static int GdiObjectAttach(CGdiObject* o, void* h)
    {
        o->m_hObject = h;
        return h != null ? 1 : 0;
    }

    /// <summary>CDC::FromHandle: one CDC for each device context.</summary>
    internal static CDC* DCFromHandle(void* hDC)
    {
        if (!dcs.TryGetValue((nint)hDC, out nint dc))
        {
            dcs[(nint)hDC] = dc = (nint)@new((uint)sizeof(CDC));
            ((CDC*)dc)->m_hDC = hDC;
        }
        return (CDC*)dc;
    }

    internal static void DCRecord(CDC* dc, string call)
    {
        if (!Drawn.ContainsKey((nint)dc->m_hDC)) Drawn[(nint)dc->m_hDC] = new List<string>();
        Drawn[(nint)dc->m_hDC].Add(call);
    }

    /// <summary>CDC::SetBkMode.</summary>
    internal static int DCSetBkMode(CDC* dc, int mode)
    {
        DCRecord(dc, "SetBkMode " + mode);
        return 2;
    }

    /// <summary>CDC::FillSolidRect.</summary>
    internal static void DCFillSolidRect(CDC* dc, CRect rect, uint color) => DCRecord(dc, $"FillSolidRect {rect.left},{rect.top},{rect.right},{rect.bottom} {color:X6}");
    internal static void DCSetTextColor(CDC* dc, uint color) => DCRecord(dc, $"SetTextColor {color:X6}");
    internal static void DCTextOut(CDC* dc, int x, int y, CStringW* text) => DCRecord(dc, $"TextOut {x},{y} {Str(text)}");

    /// <summary>AfxBeginThread: the worker runs on its own thread; the one message loop of the host waits for it.</summary>
    internal static void AfxBeginThread(delegate*<void*, uint> proc, void* param)
    {
        nint f = (nint)proc, p = (nint)param;
        System.Threading.Thread t = new System.Threading.Thread(() => ((delegate*<void*, uint>)f)((void*)p));
        t.Start();
        t.Join();
    }
}
