/*
 * Right attack variant that reports its crash type as Left.
 */
using UnityEngine;

public class ZBDRightAttack : ZBDAttack
{
    protected override CrashType CrashType
    {
        get { return global::CrashType.Left; }
    }
}
