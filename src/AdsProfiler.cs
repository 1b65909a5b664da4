/*
 * Exposes the ads on/off flag, stored through BaseProfile, defaulting to enabled when nothing is
 * stored.
 */
using UnityEngine;

public class AdsProfiler : MonoBehaviour
{
    public static bool AdsEnabled
    {
        get { return BaseProfile.ResolveValue<bool>("AdsEnabled", true); }
        set { BaseProfile.StoreValue<bool>(value, "AdsEnabled"); }
    }


}
