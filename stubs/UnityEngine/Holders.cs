// Stand-in for Unity's plain engine components and settings (animation, audio, camera, renderers,
// textures, cursor, screen, quality, GUI, gizmos, terrain, rendering volume): each keeps the values
// set on it and does nothing more. No rendering, no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Animation: there is nothing to animate; playing always succeeds.
    public class Animation : Behaviour
    {
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Rewind() { }
        public void Rewind(string name) { }
    }

    public enum AnimatorCullingMode { CullUpdateTransforms }

    public enum AvatarIKGoal { LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        internal int m_TagHash;
        public int tagHash { get { return m_TagHash; } }
    }

    public class RuntimeAnimatorController : Object { }

    public class Avatar : Object { }

    // Animator: keeps its parameters, weights and IK targets. Like Unity, a copy starts with fresh
    // parameters, so the tables are not copied by Instantiate.
    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [NonSerialized] internal Vector3 m_velocity;
        public Vector3 velocity { get { return m_velocity; } }

        // Tag hash of the current state of layer 0 (set by tests or the host).
        [NonSerialized] internal int currentTagHash;
        [NonSerialized] internal Vector3 lookAtPosition;
        [NonSerialized] internal float lookAtWeight;

        [NonSerialized] internal Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] internal Dictionary<string, int> ints = new Dictionary<string, int>();
        // How many times each trigger was set.
        [NonSerialized] internal Dictionary<string, int> triggers = new Dictionary<string, int>();
        [NonSerialized] internal Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        [NonSerialized] internal Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        [NonSerialized] internal Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        [NonSerialized] internal Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
        [NonSerialized] internal Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float>();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_TagHash = currentTagHash };
        }

        // The value is kept as given; no damping over time.
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { floats[name] = value; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public void SetTrigger(string name) { triggers.TryGetValue(name, out int n); triggers[name] = n + 1; }
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[goal] = value; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[goal] = goalRotation; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[goal] = value; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { lookAtWeight = weight; }

        // A fixed, deterministic 32-bit hash of the name (FNV-1a), never 0 for a non-empty name.
        public static int StringToHash(string name)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            return h == 0 ? 1 : (int)h;
        }
    }

    // AudioClip: an asset with a length in seconds (0 unless the host or a test sets it).
    public class AudioClip : Object
    {
        internal float length;
    }

    // AudioSource: playing while its clip's length has not run out since Play (game time); a
    // looping clip plays until Stop. PlayOneShot plays a clip without changing clip.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public bool bypassReverbZones;

        // Playback state is not copied by Instantiate: a copy starts silent.
        [NonSerialized] internal bool playing;
        [NonSerialized] internal float playEnd;
        [NonSerialized] internal float oneShotEnd = float.NegativeInfinity;
        // The clip last given to PlayOneShot.
        [NonSerialized] internal AudioClip lastOneShot;

        public bool isPlaying
        {
            get { return (playing && (loop || Time.time < playEnd)) || Time.time < oneShotEnd; }
        }

        public void Play()
        {
            playing = clip != null;
            playEnd = Time.time + (clip != null ? clip.length : 0f);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            lastOneShot = clip;
            oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = float.NegativeInfinity;
        }
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000f;
    }

    // Camera: main is the first enabled camera among active objects. Rays and screen points are a
    // plain pinhole projection on a Screen.width x Screen.height screen.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled) return c;
                return null;
            }
        }

        // A ray from the camera's position along its forward, whatever the screen point.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(transform.position, transform.forward);
        }

        // x, y in pixels from the bottom left, z the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
            float w = Screen.width, h = Screen.height;
            if (local.z == 0f) return new Vector3(w / 2f, h / 2f, 0f);
            float focal = (h / 2f) / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector3(w / 2f + local.x / local.z * focal, h / 2f + local.y / local.z * focal, local.z);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    // Renderer: lightmap placement and enabled, kept as set. Unity's Renderer is a Component with
    // its own enabled.
    public class Renderer : Component
    {
        public bool enabled = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset;
        public int realtimeLightmapIndex = -1;
        public Vector4 realtimeLightmapScaleOffset;
        public Rendering.LightProbeUsage lightProbeUsage;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
    }

    public class ReflectionProbe : Behaviour { }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;
        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class ParticleSystem : Component { }

    public enum FontStyle { }

    public enum TextAnchor { LowerCenter }

    public enum CursorLockMode { None, Locked }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
        internal static Texture2D texture;
        internal static Vector2 hotspot;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }

    public static class Screen
    {
        internal static int m_width = 1920;
        internal static int m_height = 1080;
        public static int width { get { return m_width; } }
        public static int height { get { return m_height; } }
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            m_width = width;
            m_height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
        internal static int qualityLevel;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { qualityLevel = index; }
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    // GUI: immediate-mode drawing does nothing here (OnGUI is never called).
    public static class GUI
    {
        static GUISkin s_skin;

        public static GUISkin skin
        {
            get { return s_skin ?? (s_skin = new GUISkin { label = new GUIStyle() }); }
            set { s_skin = value; }
        }

        public static void DrawTexture(Rect position, Texture image) { }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class GUISkin : Object
    {
        public GUIStyle label;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();

        internal GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            alignment = other.alignment;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    // Terrain: activeTerrain is the first enabled terrain among active objects.
    public class Terrain : Behaviour
    {
        public TerrainData terrainData;

        public static Terrain activeTerrain
        {
            get
            {
                foreach (Terrain t in FindObjectsOfType<Terrain>())
                    if (t.enabled) return t;
                return null;
            }
        }
    }

    public class TerrainData : Object
    {
        public Vector3 size;
        public TreeInstance[] treeInstances = new TreeInstance[0];
    }

    // A tree's position is normalized (0..1) over the terrain's size, as in Unity.
    public struct TreeInstance
    {
        public Vector3 position;
    }
}

namespace UnityEngine.Rendering
{
    public enum LightProbeUsage { }

    // Stand-in for the render pipeline's post-processing Volume: keeps its weight.
    public class Volume : MonoBehaviour
    {
        public float weight = 1f;
    }
}
