// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass): plays the phone and the game's Java plugin.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        const string PluginClass = "com.velrovo.dartplugins.Plugins";
        const string IntentClass = "android.content.Intent";
        const string UriClass = "android.net.Uri";
        const string PlayerClass = "com.unity3d.player.UnityPlayer";
        const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
        const string ExtraStream = "android.intent.extra.STREAM";

        static readonly string[] knownClasses = { PluginClass, IntentClass, UriClass, PlayerClass };

        readonly string className;
        readonly bool isClass;
        readonly Dictionary<string, object> state;

        public AndroidJavaObject(string className, params object[] args) : this(className, false, new Dictionary<string, object>())
        {
            CheckClass(className);
            // Only an Intent can be built here, and only with no arguments; Unity's constructor
            // creates an instance of any class the Java side can load, with any matching
            // constructor.
            if (className != IntentClass || (args != null && args.Length != 0))
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + className
                    + " takes " + (args?.Length ?? 0) + " argument(s)");
        }

        private protected AndroidJavaObject(string className, bool isClass, Dictionary<string, object> state)
        {
            this.className = className;
            this.isClass = isClass;
            this.state = state;
        }

        private protected static void CheckClass(string className)
        {
            // Any other class name fails here; in Unity any class the app's Java side can load is
            // found.
            if (Array.IndexOf(knownClasses, className) < 0)
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args, false);

        public T Call<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, args, false));

        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, args, true));

        public T GetStatic<T>(string fieldName)
        {
            // Only these four static fields are known here; Unity reads any static field of the
            // class.
            switch (className + "." + fieldName)
            {
                case IntentClass + ".ACTION_SEND": return Result<T>("android.intent.action.SEND");
                case IntentClass + ".EXTRA_STREAM": return Result<T>(ExtraStream);
                case IntentClass + ".EXTRA_TEXT": return Result<T>("android.intent.extra.TEXT");
                case PlayerClass + ".currentActivity": return Result<T>(new AndroidJavaObject(ActivityClass, false, new Dictionary<string, object>()));
                default: throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field '" + fieldName + "' in class " + className);
            }
        }

        /// <summary>
        /// Nothing is released here; in Unity disposing frees the underlying Java reference.
        /// </summary>
        public void Dispose() { }

        static T Result<T>(object value) => value == null ? default : (T)value;

        static string Text(object value) =>
            value is AndroidJavaObject o ? (o.state.TryGetValue("uri", out object uri) ? (string)uri : o.className) : value?.ToString() ?? "null";

        object Invoke(string methodName, object[] args, bool isStatic)
        {
            args ??= Array.Empty<object>();
            string key = (isStatic ? "static " : "") + className + "." + methodName + "/" + args.Length;
            // Instance calls on a class object always end in the NoSuchMethodError below; in Unity
            // they go to the java.lang.Class object itself.
            if (!isStatic && isClass) key = "";
            switch (key)
            {
                case "static " + PluginClass + ".Instance/0":
                    return new AndroidJavaObject(PluginClass, false, new Dictionary<string, object>());
                case PluginClass + ".GetLanguageCode/0":
                    return LanguageCode();
                case PluginClass + ".GetNationalCode/0":
                    return NationalCode();
                case PluginClass + ".DevPage/0":
                    return Phone("open developer page");
                case PluginClass + ".youtubePage/0":
                    return Phone("open youtube page");
                case PluginClass + ".MoregamesGameGoogle/1":
                    return Phone("open store page: " + Text(args[0]));
                case PluginClass + ".ToastMessage/1":
                    return Phone("toast: " + Text(args[0]));
                case PluginClass + ".Share/2":
                    return Phone("share: " + Text(args[0]) + " " + Text(args[1]));

                case IntentClass + ".setAction/1":
                    state["action"] = args[0];
                    return Self();
                case IntentClass + ".setType/1":
                    state["type"] = args[0];
                    return Self();
                case IntentClass + ".putExtra/2":
                    state["extra:" + Text(args[0])] = args[1];
                    return Self();
                case IntentClass + ".getAction/0":
                    return state.GetValueOrDefault("action");
                case IntentClass + ".getParcelableExtra/1":
                    return state.GetValueOrDefault("extra:" + Text(args[0]));

                case "static " + UriClass + ".parse/1":
                    return new AndroidJavaObject(UriClass, false, new Dictionary<string, object> { ["uri"] = Text(args[0]) });

                case ActivityClass + ".startActivity/1":
                    var intent = args[0] as AndroidJavaObject;
                    object stream = intent?.Call<object>("getParcelableExtra", ExtraStream);
                    if (stream != null) return Phone("share screenshot: " + Text(stream));
                    return Phone("start activity: " + (intent == null ? "null" : Text(intent.Call<object>("getAction"))));

                default:
                    throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "") + "method '"
                        + methodName + "' with " + args.Length + " argument(s) in class " + className);
            }
        }

        AndroidJavaObject Self() => new AndroidJavaObject(className, false, state);

        /// <summary>
        /// Calls only print a line and return null here, where Unity would run the Java method.
        /// </summary>
        static object Phone(string what)
        {
            Console.Out.WriteLine("[phone] " + what);
            return null;
        }

        static string LanguageCode()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (string.IsNullOrEmpty(culture.Name)) return "en";
            // The game's plugin names Chinese by its script: zht traditional, zhc simplified.
            if (culture.TwoLetterISOLanguageName == "zh")
                return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") || culture.Name.EndsWith("MO") ? "zht" : "zhc";
            return culture.TwoLetterISOLanguageName;
        }

        static string NationalCode()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (string.IsNullOrEmpty(culture.Name) || culture.IsNeutralCulture) return "none";
            try
            {
                string region = new RegionInfo(culture.Name).TwoLetterISORegionName;
                return region.Length == 2 && char.IsLetter(region[0]) && char.IsLetter(region[1]) ? region.ToUpperInvariant() : "none";
            }
            catch (ArgumentException)
            {
                return "none";
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true, new Dictionary<string, object>())
        {
            CheckClass(className);
        }
    }
}
