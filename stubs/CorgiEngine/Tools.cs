// Stand-in for the platformer engine's helpers (MoreMountains.Tools): debug ray, animator parameters, extensions.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMDebug
    {
        public static RaycastHit2D RayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, Color color, bool drawGizmo)
        {
            // The color and drawGizmo arguments are ignored here, so no ray is drawn, while
            // MMDebug.RayCast in MoreMountains.Tools also draws the ray when drawGizmo is true.
            return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
        }

        // Nothing is drawn: there is no editor view here.
        public static void DebugDrawArrow(Vector3 origin, Vector3 direction, Color color)
        {
        }
    }

    public static class MMAnimator
    {
        public static void UpdateAnimatorBool(Animator animator, string parameterName, bool value)
        {
            animator.SetBool(parameterName, value);
        }

        public static void UpdateAnimatorFloat(Animator animator, string parameterName, float value)
        {
            animator.SetFloat(parameterName, value);
        }
    }

    public static class ToolsExtensions
    {
        // Up to count distinct items in random order (a partial shuffle).
        public static IEnumerable<T> GetRandomItems<T>(this IEnumerable<T> source, int count)
        {
            List<T> items = new List<T>(source);
            count = Mathf.Min(count, items.Count);
            for (int i = 0; i < count; i++)
            {
                int j = Random.Range(i, items.Count);
                T item = items[i];
                items[i] = items[j];
                items[j] = item;
            }
            return items.GetRange(0, count);
        }

        // "#RRGGBBAA" to a Color.
        public static Color TryParseColorString(this string colorString)
        {
            uint rgba = uint.Parse(colorString.TrimStart('#'), NumberStyles.HexNumber);
            return new Color((rgba >> 24) / 255f, (rgba >> 16 & 255) / 255f, (rgba >> 8 & 255) / 255f, (rgba & 255) / 255f);
        }
    }
}
