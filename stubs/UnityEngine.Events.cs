// Stand-in for the Unity engine's events (UnityEngine.Events): UnityAction and UnityEvent listener lists.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();
        public void RemoveAllListeners() => calls.Clear();

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Copy for Instantiate. As Unity re-targets serialized listeners, a listener whose target is an
        /// Object in the copied hierarchy, or a lambda capturing such Objects, is re-bound to the copies.
        /// </summary>
        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            // Listeners added with AddListener are copied and re-bound here, while Unity does not
            // serialize such runtime listeners, so an instantiated copy in Unity starts without
            // them.
            var e = (UnityEventBase)MemberwiseClone();
            e.calls = new List<Delegate>();
            foreach (var d in calls) e.calls.Add(Rebind(d, map));
            return e;
        }

        static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
        {
            var target = d.Target;
            if (target is Object o)
                return map.TryGetValue(o, out var n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d;
            if (target == null || !target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) return d;
            var copy = memberwiseClone.Invoke(target, null);
            bool changed = false;
            foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(target) is Object v && map.TryGetValue(v, out var nv)) { f.SetValue(copy, nv); changed = true; }
            return changed ? Delegate.CreateDelegate(d.GetType(), copy, d.Method) : d;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}
