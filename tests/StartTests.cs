/*
 * Checks how dialogs handle Escape, Enter and some mouse messages. Support.Start runs a named
 * dialog with an action script and returns what it printed. Show runs a constructed dialog, then
 * raw calls go to its vtable slot at Module1.VtPreTranslateMessage for messages no action covers.
 */
using Xunit;
using static Support;

public unsafe class StartTests
{
    /// <summary>
    /// other is a control from which Enter must not close the dialog; listed is one from which
    /// Enter closes it with 1. A 0 in either means none.
    /// </summary>
    [Theory]
    [InlineData("CAddExchange", 2001, 0)]
    [InlineData("CAddPattern", 2036, 0)]
    [InlineData("CBrowseUNCPath", 0, 0)]
    [InlineData("CCreateNewPattern", 2053, 2043)]
    [InlineData("CCreateTag", 2055, 2043)]
    [InlineData("CCreateTemplate", 2055, 2043)]
    [InlineData("CDeleteTemplates", 2055, 0)]
    [InlineData("CDlgAddFolder", 2005, 0)]
    [InlineData("CImportFromExistingDataset", 2053, 0)]
    [InlineData("CImportFromTemplate", 2053, 0)]
    public void EscapeNeverClosesAndEnterClosesOnlyFromTheButtonsOrTheListedControls(string dialog, int other, int listed)
    {
        // Escape and Enter at the start, and then Enter and Escape from other, must print nothing.
        // Focusing 2 and pressing Enter then ends the dialog with 2.
        string actions = "key 27\nkey 13\n" + (other != 0 ? $"focus {other}\nkey 13\nkey 27\n" : "");
        Assert.Equal("", Start(dialog, actions));
        Assert.Equal("EndDialog 2\n", Start(dialog, actions + "focus 2\nkey 13\n"));
        if (listed != 0) Assert.Equal("EndDialog 1\n", Start(dialog, actions + $"focus {listed}\nkey 13\n"));
    }

    [Fact]
    public void CreateNewPatternLetsEnterThroughFromItsThreeButtonsAndSwallowsARightClick()
    {
        // Enter from 2044 or 2045 also ends the dialog with 1.
        foreach (int id in new[] { 2044, 2045 }) Assert.Equal("EndDialog 1\n", Start("CCreateNewPattern", $"focus {id}\nkey 13\n"));
        CCreateNewPattern* d = Module1.CreateNewPatternConstruct(Module1.New<CCreateNewPattern>());
        Show(d, "");
        tagMSG rightClick = new tagMSG { message = 516 };
        // PreTranslateMessage returns 1 for message 516, so the dialog swallows it.
        Assert.Equal(1, ((delegate*<CWnd*, tagMSG*, int>)((CWnd*)d)->vptr[Module1.VtPreTranslateMessage])((CWnd*)d, &rightClick));
    }

    [Fact]
    public void FileMaskPageSwallowsADoubleClickOnly()
    {
        CFileMaskPage* page = Module1.FileMaskPageConstruct(Module1.New<CFileMaskPage>());
        delegate*<CWnd*, tagMSG*, int> pre = (delegate*<CWnd*, tagMSG*, int>)page->vptr[Module1.VtPreTranslateMessage];
        tagMSG doubleClick = new tagMSG { message = 515 }, click = new tagMSG { message = 513 };
        // Message 515 is swallowed and 513 is passed on with 0.
        Assert.Equal(1, pre((CWnd*)page, &doubleClick));
        Assert.Equal(0, pre((CWnd*)page, &click));
    }

    [Fact]
    public void BoundControlsAnswerThroughTheirMembers()
    {
        CCreateNewPattern* d = Module1.CreateNewPatternConstruct(Module1.New<CCreateNewPattern>());
        Show(d, "check 2085 1\ntext 2064 abc\n");
        // The members at byte offsets 3616 and 1840 are bound to controls, so messages to their
        // handles answer with the scripted state: 1 for the checked box and 3 for the length of
        // abc.
        Assert.Equal(1, Module1.SendMessageW(((CWnd*)((byte*)d + 3616))->m_hWnd, 240u, 0u, 0));
        Assert.Equal(3, Module1.SendMessageW(((CWnd*)((byte*)d + 1840))->m_hWnd, 14u, 0u, 0));
    }

    [Fact]
    public void OkRefusesTextsOverFourFiveAndNineCharactersAndTakesThemWithin()
    {
        CCreateNewPattern* d = Module1.CreateNewPatternConstruct(Module1.New<CCreateNewPattern>());
        // Each over-long text prints its limit and blocks OK. After the texts are cut to 4, 5 and
        // 9 characters in turn, the fourth OK ends the dialog with 1.
        string printed = Show(d, "text 2064 abcde\ntext 2086 abcdef\ntext 2066 abcdefghij\nfocus 1\nkey 13\ntext 2064 abcd\nfocus 1\nkey 13\n" +
            "text 2086 abcde\nfocus 1\nkey 13\ntext 2066 abcdefghi\nfocus 1\nkey 13\n");
        Assert.Equal("Enter no more than 4 characters.\nEnter no more than 5 characters.\nEnter no more than 9 characters.\nEndDialog 1\n", printed);
        // The accepted 2066 text is stored at byte offset 12872.
        Assert.Equal("abcdefghi", Text((ATL.CStringW*)((byte*)d + 12872)));
    }

    [Fact]
    public void AnUnreadableActionIsSaidAndSkipped()
    {
        // An unknown verb and an unknown control id each print "cannot read" and are skipped, and
        // the script goes on to click 2.
        Assert.Equal("cannot read: jump 1\ncannot read: click 9999\nEndDialog 2\n", Start("CHelpDialog", "jump 1\nclick 9999\nclick 2\n"));
    }
}
