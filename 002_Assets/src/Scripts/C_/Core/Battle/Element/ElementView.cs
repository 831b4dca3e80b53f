/*
 * Shows a unit's element on its SpriteRenderer by loading an element or frame sprite from
 * Resources. It stores the element type, which later element matchups read. It also copies
 * elementIndex into an optional label.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class ElementView : MonoBehaviour
    {
        private string elementResourcePath = Constants.ResourcePath.ElementType;

        private SpriteRenderer spriteRenderer;

        /// <summary>
        /// Stays -1 until SetSprite or SetElementFrameSprite assigns a type.
        /// </summary>
        public int elementType = -1;

        public SpriteRenderer frameForSkillReadyEffect;

        public enum FrameStyle
        {
            Quest,
            PVP
        }

        public FrameStyle frameStyle;

        private int _elementIndex;

        public int elementIndex
        {
            get
            {
                return this._elementIndex;
            }
            set
            {
                // The label is updated only when one is assigned, so views without a label still
                // store the index.
                this._elementIndex = value;

                if (this.labelIndex != null)
                {
                    this.labelIndex.text = _elementIndex.ToString();
                }
            }
        }

        public UILabel labelIndex;

        void Awake()
        {
            this.spriteRenderer = this.GetComponent<SpriteRenderer>();
        }

        public void SetSprite(int eleType)
        {
            // On an inactive object, the call returns before storing the type. A later matchup
            // check then uses the previous elementType.
            if (!this.gameObject.activeSelf)
            {
                return;
            }

            this.elementType = eleType;
            var newSprite = Resources.Load(this.elementResourcePath
                + Constants.Element.getSpriteName(this.elementType), typeof(Sprite)) as Sprite;
            spriteRenderer.sprite = newSprite;
            spriteRenderer.color = new Color(1, 1, 1, 1);
        }

        public void SetElementFrameSprite(int eleType)
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }

            this.elementType = eleType;

            // The resource path is "img/battle/" plus the style prefix plus the type. PVP style
            // with type 3 loads "img/battle/pvp_element_frame_3". A missing sprite gives null, and
            // both renderers show nothing.
            string filePath = "element_frame_";
            if (this.frameStyle == FrameStyle.PVP)
            {
                filePath = "pvp_element_frame_";
            }

            var newSprite = Resources.Load("img/battle/"
                + filePath
                + eleType, typeof(Sprite)) as Sprite;

            spriteRenderer.sprite = newSprite;

            /**
             * When skill trigger is ready, set up sprite to 'frameForSkillReadyEffect',
             * It needs to show glitter effect.
             */
            this.frameForSkillReadyEffect.sprite = newSprite;

            // Sets the renderer back to opaque white whenever a new frame is loaded.
            spriteRenderer.color = new Color(1, 1, 1, 1);
        }

        // 相手の属性に対する相性（有利:200, 不利:50, 等倍:100）
        public int GetVisualEffectCoefficient(ElementView target)
        {
            // Looks up the matchup for this view's type against the target's type. Any result
            // other than Strong or Weak counts as even. The target must not be null.
            switch (VELNELIX.FORMULA.calc_damage_type(this.elementType, target.elementType))
            {
                case DamageType.Strong:
                    return 200;
                case DamageType.Weak:
                    return 50;
                default:
                    return 100;
            }
        }

        public void DisplayElementIndex(bool enable)
        {
            // Unlike the elementIndex setter, this needs labelIndex to be assigned.
            this.labelIndex.enabled = enable;
        }
    }
}
