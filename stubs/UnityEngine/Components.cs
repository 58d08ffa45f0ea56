// Stand-in for Unity's engine (UnityEngine): the built-in components and assets the scripts use.
// Nothing is drawn, heard or simulated; each keeps the values the scripts set and read.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize;

        public static Camera main => (Camera)PlayerLoop.Live().Find(c => c is Camera && c.gameObject.tag == "MainCamera");

        /// <summary>
        /// Orthographic: the screen's height spans twice orthographicSize around the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 center = transform.position;
            return new Vector3(center.x + (point.x - Screen.width / 2f) * unit, center.y + (point.y - Screen.height / 2f) * unit, center.z + point.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying and logs the clip's name. isPlaying stays true after the clip's
        /// length has passed and falls only on disable, unlike Unity, where it turns false when the
        /// clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + clip.name);
        }

        private void Awake()
        {
            if (playOnAwake && clip != null)
                Play();
        }

        private void OnDisable()
        {
            isPlaying = false;
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum CollisionDetectionMode2D
    {
        Discrete,
        Continuous
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction;
        public float bounciness;
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.SceneManagement
{
}
