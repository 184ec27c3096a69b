// Stand-in for Win32 windows and the MFC / BCGControlBar dialog host. Windows are rows in a managed
// table keyed by small handle numbers; messages are answered from that table or routed through the
// objects' message maps; a modal dialog reads the user's actions from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Linq;

unsafe class Wnd
{
    public int H, Parent, Id, Check, Sel = -1, Active = -1, Pending = -1;
    public int? Result;
    public string Text = "";
    public bool Enabled = true, Visible = true, Invalid;
    public uint Style;
    public void* Font;
    public CWnd* Obj;
    public HMENU__* SysMenu;
    public List<Item> Items = new List<Item>();
    public List<nint> Pages;
    public HashSet<uint> Timers = new HashSet<uint>();
}

class Item { public string Text; public int Data; public bool Checked, Selected; }

internal unsafe partial class Module1
{
    // vtable slots the host calls; a null slot takes the base class's behaviour.
    internal const int VtMessageMap = 0, VtDoDataExchange = 1, VtOnInitDialog = 2, VtPreTranslateMessage = 3, VtOnOK = 4, VtOnCancel = 5, VtOnKillActive = 6, VtOnWizardNext = 7, VtDrawItem = 8;
    internal static readonly List<Wnd> Windows = new List<Wnd> { null };
    internal static int focus;
    static readonly Dictionary<nint, nint> vtables = new Dictionary<nint, nint>();

    internal static void** Vtable(void* messageMap, void* doDataExchange, void* onInitDialog = null, void* preTranslateMessage = null, void* onOK = null, void* onCancel = null, void* onKillActive = null, void* onWizardNext = null, void* drawItem = null)
    {
        if (!vtables.TryGetValue((nint)messageMap, out nint t))
        {
            void** v = (void**)@new(9 * 4);
            v[0] = messageMap; v[1] = doDataExchange; v[2] = onInitDialog; v[3] = preTranslateMessage; v[4] = onOK; v[5] = onCancel; v[6] = onKillActive; v[7] = onWizardNext; v[8] = drawItem;
            vtables[(nint)messageMap] = t = (nint)v;
        }
        return (void**)t;
    }

    static void* Slot(CWnd* w, int i) => w == null || w->vptr == null ? null : w->vptr[i];

    internal static AFX_MSGMAP_ENTRY E(uint message, uint code, uint id, uint sig, void* pfn) => new AFX_MSGMAP_ENTRY { nMessage = message, nCode = code, nID = id, nSig = sig, pfn = pfn };

    static readonly Dictionary<string, nint> maps = new Dictionary<string, nint>();

    /// <summary>Builds a message map once and keeps it; the entries end with one whose nSig is 0.</summary>
    internal static AFX_MSGMAP* MessageMap(string name, params AFX_MSGMAP_ENTRY[] entries)
    {
        if (!maps.TryGetValue(name, out nint m))
        {
            AFX_MSGMAP* map = (AFX_MSGMAP*)@new(8);
            map->lpEntries = (AFX_MSGMAP_ENTRY*)@new((uint)((entries.Length + 1) * sizeof(AFX_MSGMAP_ENTRY)));
            for (int i = 0; i < entries.Length; i++) map->lpEntries[i] = entries[i];
            maps[name] = m = (nint)map;
        }
        return (AFX_MSGMAP*)m;
    }

    /// <summary>Signatures: 1 void(), 2 void(UINT) for WM_TIMER, 3 void(UINT, int, int) for WM_SIZE,
    /// 4 HBRUSH(CDC*, CWnd*, UINT) for WM_CTLCOLOR, 5 LRESULT(WPARAM, LPARAM).</summary>
    internal static bool Route(CWnd* w, uint message, uint code, uint id, uint wParam, int lParam, out int result)
    {
        result = 0;
        void* getMap = Slot(w, VtMessageMap);
        for (AFX_MSGMAP* m = getMap == null ? null : ((delegate*<CWnd*, AFX_MSGMAP*>)getMap)(w); m != null; m = m->pfnGetBaseMap == null ? null : ((delegate*<AFX_MSGMAP*>)m->pfnGetBaseMap)())
            for (AFX_MSGMAP_ENTRY* e = m->lpEntries; e->nSig != 0; e++)
                if (e->nMessage == message && e->nCode == code && e->nID == id)
                {
                    switch (e->nSig)
                    {
                        case 1: ((delegate*<CWnd*, void>)e->pfn)(w); break;
                        case 2: ((delegate*<CWnd*, uint, void>)e->pfn)(w, wParam); break;
                        case 3: ((delegate*<CWnd*, uint, int, int, void>)e->pfn)(w, wParam, lParam & 0xFFFF, lParam >> 16); break;
                        case 4: result = (int)((delegate*<CWnd*, CDC*, CWnd*, uint, HBRUSH__*>)e->pfn)(w, DCFromHandle((void*)wParam), WndFromHandle((HWND__*)lParam), 0); break;
                        case 5: result = ((delegate*<CWnd*, uint, int, int>)e->pfn)(w, wParam, lParam); break;
                    }
                    return true;
                }
        return false;
    }

