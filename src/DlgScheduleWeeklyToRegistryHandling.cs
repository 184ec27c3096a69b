/*
 * Supplies hand-written helpers for vectors of 4-byte ints and CStringW values, and for a
 * CStringW-to-int tree map, alongside the MFC and BCGP glue of several dialogs and property pages.
 * The vector helpers cover rotation by cycles, raw move and copy, push-back that handles a value
 * taken from the vector itself, and teardown. Each dialog's DoDataExchange binds its control
 * members to resource IDs, and its later handlers send messages through those same members, so the
 * handlers work only after data exchange has attached the windows. NextWizardThread receives an
 * object selection page as its untyped argument and picks a validation routine from that page's
 * current combo selection. The rest covers HWND array serialization through CArchive, OLE date
 * subtraction and CWinApp restart-flag queries.
 */
using ATL;
using std;

internal unsafe partial class Module1
{
    /// <summary>
    /// Rotates [_First, _Last) so the element at _Mid comes first. The address arithmetic assumes
    /// 4-byte elements. An empty left or right part needs no move, so StringVectorRotateByCycles is skipped.
    /// </summary>
    internal static CStringW* StringVectorRotate(CStringW* _First, CStringW* _Mid, CStringW* _Last)
    {
        if (_First != _Mid && _Mid != _Last)
        {
            StringVectorRotateByCycles(_First, _Mid, _Last, null, null);
        }

        // The result is where the element first at _First ends up, which is _First plus the length
        // of the right part. With five elements and _Mid at index 2, (_Last - _Mid) is 12 bytes,
        // which shifts to 3 elements and scales back to 12 bytes, giving _First + 3.
        return (CStringW*)(((nint)_Last - (nint)_Mid >> 2) * 4 + (nint)_First);
    }

    internal static CStringW* StringVectorUninitializedMove(CStringW* _First, CStringW* _Last, CStringW* _Dest, _Wrap_alloc_CStringW* _Al)
    {
        // The tag value carries no data. Declaring it only selects the StringUninitMove overload
        // that takes a nonscalar iterator tag, rather than the memmove path the int helpers use.
        _Nonscalar_ptr_iterator_tag _Unwrapped = default;
        return StringUninitMove(_First, _Last, _Dest, _Al, null, _Unwrapped);
    }

    internal static CStringW* StringVectorUninitializedCopy(CStringW* _First, CStringW* _Last, CStringW* _Dest, _Wrap_alloc_CStringW* _Al)
    {
        _Nonscalar_ptr_iterator_tag _Unwrapped = default;
        // As in StringVectorUninitializedMove, the default tag only selects the nonscalar
        // StringUninitCopy overload. The result is whatever end pointer StringUninitCopy returns.
        return StringUninitCopy(_First, _Last, _Dest, _Al, _Unwrapped);
    }

    /// <summary>
    /// Rotates in place by following cycles. The number of cycles is gcd(total, left), and each
    /// cycle moves every element once through StringSwap.
    /// </summary>
    internal static void StringVectorRotateByCycles(CStringW* _First, CStringW* _Mid, CStringW* _Last, int* _Unnamed_3, CStringW* _Unnamed_4)
    {
        int _Count;
        CStringW* _Next;
        CStringW* _Ptr;
        CStringW* _Res;
        // Both counts are element counts, taken from byte distances shifted right by 2.
        // _Left_div_counter is the length of the left part, and _Right_div_counter is the length
        // of the whole range.
        int _Left_div_counter = (int)((nint)_Mid - (nint)_First >> 2);
        int _Right_div_counter = (int)((nint)_Last - (nint)_First >> 2);
        int _Temp;
        // _Count and _Temp run Euclid's algorithm, which leaves gcd(total, left) in _Count. With
        // total 6 and left 4, 6 % 4 = 2 gives (4, 2), then 4 % 2 = 0 leaves _Count = 2, so two
        // cycles run. A left length of 0 skips the loop and leaves _Count equal to the total.
        _Count = _Right_div_counter;
        _Temp = _Left_div_counter;
        if (_Left_div_counter != 0)
        {
            for (;;)
            {
                int _Rem = _Count % _Temp;
                _Count = _Temp;
                _Temp = _Rem;
                if (_Rem == 0)
                {
                    break;
                }
            }
        }

        // When _Count equals the total, no element moves. This covers a left length of 0.
        if (_Count < _Right_div_counter && 0 < _Count)
        {
            // Cycles start at _First + _Count and step back one element per cycle, ending at
            // _First + 1. The _Count starting points therefore fall on different remainders modulo
            // the gcd.
            _Res = (CStringW*)(_Count * 4 + (nint)_First);
            do
            {
                _Ptr = _Res;
                _Next = (CStringW*)(_Left_div_counter * 4 + (nint)_Res);
                // A first hop that lands exactly on _Last wraps to _First, because positions are
                // taken modulo the range length.
                CStringW* _Start = _Next != _Last ? _Next : _First;
                _Next = _Start;
                CStringW* _Hop;
                do
                {
                    // Each swap moves the value held at _Ptr one hop further along the cycle. The
                    // value taken from _Res travels around the cycle until the hop comes back to
                    // _Res.
                    StringSwap(_Ptr, _Next);
                    _Ptr = _Next;
                    // _Diff is the number of elements from _Next to _Last. If the left length is
                    // smaller than that gap, the hop stays in range; otherwise it wraps to (left -
                    // _Diff) elements past _First. With total 6, left 4 and _Next at index 4,
                    // _Diff is 2, so the hop goes to index 2.
                    int _Diff = (int)((nint)_Last - (nint)_Next >> 2);
                    if (_Left_div_counter < _Diff)
                    {
                        _Hop = (CStringW*)((nint)_Next + _Left_div_counter * 4);
                    }
                    else
                    {
                        _Hop = (CStringW*)((_Left_div_counter - _Diff) * 4 + (nint)_First);
                    }
                    _Next = _Hop;
                } while (_Hop != _Res);

                _Count -= 1;
                _Res = (CStringW*)((nint)_Res - 4);
            } while (_Count > 0);
        }
    }

    internal static int ComboBoxFindString(CComboBox* _This, int nStartAfter, char* lpszString)
    {
        return SendMessageW(_This->m_hWnd, 332u, (uint)nStartAfter, lpszString);
    }

