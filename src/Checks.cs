// The program's own members that the sources call and do not hold: the checks behind OK and Next,
// the schedule pages' checks and summaries, the source validations, and the classes' missing pieces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal unsafe partial class Module1
{
    internal static CCheckComboBox* activeCheckComboBox;
    static readonly string[] weekDays = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames;

    static string WindowText(CWnd* w)
    {
        CStringW text = default;
        WndGetWindowText(w, &text);
        string s = Str(&text);
        StringDestroy(&text);
        return s.Trim();
    }

    static void Message(string text)
    {
        fixed (char* m = text) AfxMessageBox(m);
    }

    static bool IsWholeNumber(string s, int min, int max) => int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out int n) && n >= min && n <= max;

    /// <summary>OK closes CAddExchange only when the server name (2001), user name (2002) and password (2003) are given.</summary>
    internal static bool AddExchangeValidate(CAddExchange* dialog)
    {
        string[] names = { "server name", "user name", "password" };
        for (int i = 0; i < names.Length; i++)
            if (WindowText(WndGetDlgItem((CWnd*)dialog, 2001 + i)).Length == 0)
            {
                Message("Enter the " + names[i] + ".");
                return false;
            }
        return true;
    }

    /// <summary>When the maximum-size box (2040) is checked, its text must be a whole number of KB.</summary>
    internal static int FileMaskPageValidate(CFileMaskPage* page)
    {
        if (SendMessageW(page->m_ckMaxFileSizeKB.m_hWnd, 240u, 0u, 0) == 1 && !IsWholeNumber(WindowText(&page->m_ckMaxFileSizeKB), 1, int.MaxValue))
        {
            Message("Enter the maximum file size as a whole number of KB.");
            return 0;
        }
        return 1;
    }

    /// <summary>While the mouse is over the link its caption is drawn again in the hover colour, blue.</summary>
    internal static void CustomURLLinkButtonDrawHover(CCustomURLLinkButton* button, CDC* pDC)
    {
        CStringW text = default;
        WndGetWindowText((CWnd*)button, &text);
        DCSetTextColor(pDC, 0xFF0000u);
        DCTextOut(pDC, 0, 0, &text);
        StringDestroy(&text);
    }

    /// <summary>CIniSection destructor: each key's strings and the key, the key list, then the name.</summary>
    internal static void IniSectionDestruct(CIniFile.CIniSection* section)
    {
        for (CList_CIniKey.CNode* n = section->m_keys.m_pNodeHead; n != null; n = n->pNext)
        {
            CIniFile.CIniSection.CIniKey* key = (CIniFile.CIniSection.CIniKey*)n->data;
            StringDestroy(&key->m_strKey);
            StringDestroy(&key->m_strValue);
            delete(key);
        }
        IniKeyListRemoveAll(&section->m_keys);
        StringDestroy(&section->m_strName);
    }

    /// <summary>ST_AgentServerInfo destructor: the six strings around the int at 16.</summary>
    internal static void AgentServerInfoDestroy(CDistributedClassifier.ST_AgentServerInfo* info)
    {
        foreach (int offset in new[] { 0, 4, 8, 12, 20, 24 }) StringDestroy((CStringW*)((byte*)info + offset));
    }

    /// <summary>Rebuilds the text at 1352 from the checked items, joined by ", ", when the flag at 1356 is 0.</summary>
    internal static void CheckComboBoxRecalcText(CCheckComboBox* comboBox)
    {
        if (*(int*)((byte*)comboBox + 1356) != 0) return;
        HWND__* h = *(HWND__**)((byte*)comboBox + 32);
        List<string> items = new List<string>();
        CStringW item = default;
        for (int i = 0, n = SendMessageW(h, 326u, 0u, 0); i < n; i++)
            if (SendMessageW(h, 336u, (uint)i, 0) != 0)
            {
                ComboBoxGetLBText((CComboBox*)comboBox, i, &item);
                items.Add(Str(&item));
            }
        StringDestroy(&item);
        SetStr((CStringW*)((byte*)comboBox + 1352), string.Join(", ", items));
        *(int*)((byte*)comboBox + 1356) = 1;
    }

    /// <summary>The daily page: days between updates (2028), 1 to 365.</summary>
    internal static int DlgScheduleDailyValidate(CDlgScheduleDaily* page, CStringW* rstrValidationMsg)
    {
        if (IsWholeNumber(WindowText(WndGetDlgItem((CWnd*)page, 2028)), 1, 365)) return 1;
        SetStr(rstrValidationMsg, "Enter the days between updates as a whole number from 1 to 365.");
        return 0;
    }

    /// <summary>The weekly page: weeks between updates (2029), 1 to 52, and at least one day (2031 Sunday to 2037 Saturday).</summary>
    internal static int DlgScheduleWeeklyValidate(CDlgScheduleWeekly* page, CStringW* rstrValidationMsg)
    {
        if (!IsWholeNumber(WindowText(WndGetDlgItem((CWnd*)page, 2029)), 1, 52))
            SetStr(rstrValidationMsg, "Enter the weeks between updates as a whole number from 1 to 52.");
        else if (!Enumerable.Range(2031, 7).Any(id => SendMessageW(WndGetDlgItem((CWnd*)page, id)->m_hWnd, 240u, 0u, 0) == 1))
            SetStr(rstrValidationMsg, "Choose at least one day of the week.");
        else
            return 1;
        return 0;
    }

    static string ScheduleTime(CDBUpdateInfo* info) => DateTime.FromOADate(info->m_dtTime.m_dt).ToString("HH:mm", CultureInfo.InvariantCulture);

    internal static void DBUpdateInfoGetDailySummary(CDBUpdateInfo* info, CStringW* rstrScheduleSummary) =>
        SetStr(rstrScheduleSummary, $"Every {info->m_nEvery} day(s) at {ScheduleTime(info)}");

    /// <summary>m_nDays holds the days as bits, Sunday first.</summary>
    internal static void DBUpdateInfoGetWeeklySummary(CDBUpdateInfo* info, CStringW* rstrScheduleSummary) =>
        SetStr(rstrScheduleSummary, $"Every {info->m_nEvery} week(s) on {string.Join(", ", Enumerable.Range(0, 7).Where(d => (info->m_nDays >> d & 1) != 0).Select(d => weekDays[d]))} at {ScheduleTime(info)}");

    /// <summary>m_nDays holds the day of the month.</summary>
    internal static void DBUpdateInfoGetMonthlySummary(CDBUpdateInfo* info, CStringW* rstrScheduleSummary) =>
        SetStr(rstrScheduleSummary, $"Day {info->m_nDays} of every {(info->m_nEvery > 1 ? info->m_nEvery + " months" : "month")} at {ScheduleTime(info)}");

    /// <summary>Next on the source page checks the chosen source on a worker thread (NextWizardThread).</summary>
    internal static int ObjectSelectionPageOnWizardNext(CObjectSelectionPage* page)
    {
        AfxBeginThread(&NextWizardThread, page);
        return 0;
    }

    /// <summary>Shows what failed or what the sign-in service answered; a failure keeps the page.</summary>
    static void SourceChecked(CObjectSelectionPage* page, bool passed, string message)
    {
        Message(message);
        if (!passed) PropertySheetSetActivePage((CPropertySheet*)WndFromHandle(GetParent(page->m_hWnd)), (CPropertyPage*)page);
    }

    /// <summary>Asks the sign-in service once the required values are there; the first missing one is named.</summary>
    static void SignInSource(CObjectSelectionPage* page, string service, string account, string secret, params (string Name, string Value)[] required)
    {
        (string Name, string Value) missing = required.FirstOrDefault(r => r.Value.Length == 0);
        if (missing.Name != null) SourceChecked(page, false, "Enter the " + missing.Name + ".");
        else SourceChecked(page, SignInServiceAsk(service, account, secret, out string answer), answer);
    }

    /// <summary>Exchange: at least one kind of mailbox; the service says for each whether it reaches it.</summary>
    internal static void ExchangeValidationMailboxesThread(void* lp)
    {
        CObjectSelectionPage* page = (CObjectSelectionPage*)lp;
        string[] kinds = { "archived", "resource", "members-only", "temporary" };
        HWND__*[] boxes = { page->m_ckExchangeArchivedMailboxes.m_hWnd, page->m_ckExchangeResourceMailboxes.m_hWnd, page->m_ckExchangeMembersOnlyMailboxes.m_hWnd, page->m_ckExchangeTemporaryMailboxes.m_hWnd };
        List<string> chosen = kinds.Where((k, i) => SendMessageW(boxes[i], 240u, 0u, 0) == 1).ToList();
        if (chosen.Count == 0)
        {
            SourceChecked(page, false, "Choose at least one kind of Exchange mailbox.");
            return;
        }
        List<string> answers = new List<string>();
        bool passed = true;
        foreach (string kind in chosen)
        {
            passed &= SignInServiceAsk("exchange", kind, "", out string answer);
            answers.Add(answer);
        }
        SourceChecked(page, passed, string.Join(Environment.NewLine, answers));
    }

    /// <summary>SharePoint: tenant (2062), client (2063), and a client secret (2064) or certificate (2065).</summary>
    internal static void SharePointValidationThread(void* lp)
    {
        CObjectSelectionPage* page = (CObjectSelectionPage*)lp;
        string tenant = WindowText(&page->m_edSP_TenantId), client = WindowText(&page->m_edSP_ClientId), secret = WindowText(&page->m_edSP_ClientSecret), certificate = WindowText(&page->m_edSP_ClientCertificate);
        SignInSource(page, "sharepoint", tenant + "/" + client, secret.Length > 0 ? secret : "certificate:" + certificate,
            ("SharePoint tenant ID", tenant), ("SharePoint client ID", client), ("SharePoint client secret or certificate", secret + certificate));
    }

    /// <summary>OneDrive: client (2101), secret (2103) and the storage to use (2098).</summary>
    internal static void OneDriveValidationThread(void* lp)
    {
        CObjectSelectionPage* page = (CObjectSelectionPage*)lp;
        string client = WindowText(&page->m_edOneDrive_ClientId), secret = WindowText(&page->m_edOneDrive_ClientSecret);
        string storage = SendMessageW(page->m_cmbOneDrive_StorageToUse.m_hWnd, 327u, 0u, 0) >= 0 ? "chosen" : "";
        SignInSource(page, "onedrive", client, secret, ("OneDrive client ID", client), ("OneDrive client secret", secret), ("OneDrive storage to use", storage));
    }

    /// <summary>Dropbox: the application key (2105).</summary>
    internal static void DropboxValidationThread(void* lp)
    {
        CObjectSelectionPage* page = (CObjectSelectionPage*)lp;
        string key = WindowText(&page->m_edDB_AccountApplicationKey);
        SignInSource(page, "dropbox", key, "", ("Dropbox application key", key));
    }

    /// <summary>CDlgAddFolder::OnInitDialog: the base, then the combo box is filled.</summary>
    internal static int DlgAddFolderOnInitDialog(CDlgAddFolder* dialog)
    {
        BCGPDialogOnInitDialog((CBCGPDialog*)dialog);
        DlgAddFolderFillCombo(dialog);
        return 1;
    }

    /// <summary>CDlgSchedule::OnInitDialog: the daily and weekly pages become child dialogs; the chosen one shows.</summary>
    internal static int DlgScheduleOnInitDialog(CDlgSchedule* dialog)
    {
        BCGPDialogOnInitDialog((CBCGPDialog*)dialog);
        CDialog* daily = (CDialog*)DlgScheduleDailyConstruct(New<CDlgScheduleDaily>()), weekly = (CDialog*)DlgScheduleWeeklyConstruct(New<CDlgScheduleWeekly>());
        *(CDialog**)((byte*)dialog + 492) = daily;
        *(CDialog**)((byte*)dialog + 496) = weekly;
        DialogCreate(daily, 110u, (CWnd*)dialog);
        DialogCreate(weekly, 111u, (CWnd*)dialog);
        DlgScheduleShowPage(dialog);
        return 1;
    }

    /// <summary>CSysazoVisualManager constructor: its table of virtuals.</summary>
    internal static CSysazoVisualManager* SysazoVisualManagerConstruct(CSysazoVisualManager* manager)
    {
        manager->vptr = (void**)@new(5 * 4);
        manager->vptr[0] = (delegate*<CSysazoVisualManager*, int, uint>)&SysazoVisualManagerDefaultColor;
        manager->vptr[1] = (delegate*<CSysazoVisualManager*, CBCGPToolTipParams*, uint, int>)&SysazoVisualManagerGetToolTipParams;
        manager->vptr[2] = (delegate*<CSysazoVisualManager*, CBCGPHeaderCtrl*, CDC*, CRect*, int, int, void>)&SysazoVisualManagerOnDrawHeaderCtrlBorder;
        manager->vptr[3] = (delegate*<CSysazoVisualManager*, CBCGPGridCtrl*, CDC*, CRect, int, int>)&SysazoVisualManagerOnDrawGridHeaderItemBorder;
        manager->vptr[4] = (delegate*<CSysazoVisualManager*, int>)&SysazoVisualManagerDefaultResult;
        return manager;
    }
}
