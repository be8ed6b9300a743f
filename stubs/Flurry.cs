// Stand-in for the Flurry analytics SDK (namespace Analytics): writes the session start and each event name to the log.
using UnityEngine;

namespace Analytics
{
    public enum LogLevel { All, Debug, Info, Warn, Error, Assert }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iOSApiKey, string androidApiKey);
        void LogEvent(string eventName);
    }

    // The one object holding T, found in the scene or made (and kept across scene loads) on first use.
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (!instance) instance = FindObjectOfType<T>();
                if (!instance)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public sealed class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        // Every event is written to the log whatever the level.
        public void SetLogLevel(LogLevel level)
        {
        }

        public void StartSession(string iOSApiKey, string androidApiKey)
        {
            string key = Application.platform == RuntimePlatform.IPhonePlayer ? iOSApiKey : androidApiKey;
            Debug.Log("Flurry: session started with key " + key);
        }

        public void LogEvent(string eventName)
        {
            Debug.Log("Flurry: event " + eventName);
        }
    }
}
