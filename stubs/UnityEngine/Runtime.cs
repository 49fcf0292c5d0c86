// Stand-in for Unity's player loop: the life-cycle messages found by reflection as Unity does
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, InvokeRepeating, deferred
// Destroy, and the frame that runs them. An exception from a script is logged as an error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal class Invoke
        {
            internal MonoBehaviour Owner;
            internal string Method;
            internal float Next;
            internal float Rate;
        }

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> Invokes = new List<Invoke>();

        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Message(Type type, string name)
        {
            if (s_Messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            s_Messages[(type, name)] = m;
            return m;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Message(mb.GetType(), message);
            if (m == null) return;
            try
            {
                // The return value is dropped. A Start declared as IEnumerator therefore only
                // creates its enumerator, and none of its body runs. Unity runs such a Start as a
                // coroutine.
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.m_OnEnabled && mb.gameObject.activeInHierarchy)
                Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.m_OnEnabled || mb.m_Destroyed) return;
            mb.m_OnEnabled = true;
            Send(mb, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnabled) return;
            mb.m_OnEnabled = false;
            Send(mb, "OnDisable");
        }

        /// <summary>Awake and OnEnable for every behaviour in a tree that is now active.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) Disable(mb);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.m_IsAsset) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            while (co.m_Stack.Count > 0)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    return false;
                }
                if (!more)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Waiting = top.Current;
                return true;
            }
            return false;
        }

        static bool Ready(Coroutine co)
        {
            // Only an AsyncOperation holds a coroutine back. Any other yielded value, such as
            // WaitForSeconds, resumes the coroutine on the next frame, whereas Unity waits out the
            // time.
            return !(co.m_Waiting is AsyncOperation op) || op.isDone;
        }

        internal static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;

            SceneManagement.SceneManager.Advance();

            var started = new HashSet<MonoBehaviour>();
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours.ToArray())
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled || !mb.m_Awoken) continue;
                    mb.m_Started = true;
                    started.Add(mb);
                    any = true;
                    Send(mb, "Start");
                }
            }
            // Only Start and Update are sent each frame. LateUpdate and FixedUpdate, which Unity
            // also calls, never run here.
            foreach (MonoBehaviour mb in Behaviours.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
                    Send(mb, "Update");

            foreach (Coroutine co in Coroutines.ToArray())
            {
                // Here, disabling the behaviour alone drops its coroutines. Unity stops them only
                // when the behaviour is destroyed or its GameObject is deactivated, not when
                // enabled is set to false.
                if (co.m_Owner.m_Destroyed || !co.m_Owner.isActiveAndEnabled)
                {
                    Coroutines.Remove(co);
                    continue;
                }
                if (Ready(co) && !Step(co))
                    Coroutines.Remove(co);
            }

            foreach (Invoke inv in Invokes.ToArray())
            {
                if (inv.Owner.m_Destroyed)
                {
                    Invokes.Remove(inv);
                    continue;
                }
                while (Time.time >= inv.Next && Invokes.Contains(inv))
                {
                    inv.Next += inv.Rate > 0 ? inv.Rate : float.PositiveInfinity;
                    MethodInfo m = inv.Owner.GetType().GetMethod(inv.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Method + " couldn't be called.");
                        Invokes.Remove(inv);
                        break;
                    }
                    try { m.Invoke(inv.Owner, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
            }

            DG.Tweening.DOTween.Update(dt);
            BestHTTP.HTTPRequest.Dispatch();
            EndOfFrame();
            Input.EndFrame();
        }

        internal static void EndOfFrame()
        {
            while (PendingDestroy.Count > 0)
            {
                Object obj = PendingDestroy[0];
                PendingDestroy.RemoveAt(0);
                if (obj.m_Destroyed) continue;
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c) DestroyComponent(c);
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.m_Destroyed) return;
            if (go.activeInHierarchy) Deactivate(go);
            SendDestroy(go);
            Transform t = go.transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else Roots.Remove(go);
        }

        static void SendDestroy(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components.ToArray())
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    Behaviours.Remove(mb);
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                SendDestroy(child.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                Behaviours.Remove(mb);
                if (mb.m_Awoken) Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
            c.gameObject?.m_Components.Remove(c);
        }

        /// <summary>Drops every object without running any script (between tests).</summary>
        internal static void Clear()
        {
            foreach (GameObject root in Roots.ToArray())
                MarkDestroyed(root);
            Roots.Clear();
            Behaviours.Clear();
            PendingDestroy.Clear();
            Coroutines.Clear();
            Invokes.Clear();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            foreach (Transform child in go.transform.m_Children) MarkDestroyed(child.gameObject);
        }
    }
}
