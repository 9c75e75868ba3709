// Keeps the highest-ranked item first; each item remembers its own slot.
public class Heap<T> where T : IHeapItem<T>
{
    /// <summary>
    /// The capacity is fixed at construction. Adding past it throws IndexOutOfRangeException.
    /// </summary>
    T[] items;
    int currentItemCount;

    public Heap(int maxHeapSize)
    {
        items = new T[maxHeapSize];
    }

    public int Count
    {
        get { return currentItemCount; }
    }

    public void Add(T item)
    {
        item.HeapIndex = currentItemCount;
        items[currentItemCount] = item;
        currentItemCount++;
        SortUp(item);
    }

    /// <summary>
    /// Needs Count &gt; 0. The last item moves into the root and sinks, keeping the array packed in
    /// slots 0 to Count−1.
    /// </summary>
    public T RemoveFirst()
    {
        T first = items[0];
        currentItemCount--;
        items[0] = items[currentItemCount];
        items[0].HeapIndex = 0;
        SortDown(items[0]);
        return first;
    }

    /// <summary>
    /// This only sifts up, so it fits when an item's rank has risen, such as a lowered path cost.
    /// </summary>
    public void UpdateItem(T item)
    {
        SortUp(item);
    }

    public bool Contains(T item)
    {
        // Checks the slot as well as the index, because an item may carry a HeapIndex left over
        // from another heap.
        return item.HeapIndex < currentItemCount && Equals(items[item.HeapIndex], item);
    }

    void SortUp(T item)
    {
        while (item.HeapIndex > 0)
        {
            // The parent of slot i is (i−1)/2; for example, slots 5 and 6 both have slot 2 as
            // their parent.
            T parent = items[(item.HeapIndex - 1) / 2];
            if (item.CompareTo(parent) <= 0)
            {
                return;
            }
            Swap(item, parent);
        }
    }

    void SortDown(T item)
    {
        while (true)
        {
            int child = item.HeapIndex * 2 + 1;
            if (child >= currentItemCount)
            {
                return;
            }
            // The item is compared with the higher-ranked of its two children at 2i+1 and 2i+2.
            if (child + 1 < currentItemCount && items[child + 1].CompareTo(items[child]) > 0)
            {
                child++;
            }
            if (item.CompareTo(items[child]) >= 0)
            {
                return;
            }
            Swap(item, items[child]);
        }
    }

    /// <summary>
    /// Swaps both the array slots and the stored indexes, so every item keeps knowing where it
    /// sits.
    /// </summary>
    void Swap(T a, T b)
    {
        items[a.HeapIndex] = b;
        items[b.HeapIndex] = a;
        int index = a.HeapIndex;
        a.HeapIndex = b.HeapIndex;
        b.HeapIndex = index;
    }
}
