// Stand-in for Unity Analytics: each event is recorded with its data and sent nowhere.
using System.Collections.Generic;
using System.Linq;
using StandIns;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        static void Send(string name, IDictionary<string, object> data = null)
        {
            string text = data == null ? name : name + " {" + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)) + "}";
            Record.Write("analytics", text);
        }

        /// <summary>
        /// Unity's standard events return an AnalyticsResult, and most of them take an optional
        /// eventData dictionary. These return nothing, and only LevelComplete and Custom accept
        /// extra data.
        /// </summary>
        public static void GameStart() { Send("GameStart"); }
        public static void GameOver() { Send("GameOver"); }
        public static void AdStart(bool rewarded = false) { Send("AdStart", new Dictionary<string, object> { { "rewarded", rewarded } }); }
        public static void AdComplete(bool rewarded = false) { Send("AdComplete", new Dictionary<string, object> { { "rewarded", rewarded } }); }
        public static void LevelStart(int levelIndex) { Send("LevelStart", new Dictionary<string, object> { { "level_index", levelIndex } }); }
        public static void LevelQuit(int levelIndex) { Send("LevelQuit", new Dictionary<string, object> { { "level_index", levelIndex } }); }
        public static void LevelFail(int levelIndex) { Send("LevelFail", new Dictionary<string, object> { { "level_index", levelIndex } }); }

        public static void LevelComplete(int levelIndex, IDictionary<string, object> eventData = null)
        {
            Dictionary<string, object> data = new Dictionary<string, object> { { "level_index", levelIndex } };
            foreach (KeyValuePair<string, object> pair in eventData ?? new Dictionary<string, object>())
                data[pair.Key] = pair.Value;
            Send("LevelComplete", data);
        }

        public static void Custom(string customEventName, IDictionary<string, object> eventData = null) { Send(customEventName, eventData); }
        public static void TutorialStart() { Send("TutorialStart"); }
        public static void TutorialStep(int stepIndex) { Send("TutorialStep", new Dictionary<string, object> { { "step_index", stepIndex } }); }
        public static void TutorialComplete() { Send("TutorialComplete"); }
    }
}
