using System;
using System.Collections.Generic;

// A pool of ready-made objects: allocate makes them, pop hands one out (making another when all are out), push takes one back.
public class CObjectPoolManager<T>
{
    Queue<T> pool = new Queue<T>();
    Func<T> creator;

    public void allocate(int count, Func<T> creator)
    {
        this.creator = creator;
        for (int i = 0; i < count; ++i)
        {
            pool.Enqueue(creator());
        }
    }

    public T pop()
    {
        if (pool.Count == 0)
        {
            return creator();
        }
        return pool.Dequeue();
    }

    public void push(T obj)
    {
        pool.Enqueue(obj);
    }
}
