// Stand-in for the FlatRedBall engine (not rebuilt): texts, layers, fonts and graphics options.
// Nothing is drawn; texts keep their values, fade and move.
using System;

namespace FlatRedBall.Graphics
{
    public interface IDestroyable
    {
        void Destroy();
    }

    public class Layer
    {
        public string Name { get; set; }
    }

    /// <summary>A blank placeholder font: no font file ships.</summary>
    public class BitmapFont
    {
        public BitmapFont(string textureFile, string fontFile, string contentManagerName)
        {
        }
    }

    public enum ColorOperation
    {
        ColorTextureAlpha,
        Modulate,
        Subtract,
        InverseTexture
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    public class GraphicsOptions
    {
        /// <summary>
        /// The window keeps its size in this stub; only the camera's aspect ratio and pixel height
        /// change, whereas FlatRedBall also resizes the window.
        /// </summary>
        public void SetResolution(int width, int height)
        {
            SpriteManager.Camera.mAspectRatio = width / (float)height;
            SpriteManager.Camera.mResolutionHeight = height;
        }
    }

    internal static class Fading
    {
        /// <summary>Alpha stops at exactly 0 and 1.</summary>
        internal static float Clamp(float alpha)
        {
            return System.Math.Max(0, System.Math.Min(1, alpha));
        }
    }

    public class Text : PositionedObject
    {
        float mAlpha = 1;

        public string DisplayText { get; set; } = "";
        public BitmapFont Font { get; set; }
        public ColorOperation ColorOperation { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public bool AdjustPositionForPixelPerfectDrawing { get; set; }
        public float Alpha { get { return mAlpha; } set { mAlpha = Fading.Clamp(value); } }
        public float AlphaRate { get; set; }
        public float Scale { get; set; } = 1;
        public float Spacing { get; set; } = 1;
        public float NewLineDistance { get; set; } = 1.4f;
        public bool Visible { get; set; } = true;

        /// <summary>Half the width of the longest line.</summary>
        public float ScaleX
        {
            get
            {
                int longest = 0;
                foreach (string line in (DisplayText ?? "").Split('\n'))
                {
                    longest = System.Math.Max(longest, line.Length);
                }
                return longest * Spacing / 2;
            }
        }

        public float HorizontalCenter
        {
            get
            {
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left: return X + ScaleX;
                    case HorizontalAlignment.Right: return X - ScaleX;
                    default: return X;
                }
            }
        }

        /// <summary>
        /// All three values are ignored in this stub; FlatRedBall sets the text's color from them.
        /// </summary>
        public void SetColor(float red, float green, float blue)
        {
        }

        /// <summary>One letter is 16 screen pixels wide at the text's depth.</summary>
        public void SetPixelPerfectScale(Camera camera)
        {
            float unitsPerPixel = 2 * camera.RelativeYEdgeAt(Z) / camera.mResolutionHeight;
            Scale = 8 * unitsPerPixel;
            Spacing = 16 * unitsPerPixel;
            NewLineDistance = 24 * unitsPerPixel;
        }

        internal override void TimedActivity(float seconds)
        {
            base.TimedActivity(seconds);
            Alpha += AlphaRate * seconds;
        }
    }

    public static class TextManager
    {
        public static void AddText(Text text)
        {
            SpriteManager.Manage(text);
        }

        /// <summary>
        /// The layer is ignored here; FlatRedBall draws the text on it.
        /// </summary>
        public static void AddText(Text text, Layer layer)
        {
            SpriteManager.Manage(text);
        }

        public static void AddToLayer(Text text, Layer layer)
        {
            SpriteManager.Manage(text);
        }

        public static void RemoveText(Text text)
        {
            SpriteManager.RemovePositionedObject(text);
        }

        public static void ConvertToManuallyUpdated(Text text)
        {
            SpriteManager.ConvertToManuallyUpdated(text);
        }
    }
}
