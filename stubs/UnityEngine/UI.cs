// A stand-in for the Unity engine: UI text and images (state only, nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0);
    }

    /// <summary>The renderer of an Image: its alpha, fading over time when CrossFadeAlpha asked for it.</summary>
    public class CanvasRenderer
    {
        readonly Image image;

        internal CanvasRenderer(Image image) { this.image = image; }

        public void SetAlpha(float alpha)
        {
            image.fadeFrom = image.fadeTo = alpha;
            image.fadeDuration = 0;
        }

        public float GetAlpha()
        {
            float elapsed = Time.time - image.fadeStart;
            if (image.fadeDuration <= 0 || elapsed >= image.fadeDuration)
                return image.fadeTo;
            return image.fadeFrom + (image.fadeTo - image.fadeFrom) * (elapsed / image.fadeDuration);
        }
    }

    public class Image : Behaviour
    {
        float fill = 1;
        internal float fadeFrom = 1, fadeTo = 1, fadeStart, fadeDuration;

        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }

        public CanvasRenderer canvasRenderer => new CanvasRenderer(this);

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeStart = Time.time;
            fadeDuration = duration;
        }
    }
}
