// Stand-in for the Spine runtime (skeletal animation and its renderer). Nothing is drawn: an animation
// only has a name and one length for all (Spine.Animation.Length), and completes once it has played it.
// SkeletonAnimation carries this project's own flags isUpdata (time advances) and isUpdraw.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public bool isUpdata = true;
    public bool isUpdraw = true;
    /// <summary>Skins the scene gives this skeleton; the first is its setup skin.</summary>
    public string[] skinNames = { "default" };
    [NonSerialized] Spine.Skeleton skel;
    [NonSerialized] Spine.AnimationState st;

    public Spine.Skeleton skeleton
    {
        get
        {
            if (skel == null) skel = new Spine.Skeleton(new Spine.SkeletonData(skinNames));
            return skel;
        }
    }
    public Spine.AnimationState state { get { return st ?? (st = new Spine.AnimationState()); } }

    void Update()
    {
        if (isUpdata) state.Update(Time.deltaTime);
    }
}

namespace Spine
{
    public class Skin
    {
        public string name;
        public Skin(string name) { this.name = name; }
    }

    public class SkeletonData
    {
        public readonly List<Skin> skins = new List<Skin>();
        public SkeletonData(IEnumerable<string> names) { foreach (string n in names) skins.Add(new Skin(n)); }
        public Skin FindSkin(string name) { return skins.Find(s => s.name == name); }
    }

    public class Skeleton
    {
        public SkeletonData data;
        public Skin skin;
        public bool FlipX;
        public Skeleton(SkeletonData data) { this.data = data; skin = data.skins.Count > 0 ? data.skins[0] : null; }
        public void SetSkin(string name) { skin = data.FindSkin(name) ?? throw new ArgumentException("Skin not found: " + name); }
        public void SetToSetupPose() { }
    }

    public class Animation
    {
        /// <summary>The one length of every animation, in seconds.</summary>
        public static float Length = 0.5f;
        public string Name;
        public float Duration = Length;
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float Time;
        public bool IsComplete() { return Time >= Animation.Duration; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public TrackEntry SetAnimation(int track, string name, bool loop)
        {
            return tracks[track] = new TrackEntry { Animation = new Animation { Name = name }, Loop = loop };
        }
        public TrackEntry GetCurrent(int track) { return tracks.TryGetValue(track, out TrackEntry e) ? e : null; }
        public void Update(float delta) { foreach (TrackEntry e in tracks.Values) e.Time += delta; }
    }
}
