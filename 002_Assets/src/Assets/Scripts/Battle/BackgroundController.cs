using System.Collections;
using UnityEngine;
using Velnelix.RequestParameter.QuestStory;

namespace Pelsaza.Battle {
	/// <summary>
	/// ミッションの背景を表示する
	/// </summary>
	public class BackgroundController : MonoBehaviour {
		// チュートリアルの背景
		private const string TutorialBackground = "MissionBg_000001";

		public ScenarioTextureLoader backgroundLoader;

		// 背景名は "MissionBg_" + ストーリー・エリア・ステージの番号（各2桁）
		public IEnumerator SetBackground(ParamMissionStart paramMissionStart) {
			string imageName = TutorialBackground;
			if(paramMissionStart != null) {
				imageName = "MissionBg_"
					+ paramMissionStart.story_id.ToString("D2")
					+ paramMissionStart.area_id.ToString("D2")
					+ paramMissionStart.stage_id.ToString("D2");
			}

			yield return this.StartCoroutine(this.backgroundLoader.SetLoaderDataAndStart(imageName, false, false));
		}
	}
}
