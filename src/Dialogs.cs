// The program's dialogs: their templates (the control ids each resource holds, with a combo box's
// items after "="), their constructors (template id and table of virtuals) and their message maps.
using System.Collections.Generic;

internal unsafe partial class Module1
{
    /// <summary>
    /// Keyed by the template id that each constructor below passes to DialogConstruct. Ids 1 and 2
    /// are the standard OK and Cancel buttons, so the entries without them (110, 111, 120, 121) are
    /// the two schedule child pages and the two property pages. Several ids recur in the checks:
    /// 2001 to 2003 in 101 are the fields AddExchangeValidate requires, and 2028 in 110, and 2029
    /// with 2031 to 2037 in 111, are what the daily and weekly checks read. In 120, 2053 lists nine
    /// source kinds in combo order; in 121 it offers the two date choices.
    /// </summary>
    internal static readonly Dictionary<int, string> Templates = new Dictionary<int, string>
    {
        [100] = "1;2",
        [101] = "1;2;2001;2002;2003",
        [102] = "1;2;2036;2043;2044;2053",
        [103] = "1;2",
        [104] = "1;2;2043;2044;2045;2053;2064;2066;2068;2069;2070;2071;2072;2074;2085;2086;2094;2095",
        [105] = "1;2;2043;2055;2068;2069",
        [106] = "1;2;2043;2055;2068;2069",
        [107] = "1;2;2043;2055",
        [108] = "1;2;2005;2029;2030;2031;2052;2079",
        [109] = "1;2;2021;2022;2023;2024",
        [110] = "2028",
        [111] = "2029;2031;2032;2033;2034;2035;2036;2037",
        [112] = "1;2;2026;2027",
        [113] = "1;2",
        [114] = "1;2",
        [115] = "1;2",
        [116] = "1;2;2044;2045;2053;2054;2056",
        [117] = "1;2;2043;2044;2053;2062",
        [118] = "1;2",
        [119] = "1;2;2039;2040;2041;2042;2055;2083",
        [120] = "2043;2045;2046;2053=Folders|Network shares|Exchange Online mailboxes|Exchange Server mailboxes|Files from a list|SharePoint Online|SharePoint Server|OneDrive|Dropbox;" +
            "2054;2055;2057;2058;2059;2060;2062;2063;2064;2065;2066;2098=OneDrive for Business|SharePoint document libraries;2101;2103;2105",
        [121] = "2040;2043;2044;2045;2046;2053=Created after|Created before;2054;2055;2066;2068;2069",
    };

    internal static T* New<T>() where T : unmanaged => (T*)@new((uint)sizeof(T));

