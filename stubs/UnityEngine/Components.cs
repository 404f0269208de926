// A stand-in for the Unity engine, not the engine: bodies without a physics simulation, a camera
// without rendering, and the input, UI and IMGUI members that the scripts of src/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        const float fixedDeltaTime = 0.02f;
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>A force acting for one physics step.</summary>
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * (fixedDeltaTime / mass);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class SpringJoint2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Vector2 relativeVelocity { get; }
        public GameObject gameObject { get; }
        public Rigidbody2D rigidbody => gameObject.GetComponent<Rigidbody2D>();

        public Collision2D(GameObject other, Vector2 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out var value) && value;
        }
    }

    public class Camera : Behaviour
    {
        public int pixelWidth;
        public int pixelHeight;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Orthographic: the screen's height spans twice orthographicSize world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - pixelWidth / 2f) * unitsPerPixel, at.y + (position.y - pixelHeight / 2f) * unitsPerPixel, at.z + position.z);
        }
    }

    public static class Input
    {
        internal static bool press;

        /// <summary>The pointer in screen pixels, y upward; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && press;
        }
    }

    public class Event
    {
        public Vector2 mousePosition;

        /// <summary>IMGUI's y runs down from the top of the screen.</summary>
        public static Event current => new Event { mousePosition = new Vector2(Input.mousePosition.x, Camera.main.pixelHeight - Input.mousePosition.y) };
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void Label(string text)
        {
            Console.WriteLine(text);
        }

        public static void EndArea()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>Whether the pointer is on a UI element; the host sets it.</summary>
        public static bool pointerOnUI;

        public static EventSystem current => Engine.Active().Select(g => g.GetComponent<EventSystem>()).FirstOrDefault(e => e != null);

        public bool IsPointerOverGameObject()
        {
            return pointerOnUI;
        }
    }
}
