// Stand-in for the Unity engine's host: the frame loop that runs the scripts' Start, Update,
// coroutines and destroys, the quit, and a text dump of the scene in place of a screen.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        internal static void AwakeTree(GameObject root)
        {
            if (!root.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in root.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.RunAwake();
            }
            foreach (Transform child in root.transform.children.ToList())
            {
                AwakeTree(child.gameObject);
            }
        }

        /// <summary>
        /// One frame of the given length: pending Starts, Updates, coroutines, then destroys.
        /// </summary>
        public static void Step(float seconds)
        {
            // Unity runs frames and sets Time on its own; in this stub nothing runs until a caller
            // invokes Step or Run, and deltaTime is simply the given length times timeScale.
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in pending)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.Tick())
                {
                    coroutines.Remove(coroutine);
                }
            }
            while (destroyQueue.Count > 0)
            {
                GameObject obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        private static void DestroyNow(GameObject obj)
        {
            if (!obj)
            {
                return;
            }
            foreach (Transform child in obj.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                behaviour.Call("OnDestroy");
            }
            obj.transform.parent = null;
            obj.destroyed = true;
            foreach (Component component in obj.components)
            {
                component.destroyed = true;
            }
            objects.Remove(obj);
        }

        /// <summary>
        /// Runs frames of 1/60 s for the given time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 1 / 60f)
            {
                Step(1 / 60f);
            }
        }

        /// <summary>
        /// Quits: sends OnApplicationQuit, saves PlayerPrefs and destroys every object.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Call("OnApplicationQuit");
            }
            PlayerPrefs.Save();
            objects.Where(o => o.transform.parent == null).ToList().ForEach(DestroyNow);
            destroyQueue.Clear();
            coroutines.Clear();
        }

        /// <summary>
        /// The live objects, their components and the texts they show.
        /// </summary>
        public static string Dump()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                Dump(root, 0, screen);
            }
            return screen.ToString();
        }

        private static void Dump(GameObject obj, int depth, StringBuilder screen)
        {
            screen.Append(' ', depth * 2).Append(obj.name).Append(obj.activeSelf ? "" : " (inactive)");
            foreach (Component component in obj.components.Skip(1))
            {
                screen.Append(" [").Append(component.GetType().Name).Append(']');
                if (component is UI.Text text)
                {
                    screen.Append(" \"").Append(text.text).Append('"');
                }
            }
            screen.AppendLine();
            foreach (Transform child in obj.transform.children)
            {
                Dump(child.gameObject, depth + 1, screen);
            }
        }
    }
}
