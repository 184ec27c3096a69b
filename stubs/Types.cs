// Stand-in for the Win32, OLE, MFC, ATL, BCGControlBar and MSVC STL types that the program reads:
// their 32-bit layouts only (every pointer, handle and CStringW is 4 bytes).
global using CStringW = ATL.CStringW;
global using CSimpleStringW = ATL.CSimpleStringW;
using System.Runtime.InteropServices;

namespace ATL
{
    unsafe struct CSimpleStringW { public char* m_pszData; }
    unsafe struct CStringW { public char* m_pszData; }
    [StructLayout(LayoutKind.Sequential, Pack = 4)] struct COleDateTime { public double m_dt; public int m_status; }
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    struct COleDateTimeSpan { public double m_span; public DateTimeSpanStatus m_status; public enum DateTimeSpanStatus { valid, invalid, @null } }
}

namespace std
{
    struct _Container_base0 { }
    struct _Nonscalar_ptr_iterator_tag { }
    struct _Scalar_ptr_iterator_tag { }
    struct _Nil { }
    // Tree of CStringW (20-byte nodes) and its iterators, insert result and head.
    [StructLayout(LayoutKind.Sequential, Pack = 4)] unsafe struct _Tree_node_CStringW { public _Tree_node_CStringW* _Left, _Parent, _Right; public byte _Color, _Isnil; public CStringW _Myval; }
    unsafe struct _Tree_unchecked_const_iterator_CStringW { public _Tree_node_CStringW* _Ptr; }
    unsafe struct _Pairib_CStringW { public _Tree_node_CStringW* _Ptr; public byte _Inserted; }
    unsafe struct _Tree_CStringW { public _Tree_node_CStringW* _Myhead; public int _Mysize; }
    unsafe struct _Tree_comp_CStringW { public _Tree_node_CStringW* _Myhead; public int _Mysize; }
    unsafe struct _Tree_const_iterator_CStringW { public _Tree_node_CStringW* _Ptr; }
    struct less_CStringW { } struct allocator_CStringW { } struct _Tree_alloc_CStringW { } struct _Tree_val_CStringW { }
    // Tree of (CStringW, int) pairs (24-byte nodes), its iterators and heads.
    [StructLayout(LayoutKind.Sequential, Pack = 4)] struct pair_const_CStringW_int { public CStringW first; public int second; }
    [StructLayout(LayoutKind.Sequential, Pack = 4)] unsafe struct _Tree_node_CStringW_int { public _Tree_node_CStringW_int* _Left, _Parent, _Right; public byte _Color, _Isnil; public pair_const_CStringW_int _Myval; }
    [StructLayout(LayoutKind.Explicit)] unsafe struct _Tree_CStringW_int { [FieldOffset(0)] public _Tree_node_CStringW_int* _Myhead; [FieldOffset(0)] public _Tree_node_CStringW_int* _Ptr; [FieldOffset(4)] public int _Mysize; }
    unsafe struct _Tree_comp_CStringW_int { public _Tree_node_CStringW_int* _Myhead; public int _Mysize; }
    unsafe struct _Tree_buy_CStringW_int { public _Tree_node_CStringW_int* _Myhead; public int _Mysize; }
    unsafe struct _Tree_alloc_CStringW_int { public _Tree_node_CStringW_int* _Myhead; public int _Mysize; }
    unsafe struct _Tree_unchecked_const_iterator_CStringW_int { public _Tree_node_CStringW_int* _Ptr; }
    unsafe struct _Tree_iterator_CStringW_int { public _Tree_node_CStringW_int* _Ptr; }
    unsafe struct _Tree_const_iterator_CStringW_int { public _Tree_node_CStringW_int* _Ptr; }
    struct pair_CStringW_int { public CStringW first; public int second; }
    struct allocator_pair_const_CStringW_int { } struct _Tree_val_CStringW_int { }
    // Vectors of int and CStringW; an owning pointer.
    unsafe struct vector_int { public int* _Myfirst, _Mylast, _Myend; }
    unsafe struct vector_CStringW { public CStringW* _Myfirst, _Mylast, _Myend; }
    unsafe struct auto_ptr_void { public void* _Myptr; }
    struct _Wrap_alloc_CStringW { } struct _Wrap_alloc_int { }
    // Lists, maps and their iterators, read by offset only.
    struct _Tree_unchecked_const_iterator_TreeItem { } struct list_StringListItem { }
    struct _List_buy_StringListItem { } struct _List_alloc_StringListItem { }
    struct _List_node_StringListItem { } struct _List_val_StringListItem { }
    struct _List_const_iterator_StringListItem { }
    struct _List_unchecked_const_iterator_CStringW { } struct _List_buy_CStringW { }
    struct _List_node_CStringW { } struct _List_alloc_CStringW { } struct _List_val_CStringW { }
    struct _List_const_iterator_CStringW { } struct _Tree_const_iterator_TreeItem { }
    struct _Tree_iterator_TreeItem { } struct _Tree_unchecked_iterator_TreeItem { }
    struct _Tree_val_TreeItem { } struct _Tree_node_TreeItem { } struct _Tree_comp_TreeItem { }
    struct _Tree_unchecked_const_iterator_CStringW_MapValue { } struct _Tree_CStringW_MapValue { }
    struct _Tree_comp_CStringW_MapValue { } struct allocator_pair_const_CStringW_MapValue { }
    struct _Tree_alloc_CStringW_MapValue { } struct _Tree_node_CStringW_MapValue { }
    struct _Tree_val_CStringW_MapValue { } struct _Tree_const_iterator_CStringW_MapValue { }
    unsafe struct _List_const_iterator_int { public _List_node_int* _Ptr; }
    struct _List_unchecked_const_iterator_int { } struct list_int { } struct _List_buy_int { }
    struct _List_val_LinkedListItem { } struct _List_node_LinkedListItem { } struct allocator_int { }
    struct _List_alloc_int { } struct _List_const_iterator_LinkedListItem { }
    unsafe struct _List_node_int { public _List_node_int* _Next, _Prev; public int _Myval; }
}

