/*
 * A base for components that expose the first awakened instance of T through Instance. Only that
 * first instance runs OnCreate, while every instance runs OnInit from Start. Create adds a new T
 * to a given game object.
 */
using UnityEngine;

public abstract class SingletonBehaviour<T>:MonoBehaviour where T : SingletonBehaviour<T>
{
    protected static T staticInstance = null;

    public static T Instance
    {
        get { return staticInstance; }
    }

    void Awake()
    {
        if (staticInstance == null)
        {
            staticInstance = this as T;
            OnCreate();
        }
    }
	
	void Start ()
	{
		OnInit ();
	}
	
	protected virtual void OnInit ()
	{
	}
	
	protected virtual void OnCreate ()
	{
	}
	
	public virtual void Dispose ()
	{
	}
	
	public static T Create (GameObject gameObject)
	{
		return gameObject.AddComponent<T> ();
	}
}
