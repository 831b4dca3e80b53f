/*
 * Loads a sprite from an asset bundle into this object's SpriteRenderer. The sprite is cleared,
 * the bundle downloaded and the asset loaded by a name built from a prefix and suffix; then it is
 * shown at full white and, optionally, with a new material from a chosen shader.
 */
using System.Collections;
using UnityEngine;

namespace Pelsaza.Battle {
    [RequireComponent(typeof(SpriteRenderer))]
    public class BattleSpriteBundleLoader : SpriteBundleLoader {
        public string bundlePath;
        public Shader replacedShader;
        public string assetNamePrefix = string.Empty;
        public string assetNameSuffix = string.Empty;

        private SpriteRenderer spriteRenderer;

        private void Awake() {
            this.spriteRenderer = this.GetComponent<SpriteRenderer>();
        }

        public virtual IEnumerator SetSprite(string bundleName, string astName) {
            // An inactive object does nothing and keeps its current sprite.
            if(!this.gameObject.activeSelf) {
                yield break;
            }

            // Cleared so the old sprite is not shown while the new one loads.
            this.spriteRenderer.sprite = null;

            yield return this.StartCoroutine(this.DownloadBundle(this.bundlePath, bundleName));

            // For example, prefix "ic_", name "101" and an empty suffix give "ic_101".
            string assetName = this.assetNamePrefix + astName + this.assetNameSuffix;

            yield return this.StartCoroutine(this.LoadSprite(assetName));

            this.spriteRenderer.sprite = this.sprite;
            // Color is reset to opaque white each time it is loaded.
            this.spriteRenderer.color = new Color(1F, 1F, 1F, 1F);

            if(this.replacedShader != null) {
                // Each call makes a new Material from the shader.
                this.spriteRenderer.material = new Material(this.replacedShader);
            }
        }
    }
}
