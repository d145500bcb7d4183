// Stand-in for the Unity engine, which no registry serves: its sprite, sound, camera, physics and
// input pieces, with only the members that the game, its start and its tests call. Nothing is drawn:
// sounds are written to the console, and what a sprite shows is its colour and sprite.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
        public Material material;
    }

    public class Animator : Component {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) {
            integers[name] = value;
        }
    }

    public class AudioSource : Component {
        /// <summary>
        /// Writes the clip's name to the console, standing in for the speakers.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Camera : Component {
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    /// <summary>
    /// A circle of the given radius, in world units, around the object's position.
    /// </summary>
    public class Collider2D : Component {
        public float radius;
    }

    /// <summary>
    /// Editor drawing: nothing is drawn.
    /// </summary>
    public static class Gizmos {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class HideInInspector : Attribute { }

    public static class Debug {
        public static void LogError(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Input {
        public static bool anyKeyDown { get; internal set; }
    }
}
