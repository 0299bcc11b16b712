using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Object destroyer class.
/// Objects added to the ObjectDestroyer are destroyed immediately during its next update.
/// </summary>
public class ObjectDestroyer : PausableUpdateMB
{
    public ObjectDestroyer()
        : base()
    {
    }

    /// <summary>
    /// Static, so the queue is shared by every ObjectDestroyer and outlives scene instances.
    /// </summary>
    private static readonly List<WeakReference<UnityEngine.Object>> Objects = new List<WeakReference<UnityEngine.Object>>();

    /// <summary>
    /// Determines whether the object destroyer contains the objectToBeDestroyed to be destroyed after this frame's execution.
    /// </summary>
    /// <returns><c>true</c> if this instance contains the specified objectToBeDestroyed; otherwise, <c>false</c>.</returns>
    /// <param name="objectToBeDestroyed">Object to be destroyed.</param>
    public static bool Contains(UnityEngine.Object objectToBeDestroyed)
    {
        // Linear search; comparing weak targets means an entry whose object was collected no
        // longer matches.
        bool contains = false;

        for (int i = 0; i < Objects.Count; ++i)
        {
            if (Objects[i].Target == objectToBeDestroyed)
            {
                contains = true;
                break;
            }
        }

        return contains;
    }

    /// <summary>
    /// Adds the object to the object destroyer.
    /// </summary>
    /// <param name="objectToBeDestroyed">Object to be destroyed.</param>
    public static void AddObject(UnityEngine.Object objectToBeDestroyed)
    {
        // Duplicates are ignored so an object is queued once per frame.
        if (Contains(objectToBeDestroyed) == false)
        {
            Objects.Add(new WeakReference<UnityEngine.Object>(objectToBeDestroyed));
        }
    }

    /// <summary>
    /// Destroys everything queued since the last update, then empties the list; while updates are
    /// blocked by pause or death nothing is destroyed.
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        foreach (var reference in Objects)
        {
            if (reference.Target != null)
            {
                UnityEngine.Object.DestroyImmediate(reference.Target);
            }
        }

        ObjectDestroyer.Objects.Clear();
    }
}
