// Stand-in for Unity's assets and built-in components (not the engine itself): clips, sprites and
// textures are blank named assets; the sound device and the renderer are out of reach, so an
// AudioSource keeps its state and prints what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } public override string ToString() => name; }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Texture : Object { public Texture(string name) { this.name = name; } }
    public class AnimationClip : Object { public float length; public AnimationClip(string name, float length) { this.name = name; this.length = length; } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        string Heard => mute ? " (muted)" : "";
        public void Play() { isPlaying = true; Debug.Log($"{name} plays {clip}{Heard}"); }
        public void Stop() { isPlaying = false; Debug.Log($"{name} stops"); }
        public void PlayOneShot(AudioClip shot, float volumeScale = 1) => Debug.Log($"{name} plays once {shot}{Heard}");
    }

    public struct AnimatorClipInfo { public AnimationClip clip; }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the clip the animator plays, as its controller would give it.</summary>
        public AnimationClip playing;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string id) => bools.TryGetValue(id, out bool v) && v;
        public void SetBool(string id, bool value) => bools[id] = value;
        public void SetTrigger(string id) { bools[id] = true; Debug.Log($"{name} animator: {id}"); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) => new[] { new AnimatorClipInfo { clip = playing } };
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture;
        public void SetFloat(string id, float value) => floats[id] = value;
        public float GetFloat(string id) => floats.TryGetValue(id, out float v) ? v : 0;
    }

    public class MeshRenderer : Component { public Material material = new Material(); }
    public class Collider : Component { public bool enabled = true; }
    public class CapsuleCollider : Collider { }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Stand-in only: what builds each scene when it loads (the example registers them).</summary>
        public static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();

        /// <summary>Over a few frames progress rises to 0.9; then every object not kept is destroyed and the scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.Load(operation, sceneName);
            return operation;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite, overrideSprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour { public bool interactable = true; }
    public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.Networking { }

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour { public string text = ""; }
}
