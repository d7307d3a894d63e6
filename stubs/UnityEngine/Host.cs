// Stand-in for what the Unity engine keeps inside: the scene's root objects, the frame loop
// (Start before the first Update, then Update, then coroutines) and the passing of time. Used by
// the example and the tests only, in place of the engine's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.1f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> _coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        private static readonly Dictionary<IEnumerator, float> _resumeAt = new Dictionary<IEnumerator, float>();

        public static IReadOnlyList<GameObject> Roots
        {
            get { return roots.ToList(); }
        }

        /// <summary>Runs the routine up to its next yield and keeps it waiting, until it ends or its object is destroyed.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            _coroutines.RemoveAll(c => c.Value == routine);
            if (owner.gameObject.destroyed || !routine.MoveNext())
            {
                _resumeAt.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            _resumeAt[routine] = Time.time + (wait != null ? wait.seconds : FrameTime) - 0.0001f;
            _coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Time.time += FrameTime;
                // Objects made by a Start are started in the same frame.
                List<MonoBehaviour> unstarted;
                while ((unstarted = Live().Where(m => !m.started).ToList()).Count > 0)
                {
                    foreach (MonoBehaviour mb in unstarted)
                    {
                        mb.started = true;
                        mb.Send("Start");
                    }
                }
                foreach (MonoBehaviour mb in Live().Where(m => m.started))
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.Send("Update");
                    }
                }
                foreach (var c in _coroutines.ToList().Where(c => _resumeAt.ContainsKey(c.Value) && _resumeAt[c.Value] <= Time.time))
                {
                    Step(c.Key, c.Value);
                }
            }
        }

        private static List<MonoBehaviour> Live()
        {
            return roots.ToList().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(false)).Where(m => m.enabled).ToList();
        }

        /// <summary>Runs frames until that many seconds have passed.</summary>
        public static void Wait(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 0.001));
        }

        /// <summary>Destroys every object of the scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots)
            {
                Object.Destroy(go);
            }
            _coroutines.Clear();
            _resumeAt.Clear();
        }
    }
}