    internal static CRuntimeClass* DlgScheduleWeeklyGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }

    /// <summary>
    /// No controls are bound, so data exchange transfers nothing in either direction.
    /// </summary>
    internal static void DlgScheduleWeeklyDoDataExchange(CDlgScheduleWeekly* _This, CDataExchange* pDX)
    {
    }

    internal static AFX_MSGMAP* DlgScheduleWeeklyGetMessageMap(CDlgScheduleWeekly* _This)
    {
        return DlgScheduleWeeklyGetThisMessageMap();
    }

    internal static void DlgScheduleWeeklyOnFirstNotify(CDlgScheduleWeekly* _This)
    {
    }

    internal static void DlgScheduleWeeklyOnSecondNotify(CDlgScheduleWeekly* _This)
    {
    }

    internal static void DlgScheduleWeeklyOnThirdNotify(CDlgScheduleWeekly* _This)
    {
    }

    /// <summary>
    /// The result of the base OnInitDialog is dropped. Returning 1 from WM_INITDIALOG handling lets
    /// Windows give focus to the default control.
    /// </summary>
    internal static int DlgScheduleWeeklyOnInitDialog(CDlgScheduleWeekly* _This)
    {
        BCGPDialogOnInitDialog((CBCGPDialog*)_This);
        return 1;
    }

    internal static void IntVectorDestroy(vector_int* _This)
    {
        IntVectorTidy(_This);
    }

    internal static void IntVectorTidy(vector_int* _This)
    {
        // A null _Myfirst means there is no buffer, so an empty or already tidied vector is left
        // as it is. Iterators are orphaned before the buffer is freed. Resetting all three
        // pointers afterwards leaves an empty vector, and a second Tidy does nothing.
        if (_This->_Myfirst != null)
        {
            ContainerOrphanAll((_Container_base0*)_This);
            delete(_This->_Myfirst);
            _This->_Myfirst = null;
            _This->_Mylast = null;
            _This->_Myend = null;
        }
    }

    internal static int* IntVectorRotate(int* _First, int* _Mid, int* _Last)
    {
        if (_First != _Mid && _Mid != _Last)
        {
            IntVectorRotateByCycles(_First, _Mid, _Last, null, null);
        }

        // Same result as StringVectorRotate: _First advanced by the length of the right part, in
        // 4-byte elements.
        return (int*)(((nint)_Last - (nint)_Mid >> 2) * 4 + (nint)_First);
    }

    internal static int* IntVectorUninitializedMove(int* _First, int* _Last, int* _Dest, _Wrap_alloc_int* _Al)
    {
        // The element count is turned back into a byte count for memmove, which tolerates
        // overlapping ranges. memmove returns _Dest, so the result is one past the last int
        // written: 3 ints give 12 bytes and _Dest + 3.
        uint _Count = (uint)((int)((nint)_Last - (nint)_First >> 2) * 4);
        return (int*)((sbyte*)memmove(_Dest, _First, _Count) + (int)_Count);
    }

    internal static int* IntVectorUninitializedCopy(int* _First, int* _Last, int* _Dest, _Wrap_alloc_int* _Al)
    {
        // Copying uses the same memmove as moving, since ints need no per-element construction.
        uint _Count = (uint)((int)((nint)_Last - (nint)_First >> 2) * 4);
        return (int*)((sbyte*)memmove(_Dest, _First, _Count) + (int)_Count);
    }

    /// <summary>
    /// This is the int version of StringVectorRotateByCycles. It is the same cycle rotation, with the swap written out
    /// inline.
    /// </summary>
    internal static void IntVectorRotateByCycles(int* _First, int* _Mid, int* _Last, int* _Unnamed_3, int* _Unnamed_4)
    {
        int _Count;
        int* _Next;
        int* _Ptr;
        int* _Res;
        // Counting, the gcd and the cycle walk match StringVectorRotateByCycles step for step.
        int _Left_div_counter = (int)((nint)_Mid - (nint)_First >> 2);
        int _Right_div_counter = (int)((nint)_Last - (nint)_First >> 2);
        int _Temp;
        _Count = _Right_div_counter;
        _Temp = _Left_div_counter;
        if (_Left_div_counter != 0)
        {
            for (;;)
            {
                int _Rem = _Count % _Temp;
                _Count = _Temp;
                _Temp = _Rem;
                if (_Rem == 0)
                {
                    break;
                }
            }
        }

        if (_Count < _Right_div_counter && 0 < _Count)
        {
            _Res = (int*)(_Count * 4 + (nint)_First);
            do
            {
                _Ptr = _Res;
                _Next = (int*)(_Left_div_counter * 4 + (nint)_Res);
                int* _Start = _Next != _Last ? _Next : _First;
                _Next = _Start;
                int* _Hop;
                do
                {
                    // Here the swap goes through a local instead of StringSwap, because the
                    // elements are plain ints.
                    int _Tmp = *_Ptr;
                    *_Ptr = *_Next;
                    *_Next = _Tmp;
                    _Ptr = _Next;
                    int _Diff = (int)((nint)_Last - (nint)_Next >> 2);
                    if (_Left_div_counter < _Diff)
                    {
                        _Hop = (int*)((nint)_Next + _Left_div_counter * 4);
                    }
                    else
                    {
                        _Hop = (int*)((_Left_div_counter - _Diff) * 4 + (nint)_First);
                    }
                    _Next = _Hop;
                } while (_Hop != _Res);

                _Count -= 1;
                _Res = (int*)((nint)_Res - 4);
            } while (_Count > 0);
        }
    }

    internal static int* IntVectorUninitializedMoveScalar(int* _First, int* _Last, int* _Dest, _Wrap_alloc_int* _Unnamed_3, int* _Unnamed_4, _Scalar_ptr_iterator_tag _Unnamed_5)
    {
        // The scalar-tag variants repeat the memmove of IntVectorUninitializedMove. Their extra
        // arguments only select this overload.
        uint _Count = (uint)((int)((nint)_Last - (nint)_First >> 2) * 4);
        return (int*)((sbyte*)memmove(_Dest, _First, _Count) + (int)_Count);
    }

    internal static int* IntVectorUninitializedCopyScalar(int* _First, int* _Last, int* _Dest, _Wrap_alloc_int* _Unnamed_3, _Scalar_ptr_iterator_tag _Unnamed_4)
    {
        uint _Count = (uint)((int)((nint)_Last - (nint)_First >> 2) * 4);
        return (int*)((sbyte*)memmove(_Dest, _First, _Count) + (int)_Count);
    }

    internal static void EditListBoxExBaseDestruct(CBCGPEditListBoxEx* _This)
    {
        BCGPEditListBaseDestruct((CBCGPEditListBase*)_This);
    }

    internal static CRuntimeClass* FileMaskPageGetBaseClass()
    {
        return BCGPPropertyPageGetThisClass();
    }

    internal static void EditListBoxExDestruct(CBCGPEditListBoxEx* _This)
    {
        BCGPEditListBoxDestruct((CBCGPEditListBox*)_This);
    }

    internal static void FileMaskPageDoDataExchange(CFileMaskPage* _This, CDataExchange* pDX)
    {
        // Each DDX_Control call pairs a member with a control from the dialog template and
        // attaches the window on the first exchange. The page's handlers then send messages
        // through these members' m_hWnd.
        DDX_Control(pDX, 2054, (CWnd*)&_This->m_ckDateCreatedBefore);
        DDX_Control(pDX, 2055, (CWnd*)&_This->m_ckDateCreatedAfter);
        DDX_Control(pDX, 2053, (CWnd*)&_This->m_ckDateCreatedIncluded);
        // ID 2040 is bound twice: once as the control member m_ckMaxFileSizeKB and once as text
        // into m_strMaxFileSizeKB.
        DDX_Control(pDX, 2040, (CWnd*)&_This->m_ckMaxFileSizeKB);
        CStringW* maxFileSizeKB = (CStringW*)&_This->m_strMaxFileSizeKB;
        DDX_Text(pDX, 2040, maxFileSizeKB);
        // DDV_MaxChars must follow the DDX_Text for the same string. It limits the entry to 9
        // characters: on save, longer text fails validation, and on load the edit control is
        // limited to that length.
        DDV_MaxChars(pDX, maxFileSizeKB, 9);
        DDX_Control(pDX, 2066, (CWnd*)&_This->m_ckFileNameNot);
        DDX_Control(pDX, 2068, (CWnd*)&_This->m_ckFileNameContains);
        DDX_Control(pDX, 2069, (CWnd*)&_This->m_ckFileNameEquals);
        DDX_Control(pDX, 2043, (CWnd*)&_This->m_ckOpenDLGUpFile);
        DDX_Control(pDX, 2044, (CWnd*)&_This->m_ckFileNameContainsAndDelete);
        DDX_Control(pDX, 2046, (CWnd*)&_This->m_ckFileNameAfterCreationAndDelete);
        DDX_Control(pDX, 2045, (CWnd*)&_This->m_ckFileNameBeforeCreationAndDelete);
    }

    internal static AFX_MSGMAP* FileMaskPageGetMessageMap(CFileMaskPage* _This)
    {
        return FileMaskPageGetThisMessageMap();
    }

    /// <summary>
    /// Selection 0 of m_ckDateCreatedIncluded (327 is CB_GETCURSEL) shows the "after" control,
    /// hides "before", and passes 0 to WndEnableWindow for the four follow-up checkboxes. Any other result,
    /// including -1 for no selection, takes the else branch.
    /// </summary>
    internal static void FileMaskPageOnSelChangeDateCreated(CFileMaskPage* _This)
    {
        if (SendMessageW(_This->m_ckDateCreatedIncluded.m_hWnd, 327u, 0u, null) == 0)
        {
            WndShowWindow((CWnd*)&_This->m_ckDateCreatedBefore, 0); // SW_HIDE
            WndShowWindow((CWnd*)&_This->m_ckDateCreatedAfter, 5); // SW_SHOW
            WndEnableWindow((CWnd*)&_This->m_ckOpenDLGUpFile, 0);
            WndEnableWindow((CWnd*)&_This->m_ckFileNameContainsAndDelete, 0);
            WndEnableWindow((CWnd*)&_This->m_ckFileNameAfterCreationAndDelete, 0);
            WndEnableWindow((CWnd*)&_This->m_ckFileNameBeforeCreationAndDelete, 0);
        }
        else
        {
            WndShowWindow((CWnd*)&_This->m_ckDateCreatedAfter, 0); // SW_HIDE
            WndShowWindow((CWnd*)&_This->m_ckDateCreatedBefore, 5); // SW_SHOW
            WndEnableWindow((CWnd*)&_This->m_ckOpenDLGUpFile, 1);
            WndEnableWindow((CWnd*)&_This->m_ckFileNameContainsAndDelete, 1);
            WndEnableWindow((CWnd*)&_This->m_ckFileNameAfterCreationAndDelete, 1);
            WndEnableWindow((CWnd*)&_This->m_ckFileNameBeforeCreationAndDelete, 1);
        }
    }

    internal static void FileMaskPageOnFirstNotify(CFileMaskPage* _This)
    {
    }

    /// <summary>
    /// When FileMaskPageValidate returns 0, the parent sheet's PropertySheetSetActivePage is called with this page and 0 is returned. In
    /// that case BCGPPropertyPageOnKillActive is never reached.
    /// </summary>
    internal static int FileMaskPageOnKillActive(CFileMaskPage* _This)
    {
        if (FileMaskPageValidate(_This) == 0)
        {
            // The parent handle is wrapped by WndFromHandle and treated as the property sheet.
            // Making this page active again keeps the user on it after validation fails.
            PropertySheetSetActivePage((CPropertySheet*)WndFromHandle(GetParent(_This->m_hWnd)), (CPropertyPage*)_This);
            return 0;
        }

        return BCGPPropertyPageOnKillActive((CBCGPPropertyPage*)_This);
    }

    /// <summary>
    /// A double-click (515 is WM_LBUTTONDBLCLK) is marked as handled, so it never reaches the base
    /// page. Every other message goes through BCGPPropertyPagePreTranslateMessage.
    /// </summary>
    internal static int FileMaskPagePreTranslateMessage(CFileMaskPage* _This, tagMSG* pMsg)
    {
        if (pMsg->message != 515)
        {
            return BCGPPropertyPagePreTranslateMessage((CBCGPPropertyPage*)_This, pMsg);
        }

        return 1;
    }

    internal static void IntVectorPushBack(vector_int* _This, int* _Val)
    {
        // _Mylast is saved as a 32-bit value before any reserve. That saved value is compared with
        // _Myend to tell whether the buffer is full.
        uint last = (uint)_This->_Mylast;
        byte _Fits_in_range;
        // _Val counts as inside the vector only when it lies in [_Myfirst, _Mylast). A pointer
        // into spare capacity at or past _Mylast is handled by the outside branch.
        if (_This->_Myfirst <= _Val && _Val < (int*)last)
        {
            _Fits_in_range = 1;
        }
        else
        {
            _Fits_in_range = 0;
        }

        // Only the index is kept across IntVectorReserve, not the pointer. The source is then read again from
        // _Myfirst, so the value still comes from the current buffer if growing moved it.
        if (_Fits_in_range != 0)
        {
            // The index is the byte offset shifted by 2, so a _Val 8 bytes past _Myfirst gives
            // _Idx 2.
            nint _Idx = (nint)_Val - (nint)_This->_Myfirst >> 2;
            // IntVectorReserve is called only when the buffer is full, that is, when the saved end
            // equals _Myend.
            if (last == (uint)_This->_Myend)
            {
                IntVectorReserve(_This, 1u);
            }

            int* source = (int*)(_Idx * 4 + (nint)_This->_Myfirst);
            int* dest = _This->_Mylast;
            // The write happens only when _Mylast is non-null, but _Mylast advances by one 4-byte
            // element either way.
            if (dest != null)
            {
                *dest = *source;
            }

            _This->_Mylast = (int*)((nint)_This->_Mylast + 4);
        }
        else
        {
            // Here _Val is read directly after the reserve, because it was found not to point into
            // the vector's own elements.
            if (last == (uint)_This->_Myend)
            {
                IntVectorReserve(_This, 1u);
            }

            int* dest = _This->_Mylast;
            if (dest != null)
            {
                *dest = *_Val;
            }

            _This->_Mylast = (int*)((nint)_This->_Mylast + 4);
        }
    }

    internal static CRuntimeClass* FSHelpDialogGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }

    internal static void FSHelpDialogDoDataExchange(CFSHelpDialog* _This, CDataExchange* pDX)
    {
    }

    internal static AFX_MSGMAP* FSHelpDialogGetMessageMap(CFSHelpDialog* _This)
    {
        return FSHelpDialogGetThisMessageMap();
    }

    internal static void FSHelpDialogOnSize(CFSHelpDialog* _This, uint nType, int cx, int cy)
    {
        BCGPDialogOnSize((CBCGPDialog*)_This, nType, cx, cy);
    }

    internal static int FSHelpDialogOnInitDialog(CFSHelpDialog* _This)
    {
        BCGPDialogOnInitDialog((CBCGPDialog*)_This);
        return 1;
    }

    internal static CRuntimeClass* HelpDialogGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }

    internal static void HelpDialogDoDataExchange(CHelpDialog* _This, CDataExchange* pDX)
    {
    }

    internal static AFX_MSGMAP* HelpDialogGetMessageMap(CHelpDialog* _This)
    {
        return HelpDialogGetThisMessageMap();
    }

    internal static void HelpDialogOnSize(CHelpDialog* _This, uint nType, int cx, int cy)
    {
        BCGPDialogOnSize((CBCGPDialog*)_This, nType, cx, cy);
    }

    internal static CRuntimeClass* ImportFromExistingDatasetGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }

    internal static void ImportFromExistingDatasetDoDataExchange(CImportFromExistingDataset* _This, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2054, (CWnd*)&_This->m_wndExcludedFiles);
        DDX_Control(pDX, 2053, (CWnd*)&_This->m_wndIncludedFiles);
        DDX_Control(pDX, 2056, (CWnd*)&_This->m_wndDirectories);
        DDX_Control(pDX, 2044, (CWnd*)&_This->m_btnAll);
        DDX_Control(pDX, 2045, (CWnd*)&_This->m_btnNone);
    }

    internal static AFX_MSGMAP* ImportFromExistingDatasetGetMessageMap(CImportFromExistingDataset* _This)
    {
        return ImportFromExistingDatasetGetThisMessageMap();
    }

    /// <summary>
    /// A key press (256 is WM_KEYDOWN) of Escape (0x1B) is always swallowed, and one of Enter (0xD) is
    /// swallowed unless focus is on dialog item 1 or 2. Every other message is passed on to
    /// BCGPDialogPreTranslateMessage.
    /// </summary>
    internal static int ImportFromExistingDatasetPreTranslateMessage(CImportFromExistingDataset* _This, tagMSG* pMsg)
    {
        // Only WM_KEYDOWN yields a key. For any other message _Key is 0, which matches neither
        // test and falls through to the base.
        uint _Key = pMsg->message == 256 ? pMsg->wParam : 0u;
        if (_Key == 0x1B || _Key == 0xD)
        {
            if (_Key != 0xD)
            {
                return 1;
            }

            // Items 1 and 2 are IDOK and IDCANCEL. Enter reaches the base only when one of those
            // two has focus.
            CWnd* focus = WndFromHandle(GetFocus());
            if (focus != WndGetDlgItem((CWnd*)_This, 1) && focus != WndGetDlgItem((CWnd*)_This, 2))
            {
                return 1;
            }
        }

        return BCGPDialogPreTranslateMessage((CBCGPDialog*)_This, pMsg);
    }

    /// <summary>
    /// Calls ListCtrlSetCheck with 1 for every row of the excluded-files list. The item count (4100 is
    /// LVM_GETITEMCOUNT) is read again on each pass. An empty list does nothing.
    /// </summary>
    internal static void ImportFromExistingDatasetOnBnClickedAll(CImportFromExistingDataset* _This)
    {
        int index = 0;
        HWND__* hWnd = _This->m_wndExcludedFiles.m_hWnd;
        // The count is checked before the do loop, so a list with no rows never calls
        // ListCtrlSetCheck.
        if (0 < SendMessageW(hWnd, 4100u, 0u, null))
        {
            CListCtrl* list = (CListCtrl*)&_This->m_wndExcludedFiles;
            do
            {
                ListCtrlSetCheck(list, index, 1);
                index += 1;
                // The window handle is read again on each pass, together with the count.
                hWnd = _This->m_wndExcludedFiles.m_hWnd;
            } while (index < SendMessageW(hWnd, 4100u, 0u, null));
        }
    }

    /// <summary>
    /// This is the same loop as ImportFromExistingDatasetOnBnClickedAll, but it passes 0 to ListCtrlSetCheck for every row.
    /// </summary>
    internal static void ImportFromExistingDatasetOnBnClickedNone(CImportFromExistingDataset* _This)
    {
        int index = 0;
        HWND__* hWnd = _This->m_wndExcludedFiles.m_hWnd;
        // Same structure as the All handler: the count is checked first, then the handle and the
        // count are re-read after each row.
        if (0 < SendMessageW(hWnd, 4100u, 0u, null))
        {
            CListCtrl* list = (CListCtrl*)&_This->m_wndExcludedFiles;
            do
            {
                ListCtrlSetCheck(list, index, 0);
                index += 1;
                hWnd = _This->m_wndExcludedFiles.m_hWnd;
            } while (index < SendMessageW(hWnd, 4100u, 0u, null));
        }
    }

    /// <summary>
    /// This is the CStringW version of IntVectorPushBack, with the same self-reference handling. The new element is
    /// built by StringCopyConstruct.
    /// </summary>
    internal static void StringVectorPushBack(vector_CStringW* _This, CStringW* _Val)
    {
        // Uses the same 32-bit end snapshot and [first, last) range test as IntVectorPushBack. The
        // index comes from shifting the byte offset by 2, since each CStringW occupies 4 bytes
        // here.
        uint last = (uint)_This->_Mylast;
        byte _Fits_in_range;
        if (_This->_Myfirst <= _Val && _Val < (CStringW*)last)
        {
            _Fits_in_range = 1;
        }
        else
        {
            _Fits_in_range = 0;
        }

        if (_Fits_in_range != 0)
        {
            nint _Idx = (nint)_Val - (nint)_This->_Myfirst >> 2;
            if (last == (uint)_This->_Myend)
            {
                StringVectorReserve(_This, 1u);
            }

            CStringW* source = (CStringW*)(_Idx * 4 + (nint)_This->_Myfirst);
            CStringW* dest = _This->_Mylast;
            if (dest != null)
            {
                // StringCopyConstruct reads through the re-derived source pointer. A value taken
                // from inside the vector is therefore copied from the buffer that is current after
                // StringVectorReserve.
                StringCopyConstruct(dest, source);
            }

            _This->_Mylast = (CStringW*)((nint)_This->_Mylast + 4);
        }
        else
        {
            if (last == (uint)_This->_Myend)
            {
                StringVectorReserve(_This, 1u);
            }

            CStringW* dest = _This->_Mylast;
            if (dest != null)
            {
                StringCopyConstruct(dest, _Val);
            }

            _This->_Mylast = (CStringW*)((nint)_This->_Mylast + 4);
        }
    }

    internal static int ListCtrlDeleteAllItems(CListCtrl* _This)
    {
        // 4105 is LVM_DELETEALLITEMS, and the list view's reply is returned as it is.
        return SendMessageW(_This->m_hWnd, 4105u, 0u, null);
    }

    internal static CMenu* WndGetSystemMenu(CWnd* _This, int bRevert)
    {
        // bRevert is passed straight to GetSystemMenu, and MenuFromHandle wraps the returned
        // handle in a CMenu.
        return MenuFromHandle(GetSystemMenu(_This->m_hWnd, bRevert));
    }

    internal static int GridCtrlEx3DefaultResult(CBCGPGridCtrlEx3* _This)
    {
        return 0;
    }

    internal static CRuntimeClass* ImportFromTemplateGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }

    internal static void GridCtrlEx3Destruct(CBCGPGridCtrlEx3* _This)
    {
        BCGPGridCtrlDestruct((CBCGPGridCtrl*)_This);
    }

    internal static void ImportFromTemplateDoDataExchange(CImportFromTemplate* _This, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2053, (CWnd*)&_This->m_wndIncluded);
        DDX_Control(pDX, 2062, (CWnd*)&_This->m_wndIncludeSubdirectories);
        DDX_Control(pDX, 2043, (CWnd*)&_This->m_btnBrowse);
        DDX_Control(pDX, 2044, (CWnd*)&_This->m_btnAdd);
    }

    internal static AFX_MSGMAP* ImportFromTemplateGetMessageMap(CImportFromTemplate* _This)
    {
        return ImportFromTemplateGetThisMessageMap();
    }

    internal static int ImportFromTemplatePreTranslateMessage(CImportFromTemplate* _This, tagMSG* pMsg)
    {
        // Filters keys the same way as ImportFromExistingDatasetPreTranslateMessage. Escape is
        // swallowed, and Enter passes on only when dialog item 1 or 2 has focus.
        uint _Key = pMsg->message == 256 ? pMsg->wParam : 0u;
        if (_Key == 0x1B || _Key == 0xD)
        {
            if (_Key != 0xD)
            {
                return 1;
            }

            CWnd* focus = WndFromHandle(GetFocus());
            if (focus != WndGetDlgItem((CWnd*)_This, 1) && focus != WndGetDlgItem((CWnd*)_This, 2))
            {
                return 1;
            }
        }

        return BCGPDialogPreTranslateMessage((CBCGPDialog*)_This, pMsg);
    }

    /// <summary>
    /// The extra drawing done by CustomURLLinkButtonDrawHover happens only while the mouse is over the button.
    /// </summary>
    internal static void CustomURLLinkButtonDrawItem(CCustomURLLinkButton* _This, tagDRAWITEMSTRUCT* lpDIS)
    {
        CDC* pDC = DCFromHandle(lpDIS->hDC);
        // 1 is TRANSPARENT, so text drawn afterwards leaves the background behind it unpainted.
        DCSetBkMode(pDC, 1);
        // When the mouse is not over the button, nothing is drawn here beyond setting the
        // background mode.
        if (_This->m_bbMouseIsOverButton != 0)
        {
            CustomURLLinkButtonDrawHover(_This, pDC);
        }
    }

    internal static void OUGridCheckItemDestruct(CBCGPOUGridCheckItem* _This)
    {
        BCGPGridCheckItemDestruct((CBCGPGridCheckItem*)_This);
    }

    internal static int GridCtrlWithoutLeftFalseResult(CBCGPGridCtrlWITHOUTLEFT* _This)
    {
        return 0;
    }

    internal static int GridCtrlWithoutLeftTrueResult(CBCGPGridCtrlWITHOUTLEFT* _This)
    {
        return 1;
    }

    /// <summary>
    /// Every sort request is ignored, whatever column, order or add flag is passed.
    /// </summary>
    internal static void GridCtrlWithoutLeftSort(CBCGPGridCtrlWITHOUTLEFT* _This, int nColumn, int bAscending, int bAdd)
    {
    }

    internal static int GridCtrlWithoutLeftDFalseResult(CBCGPGridCtrlWITHOUTLEFTD* _This)
    {
        return 0;
    }

    internal static int GridCtrlWithoutLeftDTrueResult(CBCGPGridCtrlWITHOUTLEFTD* _This)
    {
        return 1;
    }

    internal static void GridCtrlWithoutLeftDSort(CBCGPGridCtrlWITHOUTLEFTD* _This, int nColumn, int bAscending, int bAdd)
    {
        // A nonzero m_bDisableSortAtRuntime makes the call do nothing. Otherwise the arguments go
        // to BCGPGridCtrlSort unchanged.
        if (_This->m_bDisableSortAtRuntime == 0)
        {
            BCGPGridCtrlSort((CBCGPGridCtrl*)_This, nColumn, bAscending, bAdd);
        }
    }

    internal static void GridCtrlWithoutLeftDOnDraw(CBCGPGridCtrlWITHOUTLEFTD* _This, CDC* pDC)
    {
        BCGPGridCtrlOnDraw((CBCGPGridCtrl*)_This, pDC);
    }

    internal static void GridCtrlWithoutLeftDSetColumnImage(CBCGPGridCtrlWITHOUTLEFTD* _This, int iColIndex, int iImageIndex)
    {
        // The image index is stored in m_imageInfo under the column index, and nothing is redrawn
        // here.
        MapIntToIntSetAt(&_This->m_imageInfo, iColIndex, iImageIndex);
    }

    internal static CRuntimeClass* ObjectSelectionPageGetBaseClass()
    {
        return BCGPPropertyPageGetThisClass();
    }

    internal static void GridCtrlWithoutLeftDestruct(CBCGPGridCtrlWITHOUTLEFT* _This)
    {
        BCGPReportCtrlDestruct((CBCGPReportCtrl*)_This);
    }

    internal static void GridCtrlWithoutLeftDDestruct(CBCGPGridCtrlWITHOUTLEFTD* _This)
    {
        BCGPGridCtrlDestruct((CBCGPGridCtrl*)_This);
    }

    internal static void CustomURLLinkButtonDestruct(CCustomURLLinkButton* _This)
    {
        BCGPURLLinkButtonDestruct((CBCGPURLLinkButton*)_This);
    }

    internal static void ObjectSelectionPageDoDataExchange(CObjectSelectionPage* _This, CDataExchange* pDX)
    {
        DDX_Control(pDX, 2043, (CWnd*)&_This->m_btnOpenDLG);
        DDX_Control(pDX, 2055, (CWnd*)&_This->m_grpDateCreated);
        DDX_Control(pDX, 2054, (CWnd*)&_This->m_grpMaxFileSizeKB);
        DDX_Control(pDX, 2053, (CWnd*)&_This->m_grpName);
        DDX_Control(pDX, 2045, (CWnd*)&_This->m_grpOriginalDatasetRoot);
        DDX_Control(pDX, 2046, (CWnd*)&_This->m_grpRootFolders);
        DDX_Control(pDX, 2060, (CWnd*)&_This->m_ckExchangeTemporaryMailboxes);
        DDX_Control(pDX, 2057, (CWnd*)&_This->m_ckExchangeArchivedMailboxes);
        DDX_Control(pDX, 2058, (CWnd*)&_This->m_ckExchangeResourceMailboxes);
        DDX_Control(pDX, 2059, (CWnd*)&_This->m_ckExchangeMembersOnlyMailboxes);
        DDX_Control(pDX, 2098, (CWnd*)&_This->m_cmbOneDrive_StorageToUse);
        DDX_Control(pDX, 2066, (CWnd*)&_This->m_edOriginalDatasetRoot);
        DDX_Control(pDX, 2101, (CWnd*)&_This->m_edOneDrive_ClientId);
        DDX_Control(pDX, 2103, (CWnd*)&_This->m_edOneDrive_ClientSecret);
        DDX_Control(pDX, 2062, (CWnd*)&_This->m_edSP_TenantId);
        DDX_Control(pDX, 2063, (CWnd*)&_This->m_edSP_ClientId);
        DDX_Control(pDX, 2064, (CWnd*)&_This->m_edSP_ClientSecret);
        DDX_Control(pDX, 2065, (CWnd*)&_This->m_edSP_ClientCertificate);
        DDX_Control(pDX, 2105, (CWnd*)&_This->m_edDB_AccountApplicationKey);
    }

    internal static AFX_MSGMAP* ObjectSelectionPageGetMessageMap(CObjectSelectionPage* _This)
    {
        return ObjectSelectionPageGetThisMessageMap();
    }

    internal static void ObjectSelectionPageOnFirstNotify(CObjectSelectionPage* _This)
    {
    }

    internal static void StringIntPairDestruct(pair_CStringW_int* _This)
    {
        // The CStringW sits at the start of the pair, so destroying it through the pair's address
        // releases the key. The int member needs no cleanup.
        StringDestroy((CStringW*)_This);
    }

    internal static uint NextWizardThread(void* lp)
    {
        // CB_GETCURSEL is sent to m_grpName again for every comparison, so each test reads the
        // selection afresh. Selections 2 or 3 run ExchangeValidationMailboxesThread, 5 or 6 run
        // SharePointValidationThread, 7 runs OneDriveValidationThread and 8 runs
        // DropboxValidationThread. Any other value, including -1, runs none of them.
        if (SendMessageW(((CObjectSelectionPage*)lp)->m_grpName.m_hWnd, 327u, 0u, null) != 2 && SendMessageW(((CObjectSelectionPage*)lp)->m_grpName.m_hWnd, 327u, 0u, null) != 3)
        {
            if (SendMessageW(((CObjectSelectionPage*)lp)->m_grpName.m_hWnd, 327u, 0u, null) != 5 && SendMessageW(((CObjectSelectionPage*)lp)->m_grpName.m_hWnd, 327u, 0u, null) != 6)
            {
                if (SendMessageW(((CObjectSelectionPage*)lp)->m_grpName.m_hWnd, 327u, 0u, null) == 7)
                {
                    OneDriveValidationThread(lp);
                }
                else if (SendMessageW(((CObjectSelectionPage*)lp)->m_grpName.m_hWnd, 327u, 0u, null) == 8)
                {
                    DropboxValidationThread(lp);
                }
            }
            else
            {
                SharePointValidationThread(lp);
            }
        }
        else
        {
            ExchangeValidationMailboxesThread(lp);
        }

        ((CObjectSelectionPage*)lp)->CorrectPageCanceled = 0;
        // CorrectPageCanceled is cleared after whichever branch ran, including when no validation
        // routine was called. The thread's exit code is always 1.
        return 1;
    }

    internal static void ObjectSelectionPageOnSecondNotify(CObjectSelectionPage* _This)
    {
    }

    internal static void ObjectSelectionPageOnThirdNotify(CObjectSelectionPage* _This)
    {
    }

    internal static void ObjectSelectionPageOnFourthNotify(CObjectSelectionPage* _This)
    {
    }

    internal static void ObjectSelectionPageOnFifthNotify(CObjectSelectionPage* _This)
    {
    }

    internal static CRuntimeClass* PAWizAppGetBaseClass()
    {
        return WinAppGetThisClass();
    }

    internal static _Tree_iterator_CStringW_int* StringIntMapIteratorCopy(_Tree_CStringW_int* _This, _Tree_iterator_CStringW_int* _Result)
    {
        // The copy shares the node pointer, and no node is created.
        _Result->_Ptr = _This->_Ptr;
        return _Result;
    }

    internal static pair_const_CStringW_int* StringIntMapIteratorGetValue(_Tree_iterator_CStringW_int* _This)
    {
        return &_This->_Ptr->_Myval;
    }

    internal static _Tree_iterator_CStringW_int* StringIntMapIteratorIncrement(_Tree_iterator_CStringW_int* _This)
    {
        // The iterator is advanced in place and returned, as a prefix increment does.
        StringIntMapConstIteratorIncrement((_Tree_const_iterator_CStringW_int*)_This);
        return _This;
    }

    internal static bool StringIntMapIteratorNotEquals(_Tree_unchecked_const_iterator_CStringW_int* _This, _Tree_unchecked_const_iterator_CStringW_int* _Right)
    {
        return _This->_Ptr != _Right->_Ptr;
    }

    internal static void StringIntMapCompareBaseDestruct(_Tree_comp_CStringW_int* _This)
    {
        // Only _Myhead is deleted here, and no other node is visited.
        delete(_This->_Myhead);
    }

    internal static _Tree_CStringW_int* StringIntMapConstruct(_Tree_CStringW_int* _This, less_CStringW* _Parg, allocator_pair_const_CStringW_int* _Al)
    {
        // _Myhead and _Mysize hold null and 0 until StringIntMapBuyHeadNode returns. The object is
        // therefore in a defined state if that call does not complete.
        _This->_Myhead = null;
        _This->_Mysize = 0;
        _This->_Myhead = StringIntMapBuyHeadNode((_Tree_alloc_CStringW_int*)_This);
        return _This;
    }

    internal static _Tree_comp_CStringW_int* StringIntMapCompareBaseConstruct(_Tree_comp_CStringW_int* _This, less_CStringW* _Unnamed_0, allocator_pair_const_CStringW_int* _Al)
    {
        // Same head-node setup as StringIntMapConstruct.
        _This->_Myhead = null;
        _This->_Mysize = 0;
        _This->_Myhead = StringIntMapBuyHeadNode((_Tree_alloc_CStringW_int*)_This);
        return _This;
    }

    internal static void StringIntMapFreeNode(_Tree_alloc_CStringW_int* _This, _Tree_node_CStringW_int* _Pnode)
    {
        delete(_Pnode);
    }

    internal static void StringIntMapEraseSubtree(_Tree_CStringW_int* _This, _Tree_node_CStringW_int* _Rootnode)
    {
        // Right subtrees are erased by recursion and left ones by the loop, so stack depth grows
        // with the tree's height. Each node's CStringW key is destroyed before the node memory is
        // deleted. A nil root ends the call with nothing freed.
        _Tree_node_CStringW_int* _Pnode = _Rootnode;
        if (_Rootnode->_Isnil == 0)
        {
            do
            {
                StringIntMapEraseSubtree(_This, _Pnode->_Right);
                _Pnode = _Pnode->_Left;
                pair_const_CStringW_int* _Pair = &_Rootnode->_Myval;
                StringDestroy((CStringW*)_Pair);
                delete(_Rootnode);
                _Rootnode = _Pnode;
            } while (_Pnode->_Isnil == 0);
        }
    }

    internal static _Tree_buy_CStringW_int* StringIntMapAllocatorBaseConstruct(_Tree_buy_CStringW_int* _This, allocator_pair_const_CStringW_int* _Al)
    {
        _This->_Myhead = null;
        _This->_Mysize = 0;
        _This->_Myhead = StringIntMapBuyHeadNode((_Tree_alloc_CStringW_int*)_This);
        return _This;
    }

    internal static _Tree_const_iterator_CStringW_int* StringIntMapIteratorConstruct(_Tree_const_iterator_CStringW_int* _This, _Tree_node_CStringW_int* _Pnode, _Tree_val_CStringW_int* _Plist)
    {
        _This->_Ptr = _Pnode;
        return _This;
    }

    internal static _Tree_alloc_CStringW_int* StringIntMapDataConstruct(_Tree_alloc_CStringW_int* _This, allocator_pair_const_CStringW_int* _Unnamed_0)
    {
        _This->_Myhead = null;
        _This->_Mysize = 0;
        _This->_Myhead = StringIntMapBuyHeadNode(_This);
        return _This;
    }

    internal static _Tree_node_CStringW_int* StringIntMapAllocateNodes(uint _Count, _Tree_node_CStringW_int* _Unnamed_1)
    {
        void* _Ptr = null;
        // A count of 0 returns null without allocating.
        if (_Count != 0)
        {
            // 178956970 is the largest count for which _Count * 24 fits in 32 bits. Above it, or
            // when the allocation fails, RaiseOutOfMemory is called and null is returned.
            if (178956970 < _Count || (_Ptr = @new(_Count * 24u)) == null)
            {
                RaiseOutOfMemory();
                return null;
            }
        }

        return (_Tree_node_CStringW_int*)_Ptr;
    }

    /// <summary>
    /// Passing a null element throws. The result is 1 when StringCompare returns 0, and 0 otherwise.
    /// </summary>
    internal static int CompareStringElements(CStringW* pElement1, CStringW* pElement2)
    {
        // AfxThrowInvalidArgException throws, so a null element never reaches the comparison.
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }

        // Equal strings give 1 and unequal strings give 0, which reverses StringCompare's
        // 0-for-equal result.
        return (StringCompare(pElement1, SimpleStringGetString((CSimpleStringW*)pElement2)) == 0 ? 1 : 0);
    }

    internal static void ComboBoxResetContent(CComboBox* _This)
    {
        // 331 is CB_RESETCONTENT, and the combo box's reply is ignored.
        SendMessageW(_This->m_hWnd, 331u, 0u, null);
    }

    internal static int BitmapLoad(CBitmap* _This, uint nIDResource)
    {
        // The resource ID is truncated to 16 bits, as integer resource names are. Type 2 is
        // RT_BITMAP, so AfxFindResourceHandle looks for the module holding that bitmap.
        // LoadBitmapW's handle, null when loading fails, goes to GdiObjectAttach, and that call's
        // result is returned.
        ushort _Src = (ushort)nIDResource;
        return GdiObjectAttach((CGdiObject*)_This, LoadBitmapW(AfxFindResourceHandle(_Src, 2), _Src));
    }

    /// <summary>
    /// After the walk, all list fields are reset and m_pBlocks is released through PlexFreeDataChain, which
    /// leaves the list empty.
    /// </summary>
    internal static void ListRemoveAll(CList_HWND* _This)
    {
        CList_HWND.CNode* node = _This->m_pNodeHead;
        if (node != null)
        {
            do
            {
                node = node->pNext;
            } while (node != null);
        }

        _This->m_pNodeFree = null;
        _This->m_pNodeTail = null;
        _This->m_nCount = 0;
        _This->m_pNodeHead = null;
        PlexFreeDataChain(_This->m_pBlocks);
        _This->m_pBlocks = null;
    }

    internal static void PAWizAppFillSheetBackground(CPAWizApp* _This, CDC* pDCSheet, CRect rectSheetClient, uint refColor)
    {
        // The whole client rectangle, received by value, is filled with refColor.
        DCFillSolidRect(pDCSheet, rectSheetClient, refColor);
    }

    internal static void OwningPointerDestruct(auto_ptr_void* _This)
    {
        delete(_This->_Myptr);
    }

    internal static uint WinAppGetApplicationRecoveryPingInterval(CWinApp* _This)
    {
        // The recovery ping interval is fixed at 5000, whatever the application's state.
        return 5000u;
    }

    internal static void* WinAppGetApplicationRecoveryParameter(CWinApp* _This)
    {
        return null;
    }

    internal static uint WinAppGetApplicationRestartFlags(CWinApp* _This)
    {
        return 0;
    }

    internal static int WinAppRestoreAutosavedFilesAtRestart(CWinApp* _This)
    {
        // Each flag query returns the masked bit, not 0 or 1. With 0x20 set in m_dwDialogBoxFlags
        // this returns 32, so the result can only be tested for nonzero.
        return (int)(_This->m_dwDialogBoxFlags & 0x20u);
    }

    internal static int WinAppReopenPreviousFilesAtRestart(CWinApp* _This)
    {
        return (int)(_This->m_dwDialogBoxFlags & 16u);
    }

    internal static int WinAppSupportsAutosaveAtInterval(CWinApp* _This)
    {
        return (int)(_This->m_dwDialogBoxFlags & 8u);
    }

    internal static int WinAppSupportsAutosaveAtRestart(CWinApp* _This)
    {
        return (int)(_This->m_dwDialogBoxFlags & 4u);
    }

    internal static int WinAppSupportsApplicationRecovery(CWinApp* _This)
    {
        return (int)(_This->m_dwDialogBoxFlags & 2u);
    }

    internal static int WinAppSupportsRestartManager(CWinApp* _This)
    {
        return (int)(_This->m_dwDialogBoxFlags & 1u);
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal static COleDateTimeSpan* DateTimeSubtract(COleDateTime* _This, COleDateTimeSpan* _Result, COleDateTime* date)
    {
        // OLE dates before day 0 store the time of day as a positive fraction, so values below the
        // threshold are first mapped onto a linear day scale. For -1.25, Ceiling gives -1, and the
        // result is -1 - (-0.25) = -0.75. Values above the threshold, including all non-negative
        // dates, are used as stored.
        double leftValue = _This->m_dt;
        double _Left;
        if (leftValue > -5.787037037037037E-06)
        {
            _Left = leftValue;
        }
        else
        {
            double ceiling = System.Math.Ceiling(leftValue);
            _Left = ceiling - (leftValue - ceiling);
        }

        // The second date gets the same mapping, so both operands are on one linear scale before
        // the subtraction.
        double rightValue = date->m_dt;
        double _Right;
        if (rightValue > -5.787037037037037E-06)
        {
            _Right = rightValue;
        }
        else
        {
            double ceiling = System.Math.Ceiling(rightValue);
            _Right = ceiling - (rightValue - ceiling);
        }

        double _Result_0 = _Left - _Right;
        // m_span is set even when the status is then marked invalid. The span counts as valid only
        // within ±3.615897E+06 days.
        _Result->m_span = _Result_0;
        _Result->m_status = COleDateTimeSpan.DateTimeSpanStatus.valid;
        if (_Result_0 < -3.615897E+06 || _Result_0 > 3.615897E+06)
        {
            _Result->m_status = COleDateTimeSpan.DateTimeSpanStatus.invalid;
        }

        return _Result;
    }

    internal static void SerializeHwndElements(CArchive* ar, HWND__** pElements, int nCount)
    {
        // A null array is accepted only with a zero count; otherwise AfxThrowInvalidArgException
        // is called.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        // Bit 0 of m_nMode is CArchive's load flag. A clear bit means the archive is storing, so
        // each handle is written as 4 raw bytes.
        if ((ar->m_nMode & 1u) == 0)
        {
            uint _Count0 = (uint)nCount;
            HWND__** current = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    uint chunk;
                    // Chunks are capped at 536870911 elements so that chunk * 4, at most
                    // 2147483644 bytes, fits both the uint byte count and the int offset used to
                    // advance current.
                    if (_Count0 < 536870911u)
                    {
                        chunk = _Count0;
                    }
                    else
                    {
                        chunk = 536870911u;
                    }

                    ArchiveWrite(ar, current, chunk * 4u);
                    _Count0 = _Count0 - chunk;
                    current = (HWND__**)((int)(chunk * 4u) + (nint)current);
                } while (_Count0 > 0);
            }
        }
        else
        {
            uint _Count1 = (uint)nCount;
            HWND__** current = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    uint chunk;
                    if (_Count1 < 536870911u)
                    {
                        chunk = _Count1;
                    }
                    else
                    {
                        chunk = 536870911u;
                    }

                    uint byteCount = chunk * 4u;
                    // A read that returns fewer bytes than requested raises an end-of-file archive
                    // exception. Chunks read before the short one remain in pElements.
                    if (ArchiveRead(ar, current, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException((int)CArchiveException.endOfFile, null);
                        return;
                    }

                    _Count1 = _Count1 - chunk;
                    current = (HWND__**)((int)(chunk * 4u) + (nint)current);
                } while (_Count1 > 0);
            }
        }
    }

    internal static CRuntimeClass* ProfileInfoGetBaseClass()
    {
        return BCGPPropertyPageGetThisClass();
    }

    internal static void ProfileInfoDoDataExchange(CProfileInfo* _This, CDataExchange* pDX)
    {
    }

    internal static AFX_MSGMAP* ProfileInfoGetMessageMap(CProfileInfo* _This)
    {
        return ProfileInfoGetThisMessageMap();
    }

    internal static CRegistryHandling* RegistryHandlingConstruct(CRegistryHandling* _This)
    {
        // All three string fields start as null pointers, and nothing is allocated.
        _This->sForLog = null;
        _This->twoslashes = null;
        _This->sReg = null;
        return _This;
    }

    internal static void RegistryHandlingDestruct(CRegistryHandling* _This)
    {
    }
}
