// Stand-in for the BCGControlBar base classes of the program's dialogs, pages, grids, buttons and
// visual manager: runtime classes, the base handlers the program hands on to, and base drawing that
// the CDC records.
using System.Collections.Generic;

internal unsafe partial class Module1
{
    static readonly Dictionary<string, nint> runtimeClasses = new Dictionary<string, nint>();

    static CRuntimeClass* RuntimeClass(string name)
    {
        if (!runtimeClasses.TryGetValue(name, out nint c))
        {
            runtimeClasses[name] = c = (nint)@new((uint)sizeof(CRuntimeClass));
            fixed (char* p = name) ((CRuntimeClass*)c)->m_lpszClassName = SysAllocString(p);
        }
        return (CRuntimeClass*)c;
    }

    internal static CRuntimeClass* BCGPDialogGetThisClass() => RuntimeClass("CBCGPDialog");
    internal static CRuntimeClass* BCGPGridCtrlGetThisClass() => RuntimeClass("CBCGPGridCtrl");
    internal static CRuntimeClass* BCGPVisualManager2013GetThisClass() => RuntimeClass("CBCGPVisualManager2013");
    internal static CRuntimeClass* BCGPPropertyPageGetThisClass() => RuntimeClass("CBCGPPropertyPage");
    internal static CRuntimeClass* WinAppGetThisClass() => RuntimeClass("CWinApp");
    internal static CRuntimeClass* StdioFileGetThisClass() => RuntimeClass("CStdioFile");
    internal static CRuntimeClass* DistributedClassifierBaseGetThisClass() => RuntimeClass("CBCGPFormView");

    internal static int BCGPDialogPreTranslateMessage(CBCGPDialog* dlg, tagMSG* pMsg) => 0;

    internal static int BCGPDialogOnInitDialog(CBCGPDialog* dlg)
    {
        UpdateData((CWnd*)dlg, 0);
        return 1;
    }

    /// <summary>The base OnSize lays the dialog out again: here the window is marked for redrawing.</summary>
    internal static void BCGPDialogOnSize(CBCGPDialog* dlg, uint nType, int cx, int cy) => Row(((CWnd*)dlg)->m_hWnd).Invalid = true;

    static readonly HBRUSH__* dialogBrush = (HBRUSH__*)++gdiHandles;
    /// <summary>
    /// Every control and colour type gets the same fixed brush here, with all arguments ignored.
    /// </summary>
    internal static HBRUSH__* BCGPDialogOnCtlColor(CBCGPDialog* dlg, CDC* pDC, CWnd* pWnd, uint nCtlColor) => dialogBrush;
    internal static void BCGPDialogOnOK(CBCGPDialog* dlg) => DialogOnOK((CDialog*)dlg);

    /// <summary>CPropertyPage::OnKillActive.</summary>
    internal static int BCGPPropertyPageOnKillActive(CBCGPPropertyPage* page) => UpdateData((CWnd*)page, 1);

    /// <summary>CBCGPPropertyPage::PreTranslateMessage.</summary>
    internal static int BCGPPropertyPagePreTranslateMessage(CBCGPPropertyPage* page, tagMSG* pMsg) => 0;

    // Window destructors: the window goes from the table with its object.
    static void WndDestroy(CWnd* w)
    {
        // The row stays in Windows with only its object cleared. This is unlike CWnd's destructor,
        // which destroys a window that still exists.
        Wnd r = Row(w->m_hWnd);
        if (r != null) r.Obj = null;
        w->m_hWnd = null;
    }

    internal static void BCGPGridCtrlDestruct(CBCGPGridCtrl* grid) => WndDestroy((CWnd*)grid);
    internal static void BCGPReportCtrlDestruct(CBCGPReportCtrl* grid) => WndDestroy((CWnd*)grid);
    internal static void BCGPEditListBoxDestruct(CBCGPEditListBox* list) => WndDestroy((CWnd*)list);
    internal static void BCGPEditListBaseDestruct(CBCGPEditListBase* list) => WndDestroy((CWnd*)list);
    internal static void BCGPURLLinkButtonDestruct(CBCGPURLLinkButton* button) => WndDestroy((CWnd*)button);

    // Grid items own nothing in the stand-in.
    internal static void BCGPGridItemDestruct(CBCGPGridItem* item) { }
    internal static void BCGPGridCheckItemDestruct(CBCGPGridCheckItem* item) { }

    /// <summary>The grids' sort and header images, kept by grid.</summary>
    internal static readonly Dictionary<nint, (int Column, int Ascending, int Add)> GridSorts = new Dictionary<nint, (int, int, int)>();
    internal static readonly Dictionary<nint, Dictionary<int, int>> ImageMaps = new Dictionary<nint, Dictionary<int, int>>();

    /// <summary>
    /// Only the request is recorded per grid; no rows are reordered, unlike CBCGPGridCtrl::Sort,
    /// which sorts the items.
    /// </summary>
    internal static void BCGPGridCtrlSort(CBCGPGridCtrl* grid, int nColumn, int bAscending, int bAdd) => GridSorts[(nint)grid] = (nColumn, bAscending, bAdd);

    /// <summary>CMap&lt;int, int&gt;::SetAt for the header images.</summary>
    internal static void MapIntToIntSetAt(CMap_int_int* map, int key, int value)
    {
        if (!ImageMaps.ContainsKey((nint)map)) ImageMaps[(nint)map] = new Dictionary<int, int>();
        ImageMaps[(nint)map][key] = value;
    }

    internal static void BCGPGridCtrlOnDraw(CBCGPGridCtrl* grid, CDC* pDC) => DCRecord(pDC, "DrawGrid " + (int)((CWnd*)grid)->m_hWnd);
    internal static int BCGPVisualManager2013OnDrawGridHeaderItemBorder(CBCGPVisualManager2013* manager, CBCGPGridCtrl* pCtrl, CDC* pDC, CRect rect, int bPressed)
    {
        DCRecord(pDC, $"DrawGridHeader2013 {rect.left},{rect.top},{rect.right},{rect.bottom} pressed={bPressed}");
        return 1;
    }

    internal static void BCGPVisualManagerVS2012OnDrawHeaderCtrlBorder(CBCGPVisualManagerVS2012* manager, CBCGPHeaderCtrl* pCtrl, CDC* pDC, CRect* rect, int bIsPressed, int bIsHighlighted) =>
        DCRecord(pDC, $"DrawHeaderVS2012 {rect->left},{rect->top},{rect->right},{rect->bottom} pressed={bIsPressed} highlighted={bIsHighlighted}");
}
