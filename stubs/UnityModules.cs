// Stand-ins for Unity's modules that the scripts import: scene loading, the UI (Text, Image, Button),
// the audio mixer, and the ad service (UnityEngine.Monetization), which is not rebuilt: its content
// is always ready once initialized and every video reports Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene the host registered for the index replaces this one.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void RemoveAllListeners() => calls.Clear();
            public void Invoke()
            {
                foreach (var call in calls.ToArray())
                    call();
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();
        public bool SetFloat(string name, float value)
        {
            exposed[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        static bool initialized;
        /// <summary>How many videos were shown in this run.</summary>
        public static int shown;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static PlacementContent GetPlacementContent(string placementId) => initialized ? new ShowAdPlacementContent { placementId = placementId } : null;
    }

    public class PlacementContent
    {
        public string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show(ShowAdCallbacks callbacks)
        {
            Monetization.shown++;
            Debug.Log("ad shown: " + placementId);
            callbacks.finishCallback?.Invoke(ShowResult.Finished);
        }
    }

    public delegate void ShowAdFinishCallback(ShowResult result);

    public class ShowAdCallbacks
    {
        public ShowAdFinishCallback finishCallback;
    }

    public enum ShowResult { Failed, Skipped, Finished }
}
