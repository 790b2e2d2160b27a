// Stand-in for the engine's Android calls (AndroidJavaObject, AndroidJavaClass) on a device: Intent, File, Uri and the player activity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Only these class names can be made; any other throws as if the class were missing, while
        /// on a device any class on the classpath can be made.
        /// </summary>
        static readonly string[] known = { "android.content.Intent", "android.net.Uri", "java.io.File", "com.unity3d.player.UnityPlayer", "android.app.Activity" };
        static AndroidJavaObject activity;

        readonly string className;
        string value, action, type;
        readonly List<KeyValuePair<string, object>> extras = new List<KeyValuePair<string, object>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            // Failures here throw a plain Exception carrying the Java message, not the engine's
            // AndroidJavaException.
            if (!known.Contains(className)) throw new Exception("java.lang.ClassNotFoundException: " + className);
            this.className = className;
            if (className == "java.io.File" && args.Length > 0) value = (string)args[0];
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            if (className == "android.content.Intent" && (fieldName.StartsWith("ACTION_") || fieldName.StartsWith("EXTRA_")))
                return (T)(object)("android.intent." + (fieldName.StartsWith("ACTION_") ? "action." : "extra.") + fieldName.Substring(fieldName.IndexOf('_') + 1));
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)(activity ??= new AndroidJavaObject("android.app.Activity"));
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        object Invoke(string m, object[] a)
        {
            switch (className + "." + m)
            {
                case "android.content.Intent.setAction": action = (string)a[0]; return this;
                case "android.content.Intent.setType": type = (string)a[0]; return this;
                case "android.content.Intent.putExtra": extras.Add(new KeyValuePair<string, object>((string)a[0], a[1])); return this;
                case "java.io.File.exists": return System.IO.File.Exists(value) || System.IO.Directory.Exists(value);
                case "android.net.Uri.fromFile": return new AndroidJavaObject("android.net.Uri") { value = "file://" + ((AndroidJavaObject)a[0]).value };
                // startActivity only logs the intent; no activity is launched.
                case "android.app.Activity.startActivity": Debug.Log("startActivity: " + a[0]); return null;
            }
            if (m == "toString") return ToString();
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + m);
        }

        public override string ToString() => className == "android.content.Intent"
            ? "Intent { act=" + action + " typ=" + type + " extras={" + string.Join(", ", extras.Select(e => e.Key + "=" + e.Value)) + "} }"
            : value ?? className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