    /// <summary>
    /// Each constructor hands DialogConstruct the object, its template id and a table from Vtable.
    /// Judging by the handler types, Vtable's positional slots run message map, DoDataExchange,
    /// OnInitDialog, PreTranslateMessage, OnOK, and onWizardNext and onKillActive are passed by
    /// name. A null fills a slot for which this class supplies no handler; the message box supplies
    /// only its message map.
    /// </summary>
    internal static CSysazoMessageBox* SysazoMessageBoxConstruct(CSysazoMessageBox* dialog) =>
        (CSysazoMessageBox*)DialogConstruct((CWnd*)dialog, 100, Vtable((delegate*<CSysazoMessageBox*, AFX_MSGMAP*>)&SysazoMessageBoxGetMessageMap, null));
    /// <summary>
    /// Fills DoDataExchange and PreTranslateMessage and leaves OnInitDialog null. The OK click is
    /// routed through the message map entry below, not through an OnOK slot.
    /// </summary>
    internal static CAddExchange* AddExchangeConstruct(CAddExchange* dialog) =>
        (CAddExchange*)DialogConstruct((CWnd*)dialog, 101, Vtable((delegate*<CAddExchange*, AFX_MSGMAP*>)&AddExchangeGetMessageMap, (delegate*<CAddExchange*, CDataExchange*, void>)&AddExchangeDoDataExchange, null, (delegate*<CAddExchange*, tagMSG*, int>)&AddExchangePreTranslateMessage));
    internal static CAddPattern* AddPatternConstruct(CAddPattern* dialog) =>
        (CAddPattern*)DialogConstruct((CWnd*)dialog, 102, Vtable((delegate*<CAddPattern*, AFX_MSGMAP*>)&AddPatternGetMessageMap, (delegate*<CAddPattern*, CDataExchange*, void>)&AddPatternDoDataExchange, null, (delegate*<CAddPattern*, tagMSG*, int>)&AddPatternPreTranslateMessage));
    internal static CBrowseUNCPath* BrowseUNCPathConstruct(CBrowseUNCPath* dialog) =>
        (CBrowseUNCPath*)DialogConstruct((CWnd*)dialog, 103, Vtable((delegate*<CBrowseUNCPath*, AFX_MSGMAP*>)&BrowseUNCPathGetMessageMap, (delegate*<CBrowseUNCPath*, CDataExchange*, void>)&BrowseUNCPathDoDataExchange, null, (delegate*<CBrowseUNCPath*, tagMSG*, int>)&BrowseUNCPathPreTranslateMessage));
    /// <summary>
    /// Template 104 holds buttons 2085 and 2094, which the message map sends to separate click
    /// handlers, along with a timer handler.
    /// </summary>
    internal static CCreateNewPattern* CreateNewPatternConstruct(CCreateNewPattern* dialog) =>
        (CCreateNewPattern*)DialogConstruct((CWnd*)dialog, 104, Vtable((delegate*<CCreateNewPattern*, AFX_MSGMAP*>)&CreateNewPatternGetMessageMap, (delegate*<CCreateNewPattern*, CDataExchange*, void>)&CreateNewPatternDoDataExchange, null, (delegate*<CCreateNewPattern*, tagMSG*, int>)&CreateNewPatternPreTranslateMessage));
    internal static CCreateTag* CreateTagConstruct(CCreateTag* dialog) =>
        (CCreateTag*)DialogConstruct((CWnd*)dialog, 105, Vtable((delegate*<CCreateTag*, AFX_MSGMAP*>)&CreateTagGetMessageMap, (delegate*<CCreateTag*, CDataExchange*, void>)&CreateTagDoDataExchange, null, (delegate*<CCreateTag*, tagMSG*, int>)&CreateTagPreTranslateMessage));
    internal static CCreateTemplate* CreateTemplateConstruct(CCreateTemplate* dialog) =>
        (CCreateTemplate*)DialogConstruct((CWnd*)dialog, 106, Vtable((delegate*<CCreateTemplate*, AFX_MSGMAP*>)&CreateTemplateGetMessageMap, (delegate*<CCreateTemplate*, CDataExchange*, void>)&CreateTemplateDoDataExchange, null, (delegate*<CCreateTemplate*, tagMSG*, int>)&CreateTemplatePreTranslateMessage));
    internal static CDeleteTemplates* DeleteTemplatesConstruct(CDeleteTemplates* dialog) =>
        (CDeleteTemplates*)DialogConstruct((CWnd*)dialog, 107, Vtable((delegate*<CDeleteTemplates*, AFX_MSGMAP*>)&DeleteTemplatesGetMessageMap, (delegate*<CDeleteTemplates*, CDataExchange*, void>)&DeleteTemplatesDoDataExchange, null, (delegate*<CDeleteTemplates*, tagMSG*, int>)&DeleteTemplatesPreTranslateMessage));
    /// <summary>
    /// The only constructor here that fills both OnInitDialog and PreTranslateMessage.
    /// DlgAddFolderOnInitDialog runs the BCG base first and then fills the combo box.
    /// </summary>
    internal static CDlgAddFolder* DlgAddFolderConstruct(CDlgAddFolder* dialog) =>
        (CDlgAddFolder*)DialogConstruct((CWnd*)dialog, 108, Vtable((delegate*<CDlgAddFolder*, AFX_MSGMAP*>)&DlgAddFolderGetMessageMap, (delegate*<CDlgAddFolder*, CDataExchange*, void>)&DlgAddFolderDoDataExchange, (delegate*<CDlgAddFolder*, int>)&DlgAddFolderOnInitDialog, (delegate*<CDlgAddFolder*, tagMSG*, int>)&DlgAddFolderPreTranslateMessage));
    /// <summary>
    /// Passes five slots, with DlgScheduleOnOK in the fifth and PreTranslateMessage null. Its
    /// OnInitDialog creates the pages for templates 110 and 111 as children and stores them at
    /// offsets 492 and 496, inside the 772 bytes CDlgSchedule is given.
    /// </summary>
    internal static CDlgSchedule* DlgScheduleConstruct(CDlgSchedule* dialog) =>
        (CDlgSchedule*)DialogConstruct((CWnd*)dialog, 109, Vtable((delegate*<CDlgSchedule*, AFX_MSGMAP*>)&DlgScheduleGetMessageMap, (delegate*<CDlgSchedule*, CDataExchange*, void>)&DlgScheduleDoDataExchange, (delegate*<CDlgSchedule*, int>)&DlgScheduleOnInitDialog, null, (delegate*<CDlgSchedule*, void>)&DlgScheduleOnOK));
    /// <summary>
    /// Passes no table at all, so the daily page has no message map or data exchange of its own.
    /// Its one field, 2028, is read directly by DlgScheduleDailyValidate.
    /// </summary>
    internal static CDlgScheduleDaily* DlgScheduleDailyConstruct(CDlgScheduleDaily* dialog) => (CDlgScheduleDaily*)DialogConstruct((CWnd*)dialog, 110, null);
    /// <summary>
    /// Unlike the daily page, the weekly page has a message map, data exchange and OnInitDialog,
    /// though its map is empty. The checks on 2029 and the seven day boxes are in
    /// DlgScheduleWeeklyValidate.
    /// </summary>
    internal static CDlgScheduleWeekly* DlgScheduleWeeklyConstruct(CDlgScheduleWeekly* dialog) =>
        (CDlgScheduleWeekly*)DialogConstruct((CWnd*)dialog, 111, Vtable((delegate*<CDlgScheduleWeekly*, AFX_MSGMAP*>)&DlgScheduleWeeklyGetMessageMap, (delegate*<CDlgScheduleWeekly*, CDataExchange*, void>)&DlgScheduleWeeklyDoDataExchange, (delegate*<CDlgScheduleWeekly*, int>)&DlgScheduleWeeklyOnInitDialog));
    /// <summary>
    /// Template 112 carries OK and Cancel, and DlgScheduleOnInitDialog creates only the daily and
    /// weekly pages, so the monthly dialog is not one of the schedule dialog's children.
    /// </summary>
    internal static CDlgScheduleMonthly* DlgScheduleMonthlyConstruct(CDlgScheduleMonthly* dialog) =>
        (CDlgScheduleMonthly*)DialogConstruct((CWnd*)dialog, 112, Vtable((delegate*<CDlgScheduleMonthly*, AFX_MSGMAP*>)&DlgScheduleMonthlyGetMessageMap, (delegate*<CDlgScheduleMonthly*, CDataExchange*, void>)&DlgScheduleMonthlyDoDataExchange));
    /// <summary>
    /// The three help dialogs (113 to 115) differ in which slots they fill: the Dropbox and
    /// file-system ones add OnInitDialog. All three answer WM_SIZE through their message maps.
    /// </summary>
    internal static CDialogDropboxHelp* DialogDropboxHelpConstruct(CDialogDropboxHelp* dialog) =>
        (CDialogDropboxHelp*)DialogConstruct((CWnd*)dialog, 113, Vtable((delegate*<CDialogDropboxHelp*, AFX_MSGMAP*>)&DialogDropboxHelpGetMessageMap, (delegate*<CDialogDropboxHelp*, CDataExchange*, void>)&DialogDropboxHelpDoDataExchange, (delegate*<CDialogDropboxHelp*, int>)&DialogDropboxHelpOnInitDialog));
    internal static CFSHelpDialog* FSHelpDialogConstruct(CFSHelpDialog* dialog) =>
        (CFSHelpDialog*)DialogConstruct((CWnd*)dialog, 114, Vtable((delegate*<CFSHelpDialog*, AFX_MSGMAP*>)&FSHelpDialogGetMessageMap, (delegate*<CFSHelpDialog*, CDataExchange*, void>)&FSHelpDialogDoDataExchange, (delegate*<CFSHelpDialog*, int>)&FSHelpDialogOnInitDialog));
    internal static CHelpDialog* HelpDialogConstruct(CHelpDialog* dialog) =>
        (CHelpDialog*)DialogConstruct((CWnd*)dialog, 115, Vtable((delegate*<CHelpDialog*, AFX_MSGMAP*>)&HelpDialogGetMessageMap, (delegate*<CHelpDialog*, CDataExchange*, void>)&HelpDialogDoDataExchange));
    internal static CImportFromExistingDataset* ImportFromExistingDatasetConstruct(CImportFromExistingDataset* dialog) =>
        (CImportFromExistingDataset*)DialogConstruct((CWnd*)dialog, 116, Vtable((delegate*<CImportFromExistingDataset*, AFX_MSGMAP*>)&ImportFromExistingDatasetGetMessageMap, (delegate*<CImportFromExistingDataset*, CDataExchange*, void>)&ImportFromExistingDatasetDoDataExchange, null, (delegate*<CImportFromExistingDataset*, tagMSG*, int>)&ImportFromExistingDatasetPreTranslateMessage));
    internal static CImportFromTemplate* ImportFromTemplateConstruct(CImportFromTemplate* dialog) =>
        (CImportFromTemplate*)DialogConstruct((CWnd*)dialog, 117, Vtable((delegate*<CImportFromTemplate*, AFX_MSGMAP*>)&ImportFromTemplateGetMessageMap, (delegate*<CImportFromTemplate*, CDataExchange*, void>)&ImportFromTemplateDoDataExchange, null, (delegate*<CImportFromTemplate*, tagMSG*, int>)&ImportFromTemplatePreTranslateMessage));
    internal static CProfileInfo* ProfileInfoConstruct(CProfileInfo* dialog) =>
        (CProfileInfo*)DialogConstruct((CWnd*)dialog, 118, Vtable((delegate*<CProfileInfo*, AFX_MSGMAP*>)&ProfileInfoGetMessageMap, (delegate*<CProfileInfo*, CDataExchange*, void>)&ProfileInfoDoDataExchange));
    internal static CDistributedClassifier* DistributedClassifierConstruct(CDistributedClassifier* dialog) =>
        (CDistributedClassifier*)DialogConstruct((CWnd*)dialog, 119, Vtable((delegate*<CDistributedClassifier*, AFX_MSGMAP*>)&DistributedClassifierGetMessageMap, (delegate*<CDistributedClassifier*, CDataExchange*, void>)&DistributedClassifierDoDataExchange));
    /// <summary>
    /// The wizard's Next comes through the named onWizardNext slot. ObjectSelectionPageOnWizardNext
    /// starts NextWizardThread and returns 0 at once, which under the MFC convention lets the sheet
    /// move on. If the worker's check then fails, SourceChecked makes this page active again.
    /// </summary>
    internal static CObjectSelectionPage* ObjectSelectionPageConstruct(CObjectSelectionPage* page) =>
        (CObjectSelectionPage*)DialogConstruct((CWnd*)page, 120, Vtable((delegate*<CObjectSelectionPage*, AFX_MSGMAP*>)&ObjectSelectionPageGetMessageMap, (delegate*<CObjectSelectionPage*, CDataExchange*, void>)&ObjectSelectionPageDoDataExchange, onWizardNext: (delegate*<CObjectSelectionPage*, int>)&ObjectSelectionPageOnWizardNext));
    /// <summary>
    /// The only constructor that fills onKillActive, which MFC calls when the page is about to be
    /// left. FileMaskPageValidate separately reads m_ckMaxFileSizeKB's check state and text.
    /// </summary>
    internal static CFileMaskPage* FileMaskPageConstruct(CFileMaskPage* page) =>
        (CFileMaskPage*)DialogConstruct((CWnd*)page, 121, Vtable((delegate*<CFileMaskPage*, AFX_MSGMAP*>)&FileMaskPageGetMessageMap, (delegate*<CFileMaskPage*, CDataExchange*, void>)&FileMaskPageDoDataExchange, null, (delegate*<CFileMaskPage*, tagMSG*, int>)&FileMaskPagePreTranslateMessage, onKillActive: (delegate*<CFileMaskPage*, int>)&FileMaskPageOnKillActive));

