// Stand-in for Unity's UnityEngine.Events (UnityEvent with persistent calls set in a layout and
// listeners added at run time) and UnityEngine.UI (Image, Text, Button, InputField, Scrollbar,
// Slider and the layout groups, which only hold their settings here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    internal class PersistentCall
    {
        internal Object Target;
        internal string Method;
        internal object Argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal UnityEventBase CopyPersistent(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall call in m_PersistentCalls)
                copy.m_PersistentCalls.Add(new PersistentCall
                {
                    Target = call.Target != null && map.TryGetValue(call.Target, out Object t) ? t : call.Target,
                    Method = call.Method,
                    Argument = call.Argument,
                });
            return copy;
        }

        /// <summary>Calls each persistent target's public method: with its set argument, else with
        /// the event's own value, else with none.</summary>
        protected void InvokePersistent(Type dynamicType, object dynamicValue)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.Target == null) continue;
                MethodInfo method = null;
                object[] args = null;
                foreach (MethodInfo m in call.Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (m.Name != call.Method) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (call.Argument != null && ps.Length == 1)
                    {
                        method = m;
                        args = new[] { Convert(call.Argument, ps[0].ParameterType) };
                        break;
                    }
                    if (call.Argument == null && dynamicType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(dynamicType))
                    {
                        method = m;
                        args = new[] { dynamicValue };
                        break;
                    }
                    if (call.Argument == null && ps.Length == 0 && method == null)
                        method = m;
                }
                if (method == null)
                    throw new MissingMethodException(call.Target.GetType().Name, call.Method);
                try
                {
                    method.Invoke(call.Target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        static object Convert(object value, Type type)
        {
            if (type.IsEnum) return Enum.ToObject(type, System.Convert.ToInt32(value, CultureInfo.InvariantCulture));
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Calls.Add(call);

        public void Invoke()
        {
            InvokePersistent(null, null);
            foreach (UnityAction call in m_Calls.ToArray())
                call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(typeof(T0), arg0);
            foreach (UnityAction<T0> call in m_Calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [SerializeField] Sprite m_OverrideSprite;
        public float fillAmount = 1f;

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        /// <summary>Art is blank placeholders with no native size, so the laid-out size stays.</summary>
        public void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        public ScrollEvent onValueChanged = new ScrollEvent();

        /// <summary>Kept within 0..1; a change calls onValueChanged.</summary>
        public float value
        {
            // Returned as stored; Unity's Scrollbar rounds the value to its numberOfSteps when
            // that is above 1, a setting this stub lacks.
            get { return m_Value; }
            set
            {
                float v = value < 0f ? 0f : value > 1f ? 1f : value;
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Kept within 0..1; a change calls onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                // The range is fixed at 0..1 in this stub; Unity's Slider clamps to
                // minValue..maxValue, 0 and 1 by default, and rounds when wholeNumbers is set.
                float v = value < 0f ? 0f : value > 1f ? 1f : value;
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
        public TextAnchor childAlignment;
    }

    public class GridLayoutGroup : LayoutGroup { }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
