// Stand-in for Unity's Android bridge (not Unity itself). There is no JVM here: every call is
// logged with its class, method and arguments, and object results come back as further stand-in
// objects that remember what was set on them. A class that a stand-in serves (the Adad plug-in)
// is handed over to it through Register.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, Func<AndroidJavaObject>> served = new Dictionary<string, Func<AndroidJavaObject>>();
        protected readonly string className;
        readonly List<string> state = new List<string>();

        /// <summary>A stand-in serves this Java class: its getInstance returns the given object.</summary>
        public static void Register(string javaClass, Func<AndroidJavaObject> instance) { served[javaClass] = instance; }

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public virtual void Call(string methodName, params object[] args) { Record(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName, Record(methodName, args)); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (methodName == "getInstance" && served.TryGetValue(className, out Func<AndroidJavaObject> instance))
            {
                Record(methodName, args);
                return (T)(object)instance();
            }
            return Result<T>(methodName, Record(methodName, args));
        }

        public T GetStatic<T>(string fieldName) { return Result<T>(fieldName, className + "." + fieldName); }

        string Record(string methodName, object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
            EngineHost.Write("Android: " + call);
            if (methodName.StartsWith("set") && args.Length == 1) state.Add(methodName.Substring(3).ToLowerInvariant() + "=" + args[0]);
            return call;
        }

        T Result<T>(string member, string description)
        {
            if (typeof(T) == typeof(string)) return (T)(object)description;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(member.StartsWith("set") ? this : new AndroidJavaObject(description));
            return default(T);
        }

        public override string ToString() { return state.Count == 0 ? className : className + "{" + string.Join(", ", state) + "}"; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A C# object that answers a Java interface: Invoke calls the C# method of that name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            EngineHost.Guard(() => m.Invoke(this, args));
            return null;
        }

        public override string ToString() { return javaInterface + " proxy"; }
    }
}
