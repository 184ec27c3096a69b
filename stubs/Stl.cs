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

    internal static _List_node_int* LinkedListBuyHeadNode(_List_alloc_int* list, _List_node_int* next, _List_node_int* prev) => (_List_node_int*)ListHeadNode(next, prev);
    internal static _List_node_StringListItem* StringListBuyHeadNode(_List_alloc_StringListItem* list, _List_node_StringListItem* next, _List_node_StringListItem* prev) => (_List_node_StringListItem*)ListHeadNode(next, prev);
    internal static _List_node_CStringW* StringNodeListBuyHeadNode(_List_alloc_CStringW* list, _List_node_CStringW* next, _List_node_CStringW* prev) => (_List_node_CStringW*)ListHeadNode(next, prev);

    /// <summary>A tree head node: it is its own left, parent and right, black, and the nil node.</summary>
    static void* TreeHeadNode(void* node)
    {
        void** n = (void**)node;
        n[0] = n[1] = n[2] = n;
        ((byte*)n)[12] = 1;
        ((byte*)n)[13] = 1;
        return n;
    }

    internal static _Tree_node_CStringW_MapValue* MapBuyHeadNode(_Tree_alloc_CStringW_MapValue* map) => (_Tree_node_CStringW_MapValue*)TreeHeadNode(MapAllocateNodes(1, null));
    internal static _Tree_node_CStringW* TreeBuyHeadNode(_Tree_alloc_CStringW* tree) => (_Tree_node_CStringW*)TreeHeadNode(StringSetAllocateNodes(1, null));
    internal static _Tree_node_CStringW_int* StringIntMapBuyHeadNode(_Tree_alloc_CStringW_int* tree) => (_Tree_node_CStringW_int*)TreeHeadNode(MapAllocateNodes(1, null));

    /// <summary>Tree iterator ++: the leftmost node of the right subtree, else the first ancestor reached from the left.</summary>
    internal static _Tree_const_iterator_CStringW_int* StringIntMapConstIteratorIncrement(_Tree_const_iterator_CStringW_int* it)
    {
        _Tree_node_CStringW_int* p = it->_Ptr;
        if (p->_Isnil != 0) return it;
        if (p->_Right->_Isnil == 0)
        {
            for (p = p->_Right; p->_Left->_Isnil == 0; p = p->_Left) { }
        }
        else
        {
            _Tree_node_CStringW_int* q;
            while ((q = p->_Parent)->_Isnil == 0 && p == q->_Right) p = q;
            p = q;
        }
        it->_Ptr = p;
        return it;
    }

    /// <summary>set&lt;CStringW&gt;::insert: an unbalanced search-tree insert; an equal key gives the node found and false.</summary>
    internal static _Pairib_CStringW* TreeInsertNoHint(_Tree_CStringW* tree, _Pairib_CStringW* result, bool leftish, CStringW* value, _Nil nil)
    {
        _Tree_node_CStringW* head = tree->_Myhead, parent = head, p = head->_Parent;
        int c = -1;
        while (p->_Isnil == 0)
        {
            parent = p;
            c = StringCompare(value, SimpleStringGetString((CSimpleStringW*)&p->_Myval));
            if (c == 0)
            {
                result->_Ptr = p;
                result->_Inserted = 0;
                return result;
            }
            p = c < 0 ? p->_Left : p->_Right;
        }
        _Tree_node_CStringW* node = StringSetAllocateNodes(1, null);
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
    internal static void LinkedListSpliceRange(list_int* list, _List_const_iterator_int where, list_int* right, _List_const_iterator_int first, _List_const_iterator_int last, uint count)
    {
        if (list != right)
        {
            ((int*)list)[1] += (int)count;
            ((int*)right)[1] -= (int)count;
        }
        _List_node_int* f = first._Ptr, l = last._Ptr->_Prev, w = where._Ptr;
        f->_Prev->_Next = last._Ptr;
        last._Ptr->_Prev = f->_Prev;
        f->_Prev = w->_Prev;
        l->_Next = w;
        w->_Prev->_Next = f;
        w->_Prev = l;
    }

    /// <summary>Uninitialized copy of a CStringW range.</summary>
    internal static CStringW* StringUninitCopy(CStringW* first, CStringW* last, CStringW* dest, _Wrap_alloc_CStringW* al, _Nonscalar_ptr_iterator_tag tag)
    {
        for (; first != last; first++, dest++) StringCopyConstruct(dest, first);
        return dest;
    }

    /// <summary>Uninitialized move of a CStringW range: the characters pass to the destination.</summary>
    internal static CStringW* StringUninitMove(CStringW* first, CStringW* last, CStringW* dest, _Wrap_alloc_CStringW* al, CStringW* unused, _Nonscalar_ptr_iterator_tag tag)
    {
        for (; first != last; first++, dest++)
        {
            dest->m_pszData = first->m_pszData;
            first->m_pszData = null;
        }
        return dest;
    }

    internal static void StringSwap(CStringW* left, CStringW* right)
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

    internal static void IntVectorReserve(vector_int* v, uint n) => VectorReserve((void**)v, n);
    internal static void StringVectorReserve(vector_CStringW* v, uint n) => VectorReserve((void**)v, n);

    internal static void RaiseOutOfMemory() => throw new System.OutOfMemoryException("bad allocation");
}
