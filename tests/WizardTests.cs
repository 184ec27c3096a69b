/*
 * Drives the wizard with scripted actions through Start and checks the printed text. Some tests
 * split that text on "12323 ", so part 1 begins at the first such mark and part 2 at the second.
 */
using Xunit;
using static Support;

public class WizardTests
{
    /// <summary>
    /// Control 2040 listed as empty, enabled and visible: its presence in a part means the next
    /// page is showing, and its absence means the page was kept.
    /// </summary>
    const string OnFileMaskPage = "2040 \"\" enabled=1 visible=1";

    [Theory]
    [InlineData(2, "", "Choose at least one kind of Exchange mailbox.", "check 2057 1\n", "exchange: archived: signed in")]
    [InlineData(5, "text 2063 5e3a1c7d\ntext 2064 Sp-Secret-42\n", "Enter the SharePoint tenant ID.", "text 2062 contoso.onmicrosoft.com\n", "sharepoint: contoso.onmicrosoft.com/5e3a1c7d: signed in")]
    [InlineData(7, "text 2101 9b1c0d2e\ntext 2103 Od-Secret-7\n", "Enter the OneDrive storage to use.", "select 2098 0\n", "onedrive: 9b1c0d2e: signed in")]
    [InlineData(8, "", "Enter the Dropbox application key.", "text 2105 q8x2k5appkey\n", "dropbox: q8x2k5appkey: signed in")]
    public void NextChecksTheChosenSourceAndKeepsThePageUntilItPasses(int source, string given, string missing, string completed, string answer)
    {
        // The first click on 12324 comes before the missing field is filled, so it must be
        // refused; the second comes after the completed actions and must pass.
        string printed = Start(null, $"select 2053 {source}\n{given}click 12324\nshow\n{completed}click 12324\nshow\n");
        string[] parts = printed.Split(new[] { "12323 " }, System.StringSplitOptions.None);
        Assert.StartsWith(missing + "\n", printed);
        Assert.DoesNotContain(OnFileMaskPage, parts[1]);
        // The sign-in answer is the line right after the one holding "2105 " in part 1, so it is
        // looked for there rather than at the start of the part.
        Assert.StartsWith(answer + "\n", parts[1].Substring(parts[1].IndexOf('\n', parts[1].IndexOf("2105 ")) + 1));
        Assert.Contains(OnFileMaskPage, parts[2]);
    }

    [Fact]
    public void AWrongSecretIsRefusedByTheSignInServiceAndKeepsThePage()
    {
        string printed = Start(null, "select 2053 5\ntext 2062 contoso.onmicrosoft.com\ntext 2063 5e3a1c7d\ntext 2064 guess\nclick 12324\nshow\n");
        Assert.StartsWith("sharepoint: contoso.onmicrosoft.com/5e3a1c7d: wrong secret\n", printed);
        Assert.DoesNotContain(OnFileMaskPage, printed);
    }

    [Fact]
    public void DateCreatedChoiceShowsAfterOrBeforeAndSwitchesTheDeleteOptions()
    {
        string printed = Start(null, "click 12324\nselect 2053 0\nshow\nselect 2053 1\nshow\n");
        string[] shown = printed.Split(new[] { "12323 " }, System.StringSplitOptions.None);
        // Pairs each part with whether the after choice is expected: selecting 0 gives part 1 with
        // after=1, so 2054 is hidden, 2055 is shown and options 2043 to 2046 are disabled;
        // selecting 1 gives the reverse.
        foreach ((int part, int after) in new[] { (1, 1), (2, 0) })
        {
            Assert.Contains($"2054 \"\" enabled=1 visible={1 - after}", shown[part]);
            Assert.Contains($"2055 \"\" enabled=1 visible={after}", shown[part]);
            foreach (int option in new[] { 2043, 2044, 2045, 2046 }) Assert.Contains($"{option} \"\" enabled={1 - after} ", shown[part]);
        }
    }

    [Fact]
    public void LeavingTheFileMaskPageNeedsAWholeMaximumSizeOfNineCharactersAtMost()
    {
        string printed = Start(null, "click 12324\ncheck 2040 1\ntext 2040 12x\nclick 12325\ntext 2040 1234567890\nclick 12325\ntext 2040 120\nclick 12325\n");
        // "12x" fails the whole-number rule, "1234567890" has ten characters and fails the length
        // rule, and "120" passes, so only the third click on 12325 ends the dialog.
        Assert.Equal("Enter the maximum file size as a whole number of KB.\nEnter no more than 9 characters.\nEndDialog 12325\n", printed);
    }
}
