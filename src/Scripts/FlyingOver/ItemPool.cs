/*
 * A pool grouped by kind index. Callers push new instances into a kind's list, and
 * GetAvailableItem returns the first item the checker accepts, or default(T) if none does. An
 * out-of-range kind throws IndexOutOfRangeException.
 */
using System.Collections.Generic;

public class ItemPool<T>
{
    public interface IsItemAvailable
    {
        bool IsItemAvailable(T item);
    }

    IsItemAvailable checker;

    public List<T>[] Items { get; private set; }

    public ItemPool(int kinds, int capacity, IsItemAvailable checker)
    {
        this.checker = checker;
        Items = new List<T>[kinds];
        for (int i = 0; i < kinds; i++)
        {
            Items[i] = new List<T>(capacity);
        }
    }

    public T GetAvailableItem(int kind)
    {
        return Items[kind].Find(checker.IsItemAvailable);
    }

    public void PushNewItemInstance(int kind, T item)
    {
        Items[kind].Add(item);
    }
}
