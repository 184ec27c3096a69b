// Stand-in for the MSVC STL template pieces that the program calls: head nodes of lists and trees,
// tree insert and iterator step, list splice, vector growth and CStringW range moves.
using std;

internal unsafe partial class Module1
{
    internal static readonly _Nil treeNilTag;

    // _Container_base0 keeps no iterator list, so swapping and orphaning have nothing to do.
    internal static void ContainerSwap(_Container_base0* left, _Container_base0* right) { }
    internal static void ContainerOrphanAll(_Container_base0* container) { }

    /// <summary>A list head node (next, prev, value): it links to itself unless links are given.</summary>
    static void* ListHeadNode(void* next, void* prev)
    {
        void** node = (void**)@new(12);
        node[0] = next != null ? next : node;
        node[1] = prev != null ? prev : node;
        return node;
    }

    internal static jx* LinkedListBuyHeadNode(jw* list, jx* next, jx* prev) => (jx*)ListHeadNode(next, prev);
    internal static gt* StringListBuyHeadNode(gs* list, gt* next, gt* prev) => (gt*)ListHeadNode(next, prev);
    internal static hd* StringNodeListBuyHeadNode(he* list, hd* next, hd* prev) => (hd*)ListHeadNode(next, prev);

    /// <summary>A tree head node: it is its own left, parent and right, black, and the nil node.</summary>
    static void* TreeHeadNode(void* node)
    {
        void** n = (void**)node;
        n[0] = n[1] = n[2] = n;
        ((byte*)n)[12] = 1;
        ((byte*)n)[13] = 1;
        return n;
    }

    internal static ih* MapBuyHeadNode(ie* map) => (ih*)TreeHeadNode(MapAllocateNodes(1, null));
    internal static fs* TreeBuyHeadNode(ft* tree) => (fs*)TreeHeadNode(StringSetAllocateNodes(1, null));
    internal static lq* StringIntMapBuyHeadNode(lr* tree) => (lq*)TreeHeadNode(MapAllocateNodes(1, null));

    /// <summary>Tree iterator ++: the leftmost node of the right subtree, else the first ancestor reached from the left.</summary>
    internal static lt* StringIntMapConstIteratorIncrement(lt* it)
    {
        lq* p = it->_Ptr;
        if (p->_Isnil != 0) return it;
        if (p->_Right->_Isnil == 0)
        {
            for (p = p->_Right; p->_Left->_Isnil == 0; p = p->_Left) { }
        }
        else
        {
            lq* q;
            while ((q = p->_Parent)->_Isnil == 0 && p == q->_Right) p = q;
            p = q;
        }
        it->_Ptr = p;
        return it;
    }

    /// <summary>set&lt;CStringW&gt;::insert: an unbalanced search-tree insert; an equal key gives the node found and false.</summary>
    internal static fm* TreeInsertNoHint(fn* tree, fm* result, bool leftish, aa* value, _Nil nil)
    {
        fs* head = tree->_Myhead, parent = head, p = head->_Parent;
        int c = -1;
        while (p->_Isnil == 0)
        {
            parent = p;
            c = StringCompare(value, SimpleStringGetString((bg*)&p->_Myval));
            if (c == 0)
            {
                result->_Ptr = p;
                result->_Inserted = 0;
                return result;
            }
            p = c < 0 ? p->_Left : p->_Right;
        }
        fs* node = StringSetAllocateNodes(1, null);
        node->_Left = node->_Right = head;
        node->_Parent = parent;
        StringCopyConstruct(&node->_Myval, value);
        if (parent == head) head->_Parent = head->_Left = head->_Right = node;
        else if (c < 0) { parent->_Left = node; if (parent == head->_Left) head->_Left = node; }
        else { parent->_Right = node; if (parent == head->_Right) head->_Right = node; }
        tree->_Mysize++;
        result->_Ptr = node;
        result->_Inserted = 1;
        return result;
    }

    /// <summary>list::_Splice: moves [first, last) of right, count nodes, before where.</summary>
    internal static void LinkedListSpliceRange(jq* list, jm where, jq* right, jm first, jm last, uint count)
    {
        if (list != right)
        {
            ((int*)list)[1] += (int)count;
            ((int*)right)[1] -= (int)count;
        }
        jx* f = first._Ptr, l = last._Ptr->_Prev, w = where._Ptr;
        f->_Prev->_Next = last._Ptr;
        last._Ptr->_Prev = f->_Prev;
        f->_Prev = w->_Prev;
        l->_Next = w;
        w->_Prev->_Next = f;
        w->_Prev = l;
    }

    /// <summary>Uninitialized copy of a CStringW range.</summary>
    internal static aa* StringUninitCopy(aa* first, aa* last, aa* dest, hg* al, _Nonscalar_ptr_iterator_tag tag)
    {
        for (; first != last; first++, dest++) StringCopyConstruct(dest, first);
        return dest;
    }

    /// <summary>Uninitialized move of a CStringW range: the characters pass to the destination.</summary>
    internal static aa* StringUninitMove(aa* first, aa* last, aa* dest, hg* al, aa* unused, _Nonscalar_ptr_iterator_tag tag)
    {
        for (; first != last; first++, dest++)
        {
            dest->m_pszData = first->m_pszData;
            first->m_pszData = null;
        }
        return dest;
    }

    internal static void StringSwap(aa* left, aa* right)
    {
        char* t = left->m_pszData;
        left->m_pszData = right->m_pszData;
        right->m_pszData = t;
    }

    /// <summary>Vector growth: when fewer than n slots are free the block grows by half, or to size + n.</summary>
    static void VectorReserve(void** v, uint n)
    {
        uint size = (uint)((byte*)v[1] - (byte*)v[0]) / 4, capacity = (uint)((byte*)v[2] - (byte*)v[0]) / 4;
        if (capacity - size >= n) return;
        if (0x3FFFFFFFu - size < n) RaiseOutOfMemory();
        uint grown = System.Math.Max(capacity + capacity / 2, size + n);
        byte* block = (byte*)@new(grown * 4);
        memmove(block, v[0], size * 4);
        delete(v[0]);
        v[0] = block;
        v[1] = block + size * 4;
        v[2] = block + grown * 4;
    }

    internal static void IntVectorReserve(ko* v, uint n) => VectorReserve((void**)v, n);
    internal static void StringVectorReserve(hb* v, uint n) => VectorReserve((void**)v, n);

    internal static void RaiseOutOfMemory() => throw new System.OutOfMemoryException("bad allocation");
}
