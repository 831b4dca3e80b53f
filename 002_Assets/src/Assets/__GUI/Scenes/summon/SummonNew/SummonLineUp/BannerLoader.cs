/*
 * Singleton that downloads the localized summon banner bundle, keeps every Texture2D from it, and
 * looks textures up by name.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace Summon
{
    public class BannerLoader : BundleLoader
    {
        public static BannerLoader Instance;

        private List<Texture2D> allTexture;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public IEnumerator DownloadBundle()
        {
            allTexture = new List<Texture2D>();

            string subPath = "summon_banner_" + StringExtension.Localize("lang_flag");

            yield return StartCoroutine(DownloadBundle("banner", subPath));

            object[] objectList = bundle.LoadAll();

            foreach (object o in objectList)
            {
                // The type match is exact, so subclasses of Texture2D are skipped.
                if (o.GetType() == typeof(Texture2D))
                {
                    allTexture.Add((Texture2D)o);
                }
            }
        }

        public Texture2D GetTexture(string spriteName)
        {
            // Returns null when no texture has that name. DownloadBundle must have run first,
            // because allTexture is created only there.
            return allTexture.FirstOrDefault(child => child.name == spriteName);
        }
    }
}
