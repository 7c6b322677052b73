/*
 * Wraps a first-in, first-out queue of GameObjects in a lazily created shared instance. Add
 * appends, and Get removes the oldest item or returns null when the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QueueManger
{
    private static volatile QueueManger Instance;
    public static QueueManger intance
    {
        get {
            if (Instance == null)
            { 
                Instance = new QueueManger();
            
            }
            return Instance; }
        set { }
    }
    Queue<GameObject> queue = new Queue<GameObject>();

    public void Add(GameObject p)
    {
      
            queue.Enqueue(p);
    }
    public GameObject Get()
    {
        
        if (this.IsHaveElement())
        {
            Debug.Log(queue.Peek()+"||");
            return queue.Dequeue();
        }
        else
        {
            return null;
        }
    }
    public bool IsHaveElement()
    {
        if (this.queue.Count <= 0)
            { 
            return false;
        }
        return true;
    }
    /// <summary>
    /// Check IsHaveElement first, because Queue.Peek throws InvalidOperationException on an empty
    /// queue.
    /// </summary>
    public GameObject queuepeek()
    {
        return queue.Peek();
    }
}
