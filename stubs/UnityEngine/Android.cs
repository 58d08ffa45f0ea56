// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject) and the Android device behind
// it: intents keep their action, type and extras, and starting one logs it. Nothing reaches Android.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Every intent the current activity started, for a test to read.
        /// </summary>
        public static readonly List<AndroidJavaObject> started = new List<AndroidJavaObject>();

        public readonly string className;
        public string action;
        public string type;
        public readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<AndroidJavaObject>(methodName, args);
        }

        /// <summary>
        /// Intent's setters return the intent; startActivity logs what it starts.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction":
                    action = (string)args[0];
                    break;
                case "setType":
                    type = (string)args[0];
                    break;
                case "putExtra":
                    extras[(string)args[0]] = args[1];
                    break;
                case "startActivity":
                    var chooser = (AndroidJavaObject)args[0];
                    var intent = (AndroidJavaObject)chooser.extras["android.intent.extra.INTENT"];
                    started.Add(chooser);
                    Debug.Log("Share sheet \"" + chooser.extras["android.intent.extra.TITLE"] + "\": " + intent.action + " " + intent.type);
                    foreach (KeyValuePair<string, object> extra in intent.extras)
                        Debug.Log("  " + extra.Key + " = " + extra.Value);
                    break;
            }

            return (T)(object)this;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>
        /// Intent's constants (ACTION_SEND gives "android.intent.action.SEND") and UnityPlayer's
        /// currentActivity.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity");

            string[] parts = fieldName.Split('_', 2);
            return (T)(object)("android.intent." + parts[0].ToLower() + "." + parts[1]);
        }

        /// <summary>
        /// Intent.createChooser wraps the intent with its title.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            var chooser = new AndroidJavaObject("android.content.Intent") { action = "android.intent.action.CHOOSER" };
            chooser.extras["android.intent.extra.INTENT"] = args[0];
            chooser.extras["android.intent.extra.TITLE"] = args[1];
            return (T)(object)chooser;
        }
    }
}
