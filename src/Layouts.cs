// The layouts of the program's own classes, as the 32-bit objects were: vptr at 0, m_hWnd at 32,
// a dialog's own members from 484 on. Classes that the code reads by offset only give their size.
using System.Runtime.InteropServices;

/// <summary>
/// These classes add no members of their own, so each is just the 484 bytes of its dialog base, and
/// New&lt;T&gt; allocates exactly that much.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CSysazoMessageBox { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CAddExchange { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CBrowseUNCPath { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CFSHelpDialog { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CHelpDialog { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CDialogDropboxHelp { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CProfileInfo { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CDlgScheduleDaily { }
[StructLayout(LayoutKind.Sequential, Size = 484)] struct CDlgScheduleWeekly { }
/// <summary>
/// Only the size matters here, and it must match the object, since New&lt;T&gt; allocates exactly
/// this many bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 10028)] struct CAddPattern { }
/// <summary>
/// m_bIsEmailExist takes the last four bytes, 12876 to 12879.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12880)] struct CCreateNewPattern { [FieldOffset(12876)] public int m_bIsEmailExist; }
[StructLayout(LayoutKind.Sequential, Size = 10696)] struct CCreateTag { }
[StructLayout(LayoutKind.Sequential, Size = 10668)] struct CCreateTemplate { }
[StructLayout(LayoutKind.Sequential, Size = 8452)] struct CDeleteTemplates { }
[StructLayout(LayoutKind.Sequential, Size = 8064)] struct CDlgAddFolder { }
/// <summary>
/// DlgScheduleOnInitDialog stores the daily and weekly page pointers at 492 and 496, so those bytes
/// belong to this object.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 772)] struct CDlgSchedule { }
[StructLayout(LayoutKind.Sequential, Size = 1972)] struct CDlgScheduleMonthly { }
/// <summary>
/// ST_AgentServerInfo's 28 bytes are six 4-byte strings at 0, 4, 8, 12, 20 and 24 around an int at
/// 16; these are the offsets AgentServerInfoDestroy frees.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 2528)]
struct CDistributedClassifier { [StructLayout(LayoutKind.Sequential, Size = 28)] public struct ST_AgentServerInfo { } }

/// <summary>
/// With 4-byte pointers, vptr takes bytes 0 to 3, the filler runs to 31, m_hWnd sits at 32 and
/// _page ends at 483, so the check boxes start at 484. Sequential layout places each field in turn,
/// so the field order must follow the object's.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
unsafe struct CFileMaskPage
{
    public void** vptr; fixed byte _wnd[28]; public HWND__* m_hWnd; fixed byte _page[448];
    public CWnd m_ckDateCreatedBefore, m_ckDateCreatedAfter, m_ckDateCreatedIncluded, m_ckMaxFileSizeKB, m_ckFileNameNot, m_ckFileNameContains,
        m_ckFileNameEquals, m_ckOpenDLGUpFile, m_ckFileNameContainsAndDelete, m_ckFileNameAfterCreationAndDelete, m_ckFileNameBeforeCreationAndDelete;
    public CStringW m_strMaxFileSizeKB;
}

