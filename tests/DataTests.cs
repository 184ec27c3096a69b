/*
 * Checks Module1 data helpers on raw memory: archive element serializers, INI sections and keys,
 * server detail strings, OLE date arithmetic, bstr and variant reference counts, vector, list and
 * tree routines, node allocation limits, typed arrays and lists, string compares, rectangles, and
 * window-backed combo, list, button and menu helpers. Objects come from Module1.New or
 * Module1.@new, with fields set by name or at byte offsets. Failures surface as MfcException,
 * whose Kind and Cause the small helpers compare.
 */
using System;
using System.Linq;
using Xunit;
using CStringW = ATL.CStringW;
using Key = CIniFile.CIniSection.CIniKey;
using Section = CIniFile.CIniSection;
using AgentServerInfo = CDistributedClassifier.ST_AgentServerInfo;
using WndArray = CTypedPtrArray_CObArray_CWnd;
using OleDate = ATL.COleDateTime;
using OleSpan = ATL.COleDateTimeSpan;

public unsafe class DataTests
{
    delegate void Serialize(CArchive* a, void* p, int n);
    /// <summary>
    /// Each entry pairs a serializer with the byte width of one element; the archive test sizes its
    /// buffers as two elements from it.
    /// </summary>
    static readonly (Serialize F, int Size)[] Serializers =
    {
        ((a, p, n) => Module1.SerializeIntElements(a, (int*)p, n), 4), ((a, p, n) => Module1.SerializeWndElements(a, (CWnd**)p, n), 4),
        ((a, p, n) => Module1.SerializeBCGPButtonElements(a, (CBCGPButton**)p, n), 4), ((a, p, n) => Module1.SerializeIniKeyElements(a, (Key**)p, n), 4),
        ((a, p, n) => Module1.SerializeIniSectionElements(a, (Section**)p, n), 4), ((a, p, n) => Module1.SerializeHwndElements(a, (HWND__**)p, n), 4),
        ((a, p, n) => Module1.SerializeAgentServerInfoElements(a, (AgentServerInfo*)p, n), 28),
    };
    static CStringW NewString(string t) { CStringW s = default; Module1.SetStr(&s, t); return s; }
    static string Text(CStringW s) => Module1.Str(&s);
    static void ThrowsInvalidArg(Action a) => Assert.Equal("CInvalidArgException", Assert.Throws<MfcException>(a).Kind);
    static void AddTail(void* list, void* e) => Module1.IniKeyListAddTail((CList_CIniKey*)list, (Key*)e);
    /// <summary>
    /// Allocates 20 bytes for the array and calls SetSize(n, -1), so m_nSize is n and m_pData has n
    /// slots.
    /// </summary>
    static CObArray* NewArray(int n) { CObArray* a = (CObArray*)Module1.@new(20); Module1.ObArraySetSize((WndArray*)a, n, -1); return a; }
    static string Join(int n, Func<int, object> f) => string.Concat(Enumerable.Range(0, n).Select(f));
    static string Elements(CObArray* a) => Join(a->m_nSize, i => (int)a->m_pData[i]);
    /// <summary>
    /// Reads the five ints after the first word of a list object and expects all zero, the state
    /// the tests check after RemoveAll, FreeNode or destruct.
    /// </summary>
    static void Empty(void* list) => Assert.Equal("00000", Join(5, i => ((int*)list)[i + 1]));
    /// <summary>
    /// Expects an archive exception whose cause is 3.
    /// </summary>
    static void ThrowsEndOfFile(Action a) { var e = Assert.Throws<MfcException>(a); Assert.Equal(("CArchiveException", 3), (e.Kind, e.Cause)); }
    [Fact]
    public void ArchivesStoreThenLoadAndRefuseShortOrNull()
    {
        // Each serializer stores two elements and accepts a null buffer with count 0, but throws
        // invalid-argument for null with count 1. After m_nMode is set, it loads the two elements
        // back into dst.
        foreach (var (f, size) in Serializers)
        {
            int n = size * 2;
            byte* src = (byte*)Module1.@new((uint)n), dst = (byte*)Module1.@new((uint)n);
            // Fills src with i*7+1, e.g. bytes 1, 8, 15, 22, so each byte differs from its
            // neighbours and a shifted or reversed load would not match.
            for (int i = 0; i < n; i++) src[i] = (byte)(i * 7 + 1);
            CArchive* ar = Module1.New<CArchive>();
            f(ar, src, 2);
            f(ar, null, 0);
            ThrowsInvalidArg(() => f(ar, null, 1));
            // Setting m_nMode to 1 switches the same archive from storing to loading. The load
            // consumes exactly what was stored, so m_nLen and m_nPos both end at n.
            ar->m_nMode = 1;
            f(ar, dst, 2);
            Assert.Equal((n, n, Join(n, i => src[i])), (ar->m_nLen, ar->m_nPos, Join(n, i => dst[i])));
            // Only these 4 bytes remain, while a two-element load needs n, at least 8, so the load
            // runs past the end and throws end-of-file.
            Module1.ArchiveWrite(ar, src, 4);
            ThrowsEndOfFile(() => f(ar, dst, 2));
            // The null-with-count check still throws invalid-argument in load mode.
            ThrowsInvalidArg(() => f(ar, null, 1));
        }
        CObArray* ints = NewArray(3), ptrs = NewArray(2), back = NewArray(0), back2 = NewArray(0);
        // ints gets 5, 6, 7. ptrs has two slots, so i % 2 writes 5, then 6, then 7 over slot 0,
        // leaving 7, 6.
        for (int i = 0; i < 3; i++) ints->m_pData[i] = ptrs->m_pData[i % 2] = (void*)(i + 5);
        CArchive* x = Module1.New<CArchive>();
        Module1.SerializeIntArray((CIntArray*)ints, x);
        Module1.SerializeWndArray((WndArray*)ptrs, x);
        x->m_nMode = 1;
        Module1.SerializeIntArray((CIntArray*)back, x);
        Module1.SerializeWndArray((WndArray*)back2, x);
        // The archive holds 24 bytes: each array writes a 2-byte count and 4 bytes per element, so
        // 2+3*4 for the ints and 2+2*4 for the pointers.
        Assert.Equal((2 + 12 + 2 + 8, "567", "76"), (x->m_nLen, Elements(back), Elements(back2)));
        // Everything stored has been read, so one more load throws end-of-file.
        ThrowsEndOfFile(() => Module1.SerializeIntArray((CIntArray*)back, x));
    }
    /// <summary>
    /// Builds a section named N whose keys each hold the value v, appended in argument order.
    /// </summary>
    static Section* NewSection(params string[] keys)
    {
        Section* s = Module1.New<Section>();
        s->m_strName = NewString("N");
        foreach (string k in keys) { Key* key = Module1.New<Key>(); key->m_strKey = NewString(k); key->m_strValue = NewString("v"); AddTail(&s->m_keys, key); }
        return s;
    }
    [Fact]
    public void IniFileListsAndFreesKeys()
    {
        Section* a = NewSection("k1", "k2", "k3"), b = NewSection("x");
        CList_CIniKey kl = default;
        string K(CList_CIniKey.CNode* n) => Text(((Key*)n->data)->m_strKey);
        // GetKeys copies the section's key pointers into kl in order, so head, second and tail
        // give k1, k2, k3.
        Module1.IniSectionGetKeys(a, &kl);
        Assert.Equal(("k1", "k2", "k3", 3), (K(kl.m_pNodeHead), K(kl.m_pNodeHead->pNext), K(kl.m_pNodeTail), kl.m_nCount));
        // Reusing kl for b replaces its earlier contents, leaving a count of 1. The node holds the
        // same key pointer as b's own list, not a copy.
        Module1.IniSectionGetKeys(b, &kl);
        Assert.True(kl.m_nCount == 1 && kl.m_pNodeHead->data == b->m_keys.m_pNodeHead->data);
        // Destructing the section empties its key list and releases its name buffer.
        Module1.IniSectionDestruct(a);
        Empty(&a->m_keys);
        Assert.True(a->m_strName.m_pszData == null);
        // A 72-byte block is used as a CIniFile; the test appends sections to the list at byte
        // offset 44.
        CFile* f = (CFile*)Module1.@new(72);
        f->m_hFile = (void*)7;
        f->m_strFileName = NewString("x.ini");
        AddTail((byte*)f + 44, b);
        AddTail((byte*)f + 44, NewSection("y", "z"));
        // Destruct frees the listed sections, empties the list, sets the handle to -1 and releases
        // the file name.
        Module1.IniFileDestruct((CIniFile*)f);
        Empty((byte*)f + 44);
        Assert.True(f->m_hFile == (void*)-1 && f->m_strFileName.m_pszData == null);
    }
    [Fact]
    public void ServerDetailsSetTrimsAndGet()
    {
        CServerDetailsIn d = default;
        CStringW n = NewString(" srv "), u = NewString("\tadmin"), p = NewString("p w  "), a = default, b = default, c = default;
        // Set trims leading and trailing whitespace, tabs included, but keeps inner spaces, so "p
        // w  " becomes "p w". Get fills separate buffers, as the pointer check shows.
        Module1.ServerDetailsInSet(&d, &n, &u, &p);
        Module1.ServerDetailsInGet(&d, &a, &b, &c);
        Assert.Equal(("srv", "admin", "p w"), (Text(a), Text(b), Text(c)));
        Assert.True(a.m_pszData != d.m_strServerName.m_pszData);
    }
    [Fact]
    public void AgentServerInfoAssignAndRemoveAll()
    {
        // offs are the byte offsets of the six strings in a 28-byte server info; offset 16 holds
        // the int set to 42. Each 36-byte node keeps link words in its first 8 bytes and the info
        // at offset 8.
        int[] offs = { 0, 4, 8, 12, 20, 24 };
        byte* src = (byte*)Module1.@new(28), n1 = (byte*)Module1.@new(36), n2 = (byte*)Module1.@new(36);
        foreach (int o in offs) { *(CStringW*)(src + o) = NewString("s" + o); *(CStringW*)(n1 + 8 + o) = NewString("old"); }
        *(int*)(src + 16) = 42;
        // Assign returns its target and copies the int at info offset 16, node offset 24.
        Assert.True(Module1.AgentServerInfoAssign((AgentServerInfo*)(n1 + 8), (AgentServerInfo*)src) == n1 + 8 && *(int*)(n1 + 24) == 42);
        Module1.AgentServerInfoAssign((AgentServerInfo*)(n2 + 8), (AgentServerInfo*)src);
        // Each string reads "s" plus its offset but has a buffer pointer distinct from src, so
        // Assign copies the text rather than sharing it.
        Assert.All(offs, o => Assert.True(Module1.Str((CStringW*)(n1 + 8 + o)) == "s" + o && *(int*)(n1 + 8 + o) != *(int*)(src + o)));
        CObList* list = Module1.New<CObList>();
        *(byte**)n1 = n2; *(byte**)(n2 + 4) = n1;
        list->m_pNodeHead = (CObList.CNode*)n1; list->m_pNodeTail = (CObList.CNode*)n2; list->m_nCount = 2;
        list->m_pBlocks = (CPlex*)Module1.@new(40);
        // RemoveAll must zero the list fields and every string slot in both nodes.
        Module1.AgentServerInfoListRemoveAll((CAgentServerInfoList*)list);
        Empty(list);
        Assert.All(offs, o => Assert.True(*(int*)(n1 + 8 + o) == 0 && *(int*)(n2 + 8 + o) == 0));
    }
    static OleDate Date(double v) => new OleDate { m_dt = v };
    [Fact]
    public void DatesAcrossNegativeOleDates()
    {
        // OLE dates below zero count the day backwards and the fraction forwards. So -1.25 and
        // -1.75 share day -1, at linear values -0.75 and -0.25.
        OleDate a = Date(-1.25), b = Date(-1.75), c = Date(0.5), far = Date(3e6), past = Date(-700000.5);
        OleSpan s, ok = new OleSpan { m_span = -3615897 }, bad = new OleSpan { m_span = 3615897.5 };
        // b minus a on linear values is -0.25 - (-0.75) = 0.5.
        Module1.DateTimeSubtract(&b, &s, &a);
        Assert.Equal(0.5, s.m_span);
        // a minus c is -0.75 - 0.5 = -1.25, still valid, so the status stays 0.
        Module1.DateTimeSubtract(&a, &s, &c);
        Assert.Equal((-1.25, 0), (s.m_span, (int)s.m_status));
        // past is -699999.5 linear, so the span is 3699999.5. That is beyond the 3615897 the range
        // check accepts, so the status becomes 1.
        Module1.DateTimeSubtract(&far, &s, &past);
        Assert.Equal((3699999.5, 1), (s.m_span, (int)s.m_status));
        // A value between -1 and 0 comes back unchanged.
        Assert.Equal((-0.75, -0.000001), (Module1.DoubleFromDate(-1.25), Module1.DoubleFromDate(-0.000001)));
        // Ordering uses linear values, so a (-0.75) comes before b (-0.25), though as raw doubles
        // -1.25 is greater than -1.75.
        Assert.True(Module1.DateTimeLessThan(&a, &b) && !Module1.DateTimeLessThan(&b, &a) && Module1.DateTimeLessThan(&a, &c));
        // Once either status is nonzero, LessThan is false both ways.
        a.m_status = 1;
        Assert.False(Module1.DateTimeLessThan(&a, &b) || Module1.DateTimeLessThan(&b, &a));
        // The check accepts -3615897 exactly and gives 3615897.5 status 1 without changing the
        // span.
        Module1.DateTimeSpanCheckRange(&ok);
        Module1.DateTimeSpanCheckRange(&bad);
        Assert.Equal((0, 1, 3615897.5), ((int)ok.m_status, (int)bad.m_status, bad.m_span));
    }
    static string BstrText(_bstr_t b) => b.m_Data->m_wstr == null ? null : new string(b.m_Data->m_wstr);
    [Fact]
    public void BstrAndVariants()
    {
        _bstr_t a, c, n;
        // The narrow constructor stores a wide copy with a refcount of 1 and leaves m_str null.
        sbyte* ab = stackalloc sbyte[] { 97, 98, 0 };
        Module1.BstrConstruct(&a, ab);
        fixed (char* p = "cd") Module1.BstrConstruct(&c, p);
        // A null wide pointer yields data whose wide string is null.
        Module1.BstrConstruct(&n, (char*)null);
        Assert.True(BstrText(a) == "ab" && BstrText(c) == "cd" && a.m_Data->m_RefCount == 1 && a.m_Data->m_str == null && BstrText(n) == null);
        Module1.BstrAppend(&a, &c);
        // Appending a to itself doubles abcd to abcdabcd, and the refcount stays 1.
        Module1.BstrAppend(&a, &a);
        Assert.Equal(("abcdabcd", "cd", 1), (BstrText(a), BstrText(c), a.m_Data->m_RefCount));
        // d copies c's data pointer. The refcount is raised by hand to 2, so freeing c only drops
        // it to 1 and clears c's pointer.
        _bstr_t d = c;
        c.m_Data->m_RefCount++;
        Module1.BstrFree(&c);
        Assert.True(c.m_Data == null && d.m_Data->m_RefCount == 1 && BstrText(d) == "cd");
        _bstr_t.Data_t* dd = d.m_Data;
        dd->m_str = (sbyte*)Module1.@new(4);
        // A second free of the data finds both string pointers already null.
        Module1.BstrDataFree(dd);
        Module1.BstrDataFree(dd);
        Assert.True(dd->m_wstr == null && dd->m_str == null);
        // The first free releases d's data and clears the pointer; the second sees null and does
        // nothing.
        Module1.BstrFree(&d);
        Module1.BstrFree(&d);
        Assert.True(d.m_Data == null);
        COleVariant v;
        _variant_t w;
        fixed (char* p = "hi") Module1.OleVariantConstruct(&v, p);
        tagVARIANT* tv = (tagVARIANT*)&v, tw = (tagVARIANT*)&w;
        // vt is 8, and the int just before bstrVal holds the byte length, 4 for two wide
        // characters.
        Assert.Equal((8, "hi", 4), ((int)tv->vt, new string(tv->bstrVal), ((int*)tv->bstrVal)[-1]));
        Module1.VariantConstruct(&w, tv);
        // Destroying v resets its vt to 0, while the copy in w keeps its own "hi" until
        // VariantDestruct.
        Module1.OleVariantDestruct(&v);
        Assert.True(tv->vt == 0 && tw->vt == 8 && new string(tw->bstrVal) == "hi");
        Module1.VariantDestruct(&w);
        Assert.Equal(0, tw->vt);
    }
    [Fact]
    public void RotateMovesMidFirst()
    {
        // For each length 1 to 7 and each middle m, rotate returns first + n - m, the new place of
        // the old first element, and moves m..n to the front. For example, n = 5 and m = 2 gives
        // 23401.
        for (int n = 1; n <= 7; n++)
            for (int m = 0; m <= n; m++)
            {
                int* p = stackalloc int[n];
                CStringW* s = (CStringW*)Module1.@new((uint)n * 4);
                for (int i = 0; i < n; i++) { p[i] = i; s[i] = NewString(i + ""); }
                Assert.True(Module1.IntVectorRotate(p, p + m, p + n) == p + n - m && Module1.StringVectorRotate(s, s + m, s + n) == s + n - m);
                string want = string.Concat(Enumerable.Range(m, n - m).Concat(Enumerable.Range(0, m)));
                Assert.Equal((want, want), (Join(n, i => p[i]), Join(n, i => Text(s[i]))));
            }
    }
    [Fact]
    public void PushBackOwnElementWhileGrowing()
    {
        std.vector_int* v = Module1.New<std.vector_int>();
        std.vector_CStringW* h = Module1.New<std.vector_CStringW>();
        for (int i = 1; i <= 2; i++) { int x = i; CStringW s = NewString("s" + i); Module1.IntVectorPushBack(v, &x); Module1.StringVectorPushBack(h, &s); }
        for (int i = 0; i < 2; i++)
        {
            // _Mylast equal to _Myend means the buffer is full, so each push_back here
            // reallocates. It must copy the pushed element, which lives in that same buffer,
            // before freeing it.
            Assert.True(v->_Mylast == v->_Myend && h->_Mylast == h->_Myend);
            Module1.IntVectorPushBack(v, v->_Myfirst + i);
            Module1.StringVectorPushBack(h, h->_Myfirst + i);
        }
        Assert.Equal(("1212", "s1s2s1s2"), (Join((int)(v->_Mylast - v->_Myfirst), i => v->_Myfirst[i]), Join((int)(h->_Mylast - h->_Myfirst), i => Text(h->_Myfirst[i]))));
        // The pushed string copy gets its own buffer rather than sharing the one in slot 0.
        Assert.True(h->_Myfirst[0].m_pszData != h->_Myfirst[2].m_pszData);
        // Tidy runs twice; the second call, on an emptied vector, must still leave all three
        // pointers null.
        Module1.StringVectorTidy(h);
        Module1.StringVectorTidy(h);
        Assert.True(h->_Myfirst == null && h->_Mylast == null && h->_Myend == null);
    }
    /// <summary>
    /// The list's first word points to its sentinel node; the int after it is the count.
    /// </summary>
    static std._List_node_int* Head(std.list_int* l) => *(std._List_node_int**)l;
    static std.list_int* NewList(params int[] vals)
    {
        // The new list has an 8-byte object with a sentinel. The insert loop relies on the
        // sentinel's links from the start.
        std.list_int* l = Module1.LinkedListConstruct((std.list_int*)Module1.@new(8));
        std._List_node_int* h = Head(l);
        foreach (int v in vals)
        {
            std._List_node_int* x = (std._List_node_int*)Module1.@new(12);
            *x = new std._List_node_int { _Next = h, _Prev = h->_Prev, _Myval = v };
            h->_Prev = h->_Prev->_Next = x;
            ((int*)l)[1]++;
        }
        return l;
    }
    static string Vals(std.list_int* l)
    {
        std._List_node_int* h = Head(l);
        string f = "", b = "";
        for (std._List_node_int* x = h->_Next; x != h; x = x->_Next) f += x->_Myval;
        for (std._List_node_int* x = h->_Prev; x != h; x = x->_Prev) b = x->_Myval + b;
        // Forward and backward walks must agree, so a half-updated link fails. The result is the
        // values, a slash and the count, e.g. 321/3.
        Assert.Equal(f, b);
        return f + "/" + ((int*)l)[1];
    }
    [Fact]
    public void LinkedListReverseSwapSplice()
    {
        std.list_int* a = NewList(1, 2, 3), b = NewList(8, 9), e = NewList();
        Module1.LinkedListReverse(a);
        // Reversing an empty list leaves it empty with count 0.
        Module1.LinkedListReverse(e);
        Assert.Equal(("321/3", "/0"), (Vals(a), Vals(e)));
        // Swap exchanges nodes and counts: a becomes 89/2 and b 321/3.
        Module1.LinkedListSwap(a, b);
        Assert.Equal(("89/2", "321/3"), (Vals(a), Vals(b)));
        std._List_node_int* bh = Head(b);
        // Moves b's range from its second node up to its sentinel, the values 2 and 1, before a's
        // second node 9. With count 2, a becomes 8219/4 and b keeps 3/1.
        Module1.LinkedListSplice(a, new std._List_const_iterator_int { _Ptr = Head(a)->_Next->_Next }, b, new std._List_const_iterator_int { _Ptr = bh->_Next->_Next }, new std._List_const_iterator_int { _Ptr = bh }, 2);
        Assert.Equal(("8219/4", "3/1"), (Vals(a), Vals(b)));
    }
    [Fact]
    public void TreeEraseKeepsHead()
    {
        std._Tree_CStringW t;
        std._Pairib_CStringW r;
        // fh is the set's head node; its _Parent is the root.
        std._Tree_node_CStringW* fh = Module1.StringSetConstruct(&t, null, null)->_Myhead;
        foreach (char v in "dbface") { CStringW s = NewString(v + ""); Module1.TreeInsert(&t, &r, &s); }
        // Erasing from the root and then from the head leaves the head marked nil, and _Mysize
        // stays 6 through both calls.
        Module1.StringSetErase(&t, fh->_Parent);
        Module1.StringSetErase(&t, fh);
        Assert.True(fh->_Isnil == 1 && fh->_Left != fh && t._Mysize == 6);
        std._Tree_CStringW_int l;
        std._Tree_node_CStringW_int* h = Module1.StringIntMapConstruct(&l, null, null)->_Myhead;
        // Allocates one node, points missing children at the head so it acts as nil, and gives the
        // node a string to free.
        std._Tree_node_CStringW_int* N(std._Tree_node_CStringW_int* a, std._Tree_node_CStringW_int* b) { std._Tree_node_CStringW_int* q = Module1.StringIntMapAllocateNodes(1, null); q->_Left = a != null ? a : h; q->_Right = b != null ? b : h; q->_Myval.first = NewString("v"); return q; }
        // Builds five nodes under the head: a root whose left child has a right child and whose
        // right child has a left child.
        h->_Parent = N(N(null, N(null, null)), N(N(null, null), null));
        Module1.StringIntMapEraseSubtree(&l, h->_Parent);
        // Erasing from the head must leave its left and right pointing at itself.
        Module1.StringIntMapEraseSubtree(&l, h);
        Assert.True(h->_Isnil == 1 && h->_Left == h && h->_Right == h);
    }
    [Fact]
    public void NodeAllocationLimits()
    {
        // A count of 0 returns null from each allocator, while a count of 2 returns memory.
        Assert.True(Module1.StringSetAllocateNodes(0, null) == null && Module1.StringIntMapAllocateNodes(0, null) == null && Module1.MapAllocateNodes(0, null) == null && Module1.MapAllocateNodes(2, null) != null);
        // Counts this large must throw OutOfMemoryException rather than return memory.
        Action[] big = { () => Module1.StringSetAllocateNodes(214748365, null), () => Module1.StringIntMapAllocateNodes(178956971, null), () => Module1.MapAllocateNodes(178956971, null) };
        Assert.All(big, f => Assert.Throws<OutOfMemoryException>(f));
    }
    [Fact]
    public void ArraysAppendAndBounds()
    {
        CStringArray* a = (CStringArray*)Module1.@new(20);
        CStringW x = NewString("x"), y = NewString("y");
        // Add returns the index of the new element, 0 then 1.
        Assert.Equal((0, 1), (Module1.StringArrayAdd(a, &x), Module1.StringArrayAdd(a, &y)));
        Assert.Equal(("x", "y"), (Text(*Module1.StringArrayElementAt(a, 0)), Text(*Module1.StringArrayElementAt(a, 1))));
        CObArray* w = NewArray(2);
        Assert.True(Module1.WndArrayElementAt((WndArray*)w, 1) == (CWnd**)w->m_pData + 1);
        // Index 2 is one past the end and -1 is below zero; both accessors throw invalid-argument.
        foreach (int i in new[] { 2, -1 }) { ThrowsInvalidArg(() => Module1.StringArrayElementAt(a, i)); ThrowsInvalidArg(() => Module1.WndArrayElementAt((WndArray*)w, i)); }
    }
    [Fact]
    public void StringListWalkAndFree()
    {
        CList_CStringW* l = Module1.New<CList_CStringW>();
        // The string buffer pointer itself is passed as the element, so each node's data is that
        // CStringW.
        foreach (char s in "abc") AddTail(l, NewString(s + "").m_pszData);
        string seen = "";
        // GetNext returns the current element and advances pos, which becomes null after the last
        // node.
        for (__POSITION* pos = Module1.StringListGetHeadPosition(l); pos != null;) seen += Text(*Module1.StringListGetNext(l, &pos));
        Assert.Equal((3, "abc"), (Module1.StringListGetCount(l), seen));
        CList_CStringW.CNode* tail = l->m_pNodeTail;
        // The tail is unlinked by hand. FreeNode then moves it to the free list, drops the count
        // to 2 and releases its string.
        l->m_pNodeTail = tail->pPrev;
        tail->pPrev->pNext = null;
        Module1.StringListFreeNode(l, tail);
        Assert.True(Module1.StringListGetCount(l) == 2 && l->m_pNodeFree == tail && tail->data.m_pszData == null);
        Module1.StringListRemoveAll(l);
        Empty(l);
        AddTail(l, NewString("z").m_pszData);
        CList_CStringW.CNode* one = l->m_pNodeHead;
        // With head and tail cleared, freeing the only node leaves the list fully empty, count
        // included.
        l->m_pNodeHead = l->m_pNodeTail = null;
        Module1.StringListFreeNode(l, one);
        Empty(l);
    }
    [Fact]
    public void StringCompares()
    {
        CStringW a = NewString("abc"), b = NewString("abc"), c = NewString("abC"), e = default;
        CStringW* pa = &a;
        // CompareStringElements returns 1 for equal strings and 0 otherwise. The capital C makes
        // abc and abC unequal.
        Assert.Equal((1, 0), (Module1.CompareStringElements(&a, &b), Module1.CompareStringElements(&a, &c)));
        // A null on either side throws invalid-argument.
        ThrowsInvalidArg(() => Module1.CompareStringElements(null, pa));
        ThrowsInvalidArg(() => Module1.CompareStringElements(pa, null));
        // An empty CStringW equals the empty literal.
        fixed (char* abc = "abc", empty = "")
            Assert.True(Module1.StringEquals(&a, abc) && !Module1.StringEquals(&c, abc) && Module1.StringEquals(&e, empty) && Module1.StringEquals(&a, &b) && !Module1.StringEquals(&a, &c) && Module1.StringNotEquals(&c, abc) && !Module1.StringNotEquals(&a, abc));
    }
    [Fact]
    public void HwndListHeadAndRemoveAll()
    {
        CHwndList* l = Module1.New<CHwndList>();
        AddTail(l, (void*)5);
        AddTail(l, (void*)9);
        // GetHead returns a pointer to the first handle, 5.
        Assert.Equal(5, (int)*Module1.HwndListGetHead(l));
        Module1.HwndListRemoveAll(l);
        Empty(l);
        // GetHead on an empty list throws invalid-argument.
        ThrowsInvalidArg(() => Module1.HwndListGetHead(l));
    }
    [Fact]
    public void RectInflateDeflateMeasure()
    {
        CRect r, d;
        Module1.RectConstruct(&r, 10, 20, 110, 70);
        Module1.RectConstruct(&d, 1, 2, 3, 4);
        // Inflating by (1,2,3,4) moves left and top out by 1 and 2 and right and bottom by 3 and
        // 4. So 10,20,110,70 becomes 9,18,113,74, with width 104 and height 56; deflating undoes
        // it.
        Module1.RectInflateRect(&r, (tagRECT*)&d);
        Assert.Equal((9, 18, 113, 74, 104, 56), (r.left, r.top, r.right, r.bottom, Module1.RectWidth(&r), Module1.RectHeight(&r)));
        Module1.RectDeflateRect(&r, (tagRECT*)&d);
        Assert.Equal((10, 20, 110, 70), (r.left, r.top, r.right, r.bottom));
    }
    static Wnd NewWindow(void* o) => Module1.Windows[Module1.NewWnd(0, 1000, (CWnd*)o)];
    [Fact]
    public void ComboHelpers()
    {
        CComboBox* c = (CComboBox*)Module1.New<CWnd>();
        NewWindow(c);
        fixed (char* b = "Beta", al = "alpha", ab = "Alphabet", alp = "ALP", z = "zz")
        {
            // AddString appends and returns the new index. The count is 3 and nothing is selected
            // yet, so GetCurSel is -1.
            Assert.Equal((0, 1, 2, 3, -1), (Module1.ComboBoxAddString(c, b), Module1.ComboBoxAddString(c, al), Module1.ComboBoxAddString(c, ab), Module1.ComboBoxGetCount(c), Module1.ComboBoxGetCurSel(c)));
            Assert.Equal((1, 1), (Module1.ComboBoxSetCurSel(c, 1), Module1.ComboBoxGetCurSel(c)));
            // FindString matches a case-insensitive prefix after the start index and wraps. From
            // -1 it finds alpha at 1; from 1 it goes on to Alphabet at 2; from 2 it wraps back to
            // 1. zz is not found.
            Assert.Equal((1, 2, 1, -1), (Module1.ComboBoxFindString(c, -1, alp), Module1.ComboBoxFindString(c, 1, alp), Module1.ComboBoxFindString(c, 2, alp), Module1.ComboBoxFindString(c, -1, z)));
        }
        // ResetContent clears both the items and the selection.
        Module1.ComboBoxResetContent(c);
        Assert.Equal((0, -1), (Module1.ComboBoxGetCount(c), Module1.ComboBoxGetCurSel(c)));
    }
    [Fact]
    public void ListCtrlHelpers()
    {
        CListCtrl* l = (CListCtrl*)Module1.New<CWnd>();
        Wnd w = NewWindow(l);
        fixed (char* a = "a", b = "b", c = "c")
            Assert.Equal((0, 0, 2), (Module1.ListCtrlInsertItem(l, 0, b), Module1.ListCtrlInsertItem(l, 0, a), Module1.ListCtrlInsertItem(l, 9, c)));
        Assert.Equal("abc", Join(3, i => w.Items[i].Text));
        w.Items[0].Selected = w.Items[2].Selected = true;
        // pos holds the next index plus one. Starting at 1 returns item 0 and moves pos to 3; then
        // item 2 is returned and pos becomes 0, which ends the walk.
        __POSITION* pos = (__POSITION*)1;
        Assert.Equal((0, 3), (Module1.ListCtrlGetNextSelectedItem(l, &pos), (int)pos));
        Assert.Equal((2, 0), (Module1.ListCtrlGetNextSelectedItem(l, &pos), (int)pos));
        Module1.ListCtrlDeleteAllItems(l);
        Assert.Empty(w.Items);
    }
    [Fact]
    public void ButtonCheckFontBitmap()
    {
        CWnd* b = Module1.New<CWnd>();
        Wnd w = NewWindow(b);
        CFont f = new CFont { m_hObject = (void*)0x77 };
        Module1.ButtonSetCheck((CButton*)b, 2);
        Module1.WndSetFont(b, &f, 1);
        Assert.True(w.Check == 2 && w.Font == (void*)0x77);
        // A null font clears the window's font.
        Module1.WndSetFont(b, null, 0);
        CGdiObject g1, g2;
        // Both resource ids load and give different bitmap handles.
        Assert.Equal((1, 1), (Module1.BitmapLoad((CBitmap*)&g1, 0x10130), Module1.BitmapLoad((CBitmap*)&g2, 130)));
        Assert.True(w.Font == null && g1.m_hObject != null && g1.m_hObject != g2.m_hObject);
    }
    [Fact]
    public void Menus()
    {
        CMenu* m = Module1.New<CMenu>();
        // MenuLoad returns 1. m_hMenu indexes Module1.Menus, where the test adds a new entry as
        // the first submenu.
        Assert.Equal(1, Module1.MenuLoad(m, 0x10083));
        Module1.Menus.Add(new());
        Module1.Menus[(int)m->m_hMenu].Add(Module1.Menus.Count - 1);
        CMenu* s = Module1.MenuGetSubMenu(m, 0);
        // GetSubMenu returns the same object on a second call and null past the last submenu.
        Assert.True(s->m_hMenu == (HMENU__*)(Module1.Menus.Count - 1) && Module1.MenuGetSubMenu(m, 0) == s && Module1.MenuGetSubMenu(m, 1) == null);
        CWnd* wnd = Module1.New<CWnd>();
        NewWindow(wnd);
        CMenu* sys = Module1.WndGetSystemMenu(wnd, 0);
        // GetSystemMenu with 0 returns one lasting object that differs from m; with 1 it returns
        // null.
        Assert.True(sys != null && Module1.WndGetSystemMenu(wnd, 0) == sys && sys != m && Module1.WndGetSystemMenu(wnd, 1) == null);
    }
}
