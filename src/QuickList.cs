/*
 * A growable array list that exposes its backing buffer and count directly. It grows by doubling
 * and removes items by shifting later items left. Clear keeps the buffer for reuse, while Release
 * drops it. ToArray trims the buffer to the exact count and returns that same array, so the list
 * and the caller then share it.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuickList<T>
{
    public T[] buffer;
    public int size = 0;

    public QuickList()
    {
        buffer = new T[8];
    }

    public QuickList(int size)
    {
        buffer = new T[size];
    }

    public int Count { get { return size; } } 

    public T this[int i]
    {
        // Checks only the array bounds, not size, so slots past Count can still be read and
        // written.
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        // Growth runs both when the buffer is full and after Release has set it to null.
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size++] = item;
    }

    void AllocateMore()
    {
        // Doubles the capacity with a floor of 32: 8 grows to 32, 32 to 64, and a zero-length or
        // null buffer to 32.
        T[] newList = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
        if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
        buffer = newList;
    }

    public void Clear()
    {
        size = 0;
    }

    public void Release()
    {
        size = 0;
        buffer = null;
    }

    public void Remove(T item)
    {
        if (buffer != null)
        {
            EqualityComparer<T> comp = EqualityComparer<T>.Default;

            for (int i = 0; i < size; ++i)
            {
                if (comp.Equals(buffer[i], item))
                {
                    --size;
                    buffer[i] = default(T);
                    for (int b = i; b < size; ++b) buffer[b] = buffer[b + 1];
                    return;
                }
            }
        }
    }

    public void RemoveAt(int index)
    {
        // An index at or past Count is ignored; items after it move down one slot.
        if (buffer != null && index < size)
        {
            --size;
            buffer[index] = default(T);
            for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
        }
    }

    public T[] ToArray() { Trim(); return buffer; }

    void Trim()
    {
        // With no items the buffer becomes null, so ToArray returns null rather than an empty
        // array.
        if (size > 0)
        {
            if (size < buffer.Length)
            {
                T[] newList = new T[size];
                for (int i = 0; i < size; ++i) newList[i] = buffer[i];
                buffer = newList;
            }
        }
        else buffer = null;
    }
}
