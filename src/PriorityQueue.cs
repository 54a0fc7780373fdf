using System.Collections.Generic;

/// <summary>
/// A queue ordered by priority, higher first; equal priorities keep their adding order.
/// </summary>
public class PriorityQueue<T> where T : class
{
    private List<T> _items = new List<T>();
    private List<int> _priorities = new List<int>();

    /// <summary>
    /// The first item; null when empty.
    /// </summary>
    public T Front
    {
        get { return this.Item(0); }
    }

    public int Count
    {
        get { return this._items.Count; }
    }

    public void Enqueue(T item, int priority)
    {
        int index = 0;
        while (index < this._priorities.Count && this._priorities[index] >= priority)
        {
            index++;
        }
        this._items.Insert(index, item);
        this._priorities.Insert(index, priority);
    }

    /// <summary>
    /// Removes the given item.
    /// </summary>
    public void Dequeue(T item)
    {
        int index = this._items.IndexOf(item);
        if (index >= 0)
        {
            this._items.RemoveAt(index);
            this._priorities.RemoveAt(index);
        }
    }

    /// <summary>
    /// The item at index i; null past the end.
    /// </summary>
    public T Item(int i)
    {
        if (i < this._items.Count)
        {
            return this._items[i];
        }
        return null;
    }
}