    internal static int NewWnd(int parent, int id, CWnd* obj)
    {
        Windows.Add(new Wnd { H = Windows.Count, Parent = parent, Id = id, Obj = obj });
        if (obj != null) obj->m_hWnd = (HWND__*)(Windows.Count - 1);
        return Windows.Count - 1;
    }

    static Wnd Row(void* hWnd) => (int)hWnd > 0 && (int)hWnd < Windows.Count ? Windows[(int)hWnd] : null;

    internal static string Str(CStringW* s) => new string(SimpleStringGetString((CSimpleStringW*)s));

    internal static void SetStr(CStringW* s, string text)
    {
        fixed (char* p = text) StringAssign(s, p);
    }

    internal static int SendMessageW(void* hWnd, uint msg, uint wParam, int lParam) => Send(Row(hWnd), msg, wParam, lParam);
    internal static int SendMessageW(void* hWnd, uint msg, void* wParam, int lParam) => Send(Row(hWnd), msg, (uint)wParam, lParam);
    internal static int SendMessageW(void* hWnd, uint msg, uint wParam, char* lParam) => Send(Row(hWnd), msg, wParam, (int)lParam);

    static int Send(Wnd r, uint msg, uint w, int l)
    {
        if (r == null) return 0;
        if (r.Obj != null && Route(r.Obj, msg, 0, 0, w, l, out int result)) return result;
        List<Item> items = r.Items;
        bool inRange = w < (uint)items.Count;
        switch (msg)
        {
            case 12: r.Text = new string((char*)l); return 1;
            case 13: fixed (char* p = r.Text) lstrcpynW((char*)l, p, (int)w); return Math.Min(r.Text.Length, Math.Max((int)w - 1, 0));
            case 14: return r.Text.Length;
            case 48: r.Font = (void*)w; return 0;
            case 240: return r.Check;
            case 241: r.Check = (int)w; return 0;
            case 323: items.Add(new Item { Text = new string((char*)l) }); return items.Count - 1;
            case 324: if (!inRange) return -1; items.RemoveAt((int)w); if (r.Sel >= items.Count) r.Sel = -1; return items.Count;
            case 326: case 4100: return items.Count;
            case 327: return r.Sel;
            case 328: if (!inRange) return -1; fixed (char* p = items[(int)w].Text) lstrcpynW((char*)l, p, items[(int)w].Text.Length + 1); return items[(int)w].Text.Length;
            case 329: return inRange ? items[(int)w].Text.Length : -1;
            case 331: case 4105: items.Clear(); r.Sel = -1; return 1;
            case 332: case 344:
                string s = new string((char*)l);
                for (int i = 0; i < items.Count; i++)
                {
                    int j = (int)((w + 1 + i) % items.Count);
                    if (msg == 344 ? string.Equals(items[j].Text, s, StringComparison.OrdinalIgnoreCase) : items[j].Text.StartsWith(s, StringComparison.OrdinalIgnoreCase)) return j;
                }
                return -1;
            case 334: return r.Sel = inRange ? (int)w : -1;
            case 336: return inRange ? items[(int)w].Data : -1;
            case 337: if (!inRange) return -1; items[(int)w].Data = l; return 0;
            case 4108:
                for (int i = (int)w + 1; i < items.Count; i++) if ((l & 2) == 0 || items[i].Selected) return i;
                return -1;
        }
        return 0;
    }

    internal static int EnableWindow(void* hWnd, int bEnable)
    {
        Wnd r = Row(hWnd);
        bool was = r.Enabled;
        r.Enabled = bEnable != 0;
        return was ? 0 : 1;
    }

