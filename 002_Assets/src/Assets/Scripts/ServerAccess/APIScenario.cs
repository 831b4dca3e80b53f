/*
 * Fetches the scenario for a story position and timing, and records locally that it was shown.
 * hasScenario is reset before each request and set only on success, so callers can check it after
 * waiting; dataScenario holds the parsed reply.
 */
using System.Collections.Generic;
using System.Collections;
using Velnelix.RequestParameter.QuestStory;
using Velnelix.ServerResponse;
using Newtonsoft.Json;
using UnityEngine;

namespace Velnelix.ServerAccess{
    public class APIScenario : BaseRequest
    {
         private RequestParameter.QuestStory.ParamScenario paramScenario;

         public ServerResponse.DataScenario dataScenario;

         public bool hasScenario;

        public APIScenario ()
        {
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
			hasScenario = false;
            paramScenario = (RequestParameter.QuestStory.ParamScenario)args[0];

            WWWForm parameters = RequestParameter.ParameterTool.ConvertToWWWForm(paramScenario);

            initRequest(Velnelix.Settings.URL.SENARIO_SHOW, parameters, 40f);
            yield return StartCoroutine(wwwRequest());
        }

        protected override void succeedCallBack(ResponseData responseData)
		{
			Debug.LogWarning("APIScenario " + responseData.wwwText);
			hasScenario = true;

			dataScenario = JsonConvert.DeserializeObject<ServerResponse.DataScenario>(responseData.json);

            //既読ステータスを作成
            var mapID = paramScenario.story_id.ToString("D2")
            + paramScenario.area_id.ToString("D2")
            + paramScenario.stage_id.ToString("D2")
                        + paramScenario.mission_id.ToString("D2");
            Debug.Log("scenarioProgress: " + mapID);
            if(!CommData.ScenarioProgress.ContainsKey(mapID)){
                CommData.ScenarioProgress[mapID] = new Dictionary<string, int>();
            }
            CommData.ScenarioProgress[mapID][paramScenario.scenario_timing] = 1;

            Debug.Log(JsonConvert.SerializeObject(CommData.ScenarioProgress));
            // The whole progress map is saved as JSON under ScenarioKey after each success.
            PlayerPrefs.SetString("ScenarioKey", JsonConvert.SerializeObject(CommData.ScenarioProgress));
        }
    }
}
