// Stand-in for Unity's rendering side (headless): Camera, Renderer, SpriteRenderer, Sprite, Material, ParticleSystem, Screen, Resolution, RectTransformUtility.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first active, enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Host.Snapshot())
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (var c in go.comps)
                            if (c is Camera cam && !cam.destroyed && cam.enabled) return cam;
                return null;
            }
        }
        /// <summary>Headless: screen space is world space.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public static class RectTransformUtility
    {
        /// <summary>Headless: screen space is world space, so the point in the rect's local space.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            // Always true here, and cam is ignored; Unity returns false when the screen ray misses
            // the rectangle's plane.
            return true;
        }
    }

    public class Renderer : Component
    {
        Material mat;
        Renderer matOwner; // a clone's copied field still names the original: it gets its own copy on first use
        public bool enabled { get; set; } = true;
        public Material material
        {
            get
            {
                if (mat == null) mat = new Material { name = name };
                else if (!ReferenceEquals(matOwner, this)) mat = new Material(mat);
                matOwner = this;
                return mat;
            }
            set { mat = value; matOwner = this; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>A blank sprite: only its name.</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material() { }
        public Material(Material source) { name = source.name; floats = new Dictionary<string, float>(source.floats); }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Both bodies are empty, so nothing is emitted or stopped; in Unity these start and stop
        /// the system's emission.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Position and rotation read and write the transform directly, and nothing ever moves the
        /// body by velocity; in Unity the physics step applies velocity.
        /// </summary>
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        /// <summary>
        /// The sizes and the single 1920 x 1080 @ 60Hz resolution are fixed here, whereas Unity
        /// reports the real window and display modes.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static bool fullScreen { get; set; }
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1920, height = 1080, refreshRate = 60 } }; } }
    }

    public class ScriptableObject : Object { }
}