    internal static HWND__* GetFocus() => (HWND__*)focus;
    internal static HWND__* GetParent(HWND__* hWnd) => (HWND__*)Row(hWnd).Parent;
    internal static int GetWindowLongW(void* hWnd, int nIndex) => nIndex == -16 ? (int)Row(hWnd).Style : 0;

    internal static int SetWindowLongW(void* hWnd, int nIndex, int value)
    {
        // Only index -16 (the Style field) is stored. Any other index reads 0 and its value is
        // dropped, whereas the Win32 call sets the value named.
        int old = GetWindowLongW(hWnd, nIndex);
        if (nIndex == -16) Row(hWnd).Style = (uint)value;
        return old;
    }

    internal static int InvalidateRect(HWND__* hWnd, tagRECT* rect, int bErase) => (Row(hWnd).Invalid = true) ? 1 : 0;
    internal static int KillTimer(void* hWnd, uint id) => Row(hWnd).Timers.Remove(id) ? 1 : 0;

    /// <summary>CWnd::FromHandle: the attached object, or a temporary CWnd made once for the handle.</summary>
    internal static CWnd* WndFromHandle(HWND__* hWnd)
    {
        Wnd r = Row(hWnd);
        if (r == null) return null;
        if (r.Obj == null)
        {
            // Unlike MFC, whose temporary CWnd objects are deleted at idle time, this object stays
            // attached to the row. Later calls for the same handle therefore return the same
            // pointer.
            r.Obj = (CWnd*)@new((uint)sizeof(CWnd));
            r.Obj->m_hWnd = hWnd;
        }
        return r.Obj;
    }

    internal static CWnd* WndGetDlgItem(CWnd* w, int id)
    {
        Wnd c = Windows.FirstOrDefault(x => x != null && x.Parent == (int)w->m_hWnd && x.Id == id);
        return c == null ? null : WndFromHandle((HWND__*)c.H);
    }

    internal static int WndEnableWindow(CWnd* w, int bEnable) => EnableWindow(w->m_hWnd, bEnable);

    internal static int WndShowWindow(CWnd* w, int nCmdShow)
    {
        Wnd r = Row(w->m_hWnd);
        bool was = r.Visible;
        r.Visible = nCmdShow != 0;
        return was ? 1 : 0;
    }

    /// <summary>CWnd::GetWindowText(CString&amp;).</summary>
    internal static void WndGetWindowText(CWnd* w, CStringW* text) => SetStr(text, Row(w->m_hWnd).Text);

    /// <summary>A CWnd call after a style change: the window is marked for redrawing.</summary>
    internal static void WndInvalidate(CWnd* w) => Row(w->m_hWnd).Invalid = true;

    /// <summary>CWnd::SetFocus, the work CCreateNewPattern's timer runs once.</summary>
    internal static void WndSetFocus(CWnd* w) => focus = (int)w->m_hWnd;

    /// <summary>Makes the dialog's window and the controls of its template, then sends WM_SIZE and runs OnInitDialog.</summary>
    internal static int CreateDialogWindow(CWnd* dlg, int idd, int parent)
    {
        int h = NewWnd(parent, 0, dlg);
        foreach (string c in Templates[idd].Split(';'))
        {
            string[] p = c.Split('=');
            Wnd r = Windows[NewWnd(h, int.Parse(p[0]), null)];
            if (p.Length > 1) r.Items.AddRange(p[1].Split('|').Select(t => new Item { Text = t }));
        }
        Send(Windows[h], 5, 0, 0);
        void* init = Slot(dlg, VtOnInitDialog);
        if (init != null) ((delegate*<CWnd*, int>)init)(dlg); else BCGPDialogOnInitDialog((CBCGPDialog*)dlg);
        return h;
    }

    /// <summary>CDialog::DoModal: the template id is the one the constructor stored at offset 36.</summary>
    internal static int DialogDoModal(CWnd* dlg) => RunModal(CreateDialogWindow(dlg, *(int*)((byte*)dlg + 36), 0));

    /// <summary>CDialog::Create(template id, parent): a modeless child dialog.</summary>
    internal static int DialogCreate(CDialog* dlg, ushort nIDTemplate, CWnd* parent)
    {
        CreateDialogWindow((CWnd*)dlg, nIDTemplate, parent == null ? 0 : (int)parent->m_hWnd);
        return 1;
    }

