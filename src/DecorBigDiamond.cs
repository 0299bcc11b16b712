/*
 * Pooled decor whose first child gets a random sideways offset between -1 and 1 at awake and on
 * every reuse.
 */
using UnityEngine;

public class DecorBigDiamond : PoolObject
{

    public Transform ChildObject
    {
        get
        {
            return transform.GetChild(0);
        }
    }

    protected override void OnAwake()
    {
        ChildObject.localPosition = ChildObject.localPosition.WithX(Random.Range(-1f, +1f));
        base.OnAwake();
    }

    protected override void DoPrepareForReUse()
    {
        // Zeroes the whole local offset first, so any y or z change is cleared as well.
        ChildObject.localPosition = Vector3.zero;
        ChildObject.localPosition = ChildObject.localPosition.WithX(Random.Range(-1f, +1f));
    }

    protected override void DoPrepareForPool()
    {
    }
}
