// Stand-ins for the game's plugins (none is served by a registry): only the members the scripts call.
// The ad service and billing are not rebuilt: ads are logged, and every purchase stays unpaid.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    /// <summary>Stand-in for the on-screen joystick.</summary>
    public class SimpleJoystick : MonoBehaviour
    {
        public bool isPressed;

        public void OnPointerUp() => isPressed = false;
    }
}

namespace PopulationEngine
{
    /// <summary>Stand-in for the pedestrians' motor; the game only switches it on and off.</summary>
    public class NPCMotor : MonoBehaviour { }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    /// <summary>Stand-in for the analytics service: each event goes to the log.</summary>
    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus status, string progression) => Debug.Log("Analytics: " + status + " " + progression);
        public static void NewDesignEvent(string eventName) => Debug.Log("Analytics: " + eventName);
    }
}

namespace FK.DialogueScript
{
    /// <summary>Stand-in for the dialogue plugin's conversation manager.</summary>
    public class ConversationScript : MonoBehaviour { }
}

namespace TMPro { }

namespace DG.Tweening { }

namespace UnityEngine.Advertisements { }

/// <summary>Stand-in for the ad service: logs which ad it would show.</summary>
public class ConsoliAds
{
    public class AdIDList
    {
        public string gpRateUsURL = "market://details?id=com.example.game";
    }

    public static readonly ConsoliAds Instance = new ConsoliAds();
    public AdIDList adIDList = new AdIDList();

    public void ShowBanner(int place) => Debug.Log("Ads: banner " + place);
    public void HideBanner() => Debug.Log("Ads: banner hidden");
    public void ShowInterstitial(int place) => Debug.Log("Ads: interstitial " + place);
}

/// <summary>Stand-in for billing: no purchase completes, so "Ads Removed" is never set here.</summary>
public static class IAPPlugin
{
    public static void BuyProduct(string productId) => Debug.Log("Billing: " + productId + " not bought (unpaid)");
    public static void RestorePurchases() => Debug.Log("Billing: nothing to restore (unpaid)");
}

/// <summary>Stand-in for the HUD markers; draws nothing.</summary>
public class bl_HudManager : MonoBehaviour
{
    public List<bl_HudInfo> Huds = new List<bl_HudInfo>();
}

public class bl_HudInfo
{
    public Color m_Color;
    public bool ShowDistance;
}

/// <summary>Stand-in for the scale tween; it would play while enabled.</summary>
public class TweenScale : MonoBehaviour { }
