/*
 * At start, keeps the device screen from dimming or sleeping.
 */
using UnityEngine;

public class ZalmelixApplicationInitializer : MonoBehaviour
{
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
