/*
 * Records a link between an exit object and an enter object through weak references, and
 * classifies the link as left, right or forward by the exit object's name. The properties read the
 * targets on each access. Once either object has been collected, the link reports inactive and
 * every direction check returns false.
 */
using UnityEngine;
using System;

public class GraphConnection
{
    /// <summary>
    /// Weak, so this connection alone does not keep the exit object alive; once it is collected,
    /// Exit reads null.
    /// </summary>
    private WeakReference exitReference;
    private WeakReference enterReference;   
    
    public GraphConnection(GameObject exitObject, GameObject enterObject)
    {
        exitReference = new WeakReference(exitObject);
        enterReference = new WeakReference(enterObject);
    }

    public GameObject Exit
    {
        get { return exitReference.Target as GameObject; }
        set { exitReference.Target = value; }
    }
    public GameObject Enter
    {
        get { return enterReference.Target as GameObject; }
        set { enterReference.Target = value; }
    }

    public bool IsActive
    {
        get
        {
            return Enter != null && Exit != null;
        }
    }

    public bool IsLeft 
    {
        get
        {
            bool result = false;
            if (Exit != null)
            {
                result = Exit.name == "ExitPointL";
            }
            return result;
        }
    }

    public bool IsRight
    {
        get
        {
            bool result = false;
            if (Exit != null)
            {
                result = Exit.name == "ExitPointR";
            }
            return result;
        }
    }

    public bool IsForward
    {
        get
        {
            bool result = false;
            if (Exit != null)
            {
                result = Exit.name == "ExitPointF";
            }
            return result;
        }
    }

}