    /// <summary>
    /// The check combo box is a control, not a dialog, so it gets no template and no
    /// DialogConstruct call; only the table pointer is written, through a CWnd view because vptr
    /// sits at offset 0. Its map answers WM_GETTEXT and WM_GETTEXTLENGTH (13 and 14).
    /// CheckComboBoxRecalcText keeps the joined text at offset 1352, with a flag at 1356.
    /// </summary>
    internal static CCheckComboBox* CheckComboBoxConstruct(CCheckComboBox* comboBox)
    {
        ((CWnd*)comboBox)->vptr = Vtable((delegate*<CCheckComboBox*, AFX_MSGMAP*>)&CheckComboBoxGetMessageMap, null);
        return comboBox;
    }

    // Message maps. Signatures: 1 command, 2 WM_TIMER, 3 WM_SIZE, 4 WM_CTLCOLOR, 5 LRESULT(WPARAM, LPARAM).
    internal static AFX_MSGMAP* SysazoMessageBoxGetThisMessageMap() => MessageMap(nameof(SysazoMessageBoxGetThisMessageMap));
    /// <summary>
    /// E takes the message, notification code, control id, signature kind and handler. 273 is
    /// WM_COMMAND and code 0 is BN_CLICKED, so this entry sends a click on id 1, the OK button of
    /// template 101, to AddExchangeOnBnClickedOk.
    /// </summary>
    internal static AFX_MSGMAP* AddExchangeGetThisMessageMap() => MessageMap(nameof(AddExchangeGetThisMessageMap), E(273, 0, 1, 1, (delegate*<CAddExchange*, void>)&AddExchangeOnBnClickedOk));
    internal static AFX_MSGMAP* AddPatternGetThisMessageMap() => MessageMap(nameof(AddPatternGetThisMessageMap));
    internal static AFX_MSGMAP* BrowseUNCPathGetThisMessageMap() => MessageMap(nameof(BrowseUNCPathGetThisMessageMap));
    /// <summary>
    /// 275 is WM_TIMER with signature 2, so the handler receives the timer id as its uint; the code
    /// and control id are both 0.
    /// </summary>
    internal static AFX_MSGMAP* CreateNewPatternGetThisMessageMap() => MessageMap(nameof(CreateNewPatternGetThisMessageMap), E(273, 0, 2085, 1, (delegate*<CCreateNewPattern*, void>)&CreateNewPatternOnBnClicked2085), E(273, 0, 2094, 1, (delegate*<CCreateNewPattern*, void>)&CreateNewPatternOnBnClicked2094),
        E(275, 0, 0, 2, (delegate*<CCreateNewPattern*, uint, void>)&CreateNewPatternOnTimer));
    internal static AFX_MSGMAP* CreateTagGetThisMessageMap() => MessageMap(nameof(CreateTagGetThisMessageMap));
    internal static AFX_MSGMAP* DlgScheduleWeeklyGetThisMessageMap() => MessageMap(nameof(DlgScheduleWeeklyGetThisMessageMap));
    /// <summary>
    /// Code 1 is CBN_SELCHANGE: choosing Created after or Created before in combo 2053 calls
    /// FileMaskPageOnSelChangeDateCreated.
    /// </summary>
    internal static AFX_MSGMAP* FileMaskPageGetThisMessageMap() => MessageMap(nameof(FileMaskPageGetThisMessageMap), E(273, 1, 2053, 1, (delegate*<CFileMaskPage*, void>)&FileMaskPageOnSelChangeDateCreated));
    /// <summary>
    /// Message 5 is WM_SIZE; signature 3 passes the size type, then the new width and height.
    /// </summary>
    internal static AFX_MSGMAP* FSHelpDialogGetThisMessageMap() => MessageMap(nameof(FSHelpDialogGetThisMessageMap), E(5, 0, 0, 3, (delegate*<CFSHelpDialog*, uint, int, int, void>)&FSHelpDialogOnSize));
    internal static AFX_MSGMAP* HelpDialogGetThisMessageMap() => MessageMap(nameof(HelpDialogGetThisMessageMap), E(5, 0, 0, 3, (delegate*<CHelpDialog*, uint, int, int, void>)&HelpDialogOnSize));
    /// <summary>
    /// The All and None buttons, 2044 and 2045 in template 116, match m_btnAll and m_btnNone in its
    /// layout.
    /// </summary>
    internal static AFX_MSGMAP* ImportFromExistingDatasetGetThisMessageMap() => MessageMap(nameof(ImportFromExistingDatasetGetThisMessageMap), E(273, 0, 2044, 1, (delegate*<CImportFromExistingDataset*, void>)&ImportFromExistingDatasetOnBnClickedAll), E(273, 0, 2045, 1, (delegate*<CImportFromExistingDataset*, void>)&ImportFromExistingDatasetOnBnClickedNone));
    internal static AFX_MSGMAP* ImportFromTemplateGetThisMessageMap() => MessageMap(nameof(ImportFromTemplateGetThisMessageMap));
    internal static AFX_MSGMAP* ObjectSelectionPageGetThisMessageMap() => MessageMap(nameof(ObjectSelectionPageGetThisMessageMap));
    internal static AFX_MSGMAP* ProfileInfoGetThisMessageMap() => MessageMap(nameof(ProfileInfoGetThisMessageMap));
    internal static AFX_MSGMAP* CreateTemplateGetThisMessageMap() => MessageMap(nameof(CreateTemplateGetThisMessageMap));
    /// <summary>
    /// Signature 5 hands the raw WPARAM and LPARAM to the handler and returns its int as the
    /// message result.
    /// </summary>
    internal static AFX_MSGMAP* CheckComboBoxGetThisMessageMap() => MessageMap(nameof(CheckComboBoxGetThisMessageMap),
        E(13, 0, 0, 5, (delegate*<CCheckComboBox*, uint, int, int>)&CheckComboBoxOnGetText), E(14, 0, 0, 5, (delegate*<CCheckComboBox*, uint, int, int>)&CheckComboBoxOnGetTextLength));
    internal static AFX_MSGMAP* DeleteTemplatesGetThisMessageMap() => MessageMap(nameof(DeleteTemplatesGetThisMessageMap));
    internal static AFX_MSGMAP* DialogDropboxHelpGetThisMessageMap() => MessageMap(nameof(DialogDropboxHelpGetThisMessageMap), E(5, 0, 0, 3, (delegate*<CDialogDropboxHelp*, uint, int, int, void>)&DialogDropboxHelpOnSize));
    internal static AFX_MSGMAP* DistributedClassifierGetThisMessageMap() => MessageMap(nameof(DistributedClassifierGetThisMessageMap),
        E(273, 0, 2039, 1, (delegate*<CDistributedClassifier*, void>)&DistributedClassifierOnFirstOption), E(273, 0, 2040, 1, (delegate*<CDistributedClassifier*, void>)&DistributedClassifierOnSecondOption),
        E(273, 0, 2041, 1, (delegate*<CDistributedClassifier*, void>)&DistributedClassifierOnThirdOption));
    /// <summary>
    /// Code 1 on combo 2005 is a selection change and code 0 on 2031 is a click; both ids are in
    /// template 108.
    /// </summary>
    internal static AFX_MSGMAP* DlgAddFolderGetThisMessageMap() => MessageMap(nameof(DlgAddFolderGetThisMessageMap),
        E(273, 1, 2005, 1, (delegate*<CDlgAddFolder*, void>)&DlgAddFolderOnSelChangeCombo), E(273, 0, 2031, 1, (delegate*<CDlgAddFolder*, void>)&DlgAddFolderOnCheckClicked));
    /// <summary>
    /// Clicks on 2021 and 2022 in template 109 go to DlgScheduleOnDaily and DlgScheduleOnWeekly.
    /// Message 25 is WM_CTLCOLOR, whose handler returns the brush to paint with.
    /// </summary>
    internal static AFX_MSGMAP* DlgScheduleGetThisMessageMap() => MessageMap(nameof(DlgScheduleGetThisMessageMap), E(5, 0, 0, 3, (delegate*<CDlgSchedule*, uint, int, int, void>)&DlgScheduleOnSize),
        E(273, 0, 2021, 1, (delegate*<CDlgSchedule*, void>)&DlgScheduleOnDaily), E(273, 0, 2022, 1, (delegate*<CDlgSchedule*, void>)&DlgScheduleOnWeekly),
        E(25, 0, 0, 4, (delegate*<CDlgSchedule*, CDC*, CWnd*, uint, HBRUSH__*>)&DlgScheduleOnCtlColor));
    internal static AFX_MSGMAP* DlgScheduleMonthlyGetThisMessageMap() => MessageMap(nameof(DlgScheduleMonthlyGetThisMessageMap));
}
