// Stand-in for the Yomob ad SDK (Together.TGSDK): no real ads; an "ad" is ready or not as a test sets it, and a shown
// ad reports its start on the next frame and its close (with or without award) on the frame after, as the SDK's
// callbacks arrive asynchronously. Banner and report calls do nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string> InterstitialVideoLoadedCallback;
        public static Action<string> InterstitialLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        /// <summary>Whether an ad is loaded and can be shown.</summary>
        public static bool AdReady = true;
        /// <summary>Whether a shown ad closes with the award (watched to the end).</summary>
        public static bool CloseWithAward = true;
        /// <summary>Whether showing a ready ad fails.</summary>
        public static bool ShowFails = false;

        private const string AdName = "award video";
        private static readonly Queue<Action> pending = new Queue<Action>();

        static TGSDK()
        {
            Host.Ticked += Tick;
            Host.Cleared += Clear;
        }

        public static void Initialize(string appID, string channelID = null)
        {
            Raise(SDKInitFinishedCallback, appID);
        }

        public static void PreloadAd()
        {
            if (AdReady)
            {
                Raise(PreloadAdSuccessCallback, "ok");
                Raise(AwardVideoLoadedCallback, "ok");
            }
            else
            {
                Raise(PreloadAdFailedCallback, "no ad available");
            }
        }

        public static bool CouldShowAd(string sceneID)
        {
            return AdReady;
        }

        public static void ShowAd(string sceneID)
        {
            if (!AdReady || ShowFails)
            {
                string error = AdReady ? "show failed" : "no ad ready";
                pending.Enqueue(() => { if (AdShowFailedCallback != null) AdShowFailedCallback(sceneID, AdName, error); });
                return;
            }
            bool award = CloseWithAward;
            pending.Enqueue(() =>
            {
                if (AdShowSuccessCallback != null) AdShowSuccessCallback(sceneID, AdName);
                pending.Enqueue(() => { if (AdCloseCallback != null) AdCloseCallback(sceneID, AdName, award); });
            });
        }

        public static void SetBannerConfig(string scene, string type, float x, float y, float width, float height, int interval)
        {
        }

        public static void CloseBanner(string scene)
        {
        }

        public static void SetDebugModel(bool debug)
        {
        }

        public static void ShowAdScene(string scene)
        {
        }

        public static void ReportAdRejected(string scene)
        {
        }

        private static void Raise(Action<string> callback, string arg)
        {
            if (callback != null) callback(arg);
        }

        /// <summary>Delivers the events queued before this frame; the ones they queue wait for the next frame.</summary>
        private static void Tick()
        {
            int count = pending.Count;
            for (int i = 0; i < count; i++)
                pending.Dequeue()();
        }

        /// <summary>A wiped world is a fresh SDK: no callbacks, nothing pending, default settings.</summary>
        private static void Clear()
        {
            pending.Clear();
            SDKInitFinishedCallback = null;
            PreloadAdSuccessCallback = null;
            PreloadAdFailedCallback = null;
            AwardVideoLoadedCallback = null;
            InterstitialVideoLoadedCallback = null;
            InterstitialLoadedCallback = null;
            AdShowSuccessCallback = null;
            AdShowFailedCallback = null;
            AdCloseCallback = null;
            AdClickCallback = null;
            AdReady = true;
            CloseWithAward = true;
            ShowFails = false;
        }
    }
}