    internal static int UpdateData(CWnd* w, int bSaveAndValidate)
    {
        CDataExchange dx = new CDataExchange { m_bSaveAndValidate = bSaveAndValidate, m_pDlgWnd = w };
        void* dde = Slot(w, VtDoDataExchange);
        try
        {
            if (dde != null) ((delegate*<CWnd*, CDataExchange*, void>)dde)(w, &dx);
            return 1;
        }
        catch (MfcException e) when (e.Kind == "CUserException")
        {
            return 0;
        }
    }

    internal static void EndDialog(CWnd* dlg, int result)
    {
        Row(dlg->m_hWnd).Result = result;
        // Besides recording the result that ends RunModal's loop, the call also prints it to
        // standard output.
        Console.WriteLine("EndDialog " + result);
    }

    internal static int AfxMessageBox(char* text, uint type = 0, uint help = 0)
    {
        // The text is printed to standard output and 1 is always returned, whatever the type. MFC
        // instead shows a message box and returns the button the user pressed.
        Console.WriteLine(new string(text));
        return 1;
    }

    static int RunModal(int h)
    {
        string line;
        while (Windows[h].Result == null && (line = Console.ReadLine()) != null) Act(h, line.Trim());
        // When standard input runs out before EndDialog is called, the dialog returns 2. In the
        // real host, DoModal returns only what EndDialog was given.
        return Windows[h].Result ?? 2;
    }

    static Wnd Find(int h, int id)
    {
        foreach (Wnd r in Windows.Where(x => x != null && x.Parent == h).ToList())
        {
            if (r.Id == id) return r;
            Wnd c = r.Visible ? Find(r.H, id) : null;
            if (c != null) return c;
        }
        return null;
    }

    static int ActiveOf(int top) => Windows[top].Pages == null ? top : (int)((CWnd*)Windows[top].Pages[Windows[top].Active])->m_hWnd;

