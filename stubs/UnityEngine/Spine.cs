// Stand-in for the Spine runtime (Spine, Spine.Unity): a SkeletonAnimation whose skeleton has the
// slots named in the skeleton data it is given (a Spine JSON TextAsset, "slots": [{"name": ...}]),
// slots with a colour and an attachment, and an animation state that records what it plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Spine
{
    public class Attachment
    {
        public string Name { get; }

        public Attachment(string name)
        {
            Name = name;
        }
    }

    public class RegionAttachment : Attachment
    {
        public object RendererObject { get; set; }

        public RegionAttachment(string name) : base(name) { }
    }

    public class Slot
    {
        public string Name { get; }
        public float r = 1f, g = 1f, b = 1f, a = 1f;
        public Attachment Attachment { get; set; }

        public Slot(string name)
        {
            Name = name;
        }

        public void SetColor(Color color)
        {
            r = color.r;
            g = color.g;
            b = color.b;
            a = color.a;
        }
    }

    public class Skeleton
    {
        public readonly List<Slot> slots = new List<Slot>();

        public Slot FindSlot(string slotName)
        {
            // A null name gives null or a null-named slot here; the Spine runtime throws
            // ArgumentNullException for it.
            return slots.FirstOrDefault(s => s.Name == slotName);
        }
    }

    public class TrackEntry
    {
        public string AnimationName { get; internal set; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        /// <summary>
        /// Any name is recorded and loop is ignored in this stub; the Spine runtime throws when the
        /// skeleton data has no animation of that name.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { AnimationName = animationName };
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        internal TrackEntry GetCurrent(int trackIndex)
        {
            return m_Tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>The skeleton data: Spine JSON whose "slots" list names the slots.</summary>
        public TextAsset skeletonJSON;

        [NonSerialized] Skeleton m_Skeleton;
        [NonSerialized] AnimationState m_State;

        public Skeleton skeleton
        {
            get
            {
                if (m_Skeleton == null)
                {
                    m_Skeleton = new Skeleton();
                    if (skeletonJSON != null)
                    {
                        using JsonDocument doc = JsonDocument.Parse(skeletonJSON.text);
                        foreach (JsonElement slot in doc.RootElement.GetProperty("slots").EnumerateArray())
                            m_Skeleton.slots.Add(new Slot(slot.GetProperty("name").GetString()));
                    }
                }
                return m_Skeleton;
            }
        }

        public AnimationState state => m_State ??= new AnimationState();

        internal string Describe()
        {
            string anim = state.GetCurrent(0)?.AnimationName ?? "-";
            int dressed = skeleton.slots.Count(s => s.Attachment != null);
            bool red = skeleton.slots.Any(s => s.r == 1f && s.g == 0f && s.b == 0f);
            return anim + " " + dressed + "/" + skeleton.slots.Count + " dressed" + (red ? " red" : "");
        }
    }
}
