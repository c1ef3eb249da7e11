namespace Telbetor.Core.LIFOQueue;

/// <summary>
/// Queue of items kept in arrival order; the item enqueued last has the highest index.
/// </summary>
public class LifoQueue<T>
{
    private readonly List<T> _items = new List<T>();

    public int Count => _items.Count;

    public T this[int index] => _items[index];

    public void Enqueue(T item) => _items.Add(item);

    public T[] ToArray() => _items.ToArray();
}