/// <summary>
/// The Exchange thread picks its boxes by name and in its own order, so the declared order here
/// serves only the layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
unsafe struct CObjectSelectionPage
{
    public void** vptr; fixed byte _wnd[28]; public HWND__* m_hWnd; fixed byte _page[448];
    public CWnd m_btnOpenDLG, m_grpDateCreated, m_grpMaxFileSizeKB, m_grpName, m_grpOriginalDatasetRoot, m_grpRootFolders, m_ckExchangeTemporaryMailboxes,
        m_ckExchangeArchivedMailboxes, m_ckExchangeResourceMailboxes, m_ckExchangeMembersOnlyMailboxes, m_cmbOneDrive_StorageToUse, m_edOriginalDatasetRoot,
        m_edOneDrive_ClientId, m_edOneDrive_ClientSecret, m_edSP_TenantId, m_edSP_ClientId, m_edSP_ClientSecret, m_edSP_ClientCertificate, m_edDB_AccountApplicationKey;
    public int CorrectPageCanceled;
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
unsafe struct CImportFromExistingDataset
{
    public void** vptr; fixed byte _wnd[28]; public HWND__* m_hWnd; fixed byte _dialog[448];
    public CWnd m_wndExcludedFiles, m_wndIncludedFiles, m_wndDirectories, m_btnAll, m_btnNone;
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
unsafe struct CImportFromTemplate
{
    public void** vptr; fixed byte _wnd[28]; public HWND__* m_hWnd; fixed byte _dialog[448];
    public CWnd m_wndIncluded, m_wndIncludeSubdirectories, m_btnBrowse, m_btnAdd;
}

/// <summary>
/// The same 36-byte window head; after the button's 80 bytes, m_bbMouseIsOverButton falls at 116.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
unsafe struct CCustomURLLinkButton { public void** vptr; fixed byte _wnd[28]; public HWND__* m_hWnd; fixed byte _button[80]; public int m_bbMouseIsOverButton; }

[StructLayout(LayoutKind.Sequential, Pack = 4)]
unsafe struct CBCGPGridCtrlWITHOUTLEFTD { public void** vptr; fixed byte _wnd[28]; public HWND__* m_hWnd; fixed byte _grid[80]; public int m_bDisableSortAtRuntime; public CMap_int_int m_imageInfo; }

struct CBCGPGridCtrlWITHOUTLEFT { } struct CBCGPGridCtrlEx2 { } struct CBCGPGridCtrlEx3 { } struct CBCGPGridCtrlEx3s { }
struct CBCGPGridItemEx { } struct CBCGPOUGridCheckItem { } struct CBCGPEditListBoxEx { }
/// <summary>
/// CheckComboBoxRecalcText reads m_hWnd at 32 and keeps its text at 1352 and its flag at 1356, the
/// last eight bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1360)] struct CCheckComboBox { }
/// <summary>
/// The constructor points vptr at a new table of five 4-byte slots, 20 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1240)] unsafe struct CSysazoVisualManager { public void** vptr; }
struct CPAWizApp { public CWinApp m_app; }
unsafe struct CRegistryHandling { public char* sForLog, twoslashes, sReg; }

// CIniFile: a CStdioFile (file handle at 4) with its section list at 44.
[StructLayout(LayoutKind.Sequential, Size = 72)]
struct CIniFile
{
    /// <summary>
    /// Each CIniKey in m_keys is a separate allocation. IniSectionDestruct frees them while it
    /// walks the list, before the list itself is emptied.
    /// </summary>
    public unsafe struct CIniSection { public void* vptr; public CStringW m_strName; public CList_CIniKey m_keys; public struct CIniKey { public CStringW m_strKey, m_strValue; } }
}

/// <summary>
/// COleDateTime takes 12 bytes (a double and a status), so m_nEvery follows at 28. For a weekly
/// schedule with m_nEvery 2, m_nDays 34 (bits 1 and 5) and a time of 08:30, the weekly summary
/// reads Every 2 week(s) on Mon, Fri at 08:30.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
struct CDBUpdateInfo { [FieldOffset(12)] public int m_nScheduleType; [FieldOffset(16)] public ATL.COleDateTime m_dtTime; [FieldOffset(28)] public int m_nEvery; [FieldOffset(32)] public int m_nDays; }
struct CServerDetailsIn { public CStringW m_strServerName, m_strUserName, m_strPwd; }
struct CAuditFolderInfo { public CStringW m_strFolder; }
[StructLayout(LayoutKind.Sequential, Size = 20)] struct CFileDatasetInfo { }
[StructLayout(LayoutKind.Sequential, Size = 20)] struct CIntArray { }
[StructLayout(LayoutKind.Sequential, Size = 28)] struct CHwndList { }
/// <summary>
/// Each node holds its two links and then a full 28-byte ST_AgentServerInfo inline, not a pointer
/// to it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
unsafe struct CAgentServerInfoList { public struct CNode { public CNode* pNext, pPrev; public CDistributedClassifier.ST_AgentServerInfo data; } }
