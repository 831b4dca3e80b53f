/*
 * At Start, works out which story scenarios match the player's current progress, fetches any not
 * yet seen, and then plays them. Progress comes from the last story progress entry. For a cleared
 * story, the "z" scenarios for the current mission and stage are checked first. Then come the "z"
 * scenarios for the previous mission, stage and area, and finally the "a" scenarios for the
 * current area, stage and mission. Each check runs through checkScenarioProgress and is awaited in
 * turn, so fetches happen in this order before playScenario starts.
 */
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerResponse;
using Velnelix.RequestParameter.QuestStory;
using UnityEngine;

namespace QuestStory {
    public class QuestStoryScenario : MonoBehaviour {
        public ScenarioManager scenarioManager;

        private DataStoryAllProcess dataStoryAllProcess;
        private DataQuest dataQuest;

        private void Start() {
            this.dataQuest = CommData.Quest;
            this.dataStoryAllProcess = CommData.StoryProcess;

            StartCoroutine(checkScenario());
        }

        private IEnumerator checkScenario() {
            // The story number is the count of progress entries, and the last entry is the current
            // story: with 2 entries, the story is 2 and the index is 1.
            int currentStoryProgress = this.dataStoryAllProcess.items.Count;
            int currentStoryIndex = currentStoryProgress - 1;
            int currentAreaProgress = this.dataStoryAllProcess.items[currentStoryIndex].area_id;
            int currentStageProgress = this.dataStoryAllProcess.items[currentStoryIndex].stage_id;
            int currentMissionProgress = this.dataStoryAllProcess.items[currentStoryIndex].current_mission_id;

            // These are one less than the current values and name the previous area, stage or
            // mission for the "z" checks.
            int currentAreaIndex = currentAreaProgress - 1;
            int currentStageIndex = currentStageProgress - 1;
            int currentMissionIndex = currentMissionProgress - 1;

            // end of story scenario
            if (this.dataStoryAllProcess.items[currentStoryIndex].on_story_clear == 1) {
                // The second call passes mission 0, so it checks the stage-level flag instead of
                // the mission's.
                yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaProgress, currentStageProgress, currentMissionProgress, "z"));
                yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaProgress, currentStageProgress, 0, "z"));
            }

            // last mission's scenario
            if (currentMissionProgress > 1)
                yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaProgress, currentStageProgress, currentMissionIndex, "z"));

            // last stage's scenario
            if (currentStageProgress > 1)
                yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaProgress, currentStageIndex, 0, "z"));

            // last area's scenario
            if (currentAreaProgress > 1)
                yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaIndex, 0, 0, "z"));

            // current area's scenario
            yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaProgress, 0, 0, "a"));

            // current stage's scenario
            yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaProgress, currentStageProgress, 0, "a"));

            // current mission's scenario
            yield return StartCoroutine(checkScenarioProgress(currentStoryProgress, currentAreaProgress, currentStageProgress, currentMissionProgress, "a"));

            // Runs only after every awaited fetch has finished.
            this.scenarioManager.playScenario();
        }

        private IEnumerator checkScenarioProgress(int storyID, int areaID, int stageID, int missionID, string timing) {
            // The key is four two-digit fields: story 1, area 2, stage 3, mission 0 gives
            // "01020300".
            string progress = storyID.ToString("D2") + areaID.ToString("D2") + stageID.ToString("D2") + missionID.ToString("D2");

            bool hasScenario = false;
            // The deepest non-zero ID picks the level: a mission is found by mission_id, while
            // stages and areas are indexed by ID minus 1. For (1, 2, 0, 0), area 2's flag is read.
            if (timing == "z") {
                if (missionID > 0) {
                    hasScenario = this.dataQuest.stories[storyID].item.areas[areaID - 1].stages[stageID - 1].missions.Find(m => m.mission_id == missionID).has_scenario_z == 1 ? true : false;
                }
                else if (stageID > 0) {
                    hasScenario = this.dataQuest.stories[storyID].item.areas[areaID - 1].stages[stageID - 1].has_scenario_z == 1 ? true : false;
                }
                else if (areaID > 0) {
                    hasScenario = this.dataQuest.stories[storyID].item.areas[areaID - 1].has_scenario_z == 1 ? true : false;
                }
            }

            if (timing == "a") {
                if (missionID > 0) {
                    hasScenario = this.dataQuest.stories[storyID].item.areas[areaID - 1].stages[stageID - 1].missions.Find(m => m.mission_id == missionID).has_scenario_a == 1 ? true : false;
                }
                else if (stageID > 0) {
                    hasScenario = this.dataQuest.stories[storyID].item.areas[areaID - 1].stages[stageID - 1].has_scenario_a == 1 ? true : false;
                }
                else if (areaID > 0) {
                    hasScenario = this.dataQuest.stories[storyID].item.areas[areaID - 1].has_scenario_a == 1 ? true : false;
                }
            }

            if (hasScenario) {
                // Fetches only when ScenarioProgress has no record of this key with this timing.
                if (!CommData.ScenarioProgress.ContainsKey(progress) || !CommData.ScenarioProgress[progress].ContainsKey(timing)) {
                    Debug.Log(progress + ", has " + timing);
                    ParamScenario param = new ParamScenario();
                    param.story_id = storyID;
                    param.area_id = areaID;
                    param.stage_id = stageID;
                    param.mission_id = missionID;
                    param.scenario_timing = timing;

                    // Waits for the fetch to finish; playback happens later in playScenario.
                    yield return StartCoroutine(this.scenarioManager.fetchScenario(param));
                }
            }
        }
    }
}
