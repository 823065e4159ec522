// Stand-in for the Unity engine's player loop. Host is not Unity's API: the example and the tests
// use it to register scene builders, run frames, feed input and reset everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double due;
            public int frame;
        }

        internal static List<GameObject> all = new List<GameObject>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static bool building;
        internal static string activeScene = "", pendingScene, guiLabel;
        internal static bool guiHit;
        static int frameCount;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>True once Application.Quit or Quit has ended the run.</summary>
        public static bool quitting { get; private set; }

        public static void Register(string scene, Action build) { scenes[scene] = build; }
        public static bool HasScene(string scene) { return scenes.ContainsKey(scene); }

        /// <summary>The active objects of the loaded scene and the kept ones.</summary>
        public static List<GameObject> Objects { get { return all.Where(g => g.activeInHierarchy && !g.destroyed).ToList(); } }

        /// <summary>PlayerPrefs are kept in this plain text file from now on.</summary>
        public static void UsePrefsFile(string path) { PlayerPrefs.Load(path); }

        public static void Reset()
        {
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            all.Clear();
            toDestroy.Clear();
            routines.Clear();
            touching.Clear();
            activeScene = "";
            pendingScene = guiLabel = null;
            quitting = false;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Clear();
            PlayerPrefs.Load(null);
            RemoteSettings.values.Clear();
            Application.platform = RuntimePlatform.Android;
            Social.Reset();
            StubServices.ResetAll();
        }

        #region Messages
        internal static bool Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name, args.Length);
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                }
                messages[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a script is logged and the frame goes on.
                Debug.LogError(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message);
            }
            return true;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (building) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy) Wake(b);
            }
            foreach (Transform c in go.transform.children.ToList())
            {
                if (c.gameObject.activeSelf) Activate(c.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList()) Send(b, "OnDisable");
            foreach (Transform c in go.transform.children.ToList())
            {
                if (c.gameObject.activeSelf) Deactivate(c.gameObject);
            }
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform c in g.transform.children.ToList()) Kill(c.gameObject);
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                if (b.enabled && g.activeInHierarchy) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            all.Remove(g);
        }

        static List<MonoBehaviour> Live()
        {
            return all.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && b.awoken).ToList();
        }

        static void SendAll(string message, Func<MonoBehaviour, bool> when, params object[] args)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && when(b)) Send(b, message, args);
            }
        }
        #endregion

        #region Player loop
        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            frameCount++;
            if (pendingScene != null) LoadNow();
            // Any frame length the caller passes is used as is, while Unity caps deltaTime at
            // Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            SendAll("Start", b => !b.started && (b.started = true));
            SendAll("Update", b => b.started);
            foreach (Routine r in routines.ToList())
            {
                bool gone = r.owner.destroyed || (r.body != null && !r.owner.gameObject.activeInHierarchy);
                if (!gone && (r.frame >= frameCount || Time.time < r.due - 1e-4)) continue;
                routines.Remove(r);
                if (gone) continue;
                if (r.body == null) Send(r.owner, r.method);
                else Step(r);
            }
            // Contacts are checked once per frame, after Update and the coroutines. Unity runs 2D
            // physics on its fixed timestep before Update, which may run several times in one
            // frame or not at all.
            Physics();
            SendAll("OnGUI", b => true);
            guiLabel = null;
            toDestroy.ToList().ForEach(Kill);
            toDestroy.Clear();
            Input.Clear();
        }

        /// <summary>Runs frames for the given seconds.</summary>
        public static void Wait(float seconds, float frame = 1f / 60)
        {
            for (int i = (int)Math.Ceiling(seconds / frame - 1e-4); i > 0 && !quitting; i--) Frame(frame);
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + " in a coroutine of " + r.owner.GetType().Name + ": " + e.Message);
                return;
            }
            WaitForSeconds w = r.body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds, null included, resumes the routine in
            // the next frame. Unity also waits on nested coroutines, the end of the frame and its
            // other yield instructions.
            r.due = w == null ? 0 : Time.time + w.seconds;
            r.frame = frameCount;
            routines.Add(r);
        }

        static void LoadNow()
        {
            string scene = pendingScene;
            pendingScene = null;
            all.Where(g => !g.transform.root.gameObject.kept).ToList().ForEach(Kill);
            activeScene = scene;
            int start = all.Count;
            building = true;
            try
            {
                scenes[scene]();
            }
            finally
            {
                building = false;
            }
            // Awake and OnEnable once the whole scene stands, as when Unity loads a scene file.
            foreach (GameObject g in all.Skip(start).ToList())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy && !g.destroyed) Wake(b);
                }
            }
        }

        static void Physics()
        {
            var colliders = Objects.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Only enter messages are sent, and only when a pair starts to overlap. There are no
            // Stay or Exit messages, no gravity and no push-apart, so bodies move only when
            // scripts move them, unlike Unity's 2D physics.
            foreach (BoxCollider2D a in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (BoxCollider2D b in colliders)
                {
                    if (a == b || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a)) || now.Contains((b, a))) continue;
                    if (!a.enabled || !b.enabled || toDestroy.Contains(a.gameObject)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, collider = a });
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            // Boxes are compared as axis-aligned rectangles built from position and lossy scale,
            // so rotation is ignored, unlike Unity's colliders.
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            return Math.Abs(pa.x - pb.x) * 2 < Math.Abs(a.size.x * sa.x) + Math.Abs(b.size.x * sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < Math.Abs(a.size.y * sa.y) + Math.Abs(b.size.y * sb.y);
        }
        #endregion

        #region Host input
        /// <summary>Presses the mouse for a frame and releases it in the next.</summary>
        public static void Tap()
        {
            Input.mouse = true;
            Frame();
            Input.mouseUp = true;
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.keys.Add(key);
            Frame();
        }

        /// <summary>Clicks the Button on the active object of that name (a disabled one does not react); false when there is none.</summary>
        public static bool Press(string name)
        {
            Button button = Objects.Where(g => g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button == null) return false;
            if (button.enabled) button.onClick.Invoke();
            Frame();
            return true;
        }

        /// <summary>Clicks an OnGUI button by its label; false when no script drew it.</summary>
        public static bool Gui(string label)
        {
            guiLabel = label;
            guiHit = false;
            Frame();
            return guiHit;
        }

        public static void Pause(bool paused)
        {
            SendAll("OnApplicationPause", b => true, paused);
        }

        public static void Quit()
        {
            if (quitting) return;
            SendAll("OnApplicationQuit", b => true);
            quitting = true;
        }
        #endregion
    }
}
