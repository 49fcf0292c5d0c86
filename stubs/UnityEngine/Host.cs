// Host hooks of the stand-in (no part of Unity's API): what the Unity player itself does for a
// game, used by examples/Player and the tests. Run frames, click a Button, type into an InputField,
// move a Scrollbar or Slider, press / move / release the pointer on an object, and print the
// screen: the active objects with their texts, images, fills and buttons (the stand-in renderer).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Every line of the console log: Debug output and what the stand-ins print.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Exceptions logged from scripts, as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static void Write(string line)
        {
            Log.Add(line);
        }

        /// <summary>Drops every object and all state, with no script called; PlayerPrefs is read
        /// again from the file PLAYERPREFS names.</summary>
        public static void Reset()
        {
            Runtime.Clear();
            SceneManagement.SceneManager.Reset();
            DG.Tweening.DOTween.Clear();
            BestHTTP.HTTPRequest.Clear();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            Input.s_Held = Input.s_Down = false;
            Input.s_Position = Vector3.zero;
            Time.time = 0f;
            Time.frameCount = 0;
            Log.Clear();
            Exceptions.Clear();
        }

        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void Frame(float dt = FrameTime)
        {
            Runtime.Frame(dt);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Runtime.Frame(FrameTime);
        }

        /// <summary>PlayerPrefs is written when the player quits.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
        }

        /// <summary>An active object by path as GameObject.Find takes it; "name[i]" picks the i-th
        /// of same-named active siblings.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            var (first, index) = Part(parts[0]);
            GameObject cur = Runtime.Roots.Where(r => r.m_ActiveSelf && r.name == first).Skip(index).FirstOrDefault();
            if (cur == null && index == 0) cur = GameObject.Find(first);
            for (int i = 1; i < parts.Length && cur != null; i++)
            {
                var (n, k) = Part(parts[i]);
                cur = GameObject.ActiveChild(cur, n, k);
            }
            return cur;
        }

        static (string, int) Part(string part)
        {
            int b = part.LastIndexOf('[');
            if (b > 0 && part.EndsWith("]") && int.TryParse(part.Substring(b + 1, part.Length - b - 2), out int i))
                return (part.Substring(0, b), i);
            return (part, 0);
        }

        static T Need<T>(string path) where T : Component
        {
            GameObject go = Find(path) ?? throw new ArgumentException("No active object at " + path);
            return go.GetComponent<T>() ?? throw new ArgumentException("No " + typeof(T).Name + " on " + path);
        }

        /// <summary>Input is handled at the end of a frame's updates, as the event system does, so
        /// what it destroys is gone before the next frame.</summary>
        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
            Runtime.EndOfFrame();
        }

        /// <summary>Clicks the Button at path when it is interactable and nothing drawn over it
        /// takes the click (BlockedBy); false when it is not clicked.</summary>
        public static bool Click(string path)
        {
            Button b = Need<Button>(path);
            if (!b.interactable || !b.isActiveAndEnabled || BlockedBy(path) != null) return false;
            Run(() => b.onClick.Invoke());
            return true;
        }

        /// <summary>As Unity's event system finds what takes a click: the first active, enabled
        /// Image drawn after the Button at path (later in hierarchy order, not the Button or its
        /// children) whose rect holds the Button's position; its name, or null when there is none.</summary>
        public static string BlockedBy(string path)
        {
            Transform button = Need<Button>(path).transform;
            Vector3 at = button.position;
            bool after = false;
            foreach (GameObject root in Runtime.Roots.ToArray())
                foreach (Transform t in Drawn(root.transform, button))
                {
                    if (t == button) after = true;
                    else if (after && t is RectTransform r && t.GetComponent<Image>() is Image img && img.enabled
                        && Mathf.Abs(at.x - r.position.x) * 2 < r.sizeDelta.x * r.lossyScale.x
                        && Mathf.Abs(at.y - r.position.y) * 2 < r.sizeDelta.y * r.lossyScale.y)
                        return t.name;
                }
            return null;
        }

        /// <summary>The active objects from t down in hierarchy order, the order they are drawn
        /// in, without the children of leaf.</summary>
        static IEnumerable<Transform> Drawn(Transform t, Transform leaf)
        {
            if (!t.gameObject.m_ActiveSelf || t.m_Destroyed) yield break;
            yield return t;
            if (t == leaf) yield break;
            foreach (Transform child in t.m_Children.ToArray())
                foreach (Transform d in Drawn(child, leaf)) yield return d;
        }

        public static void Type(string path, string text)
        {
            InputField field = Need<InputField>(path);
            Run(() => field.text = text);
        }

        public static void Scroll(string path, float value)
        {
            GameObject go = Find(path) ?? throw new ArgumentException("No active object at " + path);
            if (go.GetComponent<Scrollbar>() is Scrollbar s) Run(() => s.value = value);
            else if (go.GetComponent<Slider>() is Slider sl) Run(() => sl.value = value);
            else throw new ArgumentException("No Scrollbar or Slider on " + path);
        }

        /// <summary>Puts the pointer down on the object: at its collider's centre when it has one,
        /// else at its position. Screen and world coordinates are the same here.</summary>
        public static void Press(string path)
        {
            GameObject go = Find(path) ?? throw new ArgumentException("No active object at " + path);
            Collider c = go.GetComponent<Collider>();
            Input.s_Position = c != null ? c.bounds.center : go.transform.position;
            Input.s_Held = true;
            Input.s_Down = true;
        }

        public static void Move(float dx, float dy)
        {
            Input.s_Position += new Vector3(dx, dy, 0f);
        }

        public static void Release()
        {
            Input.s_Held = false;
        }

        /// <summary>The stand-in renderer: one line an active object that shows something, with the
        /// path to click, type into, scroll or press.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in Runtime.Roots.ToArray())
                if (root.m_ActiveSelf) Print(root, root.name, 0, sb);
            return sb.ToString();
        }

        static bool Print(GameObject go, string path, int depth, StringBuilder sb)
        {
            string own = Describe(go, path);
            var inner = new StringBuilder();
            var seen = new Dictionary<string, int>();
            var children = go.transform.m_Children.Where(c => c.gameObject.m_ActiveSelf && !c.m_Destroyed).ToList();
            foreach (Transform child in children)
            {
                string n = child.gameObject.name;
                int i = seen.TryGetValue(n, out int k) ? k : 0;
                seen[n] = i + 1;
                string p = path + "/" + n + (children.Count(c => c.gameObject.name == n) > 1 ? "[" + i + "]" : "");
                Print(child.gameObject, p, depth + 1, inner);
            }
            if (own.Length == 0 && inner.Length == 0) return false;
            sb.Append(' ', depth * 2).Append(go.name);
            if (own.Length > 0) sb.Append(' ').Append(own);
            sb.AppendLine();
            sb.Append(inner);
            return true;
        }

        static string Describe(GameObject go, string path)
        {
            var parts = new List<string>();
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed || (c is Behaviour bh && !bh.enabled)) continue;
                switch (c)
                {
                    case Text t:
                        parts.Add("\"" + t.text + "\"" + Tint(t.color));
                        break;
                    case Image img:
                        string fill = img.fillAmount < 1f ? string.Format(CultureInfo.InvariantCulture, " fill {0:0.##}", img.fillAmount) : "";
                        parts.Add("<" + (img.overrideSprite != null ? img.overrideSprite.name : "") + ">" + Tint(img.color) + fill);
                        break;
                    case Button b:
                        parts.Add((b.interactable ? "[click " : "[disabled ") + path + "]");
                        break;
                    case InputField f:
                        parts.Add("[type " + path + "] \"" + f.text + "\"");
                        break;
                    case Scrollbar s:
                        parts.Add(string.Format(CultureInfo.InvariantCulture, "[scroll {0}] {1:0.##}", path, s.value));
                        break;
                    case Slider sl:
                        parts.Add(string.Format(CultureInfo.InvariantCulture, "[scroll {0}] {1:0.##}", path, sl.value));
                        break;
                    case Collider col:
                        Vector3 at = col.bounds.center;
                        parts.Add(string.Format(CultureInfo.InvariantCulture, "[press {0}] at {1:0},{2:0}", path, at.x, at.y));
                        break;
                    case Spine.Unity.SkeletonAnimation sk:
                        parts.Add("{" + sk.Describe() + "}");
                        break;
                }
            }
            return string.Join(" ", parts);
        }

        static string Tint(Color c)
        {
            if (c == Color.white) return "";
            return string.Format(CultureInfo.InvariantCulture, " rgba({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
        }
    }
}
