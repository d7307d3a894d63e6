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
        private static readonly List<Waiting> _coroutines = new List<Waiting>();

        private class Waiting
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            internal float resumeAt;
        }

        public static IReadOnlyList<GameObject> Roots
        {
            get { return roots.ToList(); }
        }

        /// <summary>Runs the routine up to its next yield and keeps it waiting, until it ends or its object is destroyed.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            _coroutines.RemoveAll(c => c.routine == routine);
            if (owner.gameObject.destroyed || !routine.MoveNext())
            {
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            float resumeAt = Time.time + (wait != null ? wait.seconds : FrameTime) - 0.0001f;
            _coroutines.Add(new Waiting { owner = owner, routine = routine, resumeAt = resumeAt });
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
                foreach (Waiting c in _coroutines.ToList().Where(c => c.resumeAt <= Time.time && _coroutines.Contains(c)))
                {
                    Step(c.owner, c.routine);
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
        }
    }
}
