/*
 * Drives dialogs through the Support helpers Show, Act, Start and Control. A dialog is constructed
 * through Module1 and run with a script of check, text, click, select, focus, key and timer
 * actions. The tests then read back control state, printed output and members at fixed byte
 * offsets in the dialog object. Show and Act run on one constructed dialog, while Start runs a
 * dialog by class name and returns what it printed.
 */
using System.Linq;
using Xunit;
using static Support;

public unsafe class DialogTests
{
    /// <summary>
    /// True only when every listed control is enabled.
    /// </summary>
    static bool Enabled(params int[] ids) => ids.All(id => Control(id).Enabled);

    [Fact]
    public void NewPatternOptionsFollowTheirBoxesAndTheTimerRunsOnce()
    {
        CCreateNewPattern* d = Module1.CreateNewPatternConstruct(Module1.New<CCreateNewPattern>());
        // Checking 2085 enables the four option controls, and leaving 2094 unchecked keeps 2095
        // disabled.
        Show(d, "check 2085 1\ncheck 2094 0\n");
        Assert.True(Enabled(2086, 2043, 2045, 2044));
        Assert.False(Control(2095).Enabled);
        // With m_bIsEmailExist set, 2095 stays disabled even after 2094 is checked.
        d->m_bIsEmailExist = 1;
        Act(d, "check 2085 0\ncheck 2094 1");
        Assert.False(new[] { 2086, 2043, 2045, 2044 }.Any(id => Enabled(id)));
        Assert.False(Control(2095).Enabled);
        // Timer 3 hands focus to the dialog and removes its timer, so it fires only once.
        Act(d, "timer 3");
        Assert.Equal((int)((CWnd*)d)->m_hWnd, Module1.focus);
        Assert.Empty(Module1.Windows[Module1.focus].Timers);
    }

    [Fact]
    public void AddExchangeClosesOnOkOrEnterOnlyWithEveryValueGiven()
    {
        // The first Enter, with no server name, and the OK click, with no password, each print a
        // prompt and keep the dialog open. The last Enter, with all three fields given, ends it
        // with 1.
        Assert.Equal("Enter the server name.\nEnter the password.\nEndDialog 1\n",
            Start("CAddExchange", "focus 1\nkey 13\ntext 2001 mail.contoso.com\ntext 2002 admin\nclick 1\ntext 2003 secret\nkey 13\n"));
    }

    /// <summary>
    /// Sets the path string at byte offset 8000 and fills the two lists at 8008 and 8036, each from
    /// a semicolon-separated string, before the dialog is shown.
    /// </summary>
    static CDlgAddFolder* AddFolder(string path, params string[] lists)
    {
        CDlgAddFolder* d = Module1.DlgAddFolderConstruct(Module1.New<CDlgAddFolder>());
        Module1.SetStr((ATL.CStringW*)((byte*)d + 8000), path);
        for (int i = 0; i < 2; i++)
            foreach (string entry in lists[i].Split(';'))
            {
                ATL.CStringW s = default;
                Module1.SetStr(&s, entry);
                // The list element is the string buffer pointer itself.
                Module1.IniKeyListAddTail((CList_CIniKey*)((byte*)d + 8008 + 28 * i), (CIniFile.CIniSection.CIniKey*)s.m_pszData);
            }
        return d;
    }

    static string Items(int id) => string.Join(";", Control(id).Items.Select(i => i.Text));

    [Fact]
    public void AddFolderFillsItsComboFromBothListsAndSelectsThePath()
    {
        CDlgAddFolder* d = AddFolder(@"d:\share", @"c:\one;c:\two", @"D:\SHARE");
        Show(d, "");
        // Entries from the second list come first, then the first list. The path matches D:\SHARE
        // regardless of case, so it is not added again, and index 0 is selected.
        Assert.Equal(@"D:\SHARE;c:\one;c:\two", Items(2005));
        Assert.Equal(0, Control(2005).Sel);
        // The byte at offset 8004 is 0 here, where the path was already listed.
        Assert.Equal(0, *((byte*)d + 8004));
        Act(d, "select 2005 2");
        // Selecting index 2 copies that entry into the path string.
        Assert.Equal(@"c:\two", Text((ATL.CStringW*)((byte*)d + 8000)));
    }

    [Fact]
    public void AddFolderAddsAPathNotInTheListsAndLeavesTheSecondOutWhile2079IsChecked()
    {
        CDlgAddFolder* d = AddFolder(@"e:\new", @"c:\one", @"c:\other");
        Show(d, "check 2079 1\n");
        // A path in neither list is appended and selected at index 2, and the byte at 8004 becomes
        // 1.
        Assert.Equal(@"c:\other;c:\one;e:\new", Items(2005));
        Assert.Equal(2, Control(2005).Sel);
        Assert.Equal(1, *((byte*)d + 8004));
        // Refilling while 2079 is checked leaves out the second list's entry.
        Module1.DlgAddFolderFillCombo(d);
        Assert.Equal(@"c:\one;e:\new", Items(2005));
    }

