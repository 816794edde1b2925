// Stand-in for Unity's built-in components and assets (camera, 2D colliders and physics queries, renderers,
// Animator, sprites, clips); nothing is drawn or played, their state is only kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        // The enabled camera tagged MainCamera.
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        // World-space box, turned with neither the object nor its parents.
        internal (Vector2 min, Vector2 max) Box()
        {
            Vector2 center = transform.TransformPoint(offset);
            var scale = transform.lossyScale;
            var half = new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)) / 2;
            return (center - half, center + half);
        }

        internal bool Overlaps(BoxCollider2D other)
        {
            var (a0, a1) = Box();
            var (b0, b1) = other.Box();
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] List<Vector2[]> paths = new List<Vector2[]>();
        public int pathCount
        {
            get => paths.Count;
            set
            {
                while (paths.Count > value) paths.RemoveAt(paths.Count - 1);
                while (paths.Count < value) paths.Add(new Vector2[0]);
            }
        }
        public void SetPath(int index, Vector2[] points) => paths[index] = (Vector2[])points.Clone();
        public Vector2[] GetPath(int index) => paths[index];
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    // Queries against the enabled box colliders of active objects on the mask's layers.
    public class Physics2D
    {
        static IEnumerable<BoxCollider2D> Colliders(int mask) => Object.FindObjectsOfType<BoxCollider2D>()
            .Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var dir = direction.normalized;
            var best = new RaycastHit2D();
            foreach (var c in Colliders(layerMask))
            {
                var (min, max) = c.Box();
                float enter = 0, exit = distance;
                if (!Slab(origin.x, dir.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, dir.y, min.y, max.y, ref enter, ref exit)) continue;
                if (best.collider == null || enter < best.distance)
                    best = new RaycastHit2D { collider = c, distance = enter, point = origin + dir * enter };
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float t0 = (min - o) / d, t1 = (max - o) / d;
            if (t0 > t1) (t0, t1) = (t1, t0);
            enter = Math.Max(enter, t0);
            exit = Math.Min(exit, t1);
            return enter <= exit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) => Colliders(layerMask).FirstOrDefault(c =>
        {
            var (min, max) = c.Box();
            var closest = new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
            return (closest - point).sqrMagnitude <= radius * radius;
        });
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public void SetPropertyBlock(MaterialPropertyBlock block) { }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public sealed class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void Clear() => vectors.Clear();
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
    }

    // Records the state played and the parameters set; there are no clips, so no animation event fires.
    public class Animator : Behaviour
    {
        [NonSerialized] public string playedState;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName, int layer) => playedState = stateName;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void Rebind()
        {
            parameters.Clear();
            playedState = null;
        }
    }

    public sealed class AudioClip : Object { }

    public class Material : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }
}
