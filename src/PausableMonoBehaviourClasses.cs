using UnityEngine;

/// <summary>
/// A pausable MonoBehaviour class which listens FixedUpdate method call.
/// </summary>
public abstract class PausableFixedUpdateMB : PausableMB
{
    protected PausableFixedUpdateMB()
    {
    }

    /// <summary>
    /// Runs the physics-step hook only while neither pause nor death blocks updates.
    /// </summary>
    public void FixedUpdate()
    {
        if (this.CanCallUpdates())
        {
            OnFixedUpdate(Time.fixedDeltaTime);
        }
    }

    protected virtual void OnFixedUpdate(float deltaTime)
    {
    }
}

/// <summary>
/// A pausable MonoBehaviour class which listens LateUpdate method call.
/// </summary>
public abstract class PausableLateUpdateMB : PausableMB
{
    protected PausableLateUpdateMB()
    {
    }

    public void LateUpdate()
    {
        if (this.CanCallUpdates())
        {
            OnLateUpdate(Time.deltaTime);
        }
    }

    protected abstract void OnLateUpdate(float deltaTime);
}

/// <summary>
/// The basic pausable MonoBehaviour class which listens the Update method call.
/// </summary>
public class PausableUpdateMB : PausableMB
{
    public PausableUpdateMB()
    {
    }

    /// <summary>
    /// Fires OnPause or OnResume once per change of the update state, then runs OnUpdate only while
    /// updates are allowed.
    /// </summary>
    public void Update()
    {
        bool updateStateThisFrame = this.CanCallUpdates();

        if (this.updateStateAtLastFrame != updateStateThisFrame)
        {
            this.updateStateAtLastFrame = updateStateThisFrame;

            if (this.updateStateAtLastFrame == true)
            {
                OnResume();
            }
            else
            {
                OnPause();
            }
        }

        if (this.updateStateAtLastFrame == true)
        {
            OnUpdate(Time.deltaTime);
        }
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }
}

/// <summary>
/// A pausable MonoBehaviour class which both Update and LateUpdate method calls.
/// </summary>
public abstract class PausableUpdateLateUpdateMB : PausableUpdateMB
{
    protected PausableUpdateLateUpdateMB()
    {
    }

    /// <summary>
    /// LateUpdate has no pause or resume edge detection; it only skips the call while blocked.
    /// </summary>
    public void LateUpdate()
    {
        if (this.CanCallUpdates())
        {
            OnLateUpdate(Time.deltaTime);
        }
    }

    protected abstract void OnLateUpdate(float deltaTime);
}

/// <summary>
/// The abstract class which provides to make a MonoBehaviour class pausable.
/// </summary>
public abstract class PausableMB : MonoBehaviour
{
    /// <summary>
    /// Subclasses can clear checkPause or checkDead to keep updating while paused or after the
    /// character dies.
    /// </summary>
    protected bool checkPause = true;
    protected bool checkDead = true;
    protected bool updateStateAtLastFrame = true;
    protected bool lateUpdateStateAtLastFrame = true;

    protected PausableMB()
    {
    }

    /// <summary>
    /// Needs an InGameMenu instance and a CharacterNode in the scene, since both are read with no
    /// null check.
    /// </summary>
    public static bool CanCallUpdates(bool chPause, bool chDead)
    {
        return (SingletonBehaviour<InGameMenu>.Instance.IsPaused == false || chPause == false) && 
            (GameSystem.CharacterNode.IsDead == false || chDead == false);
    }

    protected bool CanCallUpdates()
    {
        return (SingletonBehaviour<InGameMenu>.Instance.IsPaused == false || checkPause == false) && 
            (GameSystem.CharacterNode.IsDead == false || checkDead == false);
    }

    /// <summary>
    /// Called when the script instance is being loaded.
    /// </summary>
    public void Awake()
    {
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }

    /// <summary>
    /// Called when the game is paused.
    /// </summary>
    protected virtual void OnPause()
    {
        // Only the legacy Animation component is paused; other components keep running.
        if (this.animation != null)
        {
            this.animation.Pause();
        }
    }

    /// <summary>
    /// Called when the game is resumed. 
    /// </summary>
    protected virtual void OnResume()
    {
        if (this.animation != null)
        {
            this.animation.Resume();
        }
    }
}
