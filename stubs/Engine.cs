// Stand-in for the engine's frame loop and its static services: Time, Input, Application, Debug and
// Camera. Not the engine: Engine.Frame runs one frame of the scene, Engine.Reset empties it for tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Every object in the scene, in creation order; the host reads it, only the engine changes it.
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Collider2D hovered;

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            started.Clear();
            Physics2D.contacts.Clear();
            hovered = null;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            Application.quitRequested = false;
            Random.generator = new System.Random(1);
        }

        // One frame of 0.02 s game time.
        public static void Frame()
        {
            // A fixed 0.02 s step scaled by timeScale, with FixedUpdate run once per frame; Unity
            // measures real frame time and may run FixedUpdate several times or not at all in a
            // frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.enabled && started.Add(behaviour))
                {
                    Call(behaviour, "Start", null);
                }
            }
            Run("FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            Mouse();
            Run("Update");
            foreach (Animator animator in Live<Animator>())
            {
                animator.normalizedTime += Time.deltaTime * animator.speed;
            }
            foreach (GameObject obj in doomed)
            {
                Remove(obj);
            }
            doomed.Clear();
            Input.Clear();
        }

        static void Run(string method)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (started.Contains(behaviour) && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method, null);
                }
            }
        }

        // Components of type T on active objects, taken before any of them runs.
        internal static List<T> Live<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject obj in objects)
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (component is T found)
                        {
                            list.Add(found);
                        }
                    }
                }
            }
            return list;
        }

        // Sends a message to every script on the object that has the method, private or public.
        internal static void Send(GameObject obj, string method, object argument)
        {
            if (obj.destroyed)
            {
                return;
            }
            foreach (Component component in obj.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Call(behaviour, method, argument);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string method, object argument)
        {
            (Type, string) key = (behaviour.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = info;
            }
            if (info is null)
            {
                return;
            }
            try
            {
                info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(key.Item1.Name + "." + method + ": " + e.InnerException);
            }
        }

        // The first collider under the mouse gets OnMouseDown; a change of collider gets exit and enter.
        static void Mouse()
        {
            Vector3 point = Camera.main is null ? Input.mousePosition : Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D under = null;
            // Colliders are tried in creation order and the first hit wins; Unity picks by raycast
            // from the camera, and here only box colliders count.
            foreach (BoxCollider2D box in Live<BoxCollider2D>())
            {
                Vector2 min = box.Min, max = box.Max;
                if (box.enabled && point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y)
                {
                    under = box;
                    break;
                }
            }
            if (Input.GetMouseButtonDown(0) && !(under is null))
            {
                Send(under.gameObject, "OnMouseDown", null);
            }
            if (!ReferenceEquals(under, hovered))
            {
                if (!(hovered is null))
                {
                    Send(hovered.gameObject, "OnMouseExit", null);
                }
                if (!(under is null))
                {
                    Send(under.gameObject, "OnMouseEnter", null);
                }
                hovered = under;
            }
        }

        internal static IEnumerable<GameObject> Children(GameObject obj)
        {
            return objects.FindAll(child => ReferenceEquals(child.transform.parent, obj.transform));
        }

        static void Remove(GameObject obj)
        {
            foreach (GameObject child in Children(obj))
            {
                Remove(child);
            }
            obj.destroyed = true;
            foreach (Component component in obj.components)
            {
                component.destroyed = true;
            }
            objects.Remove(obj);
        }

        // Copies the object, its components and children; references into the copied tree point at the copy.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                for (Type type = pair.Key.GetType(); pair.Key is Component && type != typeof(Component) && type != typeof(Transform); type = type.BaseType)
                {
                    // Every instance field is copied, private and unserialized ones too; Unity's
                    // Instantiate copies only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                        {
                            value = mapped;
                        }
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            // The copy is always active, even when made from an inactive prefab; Unity's
            // Instantiate keeps the original's active state.
            copy.activeSelf = true;
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    copies[component] = copy.AddComponent(component.GetType());
                }
            }
            foreach (GameObject child in Children(original))
            {
                CopyTree(child, copy.transform, copies);
            }
            return copy;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Space,
        Escape,
        G,
        H,
        Q,
        R,
        T
    }

    /// <summary>
    /// The keyboard and mouse. The host presses keys and buttons for the next frame, holds axes and
    /// moves the mouse.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<int> buttons = new HashSet<int>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttons.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static float GetAxisRaw(string axisName)
        {
            // Returns the held value, as GetAxis does; Unity smooths GetAxis for keyboard axes but
            // not GetAxisRaw.
            return GetAxis(axisName);
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        public static void PressMouseButton(int button)
        {
            buttons.Add(button);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void Clear()
        {
            keys.Clear();
            buttons.Clear();
        }

        internal static void Reset()
        {
            Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        // Seen by whoever runs the frame loop, which then stops.
        public static bool quitRequested;

        public static void Quit()
        {
            // Only sets a flag; Unity closes the player.
            quitRequested = true;
        }
    }

    public static class Debug
    {
        // Nothing is drawn: there is no renderer.
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
                return obj is null ? null : obj.GetComponent<Camera>();
            }
        }

        // The screen maps 1:1 onto the world plane.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Camera position and orthographicSize are ignored here, unlike in Unity.
            return new Vector3(position.x, position.y, 0);
        }
    }
}
