// Stand-in for Unity (not Unity): the player loop. A host registers scenes by name and calls Frame,
// which runs one fixed step of the loaded scene on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static string sceneToLoad;
        static int frame;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>An object that Instantiate can copy and that stays out of the scene.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        public static void Frame()
        {
            frame++;
            // Every call here is one whole 0.02-second step, so Update sees Time.time advance just
            // as FixedUpdate does, unlike Unity, where Update runs once for each rendered frame.
            Time.time = frame * Step;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.activeSelf)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                Call(behaviour, "FixedUpdate");
            foreach (Rigidbody body in Active<Rigidbody>())
                body.position += body.velocity * Step;
            List<Collider> colliders = Active<Collider>();
            HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
            // Any two active colliders that overlap get the trigger messages, unlike Unity, which
            // sends them only when one of the two has a Rigidbody and at least one collider is a
            // trigger.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j]))
                        overlapping.Add((colliders[i], colliders[j]));
            foreach ((Collider, Collider) pair in overlapping.Except(touching).ToList())
                Touch("OnTriggerEnter", pair);
            foreach ((Collider, Collider) pair in touching.Except(overlapping).ToList())
                if (colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                    Touch("OnTriggerExit", pair);
            touching = overlapping;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                Call(behaviour, "Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!scene.Contains(routine.owner.gameObject))
                    routines.Remove(routine);
                else if (routine.owner.gameObject.activeSelf && routine.ranIn != frame
                    && !(routine.body.Current is YieldInstruction wait && wait.Waiting))
                    routine.Advance();
            }
            foreach (Repeat repeat in repeats.ToList())
            {
                if (!scene.Contains(repeat.owner.gameObject))
                    repeats.Remove(repeat);
                else if (repeat.owner.gameObject.activeSelf && Time.time >= repeat.next)
                {
                    repeat.next += repeat.rate;
                    Call(repeat.owner, repeat.method);
                }
            }
            scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                scene.Clear();
                routines.Clear();
                repeats.Clear();
                Scenes[name]();
            }
        }

        /// <summary>The components of type T on the scene's active objects, as they stand now.</summary>
        static List<T> Active<T>()
        {
            return scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>Tells the scripts of both objects that they began or ceased to overlap.</summary>
        static void Touch(string message, (Collider a, Collider b) pair)
        {
            foreach (MonoBehaviour behaviour in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, message, pair.b);
            foreach (MonoBehaviour behaviour in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, message, pair.a);
        }

        /// <summary>Calls a message method found by name, private or not, as Unity does.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int ranIn;

            public void Advance()
            {
                ranIn = frame;
                if (!body.MoveNext())
                    routines.Remove(this);
            }
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }
    }
}
