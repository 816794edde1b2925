// Stand-in for the text outline effect: holds the outline colour.
using UnityEngine;

public class TextOutline : MonoBehaviour
{
    public Color outlineColor;
}
