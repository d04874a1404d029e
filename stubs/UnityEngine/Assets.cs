// Stand-in for Unity: the animator, sound and art types and the small value types that the game's
// scripts use. Nothing is drawn or played: the Animator keeps its parameters so that they can be
// read back, and an AudioSource writes which clip it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public float speed { get; set; } = 1;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>
        /// Hashes with string.GetHashCode, which .NET randomizes per process, so ids differ between
        /// runs here. This is unlike Unity, whose hash for a name stays the same.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;

        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);

        public void SetFloat(int id, float value) => parameters[id] = value;

        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;

        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;

        public bool GetBool(string name) => Get<bool>(name);

        public float GetFloat(string name) => Get<float>(name);

        public int GetInteger(string name) => Get<int>(name);

        T Get<T>(string name) => parameters.TryGetValue(StringToHash(name), out object value) ? (T)value : default;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        /// <summary>
        /// With no clip set this throws, unlike Unity, which plays nothing.
        /// </summary>
        public void Play() => Console.WriteLine("Sound: " + clip.name);
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
