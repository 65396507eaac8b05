// Stand-in for Unity's runtime services (UnityEngine): time, input, log, screen, GUI labels, and
// EngineLoop, the frame loop that the real engine runs and that the host (example, tests) calls here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    static public class Time
    {
        // every frame is one fixed step
        static public float deltaTime = 0.02f;
        static public float fixedDeltaTime = 0.02f;
    }
    //------------------------------------------------------
    public class Gyroscope
    {
        /// <summary>
        /// Gravity stays zero unless the host sets it; Unity reads it from the device's sensor.
        /// </summary>
        public Vector3 gravity = Vector3.zero;
    }
    //------------------------------------------------------
    static public class Input
    {
        static public Gyroscope gyro = new Gyroscope();
        static public Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis missing from axes reads as 0 here, whereas Unity throws for an axis not set up
        /// in its input settings.
        /// </summary>
        static public float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }
    }
    //------------------------------------------------------
    static public class Debug
    {
        static public void Log(object message) { Console.WriteLine(message); }

        static public void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
    //------------------------------------------------------
    static public class Screen
    {
        /// <summary>
        /// Fixed at 1932 by 1200; Unity reports the real screen or window size.
        /// </summary>
        static public int width = 1932;
        static public int height = 1200;
    }
    //------------------------------------------------------
    static public class Application
    {
        // the host and the tests may point it elsewhere
        static public string persistentDataPath = Path.Combine(Path.GetTempPath(), "MelsaVex.VRSystem");
    }
    //------------------------------------------------------
    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }
    //------------------------------------------------------
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize = 0;
    }
    //------------------------------------------------------
    static public class GUI
    {
        // the labels drawn in the last frame's OnGUI, for the host to show
        static public List<string> labels = new List<string>();

        /// <summary>
        /// Only records the text and ignores position and style; Unity draws the label.
        /// </summary>
        static public void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }
    //------------------------------------------------------
    static public class EngineLoop
    {
        // how the host builds the scene; LoadScene destroys the scene's objects and calls it again
        static public Action BuildScene = null;

        static internal List<GameObject> objects = new List<GameObject>();
        static HashSet<Behaviour> awoken = new HashSet<Behaviour>();
        static HashSet<Behaviour> started = new HashSet<Behaviour>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool sceneToLoad = false;

        static public IEnumerable<GameObject> Objects { get { return objects; } }

        //------------------------------------------------------
        static public void LoadScene()
        {
            foreach (GameObject o in objects)
            {
                // Objects are only flagged, with no OnDisable or OnDestroy calls, unlike Unity
                // when a scene unloads.
                o.destroyed = true;
                foreach (Component component in o.components) component.destroyed = true;
            }
            objects.Clear();
            awoken.Clear();
            started.Clear();
            BuildScene();
        }

        // SceneManager.LoadScene: the new scene takes the old one's place between two frames
        static internal void RequestLoadScene() { sceneToLoad = true; }

        //------------------------------------------------------
        static public void Frame()
        {
            if (sceneToLoad)
            {
                sceneToLoad = false;
                LoadScene();
            }

            Call("Awake", b => awoken.Add(b));
            Call("Start", b => b.enabled && started.Add(b));
            foreach (string method in new[] { "FixedUpdate", "Update", "LateUpdate" }) Call(method, b => b.enabled && started.Contains(b));
            GUI.labels.Clear();
            // OnGUI runs once per frame here; Unity may call it several times a frame, once per
            // GUI event.
            Call("OnGUI", b => b.enabled && started.Contains(b));

            CrossPlatformInputManager.EndFrame();
        }

        static public void Play(float seconds)
        {
            for (int i = 0; i < Math.Max(1, Math.Round(seconds / Time.deltaTime)); i++) Frame();
        }

        // Unity finds these methods by name, whatever their access
        static void Call(string name, Func<Behaviour, bool> when)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Behaviour behaviour in o.components.OfType<Behaviour>().ToArray())
                {
                    if (!o || !o.activeInHierarchy || !when(behaviour)) continue;

                    MethodInfo method;
                    if (!methods.TryGetValue((behaviour.GetType(), name), out method))
                    {
                        method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                        methods[(behaviour.GetType(), name)] = method;
                    }
                    if (method != null) method.Invoke(behaviour, null);
                }
            }
        }
    }
}
