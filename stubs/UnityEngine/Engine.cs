// A stand-in for the Unity engine: the host's side. The host starts a scene, sets the devices' input and
// advances frames; each frame runs Awake, Start, Update, timers and coroutines, motion, triggers, then the
// frame's Destroy calls and scene load.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(float due, MonoBehaviour owner, System.Action call)> timers = new List<(float, MonoBehaviour, System.Action)>();
        internal static string sceneToLoad;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Builds a scene by name: the host's part, called each time a scene starts.</summary>
        public static System.Action<string> BuildScene;

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>The button is down during the next frame only.</summary>
        public static void PressButton(string buttonName) => Input.buttonsDown.Add(buttonName);

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        public static void SetJoysticks(params string[] names) => Input.joysticks = names;

        /// <summary>Destroys the last scene's objects, makes the named scene the active one and builds it.</summary>
        public static void StartScene(string sceneName)
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            timers.Clear();
            touching.Clear();
            sceneToLoad = null;
            SceneManager.active = new Scene { name = sceneName };
            System.Console.WriteLine($"Scene loaded: {sceneName}");
            BuildScene?.Invoke(sceneName);
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            var playing = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in playing.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in playing.Where(b => b.enabled && !b.started && b))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            // Only Awake, Start and Update are called in this stub; Unity also calls OnEnable,
            // FixedUpdate and LateUpdate, which scripts never get here.
            foreach (MonoBehaviour behaviour in playing.Where(b => b.enabled && b.started))
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call("Update");
            }

            foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(timer);
                if (timer.owner)
                    timer.call();
            }

            foreach (GameObject go in objects.Where(go => go.activeInHierarchy).ToList())
            {
                foreach (Component component in go.components.ToList())
                {
                    if (component is Rigidbody body)
                        body.Tick();
                    else if (component is NavMeshAgent agent)
                        agent.Tick();
                }
            }

            // Triggers are sent after Update in this stub, while Unity sends them in its physics
            // step, before Update.
            checkTriggers();

            foreach (Object obj in destroyQueue.ToList())
                destroy(obj);
            destroyQueue.Clear();
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
            if (sceneToLoad != null)
                StartScene(sceneToLoad);
        }

        /// <summary>Runs a coroutine until its next yield; it resumes on game time.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner || !owner.gameObject.activeInHierarchy || !routine.MoveNext())
                return;
            float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0;
            timers.Add((Time.time + wait, owner, () => Resume(owner, routine)));
        }

        /// <summary>Two enabled colliders that start to overlap each get OnTriggerEnter(the other), when at least one
        /// of them has a Rigidbody or is a CharacterController.</summary>
        static void checkTriggers()
        {
            var colliders = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any overlapping pair counts as a trigger in this stub; Unity sends
                    // OnTriggerEnter only when at least one of the two colliders is marked as a
                    // trigger.
                    if (a.gameObject != b.gameObject && a.Overlaps(b) && (moves(a) || moves(b)))
                        now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
            {
                sendTrigger(a, b);
                sendTrigger(b, a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool moves(Collider collider) => collider is CharacterController || collider.GetComponent<Rigidbody>() != null;

        static void sendTrigger(Collider to, Collider other)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                behaviour.Call("OnTriggerEnter", other);
        }

        /// <summary>
        /// This stub sends no OnDisable or OnDestroy, neither here nor when StartScene drops a
        /// scene's objects; Unity calls both.
        /// </summary>
        static void destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                    destroy(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }
}
