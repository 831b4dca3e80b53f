/*
 * Builds the area list for one story page. It replaces any earlier "Story" instance and, for each
 * area the player has reached, downloads and instantiates that area's prefab from the "story"
 * bundle. It then adds click sounds to the area's stages and passes the area data to
 * AreaContentHandler. Callers start it with GenerateArea. When the build ends, GenerateCompleted
 * receives the page, the reached area_id and the Area_List transform. If no progress entry exists
 * yet for the page, a default one starting at area, stage and mission 1 is added and saved.
 */
using System;
using System.Collections;
using UnityEngine;

namespace QuestStory {
    public class QuestStoryAreas : MonoBehaviour {
        public Transform rootAreas;
        public PrefabBundleLoader prefabBundleLoader;

        /// <summary>
        /// Called with the page number, the furthest reached area_id and the Area_List transform
        /// once every area has been processed.
        /// </summary>
        public Action<int, int, Transform> GenerateCompleted;

        private Velnelix.ServerResponse.DataQuest questData;
        private Velnelix.ServerResponse.DataStoryAllProcess storyProcess;

        private GameObject story;

        /// <summary>
        /// 1-based story number. Progress items are indexed by page minus 1, while
        /// questData.stories is indexed by the page itself.
        /// </summary>
        private int currentPage = 1;

        void Awake() {
            this.questData = CommData.Quest;
            this.storyProcess = CommData.StoryProcess;
            rootAreas.gameObject.setLayer(LayerMask.NameToLayer("preparation"));
        }

        public void GenerateArea(int storyIndex) {
            this.currentPage = storyIndex;
            StartCoroutine(initAreaContent());
        }

        IEnumerator initAreaContent() {
            if (story != null) {
                GameObject.Destroy(story);
                story = null;
            }

            // Two-digit story ID used in names, so page 3 becomes "03".
            string storyId = currentPage.ToString("D2");
            UnityEngine.Object storyPrefab = Resources.Load("Prefab/quest/" + "Story");
            story = Instantiate(storyPrefab) as GameObject;
            story.name = storyPrefab.name + "_" + storyId;

            story.transform.parent = rootAreas;
            story.transform.localPosition = Vector3.zero;
            story.transform.localScale = Vector3.one;
            story.setLayer(LayerMask.NameToLayer("preparation"));

            int areaIndex = 1;

            int storyProcressIndex = currentPage - 1;
            // Only one default entry is appended, so this covers a page that is at most one past
            // the end of the progress list.
            if (CommData.StoryProcess.items.Count <= storyProcressIndex) {
                Velnelix.ServerResponse.DataStoryAllProcess.StoryProcress temp = new Velnelix.ServerResponse.DataStoryAllProcess.StoryProcress();
                temp.area_id = 1;
                temp.on_story_clear = 0;
                temp.stage_id = 1;
                temp.current_mission_id = 1;

                CommData.StoryProcess.items.Add(temp);
                CommData.StoryProcess.save(null);
            }

            UIGrid areaGridController = story.transform.Find("Area_List").GetComponent<UIGrid>();

            foreach (Velnelix.ServerResponse.DataQuestStory.Area areaData in questData.stories[currentPage].item.areas) {
                // Skips areas beyond the reached area_id. With area_id 2, only areas 1 and 2 are
                // built.
                if (storyProcess.items[storyProcressIndex].area_id < areaData.area_id)
                    continue;

                // areaIndex counts reached areas in order, not area IDs, and it also advances when
                // a prefab is missing. For example, the second reached area on page 1 uses
                // "Story_01_Area_02".
                string areaID = areaIndex.ToString("D2");
                string assetName = string.Format("Story_{0}_Area_{1}", storyId, areaID);

                // Each area waits for its bundle download and then its prefab load before the
                // loader's prefab is read.
                yield return StartCoroutine(this.prefabBundleLoader.DownloadBundle("story", assetName));
                yield return StartCoroutine(this.prefabBundleLoader.loadPrefab(assetName));

                GameObject area = this.prefabBundleLoader.prefab != null ? Instantiate(this.prefabBundleLoader.prefab) as GameObject : null;

                areaIndex++;

                if (area == null) {
                    Debug.LogWarning("In story id \"" + storyId + "\", missing area prefab: area_id=" + areaData.area_id);
                    continue;
                }

                area.name = assetName;
                area.transform.parent = story.transform.Find("Area_List").transform;
                area.transform.localScale = Vector3.one;
                area.transform.localPosition = Vector3.zero;
                area.setLayer(LayerMask.NameToLayer("preparation"));

                AttachAudioScript(area);

                AreaContentHandler areaContentHandler = area.GetComponent<AreaContentHandler>();
                areaContentHandler.setupContent(currentPage, areaData);
            }

            // Lays out the grid once, after every area has been added.
            areaGridController.Reposition();

            if (GenerateCompleted != null) {
                GenerateCompleted(currentPage, storyProcess.items[storyProcressIndex].area_id, story.transform.Find("Area_List").transform);
            }
        }
        /// <summary>
        /// Gives each direct child of the area's "Stages" node an AudioMethodListener that plays
        /// "SE_Click" on OnClick.
        /// </summary>
        private void AttachAudioScript(GameObject areaGameObj) {
            if (areaGameObj != null) {
                Transform components = areaGameObj.transform.Find("Stages");
                if (components != null) {
                    foreach (Transform sub in components.transform) {
                        AudioMethodListener audioSc = sub.gameObject.AddComponent<AudioMethodListener>();
                        if (audioSc != null) {
                            audioSc.methodName = "OnClick";
                            audioSc.actionName = "PlaySE";
                            audioSc.soundName = "SE_Click";
                        }
                    }
                }
            }

        }
    }
}
