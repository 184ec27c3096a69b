// The start: theApp (CPAWizApp) and its InitInstance, which shows the wizard or, named by its class,
// one dialog.
using System;

internal unsafe partial class Module1
{
    internal static CPAWizApp* theApp;
    internal static CObject* defaultVisualManager;

    internal static int Main(string[] args)
    {
        // The application object is built and registered by WinAppConstruct before any window
        // exists. The same pointer is then handed to PAWizAppInitInstance, which ignores it.
        theApp = (CPAWizApp*)WinAppConstruct((CWinApp*)New<CPAWizApp>());
        // Only the first command-line argument is read, and any further ones are ignored. With no
        // argument, dialog is null and the wizard runs.
        return PAWizAppInitInstance(theApp, args.Length > 0 ? args[0] : null);
    }

    /// <summary>Shows the wizard (the source page, then the file-mask page), or the dialog named; FALSE ends the program after it.</summary>
    internal static int PAWizAppInitInstance(CPAWizApp* app, string dialog)
    {
        defaultVisualManager = SysazoVisualManagerCreateObject();
        // The shared focus handle is cleared before any dialog or sheet is created, so no window
        // starts out focused.
        focus = 0;
        if (dialog == null)
        {
            CPropertySheet* sheet = New<CPropertySheet>();
            // Pages are shown in the order they are added: the object-selection page comes first
            // and the file-mask page second.
            PropertySheetAddPage(sheet, (CPropertyPage*)ObjectSelectionPageConstruct(New<CObjectSelectionPage>()));
            PropertySheetAddPage(sheet, (CPropertyPage*)FileMaskPageConstruct(New<CFileMaskPage>()));
            // The sheet's DoModal result is dropped, so the wizard path returns 0 whether it was
            // finished or cancelled.
            PropertySheetDoModal(sheet);
            return 0;
        }
        // The name must match a case exactly, because a C# string switch compares ordinally. For
        // example, "caddpattern" matches no case and gives null.
        CWnd* d = dialog switch
        {
            "CAddExchange" => (CWnd*)AddExchangeConstruct(New<CAddExchange>()),
            "CAddPattern" => (CWnd*)AddPatternConstruct(New<CAddPattern>()),
            "CBrowseUNCPath" => (CWnd*)BrowseUNCPathConstruct(New<CBrowseUNCPath>()),
            "CCreateNewPattern" => (CWnd*)CreateNewPatternConstruct(New<CCreateNewPattern>()),
            "CCreateTag" => (CWnd*)CreateTagConstruct(New<CCreateTag>()),
            "CCreateTemplate" => (CWnd*)CreateTemplateConstruct(New<CCreateTemplate>()),
            "CDeleteTemplates" => (CWnd*)DeleteTemplatesConstruct(New<CDeleteTemplates>()),
            "CDlgAddFolder" => (CWnd*)DlgAddFolderConstruct(New<CDlgAddFolder>()),
            "CDlgSchedule" => (CWnd*)DlgScheduleConstruct(New<CDlgSchedule>()),
            "CDlgScheduleMonthly" => (CWnd*)DlgScheduleMonthlyConstruct(New<CDlgScheduleMonthly>()),
            "CDialogDropboxHelp" => (CWnd*)DialogDropboxHelpConstruct(New<CDialogDropboxHelp>()),
            "CFSHelpDialog" => (CWnd*)FSHelpDialogConstruct(New<CFSHelpDialog>()),
            "CHelpDialog" => (CWnd*)HelpDialogConstruct(New<CHelpDialog>()),
            "CImportFromExistingDataset" => (CWnd*)ImportFromExistingDatasetConstruct(New<CImportFromExistingDataset>()),
            "CImportFromTemplate" => (CWnd*)ImportFromTemplateConstruct(New<CImportFromTemplate>()),
            "CProfileInfo" => (CWnd*)ProfileInfoConstruct(New<CProfileInfo>()),
            "CSysazoMessageBox" => (CWnd*)SysazoMessageBoxConstruct(New<CSysazoMessageBox>()),
            "CDistributedClassifier" => (CWnd*)DistributedClassifierConstruct(New<CDistributedClassifier>()),
            _ => null,
        };
        // An unknown name prints a message and gives exit code 1, and no window is created.
        if (d == null)
        {
            Console.WriteLine("No dialog is named " + dialog + ".");
            return 1;
        }
        // As with the wizard, the dialog's result is discarded and 0 is returned.
        DialogDoModal(d);
        return 0;
    }
}
