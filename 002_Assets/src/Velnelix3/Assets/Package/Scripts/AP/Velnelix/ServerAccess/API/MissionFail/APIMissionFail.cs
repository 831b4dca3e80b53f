/*
 * Reports a failed quest mission to the server. MissionRetry stores the parameters and picks the
 * normal or event mission-fail URL from whichever battle log ID is non-zero. It then posts the
 * parameter object converted to a form. succeeded records the outcome. On failure the error code,
 * localized when a translation exists, goes into failedMessage and is queued as a two-second
 * notice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velnelix.Settings;
using Velnelix.RequestParameter;
using UnityEngine;

namespace Velnelix.ServerAccess
{

    public class APIMissionFail : BaseRequest
    {
        public class ParamMissionFail
        {
            public long member_quest_mission_battle_log_id;
            public long member_event_quest_mission_battle_log_id;

            //[Optional]
            public int diamond;
        }

        public APIMissionFail.ParamMissionFail param;
        public bool succeeded;
        public string failedMessage;

        private string targetURL;

        public IEnumerator MissionRetry(APIMissionFail.ParamMissionFail p)
        {
            this.param = p;
            // The normal quest log ID takes priority over the event one. If both are 0, targetURL
            // keeps its previous value, which is null on a fresh component.
            if (param.member_quest_mission_battle_log_id != 0)
            {
                this.targetURL = URL.QUEST_MISSION_FAIL;
            }
            else if(param.member_event_quest_mission_battle_log_id != 0)
            {
                this.targetURL = URL.EVENT_QUEST_MISSION_FAIL;
            }
            // sendRequest is started directly with null. Its arguments are ignored because the
            // form is built from param.
            yield return StartCoroutine(this.sendRequest(null));
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            WWWForm parameters = ParameterTool.ConvertToWWWForm(this.param);
            this.initRequest(this.targetURL,parameters,this.Timeout);
            yield return StartCoroutine(this.wwwRequest());
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            this.succeeded = true;
        }

        protected override void wwwFailedCallBack(ResponseData responseData)
        {
            this.succeeded = false;
            var errorCode = responseData.error_code;
            this.failedMessage = errorCode;
            if (Localization.instance != null && !String.IsNullOrEmpty(Localization.instance.Get(errorCode)))
            {
                this.failedMessage = Localization.instance.Get(errorCode);
            }
            MessageBox.MessageWindowQueue.Enqueue(new MessageBox.Notice()
            {
                titleLabel = string.Empty,
                contentLabel = this.failedMessage,
                duringTime = 2.0f
            });
        }
    }
}
