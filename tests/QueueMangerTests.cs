/*
 * Checks QueueManger as a first-in, first-out queue of GameObjects: queuepeek returns the head
 * without removing it, and Get removes items in order. Get on an empty queue gives null, but
 * queuepeek throws InvalidOperationException.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("game")]
public class QueueMangerTests
{
    [Fact]
    public void AddGetKeepOrderAndAnEmptyQueueGivesNullButPeekThrows()
    {
        var queue = new QueueManger();
        GameObject a = new GameObject("a"), b = new GameObject("b");
        queue.Add(a);
        queue.Add(b);
        Assert.Same(a, queue.queuepeek());
        Assert.Same(a, queue.Get());
        Assert.Same(b, queue.Get());
        Assert.Null(queue.Get());
        Assert.False(queue.IsHaveElement());
        Assert.Throws<InvalidOperationException>(() => queue.queuepeek());
    }
}
