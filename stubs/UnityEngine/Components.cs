// Stand-in for the Unity engine: built-in components and assets (physics bodies and colliders, renderers
// and materials, camera, particles, audio, animator) with the state the game's scripts read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // No time step is applied here, so Force acts like Impulse and Acceleration like
            // VelocityChange. Unity instead scales both Force and Acceleration by the fixed time
            // step.
            velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? force : force / mass;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class Joint : Component { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Mesh : Object
    {
        public int vertexCount;
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        // As in Unity, reading mesh with none assigned creates and assigns an empty one.
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Material() { }
        public Material(Material source) { CopyPropertiesFromMaterial(source); name = source.name; }
        public void CopyPropertiesFromMaterial(Material mat) { color = mat.color; mainTexture = mat.mainTexture; mainTextureOffset = mat.mainTextureOffset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        bool copied;
        // Reading materials hands out this renderer's own copies, made on the first read.
        public Material[] materials
        {
            get
            {
                if (!copied) { sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray(); copied = true; }
                return (Material[])sharedMaterials.Clone();
            }
            set { sharedMaterials = (Material[])value.Clone(); copied = true; }
        }
        internal override void Cloned() { copied = false; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop in this stub, unlike Unity, where a system that does not
        /// loop stops playing once its particles are done.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endsAt = -1f;
        public bool isPlaying { get { return Time.time < endsAt; } }
        public void Play() { if (clip != null) endsAt = Time.time + clip.length; }
        public void PlayOneShot(AudioClip clip) { if (clip != null) endsAt = System.Math.Max(endsAt, Time.time + clip.length); }
        public void Stop() { endsAt = -1f; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // This stub only writes to the log, unlike Unity, which makes a temporary object that
            // plays the clip at that point.
            Debug.Log("AudioSource.PlayClipAtPoint " + (clip == null ? "null" : clip.name) + " at " + position);
        }
    }

    public enum HumanBodyBones { Hips = 0, Head = 10 }
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();
        string playedState;
        Vector3 lookAtPosition;
        float lookAtWeight;

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void Play(string stateName) { playedState = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = playedState }; }
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
        public void SetLookAtPosition(Vector3 position) { lookAtPosition = position; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { ikPositions[goal] = position; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return ikPositions.TryGetValue(goal, out v) ? v : Vector3.zero; }
        /// <summary>
        /// Rotation goals and their weights are dropped in this stub, unlike Unity, which applies
        /// them in the IK pass.
        /// </summary>
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikWeights[goal] = value; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { float v; return ikWeights.TryGetValue(goal, out v) ? v : 0f; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        // Finds the descendant named after the bone; null when there is none.
        public Transform GetBoneTransform(HumanBodyBones bone)
        {
            return gameObject.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == bone.ToString());
        }
        internal override void Cloned()
        {
            floats = new Dictionary<string, float>(floats);
            ikPositions = new Dictionary<AvatarIKGoal, Vector3>(ikPositions);
            ikWeights = new Dictionary<AvatarIKGoal, float>(ikWeights);
        }
    }
}
