/*
 * Checks custom controls through the Module1 harness. A check combo box is built on a shown help
 * dialog and driven through exported functions. A link button and a visual manager log their
 * drawing into Module1.Drawn, keyed by device context handle. A grid records its sorts and column
 * images in the GridSorts and ImageMaps dictionaries, keyed by address. The visual manager's
 * virtuals are called as raw function pointers read from its vptr.
 */
using System.Linq;
using Xunit;
using static Support;

public unsafe class ControlTests
{
    /// <summary>
    /// Fills a 64-char stack buffer through SendMessageW message 13 and requires its returned count
    /// to equal what message 14 reports, so a short or stale read fails. The string ends at the
    /// first null character.
    /// </summary>
    static string WindowText(HWND__* h)
    {
        char* buffer = stackalloc char[64];
        int n = Module1.SendMessageW(h, 13u, 64u, buffer);
        Assert.Equal(n, Module1.SendMessageW(h, 14u, 0u, 0));
        return new string(buffer);
    }

    [Fact]
    public void CheckComboBoxTextListsTheCheckedItems()
    {
        CHelpDialog* parent = Module1.HelpDialogConstruct(Module1.New<CHelpDialog>());
        Show(parent, "");
        CCheckComboBox* combo = Module1.CheckComboBoxConstruct(Module1.New<CCheckComboBox>());
        Module1.CheckComboBoxCreate(combo, 0x40u, null, (CWnd*)parent, 3000u);
        HWND__* h = ((CWnd*)combo)->m_hWnd;
        // Masks the window long at index -16 with 0x22F and expects exactly 0x223, so the create
        // flags must set those bits and leave the rest of the mask clear.
        Assert.Equal(0x223u, (uint)Module1.GetWindowLongW(h, -16) & 0x22Fu);
        foreach (string item in new[] { "Mail", "Files", "Sites" }) fixed (char* p = item) Module1.ComboBoxAddString((CComboBox*)combo, p);
        Module1.CheckComboBoxSetCheck(combo, 0, 1);
        Module1.CheckComboBoxSetCheck(combo, 2, 1);
        Assert.Equal("Mail, Sites", WindowText(h));
        Assert.Equal(1, Module1.CheckComboBoxGetCheck(combo, 2));
        // Index 3 is past the three added items, so SetCheck returns -1.
        Assert.Equal(-1, Module1.CheckComboBoxSetCheck(combo, 3, 1));
        // The int at byte offset 1356 reads 1 after the checks above and 0 after CheckAll, which
        // pins it to that place in the object layout.
        Assert.Equal(1, *(int*)((byte*)combo + 1356));
        Module1.CheckComboBoxCheckAll(combo, 1);
        Assert.Equal(0, *(int*)((byte*)combo + 1356));
        Assert.Equal("Mail, Files, Sites", WindowText(h));
        Module1.CheckComboBoxSetActive(combo);
        // SetActive records the combo in Module1.activeCheckComboBox.
        Assert.True(Module1.activeCheckComboBox == combo);
    }

    [Fact]
    public void LinkButtonDrawsTheHoverOnlyWhileTheMouseIsOverIt()
    {
        CCustomURLLinkButton* button = Module1.New<CCustomURLLinkButton>();
        // Registers a window with text for the button; the draw call reads that text.
        Module1.Windows[Module1.NewWnd(0, 2080, (CWnd*)button)].Text = "Open help";
        tagDRAWITEMSTRUCT draw = new tagDRAWITEMSTRUCT { hDC = (void*)0x7001 };
        Module1.CustomURLLinkButtonDrawItem(button, &draw);
        // With the mouse flag clear only the background mode is logged. The log for handle 0x7001
        // accumulates, so the next assert repeats this entry before the hover lines.
        Assert.Equal(new[] { "SetBkMode 1" }, Module1.Drawn[0x7001]);
        button->m_bbMouseIsOverButton = 1;
        Module1.CustomURLLinkButtonDrawItem(button, &draw);
        Assert.Equal(new[] { "SetBkMode 1", "SetBkMode 1", "SetTextColor FF0000", "TextOut 0,0 Open help" }, Module1.Drawn[0x7001]);
    }

    [Fact]
    public void GridSortsThroughTheBaseOnlyWhileSortingIsAllowedAndKeepsHeaderImages()
    {
        CBCGPGridCtrlWITHOUTLEFTD* grid = Module1.New<CBCGPGridCtrlWITHOUTLEFTD>();
        // With runtime sorting disabled the sort call must not reach the base, so no GridSorts
        // entry appears.
        grid->m_bDisableSortAtRuntime = 1;
        Module1.GridCtrlWithoutLeftDSort(grid, 2, 1, 0);
        Assert.False(Module1.GridSorts.ContainsKey((nint)grid));
        grid->m_bDisableSortAtRuntime = 0;
        Module1.GridCtrlWithoutLeftDSort(grid, 3, 0, 1);
        Assert.Equal((3, 0, 1), Module1.GridSorts[(nint)grid]);
        Module1.GridCtrlWithoutLeftDSetColumnImage(grid, 4, 9);
        Assert.Equal(9, Module1.ImageMaps[(nint)(&grid->m_imageInfo)][4]);
    }

    [Fact]
    public void VisualManagerIsCreatedWithItsVirtualsAndHandsDrawingOn()
    {
        CSysazoVisualManager* manager = (CSysazoVisualManager*)Module1.SysazoVisualManagerCreateObject();
        CBCGPToolTipParams tip = new CBCGPToolTipParams { m_nClipMode = 3 };
        // Slots 1 to 3 of the vptr are called with the signatures they are cast to; a mismatched
        // cast would pass the arguments in the wrong places.
        Assert.Equal(1, ((delegate*<CSysazoVisualManager*, CBCGPToolTipParams*, uint, int>)manager->vptr[1])(manager, &tip, 0u));
        Assert.Equal(0, tip.m_nClipMode);
        CDC* dc = Module1.DCFromHandle((void*)0x7002);
        CRect rect = new CRect { right = 80, bottom = 20 };
        ((delegate*<CSysazoVisualManager*, CBCGPHeaderCtrl*, CDC*, CRect*, int, int, void>)manager->vptr[2])(manager, null, dc, &rect, 1, 0);
        Assert.Equal(1, ((delegate*<CSysazoVisualManager*, CBCGPGridCtrl*, CDC*, CRect, int, int>)manager->vptr[3])(manager, null, dc, rect, 0));
        Assert.Equal(new[] { "DrawHeaderVS2012 0,0,80,20 pressed=1 highlighted=0", "DrawGridHeader2013 0,0,80,20 pressed=0" }, Module1.Drawn[0x7002]);
    }
}