    [Fact]
    public void AddFolderSecondBoxFollowsTheFirst()
    {
        // 2052 stays enabled while 2031 is checked; unchecking 2031 disables 2052 and clears its
        // check.
        Start("CDlgAddFolder", "check 2031 1\ncheck 2052 1\n");
        Assert.True(Control(2052).Enabled);
        Start("CDlgAddFolder", "check 2031 1\ncheck 2052 1\ncheck 2031 0\n");
        Assert.False(Control(2052).Enabled);
        Assert.Equal(0, Control(2052).Check);
    }

    [Fact]
    public void ScheduleSwitchesPagesAndAsksTheShownOneToValidate()
    {
        CDlgSchedule* d = Module1.DlgScheduleConstruct(Module1.New<CDlgSchedule>());
        ATL.CStringW message = default;
        // A day count of 0 is outside 1 to 365, so validation fails with that message while the
        // page at offset 492 is visible.
        Show(d, "text 2028 0\n");
        Assert.True(Module1.Windows[(int)(*(CWnd**)((byte*)d + 492))->m_hWnd].Visible);
        Assert.Equal(0, Module1.DlgScheduleValidate(d, &message));
        Assert.Equal("Enter the days between updates as a whole number from 1 to 365.", Text(&message));
        // Clicking 2022 hides the page at 492. With no weekday checked validation fails, and
        // checking 2033 makes it pass.
        Act(d, "click 2022\ntext 2029 2");
        Assert.False(Module1.Windows[(int)(*(CWnd**)((byte*)d + 492))->m_hWnd].Visible);
        Assert.Equal(0, Module1.DlgScheduleValidate(d, &message));
        Assert.Equal("Choose at least one day of the week.", Text(&message));
        Act(d, "check 2033 1");
        Assert.Equal(1, Module1.DlgScheduleValidate(d, &message));
        // Clicking 2021 shows the page at 492 again and hides the one at 496, and 7 days
        // validates.
        Act(d, "click 2021\ntext 2028 7");
        Assert.True(Module1.Windows[(int)(*(CWnd**)((byte*)d + 492))->m_hWnd].Visible);
        Assert.False(Module1.Windows[(int)(*(CWnd**)((byte*)d + 496))->m_hWnd].Visible);
        Assert.Equal(1, Module1.DlgScheduleValidate(d, &message));
    }

    [Fact]
    public void ScheduleSummaryDescribesEachKindOfSchedule()
    {
        // m_dt 0.75 gives 18:00. m_nDays 0b0100010 sets bits 1 and 5, which the weekly summary
        // reads as Mon and Fri and the monthly one as the number 34.
        CDBUpdateInfo info = new CDBUpdateInfo { m_dtTime = new ATL.COleDateTime { m_dt = 0.75 }, m_nEvery = 2, m_nDays = 0b0100010 };
        ATL.CStringW summary = default;
        string[] expected = { "Every 2 day(s) at 18:00", "Every 2 week(s) on Mon, Fri at 18:00", "Day 34 of every 2 months at 18:00" };
        for (int type = 0; type < 3; type++)
        {
            info.m_nScheduleType = type;
            Module1.DBUpdateInfoGetScheduleSummary(&info, &summary);
            Assert.Equal(expected[type], Text(&summary));
        }
    }

    [Fact]
    public void DistributedClassifierEnables2042ForTheThirdOptionOnly()
    {
        CDistributedClassifier* d = Module1.DistributedClassifierConstruct(Module1.New<CDistributedClassifier>());
        // Clicking 2041 stores 2 at byte offset 504 and enables 2042; clicking 2040 stores 1 and
        // disables it.
        Show(d, "click 2041\n");
        Assert.True(Control(2042).Enabled);
        Assert.Equal(2, *(int*)((byte*)d + 504));
        Act(d, "click 2040");
        Assert.False(Control(2042).Enabled);
        Assert.Equal(1, *(int*)((byte*)d + 504));
    }

    [Fact]
    public void ImportAllAndNoneCheckAndClearEveryExcludedFile()
    {
        CImportFromExistingDataset* d = Module1.ImportFromExistingDatasetConstruct(Module1.New<CImportFromExistingDataset>());
        // The all and none buttons print nothing on an empty list.
        Assert.Equal("", Show(d, "click 2044\nclick 2045\n"));
        // Three items go into the excluded-files list, so 2044 and 2045 then have items to check
        // and clear.
        fixed (char* name = "a.txt") for (int i = 0; i < 3; i++) Module1.ListCtrlInsertItem((CListCtrl*)&d->m_wndExcludedFiles, i, name);
        Act(d, "click 2044");
        Assert.All(Control(2054).Items, i => Assert.True(i.Checked));
        Act(d, "click 2045");
        Assert.All(Control(2054).Items, i => Assert.False(i.Checked));
    }
}