    internal static void Act(int top, string line)
    {
        string[] a = line.Split(new[] { ' ' }, 3);
        try
        {
            Wnd c = a.Length > 1 && a[0] != "key" && a[0] != "timer" ? Find(top, int.Parse(a[1])) : null;
            switch (a[0])
            {
                case "click" when c != null: Command(c, 0); return;
                case "check" when c != null: c.Check = int.Parse(a[2]); Command(c, 0); return;
                case "select" when c != null: Send(c, 334, uint.Parse(a[2]), 0); Command(c, 1); return;
                case "text" when c != null: c.Text = a.Length > 2 ? a[2] : ""; Command(c, 0x300); return;
                case "focus" when c != null: focus = c.H; return;
                case "key": Key(top, uint.Parse(a[1])); return;
                case "timer": Windows[ActiveOf(top)].Timers.Add(uint.Parse(a[1])); Send(Windows[ActiveOf(top)], 275, uint.Parse(a[1]), 0); return;
                case "show": Show(top); return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
        }
        Console.WriteLine("cannot read: " + line);
    }

    static void Command(Wnd c, uint code) => Command(c.Parent, c.Id, code, c.H);

    /// <summary>WM_COMMAND to a dialog: its message map first, then the default handling of a button.</summary>
    static void Command(int parent, int id, uint code, int h)
    {
        if (!Route(Windows[parent].Obj, 273, code, (uint)id, 0, h, out _) && code == 0) DefaultCommand(parent, id);
    }

    /// <summary>What a dialog or the wizard sheet does with a button that no map entry takes.</summary>
    static void DefaultCommand(int h, int id)
    {
        Wnd r = Windows[h];
        CWnd* w = r.Obj;
        if (r.Pages != null)
        {
            CWnd* page = (CWnd*)r.Pages[r.Active];
            bool last = r.Active == r.Pages.Count - 1;
            if (id == 12323 && r.Active > 0) Activate(r, r.Active - 1);
            else if (id == 2) EndDialog(w, 2);
            else if ((id == 12324 || id == 1) && !last || (id == 12325 || id == 1) && last)
            {
                r.Pending = -1;
                void* kill = Slot(page, VtOnKillActive), next = Slot(page, VtOnWizardNext);
                if ((kill != null ? ((delegate*<CWnd*, int>)kill)(page) : BCGPPropertyPageOnKillActive((CBCGPPropertyPage*)page)) == 0) return;
                if (last) EndDialog(w, 12325);
                else if ((next != null ? ((delegate*<CWnd*, int>)next)(page) : 0) != -1) Activate(r, r.Pending >= 0 ? r.Pending : r.Active + 1);
            }
            return;
        }
        void* ok = Slot(w, VtOnOK), cancel = Slot(w, VtOnCancel);
        if (id == 1) { if (ok != null) ((delegate*<CWnd*, void>)ok)(w); else DialogOnOK((CDialog*)w); }
        if (id == 2) { if (cancel != null) ((delegate*<CWnd*, void>)cancel)(w); else EndDialog(w, 2); }
    }

    /// <summary>A key goes through each PreTranslateMessage from the focus up to the dialog, then Enter sends IDOK and Escape IDCANCEL.</summary>
    static void Key(int top, uint vk)
    {
        tagMSG m = new tagMSG { hwnd = (HWND__*)focus, message = 256, wParam = vk };
        for (int h = focus != 0 ? focus : ActiveOf(top); h != 0; h = Windows[h].Parent)
        {
            void* pre = Slot(Windows[h].Obj, VtPreTranslateMessage);
            if (pre != null && ((delegate*<CWnd*, tagMSG*, int>)pre)(Windows[h].Obj, &m) != 0) return;
        }
        if (vk == 13 || vk == 27) Command(top, vk == 27 || focus != 0 && Windows[focus].Id == 2 ? 2 : 1, 0, 0);
    }

    static void Show(int h)
    {
        foreach (Wnd r in Windows.Where(x => x != null && x.Parent == h))
        {
            if (Windows.Any(x => x != null && x.Parent == r.H)) { if (r.Visible) Show(r.H); continue; }
            string items = string.Join(", ", r.Items.Select(i => i.Text + (i.Data != 0 ? "=" + i.Data : "") + (i.Checked ? " [x]" : "") + (i.Selected ? " *" : "")));
            Console.WriteLine($"{r.Id} \"{r.Text}\" enabled={(r.Enabled ? 1 : 0)} visible={(r.Visible ? 1 : 0)} check={r.Check} sel={r.Sel} items=[{items}]");
        }
    }

    // The wizard: a property sheet with Back 12323, Next 12324, Finish 12325 and Cancel 2.
    static readonly Dictionary<nint, List<nint>> sheetPages = new Dictionary<nint, List<nint>>();

    internal static void PropertySheetAddPage(CPropertySheet* sheet, CPropertyPage* page)
    {
        if (!sheetPages.ContainsKey((nint)sheet)) sheetPages[(nint)sheet] = new List<nint>();
        sheetPages[(nint)sheet].Add((nint)page);
    }

    internal static int PropertySheetDoModal(CPropertySheet* sheet)
    {
        Wnd r = Windows[NewWnd(0, 0, (CWnd*)sheet)];
        r.Pages = sheetPages[(nint)sheet];
        foreach (int id in new[] { 12323, 12324, 12325, 2 }) NewWnd(r.H, id, null);
        Activate(r, 0);
        return RunModal(r.H);
    }

    static void Activate(Wnd sheet, int index)
    {
        if (sheet.Active >= 0) Row(((CWnd*)sheet.Pages[sheet.Active])->m_hWnd).Visible = false;
        CWnd* page = (CWnd*)sheet.Pages[sheet.Active = index];
        if (page->m_hWnd == null) CreateDialogWindow(page, *(int*)((byte*)page + 36), sheet.H);
        Row(page->m_hWnd).Visible = true;
        foreach (Wnd b in Windows.Where(x => x != null && x.Parent == sheet.H && x.Id > 12322))
            b.Enabled = b.Id == 12323 ? index > 0 : (b.Id == 12325) == (index == sheet.Pages.Count - 1);
    }

    /// <summary>CPropertySheet::SetActivePage; during Next the chosen page wins over the default move.</summary>
    internal static int PropertySheetSetActivePage(CPropertySheet* sheet, CPropertyPage* page)
    {
        Wnd r = Row(((CWnd*)sheet)->m_hWnd);
        Activate(r, r.Pending = r.Pages.IndexOf((nint)page));
        return 1;
    }
}