struct HWND__ { } struct HMENU__ { } struct HBRUSH__ { } struct HBITMAP__ { } struct __POSITION { }
unsafe struct CPlex { public CPlex* pNext; }
struct CObject { } struct CException { } struct CDumpContext { }
unsafe struct CRuntimeClass { public char* m_lpszClassName; }
unsafe struct AFX_MSGMAP { public void* pfnGetBaseMap; public AFX_MSGMAP_ENTRY* lpEntries; }
unsafe struct AFX_MSGMAP_ENTRY { public uint nMessage, nCode, nID, nSig; public void* pfn; }
unsafe struct CDataExchange { public int m_bSaveAndValidate; public CWnd* m_pDlgWnd; public int m_idLastControl; }
[StructLayout(LayoutKind.Explicit, Size = 116)] unsafe struct CWnd { [FieldOffset(0)] public void** vptr; [FieldOffset(32)] public HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 116)] unsafe struct CComboBox { [FieldOffset(32)] public HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 116)] unsafe struct CListCtrl { [FieldOffset(32)] public HWND__* m_hWnd; }
/// <summary>
/// These three have no fields here, while in MFC each derives from CWnd and so carries its window
/// handle at the same place as CWnd's; the tests only ever reach one of them through a cast from a
/// CWnd*.
/// </summary>
struct CButton { } struct CDialog { } struct CPropertyPage { }
[StructLayout(LayoutKind.Sequential, Size = 116)] struct CPropertySheet { }
unsafe struct CGdiObject { public void* vptr; public void* m_hObject; }
unsafe struct CFont { public void* vptr; public void* m_hObject; }
struct CBitmap { }
unsafe struct CDC { public void* vptr; public void* m_hDC; }
struct CRect { public int left, top, right, bottom; }
struct tagRECT { public int left, top, right, bottom; }
struct CSize { public int cx, cy; }
struct tagPOINT { public int x, y; }
unsafe struct tagMSG { public HWND__* hwnd; public uint message, wParam; public int lParam; public uint time; public tagPOINT pt; }
unsafe struct tagDRAWITEMSTRUCT { public uint CtlType, CtlID, itemID, itemAction, itemState; public HWND__* hwndItem; public void* hDC; public tagRECT rcItem; public uint itemData; }
[StructLayout(LayoutKind.Explicit, Size = 16)] unsafe struct tagVARIANT { [FieldOffset(0)] public ushort vt; [FieldOffset(8)] public char* bstrVal; }
[StructLayout(LayoutKind.Sequential, Size = 16)] struct COleVariant { }
[StructLayout(LayoutKind.Sequential, Size = 16)] struct _variant_t { }
unsafe struct _bstr_t { public Data_t* m_Data; public struct Data_t { public char* m_wstr; public sbyte* m_str; public int m_RefCount; } }
// CObList and the CList instances: vptr, head 4, tail 8, count 12, free 16, blocks 20, block size 24.
unsafe struct CObList { public void* vptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; public struct CNode { public CNode* pNext, pPrev; public void* data; } }
unsafe struct CList_CStringW { public void* vptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; public struct CNode { public CNode* pNext, pPrev; public CStringW data; } }
unsafe struct CList_CIniSection { public void* vptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; public struct CNode { public CNode* pNext, pPrev; public void* data; } }
unsafe struct CList_CIniKey { public void* vptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; public struct CNode { public CNode* pNext, pPrev; public void* data; } }
unsafe struct CList_HWND { public void* vptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; public struct CNode { public CNode* pNext, pPrev; public void* data; } }
struct CTypedPtrList_CObList_CObject { }
// CObArray and its instances: vptr, data 4, size 8, max size 12, grow-by 16.
unsafe struct CObArray { public void* vptr; public void** m_pData; public int m_nSize, m_nMaxSize, m_nGrowBy; }
struct CStringArray { } struct CTypedPtrArray_CObArray_CWnd { }
// CArchive over a memory buffer: mode at 24 (bit 1 = loading), then the buffer, its length and the read position.
[StructLayout(LayoutKind.Explicit, Size = 48)] unsafe struct CArchive { [FieldOffset(24)] public uint m_nMode; [FieldOffset(28)] public byte* m_lpBuf; [FieldOffset(32)] public int m_nLen; [FieldOffset(36)] public int m_nPos; }
struct CArchiveException { public const int endOfFile = 3; }
unsafe struct CFile { public void* vptr; public void* m_hFile; public int m_bCloseOnDelete; public CStringW m_strFileName; }
struct CStdioFile { }
unsafe struct CMenu { public void* vptr; public HMENU__* m_hMenu; }
struct CWinApp { public uint m_dwDialogBoxFlags; }
struct CBCGPToolTipParams { public int m_nClipMode; }
struct CBCGPDialog { } struct CBCGPPropertyPage { } struct CBCGPButton { } struct CBCGPGridCtrl { }
struct CBCGPGridItem { }
struct CBCGPGridCheckItem { } struct CBCGPReportCtrl { } struct CBCGPEditListBase { } struct CBCGPEditListBox { }
struct CBCGPURLLinkButton { } struct CBCGPHeaderCtrl { } struct CBCGPVisualManager2013 { }
struct CBCGPVisualManagerVS2012 { }
struct CMap_int_int { }
