// Stand-in for Unity: the host's part of the engine (scenes, the frame and the messages it sends), written from the scripts' needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static string pendingScene;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static GameObject hovered, pressed;
        static bool building;

        // The host registers one builder a scene name; the builder creates the objects and sets their fields.
        public static void AddScene(string name, Action builder) => scenes[name] = builder;

        public static void Load(string name)
        {
            foreach (var obj in objects)
                MarkDestroyed(obj);
            objects.Clear();
            touching.Clear();
            hovered = pressed = null;
            building = true;
            // The builder's objects get no Awake while it runs; it comes at the next Step, whereas
            // Unity wakes a scene's objects as it loads.
            scenes[name]();
            building = false;
        }

        // One frame: Awake for objects not yet awake (a loaded scene's among them), Starts, physics and 2D triggers, mouse messages, Update, destroys, then a pending scene load.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var obj in objects.ToList())
                WakeOne(obj);
            foreach (var c in Live())
                if (c.awoken && !c.started && c.enabled && Alive(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
            Physics();
            Mouse();
            foreach (var c in Live())
                if (c.started && c.enabled && Alive(c))
                    Send(c, "Update");
            foreach (var obj in doomed)
            {
                obj.transform.SetParent(null);
                MarkDestroyed(obj);
            }
            objects.RemoveAll(o => o.destroyed);
            doomed.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            Input.EndFrame();
        }

        internal static void Wake(GameObject obj)
        {
            foreach (var t in obj.transform.Tree())
                WakeOne(t.gameObject);
        }

        static void WakeOne(GameObject obj)
        {
            if (building || !obj.activeInHierarchy)
                return;
            foreach (var c in obj.components.ToList().Where(c => !c.awoken))
            {
                c.awoken = true;
                Send(c, "Awake");
            }
        }

        static void MarkDestroyed(GameObject obj)
        {
            foreach (var t in obj.transform.Tree())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        static List<Component> Live() => objects.ToList().SelectMany(o => o.components.ToList()).ToList();

        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        static List<T> Active<T>() where T : Component => Live().OfType<T>().Where(c => c.enabled && Alive(c)).ToList();

        // Bodies that aren't kinematic move by their velocity and slow by their drag; then Collider2Ds that begin or end overlapping tell both objects.
        static void Physics()
        {
            // Unlike Unity's Rigidbody, bodies feel no gravity here and move once a frame rather
            // than in fixed physics steps.
            foreach (var body in Active<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.transform.position += body.velocity * Time.deltaTime;
                body.velocity *= Math.Max(0f, 1f - body.drag * Time.deltaTime);
            }
            var colliders = Active<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Overlaps2D(colliders[j].bounds))
                        now.Add((colliders[i], colliders[j]));
            // Any two overlapping Collider2Ds on different objects are told here; Unity sends
            // these messages only when one is a trigger and at least one has a Rigidbody2D.
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                SendAll(a.gameObject, "OnTriggerEnter2D", b);
                SendAll(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Except(now).ToList())
            {
                SendAll(a.gameObject, "OnTriggerExit2D", b);
                SendAll(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        // The hovered object is the newest whose Collider or Collider2D holds the mouse's world point.
        static void Mouse()
        {
            Camera camera = Camera.main;
            GameObject over = null;
            if (camera != null)
            {
                Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
                over = objects.LastOrDefault(o => o.activeInHierarchy && o.components.Any(c => c.enabled
                    && ((c as Collider)?.bounds ?? (c as Collider2D)?.bounds)?.Holds2D(point) == true));
            }
            if (over != hovered)
            {
                if (hovered != null)
                    SendAll(hovered, "OnMouseExit");
                hovered = over;
                if (over != null)
                    SendAll(over, "OnMouseEnter");
            }
            if (Input.GetMouseButtonDown(0) && hovered != null)
            {
                pressed = hovered;
                SendAll(pressed, "OnMouseDown");
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                SendAll(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        static void SendAll(GameObject obj, string message, params object[] args)
        {
            foreach (var c in obj.components.ToList())
                Send(c, message, args);
        }

        // Messages are found by name and parameters, private or public; an exception is logged and the frame goes on, as in Unity.
        static void Send(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out var method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, args.Length == 0 ? Type.EmptyTypes : new[] { typeof(Collider2D) }, null);
            try
            {
                method?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
