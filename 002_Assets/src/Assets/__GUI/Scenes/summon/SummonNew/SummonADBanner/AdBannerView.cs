using System.Collections.Generic;
using UnityEngine;

namespace Summon
{
    /// <summary>
    /// 召喚画面の広告バナーを表示するビュー
    /// </summary>
    public class AdBannerView : TextureBundleLoader
    {
        public UITexture banner;

        /// <summary>
        /// バナーが押された時のイベント
        /// </summary>
        public System.Action OnClickedAD;

        private Dictionary<string, Texture2D> spriteList = new Dictionary<string, Texture2D>();

        void Start()
        {
            UIEventListener.Get(banner.gameObject).onClick = OnBannerClicked;
        }

        /// <summary>
        /// ダウンロード済みのバンドルからバナー画像を読み込んでおく
        /// </summary>
        public void InitSpriteList(List<string> assetNames)
        {
            spriteList.Clear();
            foreach (string assetName in assetNames)
            {
                texture = null;
                LoadTexture(assetName);
                if (texture != null)
                {
                    spriteList[assetName] = texture;
                }
            }
        }

        /// <summary>
        /// 表示するバナーを切り替える
        /// </summary>
        public void ChangeAD(string assetName)
        {
            Texture2D tex;
            if (spriteList.TryGetValue(assetName, out tex))
            {
                banner.mainTexture = tex;
            }
        }

        void OnBannerClicked(GameObject go)
        {
            if (OnClickedAD != null)
            {
                OnClickedAD();
            }
        }
    }
}
