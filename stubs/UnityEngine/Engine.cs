// Stands in for the Unity engine: the frame loop, scaled time, input and quitting. Engine itself is
// the stand-in's own handle for the program that starts the game (build's scenes, frames, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build's list of scenes: each name with what builds that scene.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Set by Application.Quit: the frame loop ends.</summary>
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static string sceneToLoad;
        internal static int frame;
        internal static double time;
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double time;
        }

        /// <summary>Takes a scene object out of the scene as an asset: it gets no messages and a reload keeps it.</summary>
        public static GameObject Prefab(GameObject asset)
        {
            foreach (Transform t in asset.GetComponentsInChildren<Transform>())
            {
                objects.Remove(t.gameObject);
            }
            return asset;
        }

        /// <summary>Delivers a key press on one frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.keys.Add(key);
            Frame();
        }

        /// <summary>Delivers a press of the left mouse button at a screen pixel on one frame.</summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = true;
            Frame();
        }

        /// <summary>Runs frames for that many seconds of real time, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < seconds * 60 && !quit; i++)
            {
                Frame();
            }
        }

        /// <summary>One frame of 1/60 s of real time.</summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            List<Behaviour> live = Active<Behaviour>();
            foreach (Behaviour b in live.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (Behaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in live.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(b, "Update");
            }
            foreach (Routine r in routines.Where(r => r.frame <= frame && r.time <= time).ToList())
            {
                routines.Remove(r);
                if (r.owner != null)
                {
                    Step(r);
                }
            }
            Physics();
            foreach (Object o in destroying)
            {
                o.destroyed = true;
                (o as GameObject)?.Kill();
            }
            destroying.Clear();
            Input.keys.Clear();
            Input.mouseDown = false;
            if (sceneToLoad != null)
            {
                objects.ToList().ForEach(g => g.Kill());
                routines.Clear();
                touching.Clear();
                scenes[sceneToLoad]();
                sceneToLoad = null;
            }
        }

        internal static List<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Calls a message on a behaviour by name, public or private; what it throws goes to the log.</summary>
        internal static void Call(Behaviour b, string name, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much scaled time.</summary>
        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            r.frame = frame + 1;
            r.time = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(r);
        }

        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Active<Rigidbody2D>().Where(b => !b.isKinematic))
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
            }
            List<Collider2D> colliders = Active<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            a.gameObject.Message("OnTriggerEnter2D", b);
                            b.gameObject.Message("OnTriggerEnter2D", a);
                        }
                    }
                }
            }
            touching = now;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60;
    }

    public enum KeyCode { LeftArrow, RightArrow, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
