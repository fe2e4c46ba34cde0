// Stand-in for the phone's native bridge (sign-in, ad and analytics services and the app's exit,
// which can't be had here): sign-in answers success, a reward video answers watched unless a test
// said otherwise, interstitials are counted, analytics events recorded, and exit quits the app
// through the engine stand-in. Called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeConnect
{
    public static class Connect
    {
        /// <summary>What the next reward videos answer; only a test sets it false.</summary>
        public static bool VideoWatched = true;
        /// <summary>The interstitial slots shown, in order.</summary>
        public static readonly List<int> Interstitials = new List<int>();
        /// <summary>The analytics events posted: category, action, label.</summary>
        public static readonly List<string[]> Events = new List<string[]>();

        public static bool CanShowMovie { get { return true; } }

        public static void callLogin(string info, Action<string> onSuccess, Action<string> onChange)
        {
            onSuccess(string.Empty);
        }

        public static void showVideo(int index, Action<bool> result)
        {
            result(VideoWatched);
        }

        public static void showBlock(int index)
        {
            Interstitials.Add(index);
        }

        public static void PostEvent(string category, string action, string label)
        {
            Events.Add(new[] { category, action, label });
        }

        public static void callExit()
        {
            EngineLoop.Quit();
        }
    }
}
