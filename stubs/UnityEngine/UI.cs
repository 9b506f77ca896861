// Stand-in for the Unity engine (no engine on this machine): the UI components (UnityEngine.UI).
// State only, no drawing: colours, sprites, texts and sizes are kept for the game and the tests.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        Material m_material;
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        /// No shared default material here: each graphic gets its own on first use.
        public virtual Material material { get => m_material ??= new Material { name = "Default UI Material" }; set => m_material = value; }
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float m_fillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_fillAmount; set => m_fillAmount = Mathf.Clamp01(value); }
        /// Unity's rule: the rect takes the sprite's size (nothing happens without a sprite).
        public override void SetNativeSize()
        {
            if (sprite == null || rectTransform == null) return;
            rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        string m_text = "";
        public Text() { color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f); }
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public int fontSize { get; set; } = 14;
        /// No font metrics here: half the font size a character.
        public float preferredWidth => m_text.Length * fontSize * 0.5f;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Shadow : UIBehaviour { }

    public class Outline : Shadow { }

    [RequireComponent(typeof(RectTransform))]
    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio { get; set; } = 1f;
    }
}
