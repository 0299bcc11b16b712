/*
 * Base for input sources; subclasses call OnJumpRequest, which raises JumpRequest only when
 * something has subscribed.
 */
using System;
using UnityEngine;

public abstract class  InputController : MonoBehaviour
{
    public event EventHandler JumpRequest;

    public void OnJumpRequest()
    {
        if (JumpRequest != null)
            JumpRequest(this, EventArgs.Empty);
    }

    protected InputController()
    {
    }
}
