/*
 * Base component that PoolSystem resets through PrepareForPool and PrepareForReUse. IsMain
 * components, such as any MainPoolObject, are the ones filed and stamped with a PrefabName and
 * instance id. Subclasses extend OnAwake, because Unity calls Awake.
 */
using UnityEngine;

public abstract class PoolObject : MonoBehaviour
{
	public int TheInstanceId = -1;

	public string PrefabName { get; set; }

	public virtual bool IsMain {
		get { return false; }
	}

	public void Awake() { OnAwake(); }

	protected virtual void OnAwake()
	{
	}

	#region ObjectPool methods

	public void PrepareForReUse() { DoPrepareForReUse(); }

	protected abstract void DoPrepareForReUse();

	public void PrepareForPool() { DoPrepareForPool(); }

	protected abstract void DoPrepareForPool();

	#endregion
}

public abstract class MainPoolObject : PoolObject
{
    public override bool IsMain {
        get { return true; }
    }
}
