// Stand-in for the Unity engine (not Unity's code): no renderer, audio device or animation system;
// these hold the values the game sets, keep audio and animation time, and call animation events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public RenderTexture(string name) => this.name = name;
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture("Temporary " + width + "x" + height);
        /// <summary>
        /// Does nothing in this stub; in Unity it returns the texture to the temporary pool.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temporary) { }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(string name) => this.name = name;
        public void SetFloat(string property, float value) => properties[property] = value;
        public void SetVector(string property, Vector4 value) => properties[property] = value;
        public void SetTexture(string property, Texture value) => properties[property] = value;
        public float GetFloat(string property) => properties.TryGetValue(property, out var v) ? (float)v : 0f;
        public Vector4 GetVector(string property) => properties.TryGetValue(property, out var v) ? (Vector4)v : default;
        public Texture GetTexture(string property) => properties.TryGetValue(property, out var v) ? (Texture)v : null;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public static Camera current { get; private set; }
        public float orthographicSize = 5f;

        // What drew to this camera's screen last frame: the material of the last Blit, none for a plain copy.
        public Material postMaterial { get; internal set; }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            var origin = transform.position;
            return new Vector3(origin.x + (position.x - Screen.width / 2f) * unit, origin.y + (position.y - Screen.height / 2f) * unit, origin.z + position.z);
        }

        internal void Render()
        {
            current = this;
            postMaterial = null;
            var source = new RenderTexture(name + " source");
            var destination = new RenderTexture(name + " screen");
            foreach (var c in gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabledCalled)
                    Engine.Send(mb, "OnRenderImage", source, destination);
            current = null;
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// No pixels are copied in this stub, unlike Unity's Blit; each overload only records its
        /// material, or null, as the rendering camera's postMaterial, and outside Render nothing is
        /// recorded.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) => Draw(null);
        public static void Blit(Texture source, RenderTexture dest, Material mat) => Draw(mat);
        public static void Blit(Texture source, Material mat) => Draw(mat);

        private static void Draw(Material mat)
        {
            if (Camera.current != null) Camera.current.postMaterial = mat;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float time { get; private set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
        }

        public void Stop() => isPlaying = false;

        internal void Tick(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            if (!loop && time >= clip.length) isPlaying = false;
        }
    }

    public class AudioDistortionFilter : Behaviour
    {
        public float distortionLevel = 0.5f;
    }

    public class Animator : Behaviour
    {
        private class Clip
        {
            public string state;
            public (float time, string function)[] events;
        }

        private readonly List<Clip> clips = new List<Clip>();
        private Clip current;
        private float clipTime;

        // Host side: a state with its animation events (a time and the function sent to the object).
        public void AddClip(string state, params (float time, string function)[] events) => clips.Add(new Clip { state = state, events = events });

        public string currentState => current?.state;

        public void Play(string stateName)
        {
            current = clips.FirstOrDefault(c => c.state == stateName);
            clipTime = 0;
        }

        private void OnEnable()
        {
            if (clips.Count > 0) Play(clips[0].state);
        }

        internal void Tick(float dt)
        {
            if (current == null) return;
            var clip = current;
            float from = clipTime;
            clipTime += dt;
            foreach (var e in clip.events)
                if (e.time >= from && e.time < clipTime && current == clip && gameObject.activeInHierarchy)
                    gameObject.SendMessage(e.function);
        }
    }
}
