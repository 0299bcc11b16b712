/*
 * Attack that crashes the character on metal once on trigger contact, with the side chosen by the
 * subclass. Pooling sets both flags so a pooled instance neither swings nor crashes; reuse clears
 * them and plays resetAnim.
 */
using UnityEngine;

public abstract class ZBDAttack : PoolObject
{
    protected abstract CrashType CrashType
    {
        get;
    }

    private bool crashed = false;
    private bool animated = false;

    void Start()
    {
        AnimationHelper.SetNormalizedTime(gameObject, animation.clip.name, 0);
    }

    public void Animate()
    {
        // Only the pooling methods change animated, so repeated calls while active cross-fade the
        // swing each time.
        if (!animated)
        {
            animation.CrossFade("baseball_swing");
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!crashed && collider.gameObject == GameSystem.CharacterNode.gameObject)
        {
            crashed = true;
            GameObject.Find("Sound Manager").GetComponent<SoundController>().PlayEffect(CrashMaterialType.Metal);
            GameSystem.CharacterNode.Crashed(CrashType, true, CrashMaterialType.Metal);
        }
    }

    protected override void DoPrepareForReUse()
    {
        animated = false;
        animation.Play("resetAnim");
        crashed = false;
    }

    protected override void DoPrepareForPool()
    {
        animated = true;
        crashed = true;
    }
}
