/*
 * Collects MFC support routines for several dialogs, a check combo box and a few containers, used
 * by the rest of the program. Three helpers copy element arrays to or from a CArchive as raw bytes
 * in bounded chunks, and SerializeIntArray sends the count first. The dialog handlers bind control
 * IDs to member controls at fixed offsets and filter Enter and Escape before the BCGP base handler
 * sees them. DlgSchedule switches between two child pages through a shared page index. The list,
 * tree and vector helpers allocate sentinel head nodes, compare iterators by node pointer and free
 * storage. CheckComboBoxSetActive records its combo box in the shared static activeCheckComboBox.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// Copies nCount ints straight between the buffer and the archive, with no per-element
	/// conversion. Bit 0 of the archive's mode word at offset 24 picks the direction: clear means
	/// write, set means read. A null buffer is allowed only when nCount is 0, and zero elements
	/// moves no bytes.
	/// </summary>
	internal unsafe static void SerializeIntElements(CArchive* ar, int* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(uint*)((nint)ar + 24) & 1u) == 0u)
		{
			uint remaining = (uint)nCount;
			int* current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					// 536870911 is the largest count whose byte size, times 4, still fits in 32
					// bits (2147483644), so the size cannot wrap. Larger arrays go out in several
					// calls.
					uint chunk = ((remaining < 536870911u) ? remaining : 536870911u);
					ArchiveWrite(ar, current, chunk * 4u);
					remaining -= chunk;
					current = (int*)((nint)current + (int)(chunk * 4u));
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			int* current = pElements;
			while (remaining > 0u)
			{
				uint chunk = ((remaining < 536870911u) ? remaining : 536870911u);
				uint byteCount = chunk * 4u;
				// A short read means the archive ran out of data before nCount ints arrived. That
				// raises an end-of-file archive exception rather than leaving the rest of the
				// buffer unfilled.
				if (ArchiveRead(ar, current, byteCount) != byteCount)
				{
					AfxThrowArchiveException(CArchiveException.endOfFile, null);
					break;
				}
				remaining -= chunk;
				current = (int*)((nint)current + (int)byteCount);
			}
		}
	}

	/// <summary>
	/// The count goes first, then the elements. On load the count comes first so that the array can
	/// be sized before any elements are read into it.
	/// </summary>
	internal unsafe static void SerializeIntArray(CIntArray* array, CArchive* ar)
	{
		if ((*(uint*)((nint)ar + 24) & 1u) == 0u)
		{
			ArchiveWriteCount(ar, (uint)(*(int*)((nint)array + 8)));
		}
		else
		{
			uint count = ArchiveReadCount(ar);
			// Resizing may reallocate the element buffer. SerializeIntElements therefore reads the
			// buffer pointer at offset 4 only after this step.
			IntArraySetSize(array, (int)count, -1);
		}
		SerializeIntElements(ar, *(int**)((nint)array + 4), *(int*)((nint)array + 8));
	}

	internal unsafe static CMenu* MenuGetSubMenu(CMenu* menu, int nPos)
	{
		// Reads the menu handle from offset 4 and maps the submenu handle to a CMenu object. The
		// result is whatever MenuFromHandle returns for the handle GetSubMenu gives back.
		return MenuFromHandle(GetSubMenu(*(HMENU__**)((nint)menu + 4), nPos));
	}

	/// <summary>
	/// Unlike MenuGetSubMenu, this one accepts a null menu and returns a null handle for it.
	/// </summary>
	internal unsafe static HMENU__* MenuGetSafeHandle(CMenu* menu)
	{
		HMENU__* handle = null;
		if (menu != null)
		{
			handle = *(HMENU__**)((nint)menu + 4);
		}
		return handle;
	}

	internal unsafe static int MenuLoad(CMenu* menu, uint nIDResource)
	{
		// Only the low 16 bits of the ID are used, passed as an integer resource name. The type
		// argument 4 is RT_MENU.
		ushort resourceId = (ushort)nIDResource;
		return MenuAttach(menu, LoadMenuW(AfxFindResourceHandle((char*)resourceId, (char*)4), (char*)resourceId));
	}

	internal unsafe static CRuntimeClass* CreateTemplateGetBaseClass()
	{
		return BCGPDialogGetThisClass();
	}

	internal unsafe static void CreateTemplateDoDataExchange(CCreateTemplate* dialog, CDataExchange* pDX)
	{
		// Each control ID is tied to a control object embedded in the dialog at the given byte
		// offset.
		DDX_Control(pDX, 2043, (CWnd*)((nint)dialog + 6472));
		DDX_Control(pDX, 2055, (CWnd*)((nint)dialog + 8464));
		DDX_Control(pDX, 2068, (CWnd*)((nint)dialog + 10436));
		DDX_Control(pDX, 2069, (CWnd*)((nint)dialog + 10552));
	}

	internal unsafe static AFX_MSGMAP* CreateTemplateGetMessageMap(CCreateTemplate* dialog)
	{
		return CreateTemplateGetThisMessageMap();
	}

	/// <summary>
	/// An Escape key press (message 256) is always consumed, so it never closes the dialog. Enter is
	/// consumed unless focus is on OK (1), Cancel (2) or control 2043. Everything else goes to the
	/// base handler.
	/// </summary>
	internal unsafe static int CreateTemplatePreTranslateMessage(CCreateTemplate* dialog, tagMSG* pMsg)
	{
		// Only message 256 yields a key code, from wParam at offset 8. Every other message gives 0
		// and falls straight through to the base handler.
		uint key = *(uint*)((nint)pMsg + 4) == 256 ? *(uint*)((nint)pMsg + 8) : 0u;
		if (key == 27 || key == 13)
		{
			if (key != 13)
			{
				return 1;
			}
			CWnd* focus = WndFromHandle(GetFocus());
			// Enter is let through only when focus is on OK (1), Cancel (2) or control 2043.
			// Anywhere else it is swallowed by returning 1.
			if ((nint)focus != (nint)WndGetDlgItem((CWnd*)dialog, 1) && (nint)focus != (nint)WndGetDlgItem((CWnd*)dialog, 2) && (nint)focus != (nint)WndGetDlgItem((CWnd*)dialog, 2043))
			{
				return 1;
			}
		}
		return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
	}

	internal unsafe static AFX_MSGMAP* CheckComboBoxGetMessageMap(CCheckComboBox* comboBox)
	{
		return CheckComboBoxGetThisMessageMap();
	}

	internal unsafe static int CheckComboBoxCreate(CCheckComboBox* comboBox, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID)
	{
		// Clears style bits 0xC and forces 0x223, which includes CBS_HASSTRINGS and
		// CBS_DROPDOWNLIST. For example, a dwStyle of 0x0F becomes 0x03 after masking and 0x223
		// after the OR.
		return ComboBoxCreate((CComboBox*)comboBox, (dwStyle & 0xFFFFFFF3u) | 0x223u, rect, pParentWnd, nID);
	}

	internal unsafe static void CheckComboBoxSetActive(CCheckComboBox* comboBox)
	{
		// Writes the static activeCheckComboBox, which is shared by all instances. A later call
		// replaces the earlier combo box.
		activeCheckComboBox = comboBox;
	}

	internal unsafe static void CheckComboBoxCheckAll(CCheckComboBox* comboBox, int bCheck)
	{
		// CB_GETCOUNT (326) gives the item count. The window handle of each control object is read
		// from offset 32.
		int count = SendMessageW(*(HWND__**)((nint)comboBox + 32), 326u, 0u, 0);
		for (int i = 0; i < count; i++)
		{
			// CB_SETITEMDATA (337) stores bCheck as the item's data. A negative result (CB_ERR)
			// skips the flag reset and repaint for that item.
			if (SendMessageW(*(HWND__**)((nint)comboBox + 32), 337u, (uint)i, bCheck) >= 0)
			{
				*(int*)((nint)comboBox + 1356) = 0;
				// Passing 0 as bErase repaints the control without erasing its background first.
				InvalidateRect(*(HWND__**)((nint)comboBox + 32), null, 0);
			}
		}
	}

	/// <summary>
	/// Handles a get-text request: wParam is the caller's buffer size in characters and lParam the
	/// buffer address. CheckComboBoxRecalcText runs before the string at offset 1352 is read. A
	/// null buffer returns 0 without copying.
	/// </summary>
	internal unsafe static int CheckComboBoxOnGetText(CCheckComboBox* comboBox, uint wParam, int lParam)
	{
		CheckComboBoxRecalcText(comboBox);
		if (lParam == 0)
		{
			return 0;
		}
		CSimpleStringW* text = (CSimpleStringW*)((nint)comboBox + 1352);
		// lstrcpynW copies at most wParam-1 characters plus a terminator. The return value is
		// still the full string length, so a caller can detect truncation by comparing the two.
		lstrcpynW((char*)lParam, SimpleStringGetString(text), (int)wParam);
		return SimpleStringGetLength(text);
	}

	internal unsafe static int CheckComboBoxOnGetTextLength(CCheckComboBox* comboBox, uint wParam, int lParam)
	{
		CheckComboBoxRecalcText(comboBox);
		return SimpleStringGetLength((CSimpleStringW*)((nint)comboBox + 1352));
	}

	internal unsafe static int CheckComboBoxSetCheck(CCheckComboBox* comboBox, int nIndex, int bFlag)
	{
		// Same as one pass of CheckComboBoxCheckAll but for a single index. The CB_SETITEMDATA
		// result is returned, so -1 signals a bad index.
		int result = SendMessageW(*(HWND__**)((nint)comboBox + 32), 337u, (uint)nIndex, bFlag);
		if (result >= 0)
		{
			*(int*)((nint)comboBox + 1356) = 0;
			InvalidateRect(*(HWND__**)((nint)comboBox + 32), null, 0);
		}
		return result;
	}

	internal unsafe static int CheckComboBoxGetCheck(CCheckComboBox* comboBox, int nIndex)
	{
		// CB_GETITEMDATA (336) returns the stored check value, or -1 for an index out of range.
		return SendMessageW(*(HWND__**)((nint)comboBox + 32), 336u, (uint)nIndex, 0);
	}

	internal unsafe static void CheckComboBoxOnCloseUp(CCheckComboBox* comboBox)
	{
	}

	internal unsafe static void AuditFolderInfoDestroy(CAuditFolderInfo* info)
	{
		StringDestroy((ATL.CStringW*)info);
	}

	internal unsafe static std.list_StringListItem* StringListConstruct(std.list_StringListItem* list)
	{
		*(int*)list = 0;
		*(int*)((nint)list + 4) = 0;
		*(int*)list = (int)StringListBuyHeadNode((std._List_alloc_StringListItem*)list, null, null);
		return list;
	}

	internal unsafe static void StringListNodeHolderDestroy(std._List_buy_StringListItem* holder)
	{
		// Frees the single node pointer held at offset 0 of the holder.
		delete(*(void**)holder);
	}

	internal unsafe static std._List_const_iterator_StringListItem* StringListIteratorConstruct(std._List_const_iterator_StringListItem* iterator, std._List_node_StringListItem* _Pnode, std._List_val_StringListItem* _Plist)
	{
		*(std._List_node_StringListItem**)iterator = _Pnode;
		return iterator;
	}

	internal unsafe static void DBUpdateInfoGetScheduleSummary(CDBUpdateInfo* info, ATL.CStringW* rstrScheduleSummary)
	{
		// The schedule kind at offset 12 picks the summary: 0 daily, 1 weekly, 2 monthly. Any
		// other value leaves rstrScheduleSummary unchanged.
		switch (*(int*)((nint)info + 12))
		{
		case 0:
			DBUpdateInfoGetDailySummary(info, rstrScheduleSummary);
			break;
		case 1:
			DBUpdateInfoGetWeeklySummary(info, rstrScheduleSummary);
			break;
		case 2:
			DBUpdateInfoGetMonthlySummary(info, rstrScheduleSummary);
			break;
		}
	}

	internal unsafe static void StringVectorDestroy(std.vector_CStringW* vector)
	{
		StringVectorTidy(vector);
	}

	internal unsafe static void StringNodeListNodeHolderDestroy(std._List_buy_CStringW* holder)
	{
		delete(*(void**)holder);
	}

	internal unsafe static std._List_buy_CStringW* StringNodeListConstruct(std._List_buy_CStringW* list, std.allocator_CStringW* _Al)
	{
		*(int*)list = 0;
		*(int*)((nint)list + 4) = 0;
		*(int*)list = (int)StringNodeListBuyHeadNode((std._List_alloc_CStringW*)list, null, null);
		return list;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringNodeListIteratorEquals(std._List_unchecked_const_iterator_CStringW* left, std._List_unchecked_const_iterator_CStringW* _Right)
	{
		if (*(int*)left == *(int*)_Right)
		{
			return true;
		}
		return false;
	}

	internal unsafe static void StringVectorTidy(std.vector_CStringW* vector)
	{
		// The first-element pointer at offset 0 is the guard. Because it is zeroed below, a second
		// Tidy on the same vector does nothing.
		if (*(int*)vector != 0)
		{
			ContainerOrphanAll((std._Container_base0*)vector);
			// Destroys every string from first (offset 0) to last (offset 4) before the block is
			// freed. Offset 8, the capacity end, is zeroed along with the other two pointers.
			StringVectorDestroyRange(vector, *(ATL.CStringW**)vector, *(ATL.CStringW**)((nint)vector + 4));
			delete(*(void**)vector);
			*(int*)vector = 0;
			*(int*)((nint)vector + 4) = 0;
			*(int*)((nint)vector + 8) = 0;
		}
	}

	internal unsafe static void StringNodeListFreeNode(std._List_alloc_CStringW* list, std._List_node_CStringW* _Pnode)
	{
		delete(_Pnode);
	}

	internal unsafe static void StringVectorDestroyRange(std.vector_CStringW* vector, ATL.CStringW* _First, ATL.CStringW* _Last)
	{
		ATL.CStringW* current = _First;
		// Walks the range in 4-byte steps, one CStringW each. For example, first = 0x1000 and last
		// = 0x100C destroys three strings; an empty range destroys none.
		if (current != _Last)
		{
			do
			{
				StringDestroy(current);
				current = (ATL.CStringW*)((nint)current + 4);
			}
			while (current != _Last);
		}
	}

	internal unsafe static std._List_const_iterator_CStringW* StringNodeListIteratorConstruct(std._List_const_iterator_CStringW* iterator, std._List_node_CStringW* _Pnode, std._List_val_CStringW* _Plist)
	{
		*(std._List_node_CStringW**)iterator = _Pnode;
		return iterator;
	}

	internal static double DoubleFromDate(double date)
	{
		// 5.787e-6 is half a second as a fraction of a day (0.5 / 86400). Any value above minus
		// half a second is returned unchanged.
		if (date > -5.7870370370370368E-06)
		{
			return date;
		}
		// For negative dates, the fraction counts forward from the whole day, so it is mirrored.
		// For example, -1.25 has ceiling -1, date minus ceiling is -0.25, and the result is -1 +
		// 0.25 = -0.75, which orders correctly against other dates.
		double wholeDays = Math.Ceiling(date);
		return wholeDays - (date - wholeDays);
	}

	internal unsafe static void DateTimeSpanCheckRange(ATL.COleDateTimeSpan* span)
	{
		double value = *(double*)span;
		// A span outside ±3615897 days sets the status word at offset 8 to 1. A span already in
		// range keeps its status.
		if (value < -3615897.0 || value > 3615897.0)
		{
			*(int*)((nint)span + 8) = 1;
		}
	}

	internal static void CheckOleError(int hr)
	{
		// -2147024882 is E_OUTOFMEMORY, which becomes an MFC memory exception. Every other
		// HRESULT, success codes included, is raised as an OLE exception.
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	internal unsafe static CFileDatasetInfo* FileDatasetInfoConstruct(CFileDatasetInfo* info)
	{
		FileConstruct((CFile*)info);
		return info;
	}

	internal unsafe static std._Tree_unchecked_iterator_TreeItem* TreeIteratorCopy(std._Tree_iterator_TreeItem* source, std._Tree_unchecked_iterator_TreeItem* result)
	{
		*(int*)result = *(int*)source;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TreeIteratorEquals(std._Tree_unchecked_const_iterator_TreeItem* left, std._Tree_unchecked_const_iterator_TreeItem* _Right)
	{
		// Two tree iterators are equal exactly when they point at the same node.
		if (*(int*)left == *(int*)_Right)
		{
			return true;
		}
		return false;
	}

	internal unsafe static std._Tree_const_iterator_TreeItem* TreeIteratorConstruct(std._Tree_const_iterator_TreeItem* iterator, std._Tree_node_TreeItem* _Pnode, std._Tree_val_TreeItem* _Plist)
	{
		*(std._Tree_node_TreeItem**)iterator = _Pnode;
		return iterator;
	}

	internal unsafe static void TreeNodeHolderDestroy(std._Tree_comp_TreeItem* holder)
	{
		delete(*(void**)holder);
	}

	internal unsafe static void ServerDetailsInSet(CServerDetailsIn* details, ATL.CStringW* crstrServerName, ATL.CStringW* crstrUserName, ATL.CStringW* crstrPwd)
	{
		// The server name, user name and password are three consecutive CStringW fields at offsets
		// 0, 4 and 8.
		StringAssign((ATL.CStringW*)details, crstrServerName);
		CServerDetailsIn* userName = (CServerDetailsIn*)((nint)details + 4);
		StringAssign((ATL.CStringW*)userName, crstrUserName);
		CServerDetailsIn* password = (CServerDetailsIn*)((nint)details + 8);
		StringAssign((ATL.CStringW*)password, crstrPwd);
		// Trimming happens after assignment, so the stored values lose any surrounding whitespace.
		// ServerDetailsInGet hands back these trimmed copies without trimming again.
		StringTrim((ATL.CSimpleStringW*)details);
		StringTrim((ATL.CSimpleStringW*)userName);
		StringTrim((ATL.CSimpleStringW*)password);
	}

	internal unsafe static void ServerDetailsInGet(CServerDetailsIn* details, ATL.CStringW* rstrServerName, ATL.CStringW* rstrUserName, ATL.CStringW* rstrPwd)
	{
		StringAssign(rstrServerName, (ATL.CStringW*)details);
		StringAssign(rstrUserName, (ATL.CStringW*)((nint)details + 4));
		StringAssign(rstrPwd, (ATL.CStringW*)((nint)details + 8));
	}

	internal unsafe static void ServerDetailsInGetServerName(CServerDetailsIn* details, ATL.CStringW* rstrServerName)
	{
		StringAssign(rstrServerName, (ATL.CStringW*)details);
	}

	internal unsafe static int GridCtrlEx3sDefaultResult(CBCGPGridCtrlEx3s* grid)
	{
		return 0;
	}

	internal unsafe static CRuntimeClass* GridCtrlEx3sGetBaseClass()
	{
		return BCGPGridCtrlGetThisClass();
	}

	internal unsafe static void GridCtrlEx3sDestruct(CBCGPGridCtrlEx3s* grid)
	{
		BCGPGridCtrlDestruct((CBCGPGridCtrl*)grid);
	}

	internal unsafe static void DeleteTemplatesDoDataExchange(CDeleteTemplates* dialog, CDataExchange* pDX)
	{
		// The same IDs 2043 and 2055 as in the create-template dialog, bound to different offsets
		// in this dialog.
		DDX_Control(pDX, 2043, (CWnd*)((nint)dialog + 6440));
		DDX_Control(pDX, 2055, (CWnd*)((nint)dialog + 8336));
	}

	internal unsafe static AFX_MSGMAP* DeleteTemplatesGetMessageMap(CDeleteTemplates* dialog)
	{
		return DeleteTemplatesGetThisMessageMap();
	}

	internal unsafe static int DeleteTemplatesPreTranslateMessage(CDeleteTemplates* dialog, tagMSG* pMsg)
	{
		uint key = *(uint*)((nint)pMsg + 4) == 256 ? *(uint*)((nint)pMsg + 8) : 0u;
		if (key == 27 || key == 13)
		{
			if (key != 13)
			{
				return 1;
			}
			CWnd* focus = WndFromHandle(GetFocus());
			// Unlike the create-template dialog, only OK and Cancel let Enter through here.
			if ((nint)focus != (nint)WndGetDlgItem((CWnd*)dialog, 1) && (nint)focus != (nint)WndGetDlgItem((CWnd*)dialog, 2))
			{
				return 1;
			}
		}
		return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
	}

	internal unsafe static void MapNodeHolderDestroy(std._Tree_comp_CStringW_MapValue* holder)
	{
		delete(*(void**)holder);
	}

	internal unsafe static std._Tree_CStringW_MapValue* MapConstruct(std._Tree_CStringW_MapValue* map, std.less_CStringW* _Parg, std.allocator_pair_const_CStringW_MapValue* _Al)
	{
		*(int*)map = 0;
		*(int*)((nint)map + 4) = 0;
		*(int*)map = (int)MapBuyHeadNode((std._Tree_alloc_CStringW_MapValue*)map);
		return map;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MapIteratorEquals(std._Tree_unchecked_const_iterator_CStringW_MapValue* left, std._Tree_unchecked_const_iterator_CStringW_MapValue* _Right)
	{
		if (*(int*)left == *(int*)_Right)
		{
			return true;
		}
		return false;
	}

	internal unsafe static std._Tree_const_iterator_CStringW_MapValue* MapIteratorConstruct(std._Tree_const_iterator_CStringW_MapValue* iterator, std._Tree_node_CStringW_MapValue* _Pnode, std._Tree_val_CStringW_MapValue* _Plist)
	{
		*(std._Tree_node_CStringW_MapValue**)iterator = _Pnode;
		return iterator;
	}

	internal unsafe static std._Tree_node_CStringW_MapValue* MapAllocateNodes(uint _Count, std._Tree_node_CStringW_MapValue* hint)
	{
		void* memory = null;
		// A count of 0 returns null without allocating or raising.
		if (_Count != 0u)
		{
			// Each node takes 24 bytes, and 178956970 × 24 = 4294967280 is the largest product
			// that fits in 32 bits. A larger count raises out-of-memory instead of wrapping into a
			// small allocation.
			if (178956970u < _Count)
			{
				RaiseOutOfMemory();
				return null;
			}
			memory = @new(_Count * 24u);
			if (memory == null)
			{
				RaiseOutOfMemory();
				return null;
			}
		}
		return (std._Tree_node_CStringW_MapValue*)memory;
	}

	internal unsafe static ATL.CStringW* StringArrayElementAt(CStringArray* array, int nIndex)
	{
		// Valid indexes run from 0 to the count at offset 8 minus 1. Elements are 4 bytes from the
		// base at offset 4, so index 2 maps to base + 8. Anything else throws.
		if (nIndex >= 0 && nIndex < *(int*)((nint)array + 8))
		{
			return (ATL.CStringW*)(nIndex * 4 + *(int*)((nint)array + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static CRuntimeClass* DialogDropboxHelpGetBaseClass()
	{
		return BCGPDialogGetThisClass();
	}

	internal unsafe static void DialogDropboxHelpDoDataExchange(CDialogDropboxHelp* dialog, CDataExchange* pDX)
	{
	}

	internal unsafe static void DialogDropboxHelpOnSize(CDialogDropboxHelp* dialog, uint nType, int cx, int cy)
	{
		BCGPDialogOnSize((CBCGPDialog*)dialog, nType, cx, cy);
	}

	internal unsafe static AFX_MSGMAP* DialogDropboxHelpGetMessageMap(CDialogDropboxHelp* dialog)
	{
		return DialogDropboxHelpGetThisMessageMap();
	}

	internal unsafe static int DialogDropboxHelpOnInitDialog(CDialogDropboxHelp* dialog)
	{
		// The base result is ignored, and 1 is always returned.
		BCGPDialogOnInitDialog((CBCGPDialog*)dialog);
		return 1;
	}

	internal unsafe static CRuntimeClass* DistributedClassifierGetBaseClass()
	{
		return DistributedClassifierBaseGetThisClass();
	}

	internal unsafe static void DistributedClassifierDoDataExchange(CDistributedClassifier* view, CDataExchange* pDX)
	{
		// The two controls sit at offsets 508 and 2412 of the view.
		DDX_Control(pDX, 2055, (CWnd*)((nint)view + 508));
		DDX_Control(pDX, 2083, (CWnd*)((nint)view + 2412));
	}

	internal unsafe static AFX_MSGMAP* DistributedClassifierGetMessageMap(CDistributedClassifier* view)
	{
		return DistributedClassifierGetThisMessageMap();
	}

	internal unsafe static void DistributedClassifierOnFirstOption(CDistributedClassifier* view)
	{
		*(int*)((nint)view + 504) = 0;
		WndEnableWindow(WndGetDlgItem((CWnd*)view, 2042), 0);
	}

	internal unsafe static void DistributedClassifierOnSecondOption(CDistributedClassifier* view)
	{
		*(int*)((nint)view + 504) = 1;
		WndEnableWindow(WndGetDlgItem((CWnd*)view, 2042), 0);
	}

	internal unsafe static void DistributedClassifierOnThirdOption(CDistributedClassifier* view)
	{
		*(int*)((nint)view + 504) = 2;
		// Disabling then re-enabling leaves control 2042 enabled for the third option.
		WndEnableWindow(WndGetDlgItem((CWnd*)view, 2042), 0);
		WndEnableWindow(WndGetDlgItem((CWnd*)view, 2042), 1);
	}

	internal unsafe static HWND__** HwndListGetHead(CHwndList* list)
	{
		// The head node pointer is at offset 4, and the stored HWND sits 8 bytes into the node. An
		// empty list throws instead of returning a pointer into address 8.
		uint head = *(uint*)((nint)list + 4);
		if (head == 0)
		{
			AfxThrowInvalidArgException();
		}
		return (HWND__**)(head + 8);
	}

	internal unsafe static CDistributedClassifier.ST_AgentServerInfo* AgentServerInfoAssign(CDistributedClassifier.ST_AgentServerInfo* target, CDistributedClassifier.ST_AgentServerInfo* source)
	{
		// Copies six CStringW fields and one int at offset 16, which matches the 28-byte element
		// size used in SerializeAgentServerInfoElements.
		StringAssign((ATL.CStringW*)target, (ATL.CStringW*)source);
		StringAssign((ATL.CStringW*)((nint)target + 4), (ATL.CStringW*)((nint)source + 4));
		StringAssign((ATL.CStringW*)((nint)target + 8), (ATL.CStringW*)((nint)source + 8));
		StringAssign((ATL.CStringW*)((nint)target + 12), (ATL.CStringW*)((nint)source + 12));
		*(int*)((nint)target + 16) = *(int*)((nint)source + 16);
		StringAssign((ATL.CStringW*)((nint)target + 20), (ATL.CStringW*)((nint)source + 20));
		StringAssign((ATL.CStringW*)((nint)target + 24), (ATL.CStringW*)((nint)source + 24));
		return target;
	}

	internal unsafe static void AgentServerInfoListRemoveAll(CAgentServerInfoList* list)
	{
		CAgentServerInfoList.CNode* node = *(CAgentServerInfoList.CNode**)((nint)list + 4);
		if (node != null)
		{
			do
			{
				// Each node keeps its next pointer at offset 0 and its payload at offset 8. Every
				// payload is destroyed before the list fields are reset.
				AgentServerInfoDestroy((CDistributedClassifier.ST_AgentServerInfo*)((nint)node + 8));
				node = *(CAgentServerInfoList.CNode**)node;
			}
			while (node != null);
		}
		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 8) = 0;
		*(int*)((nint)list + 4) = 0;
		// Node memory is released as whole blocks through the chain at offset 20, not node by
		// node. It is cleared afterwards so the chain is not freed twice.
		PlexFreeDataChain(*(CPlex**)((nint)list + 20));
		*(int*)((nint)list + 20) = 0;
	}

	internal unsafe static void SerializeAgentServerInfoElements(CArchive* ar, CDistributedClassifier.ST_AgentServerInfo* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(uint*)((nint)ar + 24) & 1u) == 0u)
		{
			uint remaining = (uint)nCount;
			CDistributedClassifier.ST_AgentServerInfo* current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					// Elements are 28 bytes, so the chunk limit is 76695844, whose byte size is
					// 2147483632. That stays within the positive int range needed by the (int)
					// cast when the pointer is advanced.
					uint chunk = ((remaining < 76695844u) ? remaining : 76695844u);
					uint byteCount = chunk * 28;
					ArchiveWrite(ar, current, byteCount);
					remaining -= chunk;
					current = (CDistributedClassifier.ST_AgentServerInfo*)((nint)current + (int)byteCount);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			CDistributedClassifier.ST_AgentServerInfo* current = pElements;
			while (remaining > 0u)
			{
				uint chunk = ((remaining < 76695844u) ? remaining : 76695844u);
				uint byteCount = chunk * 28;
				// A short read throws an end-of-file archive exception, as with the int helper.
				if (ArchiveRead(ar, current, byteCount) != byteCount)
				{
					AfxThrowArchiveException(CArchiveException.endOfFile, null);
					break;
				}
				remaining -= chunk;
				current = (CDistributedClassifier.ST_AgentServerInfo*)((nint)current + (int)byteCount);
			}
		}
	}

	internal unsafe static void SerializeIniSectionElements(CArchive* ar, CIniFile.CIniSection** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(uint*)((nint)ar + 24) & 1u) == 0u)
		{
			uint remaining = (uint)nCount;
			CIniFile.CIniSection** current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					// Stores the section pointers themselves, 4 bytes each, using the same
					// 536870911-element chunk limit as SerializeIntElements.
					uint chunk = ((remaining < 536870911u) ? remaining : 536870911u);
					ArchiveWrite(ar, current, chunk * 4u);
					remaining -= chunk;
					current = (CIniFile.CIniSection**)((nint)current + (int)(chunk * 4u));
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			CIniFile.CIniSection** current = pElements;
			while (remaining > 0u)
			{
				uint chunk = ((remaining < 536870911u) ? remaining : 536870911u);
				uint byteCount = chunk * 4u;
				if (ArchiveRead(ar, current, byteCount) != byteCount)
				{
					AfxThrowArchiveException(CArchiveException.endOfFile, null);
					break;
				}
				remaining -= chunk;
				current = (CIniFile.CIniSection**)((nint)current + (int)byteCount);
			}
		}
	}

	internal unsafe static void FileSetFilePath(CFile* file, char* lpszNewName)
	{
		if (lpszNewName != null)
		{
			// The path string lives at offset 12 of the file object. A null name throws, and the
			// old path stays as it was.
			StringAssign((ATL.CStringW*)((nint)file + 12), lpszNewName);
		}
		else
		{
			AfxThrowInvalidArgException();
		}
	}

	internal unsafe static void HwndListRemoveAll(CHwndList* list)
	{
		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 8) = 0;
		*(int*)((nint)list + 4) = 0;
		PlexFreeDataChain(*(CPlex**)((nint)list + 20));
		*(int*)((nint)list + 20) = 0;
	}

	internal unsafe static CRuntimeClass* DlgAddFolderGetBaseClass()
	{
		return BCGPDialogGetThisClass();
	}

	internal unsafe static void DlgAddFolderDoDataExchange(CDlgAddFolder* dialog, CDataExchange* pDX)
	{
		DDX_Control(pDX, 2005, (CWnd*)((nint)dialog + 6344));
		DDX_Control(pDX, 2029, (CWnd*)((nint)dialog + 7688));
		DDX_Control(pDX, 2030, (CWnd*)((nint)dialog + 7804));
		DDX_Control(pDX, 2031, (CWnd*)((nint)dialog + 2440));
		DDX_Control(pDX, 2052, (CWnd*)((nint)dialog + 488));
		DDX_Control(pDX, 2079, (CWnd*)((nint)dialog + 4392));
	}

	internal unsafe static AFX_MSGMAP* DlgAddFolderGetMessageMap(CDlgAddFolder* dialog)
	{
		return DlgAddFolderGetThisMessageMap();
	}

	internal unsafe static void DlgAddFolderOnFirstNotify(CDlgAddFolder* dialog)
	{
	}

	internal unsafe static void DlgAddFolderOnSelChangeCombo(CDlgAddFolder* dialog)
	{
		HWND__* combo = *(HWND__**)((nint)dialog + 6376);
		// CB_GETCURSEL (327) picks the selected index, and that item's text is copied into the
		// selected-path string at offset 8000. With no selection the index passed is -1.
		ComboBoxGetLBText((CComboBox*)((nint)dialog + 6344), SendMessageW(combo, 327u, 0u, 0), (ATL.CStringW*)((nint)dialog + 8000));
	}

	internal unsafe static void DlgAddFolderOnSecondNotify(CDlgAddFolder* dialog)
	{
	}

	internal unsafe static void DlgAddFolderOnCheckClicked(CDlgAddFolder* dialog)
	{
		HWND__* checkBox = *(HWND__**)((nint)dialog + 2472);
		// BM_GETCHECK (240) on the check box at offset 2440. When it is checked, the control at
		// offset 488 is enabled.
		if (SendMessageW(checkBox, 240u, 0u, 0) != 0)
		{
			WndEnableWindow((CWnd*)((nint)dialog + 488), 1);
			return;
		}
		HWND__* dependentCheckBox = *(HWND__**)((nint)dialog + 520);
		// When unchecked, the dependent control at offset 488 is first cleared with BM_SETCHECK
		// (241) and state 0, then disabled. It therefore can never stay checked while disabled.
		SendMessageW(dependentCheckBox, 241u, 0u, 0);
		WndEnableWindow((CWnd*)((nint)dialog + 488), 0);
	}

	internal unsafe static void DlgAddFolderOnThirdNotify(CDlgAddFolder* dialog)
	{
	}

	internal unsafe static int DlgAddFolderPreTranslateMessage(CDlgAddFolder* dialog, tagMSG* pMsg)
	{
		uint key = *(uint*)((nint)pMsg + 4) == 256 ? *(uint*)((nint)pMsg + 8) : 0u;
		if (key == 27 || key == 13)
		{
			if (key != 13)
			{
				return 1;
			}
			CWnd* focus = WndFromHandle(GetFocus());
			if ((nint)focus != (nint)WndGetDlgItem((CWnd*)dialog, 1) && (nint)focus != (nint)WndGetDlgItem((CWnd*)dialog, 2))
			{
				return 1;
			}
		}
		return BCGPDialogPreTranslateMessage((CBCGPDialog*)dialog, pMsg);
	}

	internal unsafe static void DlgAddFolderFillCombo(CDlgAddFolder* dialog)
	{
		HWND__* combo = *(HWND__**)((nint)dialog + 6376);
		// CB_DELETESTRING (324) on index 0 is repeated until CB_GETCOUNT reports no items,
		// emptying the combo.
		while (SendMessageW(combo, 326u, 0u, 0) > 0)
		{
			SendMessageW(*(HWND__**)((nint)dialog + 6376), 324u, 0u, 0);
			combo = *(HWND__**)((nint)dialog + 6376);
		}
		// The list at offset 8040 is added only when the check box at offset 4392 is unchecked.
		// The list at offset 8012 is always added afterwards, so its entries follow.
		if (SendMessageW(*(HWND__**)((nint)dialog + 4424), 240u, 0u, 0) == 0)
		{
			__POSITION* node = *(__POSITION**)((nint)dialog + 8040);
			while (node != null)
			{
				__POSITION* current = node;
				// Each list node holds its next pointer at offset 0 and its string at offset 8.
				// The next pointer is read before the string is used.
				node = *(__POSITION**)node;
				char* pszText = SimpleStringGetString((ATL.CSimpleStringW*)((nint)current + 8));
				SendMessageW(*(HWND__**)((nint)dialog + 6376), 323u, 0u, (int)pszText);
			}
		}
		__POSITION* entry = *(__POSITION**)((nint)dialog + 8012);
		while (entry != null)
		{
			__POSITION* current = entry;
			entry = *(__POSITION**)entry;
			char* pszText = SimpleStringGetString((ATL.CSimpleStringW*)((nint)current + 8));
			SendMessageW(*(HWND__**)((nint)dialog + 6376), 323u, 0u, (int)pszText);
		}
		ATL.CSimpleStringW* selectedPath = (ATL.CSimpleStringW*)((nint)dialog + 8000);
		char* selectedText = SimpleStringGetString(selectedPath);
		// CB_FINDSTRINGEXACT (344) searches from the start for the saved path. A match is selected
		// with CB_SETCURSEL (334), and the flag byte at offset 8004 is set to 0.
		int index = SendMessageW(*(HWND__**)((nint)dialog + 6376), 344u, 0u, (int)selectedText);
		if (index >= 0)
		{
			SendMessageW(*(HWND__**)((nint)dialog + 6376), 334u, (uint)index, 0);
			*(sbyte*)((nint)dialog + 8004) = 0;
		}
		else if (!SimpleStringIsEmpty(selectedPath))
		{
			*(sbyte*)((nint)dialog + 8004) = 1;
			char* pszText = SimpleStringGetString(selectedPath);
			SendMessageW(*(HWND__**)((nint)dialog + 6376), 323u, 0u, (int)pszText);
			int lastIndex = SendMessageW(*(HWND__**)((nint)dialog + 6376), 326u, 0u, 0) - 1;
			SendMessageW(*(HWND__**)((nint)dialog + 6376), 334u, (uint)lastIndex, 0);
		}
	}

	internal unsafe static std.list_int* LinkedListConstruct(std.list_int* list)
	{
		*(int*)list = 0;
		*(int*)((nint)list + 4) = 0;
		*(int*)list = (int)LinkedListBuyHeadNode((std._List_alloc_int*)list, null, null);
		return list;
	}

	internal unsafe static void LinkedListReverse(std.list_int* list)
	{
		std._List_node_int* head = *(std._List_node_int**)list;
		// Nodes keep the next pointer at offset 0 and the previous pointer at offset 4. Reversal
		// swaps the two on the head and on every node. For example, head→A→B→head becomes
		// head→B→A→head.
		std._List_node_int* node = *(std._List_node_int**)head;
		*(std._List_node_int**)head = *(std._List_node_int**)((nint)head + 4);
		*(std._List_node_int**)((nint)head + 4) = node;
		// An empty list, where the head points to itself, only has its own two links swapped.
		if (node != head)
		{
			do
			{
				std._List_node_int* current = node;
				node = *(std._List_node_int**)node;
				*(std._List_node_int**)current = *(std._List_node_int**)((nint)current + 4);
				*(std._List_node_int**)((nint)current + 4) = node;
			}
			while (node != head);
		}
	}

	internal unsafe static void LinkedListNodeHolderDestroy(std._List_buy_int* holder)
	{
		delete(*(void**)holder);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LinkedListIteratorEquals(std._List_unchecked_const_iterator_int* left, std._List_unchecked_const_iterator_int* _Right)
	{
		if (*(int*)left == *(int*)_Right)
		{
			return true;
		}
		return false;
	}

	internal unsafe static std._List_alloc_int* LinkedListDataConstruct(std._List_alloc_int* data, std.allocator_int* allocator)
	{
		*(int*)data = 0;
		*(int*)((nint)data + 4) = 0;
		*(int*)data = (int)LinkedListBuyHeadNode(data, null, null);
		return data;
	}

	internal unsafe static void LinkedListFreeNode(std._List_alloc_int* data, std._List_node_int* _Pnode)
	{
		delete(_Pnode);
	}

	internal unsafe static std._List_const_iterator_LinkedListItem* LinkedListIteratorConstruct(std._List_const_iterator_LinkedListItem* iterator, std._List_node_LinkedListItem* _Pnode, std._List_val_LinkedListItem* _Plist)
	{
		*(std._List_node_LinkedListItem**)iterator = _Pnode;
		return iterator;
	}

	internal unsafe static void LinkedListSwap(std.list_int* list, std.list_int* _Right)
	{
		// Swapping a list with itself does nothing. Otherwise the head pointers and the sizes at
		// offset 4 are exchanged, so no nodes move.
		if (list != _Right)
		{
			ContainerSwap((std._Container_base0*)list, (std._Container_base0*)_Right);
			std._List_node_int* head = *(std._List_node_int**)list;
			*(std._List_node_int**)list = *(std._List_node_int**)_Right;
			*(std._List_node_int**)_Right = head;
			uint size = (uint)(*(int*)((nint)list + 4));
			*(int*)((nint)list + 4) = *(int*)((nint)_Right + 4);
			*(int*)((nint)_Right + 4) = (int)size;
		}
	}

	internal unsafe static void LinkedListSplice(std.list_int* list, std._List_const_iterator_int _Where, std.list_int* _Right, std._List_const_iterator_int _First, std._List_const_iterator_int _Last, uint _Count)
	{
		LinkedListSpliceRange(list, _Where, _Right, _First, _Last, _Count);
	}

	internal unsafe static int ListCtrlGetNextSelectedItem(CListCtrl* listCtrl, __POSITION** pos)
	{
		// The position holds the item index plus one. For example, pos 3 returns index 2.
		uint index = (uint)(*(int*)pos - 1);
		HWND__* hwnd = *(HWND__**)((nint)listCtrl + 32);
		*(int*)pos = SendMessageW(hwnd, 4108u, index, 2) + 1;
		return (int)index;
	}

	internal unsafe static int ListCtrlInsertItem(CListCtrl* listCtrl, int nItem, char* lpszItem)
	{
		// Mask 1 is LVIF_TEXT; the state, image and parameter values are left at 0.
		return ListCtrlInsertItem(listCtrl, 1u, nItem, lpszItem, 0u, 0u, 0, 0);
	}

	internal unsafe static CWinApp* AfxGetApp()
	{
		// The application object pointer is read from offset 4 of the current module state.
		return *(CWinApp**)((nint)AfxGetModuleState() + 4);
	}

	internal unsafe static CRuntimeClass* DlgScheduleGetBaseClass()
	{
		return BCGPDialogGetThisClass();
	}

	internal unsafe static void DlgScheduleDoDataExchange(CDlgSchedule* dialog, CDataExchange* pDX)
	{
		// The two date-time controls are bound twice: once to COleDateTime values at offsets 504
		// and 516, and once to the control objects at offsets 540 and 656.
		DDX_DateTimeCtrl(pDX, 2023, (ATL.COleDateTime*)((nint)dialog + 504));
		DDX_DateTimeCtrl(pDX, 2024, (ATL.COleDateTime*)((nint)dialog + 516));
		DDX_Control(pDX, 2023, (CWnd*)((nint)dialog + 540));
		DDX_Control(pDX, 2024, (CWnd*)((nint)dialog + 656));
	}

	internal unsafe static AFX_MSGMAP* DlgScheduleGetMessageMap(CDlgSchedule* dialog)
	{
		return DlgScheduleGetThisMessageMap();
	}

	internal unsafe static void DlgScheduleOnSize(CDlgSchedule* dialog, uint nType, int cx, int cy)
	{
		BCGPDialogOnSize((CBCGPDialog*)dialog, nType, cx, cy);
	}

	internal unsafe static void DlgScheduleShowPage(CDlgSchedule* dialog)
	{
		// The page index at offset 484 chooses the visible child: 0 shows the daily page (offset
		// 492) and hides the weekly page (offset 496), 1 does the reverse. Any other value changes
		// neither.
		int page = *(int*)((nint)dialog + 484);
		if (page == 0)
		{
			WndShowWindow(*(CWnd**)((nint)dialog + 492), 5);
			WndShowWindow(*(CWnd**)((nint)dialog + 496), 0);
		}
		else if (page == 1)
		{
			WndShowWindow(*(CWnd**)((nint)dialog + 492), 0);
			WndShowWindow(*(CWnd**)((nint)dialog + 496), 5);
		}
	}

	internal unsafe static void DlgScheduleOnDaily(CDlgSchedule* dialog)
	{
		*(int*)((nint)dialog + 484) = 0;
		DlgScheduleShowPage(dialog);
	}

	internal unsafe static void DlgScheduleOnWeekly(CDlgSchedule* dialog)
	{
		*(int*)((nint)dialog + 484) = 1;
		DlgScheduleShowPage(dialog);
	}

	internal unsafe static HBRUSH__* DlgScheduleOnCtlColor(CDlgSchedule* dialog, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		return BCGPDialogOnCtlColor((CBCGPDialog*)dialog, pDC, pWnd, nCtlColor);
	}

	internal unsafe static int DlgScheduleValidate(CDlgSchedule* dialog, ATL.CStringW* rstrValidationMsg)
	{
		int result = 1;
		// Validation is delegated to the visible page. Any other page index returns 1 and leaves
		// the message string untouched.
		switch (*(int*)((nint)dialog + 484))
		{
		case 0:
			result = DlgScheduleDailyValidate(*(CDlgScheduleDaily**)((nint)dialog + 492), rstrValidationMsg);
			break;
		case 1:
			result = DlgScheduleWeeklyValidate(*(CDlgScheduleWeekly**)((nint)dialog + 496), rstrValidationMsg);
			break;
		}
		return result;
	}

	internal unsafe static void DlgScheduleOnOK(CDlgSchedule* dialog)
	{
		BCGPDialogOnOK((CBCGPDialog*)dialog);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DateTimeLessThan(ATL.COleDateTime* pDate, ATL.COleDateTime* date)
	{
		// Both dates must have status 0. Otherwise the result is false even if the numbers differ,
		// and neither date counts as less than the other.
		if (*(int*)((nint)pDate + 8) == 0 && *(int*)((nint)date + 8) == 0 && DoubleFromDate(*(double*)pDate) < DoubleFromDate(*(double*)date))
		{
			return true;
		}
		return false;
	}

	internal unsafe static CRuntimeClass* DlgScheduleMonthlyGetBaseClass()
	{
		return BCGPDialogGetThisClass();
	}

	internal unsafe static void DlgScheduleMonthlyDoDataExchange(CDlgScheduleMonthly* dialog, CDataExchange* pDX)
	{
		DDX_Control(pDX, 2026, (CWnd*)((nint)dialog + 488));
		DDX_Control(pDX, 2027, (CWnd*)((nint)dialog + 1856));
	}

	internal unsafe static AFX_MSGMAP* DlgScheduleMonthlyGetMessageMap(CDlgScheduleMonthly* dialog)
	{
		return DlgScheduleMonthlyGetThisMessageMap();
	}

	internal unsafe static void DlgScheduleMonthlyOnFirstNotify(CDlgScheduleMonthly* dialog)
	{
	}

	internal unsafe static void DlgScheduleMonthlyOnSecondNotify(CDlgScheduleMonthly* dialog)
	{
	}

	internal unsafe static std._Pairib_CStringW* TreeInsert(std._Tree_CStringW* tree, std._Pairib_CStringW* result, ATL.CStringW* _Val)
	{
		// Inserts with no position hint, using treeNilTag. The result pair is written into the
		// caller-supplied storage and returned.
		TreeInsertNoHint(tree, result, false, _Val, treeNilTag);
		return result;
	}
}
