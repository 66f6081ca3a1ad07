/*
 * Plays an act on an entity: its track list is copied from a cached definition parsed from JSON,
 * and Update advances the act clock, then triggers, ticks and ends each track, and finally stops
 * the act. Definitions are shared in a static cache keyed by act name; each play gets its own
 * copies through CreateCopy and Attach. BeginPlay builds tracks on demand, possibly after an
 * asynchronous load, while OnlyPreLoad only builds them and waits on every track's PreLoad.
 * Parsing maps ActType to track classes found by reflection and fills their properties through
 * ReadValue's type conversions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// An act playing on an entity: the tracks of its definition, each triggered at its
    /// TriggerTime and ended at its EndTime on the act's own clock (scaled by ActSpeed). The act
    /// ends, and leaves its entity, once the last track has ended.
    ///
    /// Definitions are JSON text assets "&lt;name&gt;.json" in act.bundle: an array of tracks, each an
    /// object naming its "ActType" and the values of its properties, e.g.
    /// [{"ActType":"AnimationQueue","TriggerTime":0,"EndTime":1,"Animation1":"attack"}].
    /// A track kind with no class is skipped. Read definitions are kept and copied for every play.
    /// </summary>
    public class MUEntityAct : MUEntityComponent, IMUEntityAct
    {
        /// <summary>
        /// Parsed definitions by act name, shared by every act; plays only ever receive copies of
        /// these tracks, so per-play state stays on the copies.
        /// </summary>
        private static Dictionary<string, List<MUActComponent>> sActDefs = new Dictionary<string, List<MUActComponent>>();
        /// <summary>
        /// Built once, on the first parse, by TrackTypes.
        /// </summary>
        private static Dictionary<ActType, Type> sTrackTypes;

        private List<MUActComponent> mTracks = null;
        private string mActName = "";
        private float mActSpeed = 1.0f;
        private float mLocalTime = 0.0f;
        private float mLiftTime = 0.0f;
        private bool mPlaying = false;
        private bool mPaused = false;
        private Vector3 mTargetPos = Vector3.zero;
        private List<Entity> mTargetList = new List<Entity>();

        /// <summary>
        /// Builds tracks now when the definition is already cached; otherwise mTracks stays null
        /// and BeginPlay or OnlyPreLoad loads it.
        /// </summary>
        public static MUEntityAct GetActInstance(string name)
        {
            MUEntityAct act = new MUEntityAct();
            List<MUActComponent> def;
            if (sActDefs.TryGetValue(name, out def))
            {
                act.BuildTracks(def);
            }
            return act;
        }

        public string ActName
        {
            get { return mActName; }
        }

        public float ActSpeed
        {
            get { return mActSpeed; }
            set { mActSpeed = value; }
        }

        /// <summary>
        /// Length of the act: the latest EndTime of its tracks.
        /// </summary>
        public float LiftTime
        {
            get { return mLiftTime; }
        }

        public float LocalTime
        {
            get { return mLocalTime; }
        }

        public Vector3 TargetPos
        {
            get { return mTargetPos; }
            set { mTargetPos = value; }
        }

        public List<Entity> TargetList
        {
            get { return mTargetList; }
        }

        public void BeginPlay(string name)
        {
            mActName = name;
            mLocalTime = 0.0f;
            mPaused = false;
            mPlaying = true;
            Enable = true;

            // Tracks already built, by GetActInstance or a preload, are restarted at once with no
            // load.
            if (mTracks != null)
            {
                StartTracks();
                return;
            }

            LoadDefinition(name, (def) =>
            {
                // The load can finish after the act was stopped, destroyed or started again under
                // another name; building then would start stale tracks.
                if (LifeOver || !mPlaying || mActName != name)
                {
                    return;
                }
                BuildTracks(def);
                StartTracks();
            });
        }

        /// <summary>
        /// Loads the act's resources without playing it; callback runs once every track has them.
        /// </summary>
        public void OnlyPreLoad(string name, Action callback)
        {
            mActName = name;
            mPlaying = false;
            Enable = false;

            LoadDefinition(name, (def) =>
            {
                if (mTracks == null)
                {
                    BuildTracks(def);
                }

                // Starts at 1 so the callback cannot fire while the loop is still running. Example
                // with two tracks where the first loads at once: 1, 2, back to 1, then 2, then the
                // final one_done gives 1, and the second track's later report gives 0 and fires
                // the callback.
                int waiting = 1;
                Action one_done = () =>
                {
                    --waiting;
                    if (waiting == 0 && callback != null)
                    {
                        callback();
                    }
                };

                foreach (MUActComponent track in mTracks)
                {
                    ++waiting;
                    MUActComponent cur = track;
                    // Keeps a track from being counted twice when PreLoad both finishes
                    // synchronously and calls LoadedCallback.
                    bool counted = false;
                    cur.LoadedCallback = () =>
                    {
                        if (!counted && cur.Loaded)
                        {
                            counted = true;
                            one_done();
                        }
                    };
                    cur.PreLoad();
                    if (!counted && cur.Loaded)
                    {
                        counted = true;
                        one_done();
                    }
                }
                // Drops the starting 1, so the callback fires here if every track was already
                // loaded, or later when the last asynchronous one reports.
                one_done();
            });
        }

        /// <summary>
        /// Triggered tracks get OnDestroy; tracks that never triggered are left without it.
        /// </summary>
        public void Stop()
        {
            EndTracks();
            mPlaying = false;
            LifeOver = true;
        }

        public void Pause()
        {
            if (!mPlaying || mPaused)
            {
                return;
            }
            // Set even before tracks exist, so after a late build Update stays idle until Restart.
            mPaused = true;
            if (mTracks == null)
            {
                return;
            }
            foreach (MUActComponent track in mTracks)
            {
                // Only running tracks are paused; untriggered and ended tracks have Enable false.
                if (track.Enable)
                {
                    track.Pause();
                }
            }
        }

        public void Restart()
        {
            if (!mPlaying || !mPaused)
            {
                return;
            }
            mPaused = false;
            if (mTracks == null)
            {
                return;
            }
            foreach (MUActComponent track in mTracks)
            {
                if (track.Enable)
                {
                    track.Restart();
                }
            }
        }

        public override void Update()
        {
            if (!mPlaying || mPaused || mTracks == null)
            {
                return;
            }

            // Act time is scaled: at ActSpeed 2, a track with TriggerTime 0.5 fires after 0.25
            // real seconds.
            mLocalTime += Time.deltaTime * mActSpeed;

            bool all_done = true;
            foreach (MUActComponent track in mTracks)
            {
                // Ignored and ended tracks count as done.
                if (track.IsIgored || track.mDestroyed)
                {
                    continue;
                }

                if (!track.hasTriggered && mLocalTime >= track.TriggerTime)
                {
                    track.OnTrigger();
                }

                if (track.hasTriggered)
                {
                    if (track.Enable && !track.LifeOver)
                    {
                        track.Update();
                    }

                    // A track whose EndTime is not after its TriggerTime ends in the same frame it
                    // triggers, after one Update.
                    if (track.LifeOver || mLocalTime >= track.EndTime)
                    {
                        EndTrack(track);
                        continue;
                    }
                }
                // Reached only by tracks not yet triggered or still running.
                all_done = false;
            }

            // Tracks that set LifeOver early can all end before mLiftTime, so the act still runs
            // until its full length; an empty track list stops on its first Update.
            if (all_done && mLocalTime >= mLiftTime)
            {
                Stop();
            }
        }

        public override void OnDestroy()
        {
            // Triggered tracks that have not ended get OnDestroy before the component goes.
            EndTracks();
            mPlaying = false;
            base.OnDestroy();
        }

        private void StartTracks()
        {
            foreach (MUActComponent track in mTracks)
            {
                // Resets each track's trigger and end flags, so a replayed list starts again from
                // time zero.
                track.Start();
            }
        }

        private void EndTracks()
        {
            if (mTracks == null)
            {
                return;
            }
            foreach (MUActComponent track in mTracks)
            {
                if (track.hasTriggered && !track.mDestroyed)
                {
                    EndTrack(track);
                }
            }
        }

        private void EndTrack(MUActComponent track)
        {
            // Marked destroyed first so Update and EndTracks skip it from now on; Enable and
            // LifeOver are then forced whatever OnDestroy left.
            track.mDestroyed = true;
            track.OnDestroy();
            track.Enable = false;
            track.LifeOver = true;
        }

        private void BuildTracks(List<MUActComponent> def)
        {
            mTracks = new List<MUActComponent>(def.Count);
            mLiftTime = 0.0f;
            foreach (MUActComponent src in def)
            {
                // Each play gets its own copy attached to this act, so the track reads Entity and
                // LocalTime from it.
                MUActComponent track = src.CreateCopy();
                track.Attach(this);
                mTracks.Add(track);
                // Length takes the later of both times: a track with TriggerTime 2 and EndTime 0
                // still makes the act last 2 seconds.
                mLiftTime = Math.Max(mLiftTime, Math.Max(track.EndTime, track.TriggerTime));
            }
        }

        private static void LoadDefinition(string name, Action<List<MUActComponent>> callback)
        {
            List<MUActComponent> def;
            if (sActDefs.TryGetValue(name, out def))
            {
                callback(def);
                return;
            }

            MURoot.ResMgr.GetAsset(name + ".json", (string res_name, UnityEngine.Object obj) =>
            {
                TextAsset text = obj as TextAsset;
                List<MUActComponent> loaded;
                // Checked again because two acts may request the same name before either load
                // returns; the first to finish stores its parse and the other reuses it.
                if (!sActDefs.TryGetValue(name, out loaded))
                {
                    // A missing or non-text asset caches an empty list, so that act plays no
                    // tracks and stops on its first Update.
                    loaded = text != null ? ParseDefinition(text.bytes) : new List<MUActComponent>();
                    sActDefs[name] = loaded;
                }
                if (obj != null)
                {
                    // The text is no longer needed once parsed.
                    MURoot.ResMgr.ReleaseAsset(res_name, obj);
                }
                callback(loaded);
            }, LoadPriority.High);
        }

        private static List<MUActComponent> ParseDefinition(byte[] bytes)
        {
            List<MUActComponent> tracks = new List<MUActComponent>();
            // Trims byte-order mark characters from either end of the decoded text; the root must
            // be a JSON array.
            JsonElement root = JsonSerializer.Deserialize<JsonElement>(Encoding.UTF8.GetString(bytes).Trim('\uFEFF'), JsonUtil.Options);
            {
                foreach (JsonElement item in root.EnumerateArray())
                {
                    JsonElement type_val;
                    if (!item.TryGetProperty("ActType", out type_val))
                    {
                        // Items with no ActType, or with one that has no registered class, are
                        // skipped.
                        continue;
                    }
                    ActType act_type = (ActType)ReadValue(type_val, typeof(ActType));
                    Type cls;
                    if (!TrackTypes().TryGetValue(act_type, out cls))
                    {
                        continue;
                    }
                    // The true argument allows a non-public parameterless constructor.
                    MUActComponent track = (MUActComponent)Activator.CreateInstance(cls, true);
                    FillObject(track, item);
                    tracks.Add(track);
                }
            }
            return tracks;
        }

        private static Dictionary<ActType, Type> TrackTypes()
        {
            if (sTrackTypes == null)
            {
                sTrackTypes = new Dictionary<ActType, Type>();
                // Scans the assembly of MUActComponent once; only concrete track classes that
                // declare ActTypeName themselves are registered, and a later class with the same
                // ActType replaces an earlier one.
                foreach (Type t in typeof(MUActComponent).Assembly.GetTypes())
                {
                    if (t.IsAbstract || !typeof(MUActComponent).IsAssignableFrom(t))
                    {
                        continue;
                    }
                    ActTypeNameAttribute attr = t.GetCustomAttribute<ActTypeNameAttribute>(false);
                    if (attr != null)
                    {
                        sTrackTypes[attr.ActType] = t;
                    }
                }
            }
            return sTrackTypes;
        }

        private static void FillObject(object target, JsonElement item)
        {
            Type type = target.GetType();
            foreach (JsonProperty field in item.EnumerateObject())
            {
                if (string.Equals(field.Name, "ActType", StringComparison.OrdinalIgnoreCase))
                {
                    // ActType has already chosen the class.
                    continue;
                }
                // JSON keys match public properties by name, ignoring case; keys for fields,
                // unknown properties or read-only properties are skipped.
                PropertyInfo prop = type.GetProperty(field.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (prop == null || !prop.CanWrite)
                {
                    continue;
                }
                prop.SetValue(target, ReadValue(field.Value, prop.PropertyType));
            }
        }

        private static object ReadValue(JsonElement val, Type type)
        {
            if (type == typeof(string))
            {
                // A non-string value for a string property keeps its raw JSON text, so 5 becomes
                // "5".
                return val.ValueKind == JsonValueKind.String ? val.GetString() : val.GetRawText();
            }
            if (type == typeof(bool))
            {
                return val.ValueKind == JsonValueKind.String ? bool.Parse(val.GetString()) : val.GetBoolean();
            }
            if (type == typeof(float))
            {
                // Numbers may also come quoted: "1.5" is parsed with the invariant culture to
                // 1.5f.
                return val.ValueKind == JsonValueKind.String
                    ? float.Parse(val.GetString(), System.Globalization.CultureInfo.InvariantCulture) : val.GetSingle();
            }
            if (type == typeof(int))
            {
                return val.ValueKind == JsonValueKind.String ? int.Parse(val.GetString()) : val.GetInt32();
            }
            if (type.IsEnum)
            {
                // Enums take either a member name or an integer.
                return val.ValueKind == JsonValueKind.String ? Enum.Parse(type, val.GetString()) : Enum.ToObject(type, val.GetInt32());
            }
            if (type == typeof(Vector3))
            {
                // Reads the first three numbers of an array such as [1,2,3].
                float[] v = ReadFloats(val);
                return new Vector3(v[0], v[1], v[2]);
            }
            if (type == typeof(Color))
            {
                float[] v = ReadFloats(val);
                // Alpha defaults to 1 when the array has only three numbers.
                return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1.0f);
            }
            // Generic lists are rebuilt element by element with their element type.
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                Type elem_type = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement elem in val.EnumerateArray())
                {
                    list.Add(ReadValue(elem, elem_type));
                }
                return list;
            }
            // Any other type is created, even through a non-public constructor, and filled from
            // the JSON object the same way as a track.
            object obj = Activator.CreateInstance(type, true);
            FillObject(obj, val);
            return obj;
        }

        private static float[] ReadFloats(JsonElement val)
        {
            List<float> list = new List<float>();
            foreach (JsonElement elem in val.EnumerateArray())
            {
                list.Add(elem.GetSingle());
            }
            return list.ToArray();
        }
    }
}
