/*
 * Left attack variant that reports its crash type as Right.
 */
using UnityEngine;

public class ZBDLeftAttack : ZBDAttack
{
    protected override CrashType CrashType
    {
        get { return global::CrashType.Right; }
    }
}
