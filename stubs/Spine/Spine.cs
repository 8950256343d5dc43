// Stand-in for the Spine runtime (Spine: AnimationState, TrackEntry, Skeleton, events) and spine-unity (Spine.Unity: SkeletonGraphic, SkeletonDataAsset); written from the callers in src/.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    /// <summary>An animation by name: its length and the named events it fires at given times.</summary>
    public class Animation
    {
        /// <summary>Length used when the skeleton data does not know the animation.</summary>
        public static float DefaultDuration = 1f;

        public string Name { get; }
        public float Duration { get; set; }
        public List<Event> Events { get; } = new List<Event>();

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class EventData
    {
        public string Name { get; }
        public EventData(string name) { Name = name; }
    }

    public class Event
    {
        public EventData Data { get; }
        public float Time { get; }
        public Event(float time, EventData data) { Time = time; Data = data; }

        public override string ToString() => Data.Name;
    }

    /// <summary>Skeleton data: the animations and skins known for a skeleton.</summary>
    public class SkeletonData
    {
        public List<Animation> Animations { get; } = new List<Animation>();

        public Animation FindAnimation(string name) => Animations.Find(a => a.Name == name);
    }

    public class SlotData
    {
        public string Name { get; }
        public SlotData(string name) { Name = name; }
    }

    public class Attachment
    {
        public string Name { get; }
        public Attachment(string name) { Name = name; }
    }

    public class Slot
    {
        public SlotData Data { get; }
        public Attachment Attachment { get; set; }
        public Slot(string name) { Data = new SlotData(name); }
    }

    /// <summary>The skeleton's slots (made on first use by name), their attachments and the skin.</summary>
    public class Skeleton
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public SkeletonData Data { get; }

        public Skeleton(SkeletonData data)
        {
            Data = data ?? new SkeletonData();
        }

        public Slot FindSlot(string slotName)
        {
            if (slotName == null) return null;
            if (!slots.TryGetValue(slotName, out var slot))
            {
                slot = new Slot(slotName);
                slots[slotName] = slot;
            }
            return slot;
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
            FindSlot(slotName).Attachment = attachmentName == null ? null : new Attachment(attachmentName);
        }
    }

    /// <summary>One animation playing on a track.</summary>
    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1f;

        internal int completions;

        public override string ToString() => Animation == null ? "<none>" : Animation.Name;
    }

    /// <summary>
    /// Tracks of animations advanced by Update(delta): Event at its event times,
    /// Complete at the end of each loop; an entry that ends without loop leaves its track.
    /// </summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public SkeletonData Data { get; }
        public float TimeScale { get; set; } = 1f;

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public AnimationState(SkeletonData data)
        {
            Data = data ?? new SkeletonData();
        }

        Animation Find(string animationName)
        {
            return Data.FindAnimation(animationName) ?? new Animation(animationName, Animation.DefaultDuration);
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return SetAnimation(trackIndex, Find(animationName), loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var entry = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances every track by delta seconds and raises the events that fall in that time.</summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null) continue;
                float before = entry.TrackTime;
                entry.TrackTime += delta * entry.TimeScale;
                float after = entry.TrackTime;
                float duration = entry.Animation.Duration;

                foreach (var ev in entry.Animation.Events)
                {
                    if (duration <= 0) break;
                    // Events of every loop pass that lies inside (before, after].
                    int first = (int)Math.Floor(before / duration);
                    int last = entry.Loop ? (int)Math.Floor(after / duration) : 0;
                    for (int k = first; k <= last; k++)
                    {
                        float at = k * duration + ev.Time;
                        if (at > before && at <= after || before == 0 && at == 0 && after > 0)
                            Event?.Invoke(entry, ev);
                    }
                }

                int completions = duration <= 0 ? 1 : (int)Math.Floor(after / duration);
                if (!entry.Loop && completions > 1) completions = 1;
                while (entry.completions < completions && tracks[i] == entry)
                {
                    entry.completions++;
                    Complete?.Invoke(entry);
                }
                if (tracks[i] == entry && !entry.Loop && entry.completions > 0) tracks[i] = null;
            }
        }
    }
}

namespace Spine.Unity
{
    /// <summary>The skeleton asset: the animations (with lengths and events) and skins of a skeleton.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData data;

        public SkeletonData GetSkeletonData(bool quiet = false)
        {
            return data ?? (data = new SkeletonData());
        }
    }

    /// <summary>A skeleton drawn in the UI; its AnimationState advances with the frames.</summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;
        public bool unscaledTime;

        Spine.AnimationState state;
        Skeleton skeleton;

        SkeletonData Data => skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : null;

        public Spine.AnimationState AnimationState
        {
            get
            {
                return state ?? (state = new Spine.AnimationState(Data));
            }
        }

        public Skeleton Skeleton => skeleton ?? (skeleton = new Skeleton(Data));

        // as Initialize does: the starting animation the prefab names plays on track 0
        protected override void Awake()
        {
            base.Awake();
            if (!string.IsNullOrEmpty(startingAnimation)) AnimationState.SetAnimation(0, startingAnimation, startingLoop);
        }

        public virtual void Update()
        {
            if (freeze) return;
            AnimationState.Update((unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * timeScale);
        }
    }
}
