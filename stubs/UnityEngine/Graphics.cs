// Stand-in for what Unity draws: textures and sprites are named placeholders, renderers and the
// animator keep what they are given, and GUI records its calls for the frame instead of drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInt(string property, int value) { ints[property] = value; }
        public int GetInt(string property) => ints.TryGetValue(property, out var v) ? v : 0;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Material material { get; set; } = new Material();
    }

    public struct AnimatorStateInfo
    {
        // A state with no clip lasts one second.
        public float length => 1;
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public class CanvasGroup : Component
    {
        public bool interactable { get; set; } = true;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.drawing.Add("label \"" + text + "\" at " + position);
        }

        // True when the tap the host passed on for this frame falls in the button.
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Engine.drawing.Add("button " + (image == null ? "(no image)" : image.name) + " at " + position);
            return Engine.tap.HasValue && position.Contains(Engine.tap.Value);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
