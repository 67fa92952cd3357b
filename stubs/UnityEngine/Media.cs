// Stand-in for the Unity engine: rendering, sound and animation. Nothing is drawn or heard; each
// part keeps the state that the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            _floats = new Dictionary<string, float>(source._floats);
        }

        public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            float value;
            return _floats.TryGetValue(propertyName, out value) ? value : 0f;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        Material _material;
        [NonSerialized] bool _instanced;

        /// <summary>Reading it gives this renderer's own copy of the material set.</summary>
        public Material material
        {
            get
            {
                if (!_instanced && _material != null)
                {
                    _material = new Material(_material);
                    _instanced = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                _instanced = false;
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first Camera on a live object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor = Color.grey;
        public static float fogDensity = 0.01f;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float minDistance = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>
    /// Parameters by name. Stands in for the clips' events too: a trigger given a clip event
    /// calls that method on this object when the clip's length has passed.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> _parameters = new Dictionary<string, bool>();
        Dictionary<string, KeyValuePair<float, string>> _clipEvents = new Dictionary<string, KeyValuePair<float, string>>();

        public void SetBool(string name, bool value) { _parameters[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return _parameters.TryGetValue(name, out value) && value;
        }

        public void SetTrigger(string name)
        {
            _parameters[name] = true;
            KeyValuePair<float, string> clipEvent;
            if (_clipEvents.TryGetValue(name, out clipEvent))
            {
                Engine.Schedule(this, clipEvent.Key, () => Engine.SendMessage(gameObject, clipEvent.Value, null));
            }
        }

        /// <summary>The clip that the trigger starts lasts length seconds and calls methodName at its end.</summary>
        public void SetClipEvent(string trigger, float length, string methodName)
        {
            _clipEvents[trigger] = new KeyValuePair<float, string>(length, methodName);
        }
    }
}
