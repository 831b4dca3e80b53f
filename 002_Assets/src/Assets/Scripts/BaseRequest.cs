/*
 * Sends HTTP requests to the game server through Unity WWW coroutines and reports progress and
 * results over a string-keyed messenger. BaseRequest is an abstract component: a subclass's
 * sendRequest builds a form, calls initRequest to store URL, form and timeout, then yields
 * wwwRequest, which runs executeRequest and waits on isDone. executeRequest adds auth headers
 * through GetWWW, arms a timeout with Invoke, screens transport errors in NetworkCheck, parses a
 * ResponseData and routes it to succeedCallBack or wwwFailedCallBack plus optional coroutine
 * callbacks. After a transport failure a shared retry dialog broadcasts "Request.Reconnect", and
 * each live request re-runs only if its retryFlag is set. The remaining classes are endpoints that
 * differ in what they post and how they store the parsed JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Velnelix.ServerAccess;
using UnityEngine;
using Velnelix.ServerResponse;
using Velnelix.Settings;
using Newtonsoft.Json;
using Velnelix.RequestParameter;

public abstract class BaseRequest : MessageBehaviour
{
    /// <summary>
    /// Returns an IEnumerator so the extra success or failure handlers are started as coroutines,
    /// after the matching succeedCallBack or wwwFailedCallBack has returned.
    /// </summary>
    public delegate IEnumerator ExtendSucceededCallback(ResponseData responseData);
    private const string HTTP_HEADER_TOKEN = "X-ACCESS-TOKEN";
    private const string HTTP_HEADER_APP_VERSION = "X-VELNELIX-APPLICATION-VERSION";
	private const string HTTP_HEADER_VELNELIX_MASTER_VERSION = "X-VELNELIX-MASTER-VERSION";
	private const string HTTP_HEADER_LANG = "X-Lang";
    public BaseRequest.ExtendSucceededCallback extendSucceededCallBack;
    public BaseRequest.ExtendSucceededCallback extendFailedCallBack;
    /// <summary>
    /// Set to null by disconnect, which NetworkCheck reads as a timeout instead of a server error.
    /// </summary>
    private WWW www;
    public bool loginRequired = true;
    public bool checkResponseFormat = true;
    public bool displayBackToTopButtonWhenDisconnect = true;
    /// <summary>
    /// When true, or when displayBackToTopButtonWhenDisconnect is true, a transport failure shows
    /// the two-button dialog; otherwise the retry-only dialog is shown.
    /// </summary>
    public bool displayCancleButtonWhenDisconnect { get; set; }
    /// <summary>
    /// When true, a successful response neither sets isDataDawnloaded nor sends
    /// "DownloadManager.Downloaded"; the subclass must do both itself, as APISupporters does.
    /// </summary>
    public bool manualDownloadedFlag;
    /// <summary>
    /// Checked in OnEnable to add one to the download manager's queue count.
    /// </summary>
    public bool addToQueue;
    /// <summary>
    /// Suppresses every "Request.DisplayConnectingDialog" message this base class would send for
    /// this request.
    /// </summary>
    public bool runInBackground;
    private bool isConnecting;
    /// <summary>
    /// Static, so one reconnect dialog is open at a time across all requests; each dialog button
    /// clears it.
    /// </summary>
    private static bool displayReconnectMessage = false;
    public string errorMessage { get; set; }
    /// <summary>
    /// Compared with connectTimes in NetworkCheck. request sets connectTimes to 1 and each attempt
    /// adds one, so attempts run at counts 2 to 5: a host-resolve timeout at 2, 3 or 4 retries
    /// automatically, and at 5 the dialog appears, giving four attempts in all.
    /// </summary>
    public int maxReconnectTimes = 5;
    public float Timeout = 40f;
    private string mUrl;
    private WWWForm mParam;
    private float mTimeout;
    /// <summary>
    /// Kept so disconnect can stop the exact executeRequest coroutine that timed out.
    /// </summary>
    private IEnumerator lastRequest;
    /// <summary>
    /// Polled by wwwRequest; executeRequest sets it only after a response has been handled as
    /// success or failure.
    /// </summary>
    private bool isDone;
    public bool isDataDawnloaded { get; set; }
    public bool retryFlag { get; set; }
    private int connectTimes;

    protected abstract void succeedCallBack(ResponseData responseData);

    protected abstract IEnumerator sendRequest(params object[] args);

	protected virtual void wwwFailedCallBack(ResponseData responseData)
    {
    }

    /// <summary>
    /// Listens for "Request.Reconnect" by method name, so the reconnect method below must keep that
    /// name and its Message parameter.
    /// </summary>
    protected override void OnAwake()
    {
        //lock framerate come from bgLoading...so back the priority to low when getting any request
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        Messenger.RegisterListener(new Listener("Request.Reconnect", gameObject, "reconnect"));
        // Resets the per-request state so a reused component starts with no pending retry and no
        // finished download.
        this.isDataDawnloaded = this.retryFlag = this.displayCancleButtonWhenDisconnect = false;
        this.errorMessage = string.Empty;
    }

    private void OnEnable()
    {
        if (this.addToQueue)
        {
            Messenger.SendToListeners(new Message("DownloadManager.AddQueueCount", "1"));
        }
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("Request.Reconnect", this.gameObject);
    }

    protected void initRequest(string url, WWWForm param, float timeout = 40)
    {
        // A random query value keeps caches from returning an earlier response; for example a URL
        // "u" becomes "u?nocache=4821".
        this.mUrl = url + "?nocache=" + UnityEngine.Random.Range(1, 9999999);
        this.mParam = param;
        this.mTimeout = timeout;
        // Cleared so a new call to wwwRequest is not skipped as already downloaded.
        this.isDataDawnloaded = false;
    }

    /// <summary>
    /// Called through the "Request.Reconnect" broadcast; every request hears it, so the checks
    /// below keep finished, in-flight and never-failed requests from sending again.
    /// </summary>
    private void reconnect(Message m)
    {
        if (this.isDataDawnloaded || this.isConnecting || !this.retryFlag)
        {
            return;
        }
        Debug.Log("retry => " + this.mUrl);

        if(!this.runInBackground)
        {
            Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
        }

        // connectTimes is not reset here, so the automatic retry count carries on from the failed
        // attempt.
        StartCoroutine(this.wwwRequest());
    }

    /// <summary>
    /// Public entry point: refuses to send when a login is needed and the token check fails, and
    /// resets the attempt counter before the subclass builds and sends its request.
    /// </summary>
    public virtual IEnumerator request(params object[] param)
    {
        if (this.loginRequired && !Velnelix.ServerAccess.APILogin.AuthTokenCheck())
        {
            Debug.LogWarning(this.GetType().ToString() + " login required.");
            yield break;
        }
        this.connectTimes = 1;
        yield return StartCoroutine(this.sendRequest(param));
        yield break;
    }

    /// <summary>
    /// Starts request as a coroutine for callers that cannot yield on it.
    /// </summary>
    public void CoroutineRequest(params object[] param)
    {
        StartCoroutine(this.request(param));
    }

    /// <summary>
    /// Runs via Invoke when mTimeout elapses before the WWW finishes. Stopping the coroutine and
    /// dropping www makes NetworkCheck log a timeout and show the reconnect dialog; isDone stays
    /// false, so a caller waiting in wwwRequest resumes only when a later attempt completes.
    /// </summary>
    private void disconnect()
    {
        StopCoroutine(this.lastRequest);
        this.www = null;
        this.NetworkCheck();
    }

    /// <summary>
    /// Runs one attempt and yields until it is handled, so subclasses can yield on it and read
    /// their results afterwards.
    /// </summary>
    protected IEnumerator wwwRequest()
    {
        if (this.isDataDawnloaded)
        {
            Debug.LogWarning("already downloaded.");
            yield break;
        }

        // Reset before starting, since an earlier finished attempt leaves it true.
        this.isDone = false;

        this.lastRequest = executeRequest();
        StartCoroutine(this.lastRequest);

        while (!this.isDone)
        {
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Does a single send-and-handle pass; retries, whether automatic or from the dialog, start a
    /// new pass through wwwRequest.
    /// </summary>
    private IEnumerator executeRequest()
    {
        // isConnecting stays true across automatic retries, so the connecting dialog is shown only
        // once per logical request.
        if (!this.isConnecting && !this.runInBackground)
        {
            Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
        }
        this.isConnecting = true;

        Debug.Log("this.mUrl: " + this.mUrl);
        this.connectTimes++;
        // Ends the pass with only a warning; no callback runs and isDone is not set.
        if(string.IsNullOrEmpty(this.mUrl))
        {
            Debug.LogWarning("The url is a empty string." + this.name);
            yield break;
        }
        using (this.www = GetWWW(this.mUrl, this.mParam))
        {
            // Arms the timeout; with the default 40 seconds, disconnect fires unless the WWW
            // completes first and the next call cancels it.
            this.Invoke("disconnect", this.mTimeout);

            yield return this.www;
            this.CancelInvoke("disconnect");

            // On failure NetworkCheck has already started an automatic retry or shown the
            // reconnect dialog.
            if (!this.NetworkCheck())
            {
                yield break;
            }

            ResponseData responsedData = null;
            // The transport worked, so later "Request.Reconnect" broadcasts no longer re-run this
            // request.
            this.retryFlag = false;

            try
            {
                responsedData = new ResponseData(this.www.text);
                // A positive server error code is thrown so it goes through the same failure path
                // as a parse error.
                if (responsedData.error > 0)
                {
                    throw new Exception(responsedData.wwwText);
                }
                // isResponsedDataSucceed returns false only for a null response, which the
                // constructor above never returns.
                if (this.checkResponseFormat && !this.isResponsedDataSucceed(responsedData))
                {
                    yield break;
                }
                // An exception thrown by a subclass here also lands in the catch block, so
                // wwwFailedCallBack can run after succeedCallBack has partly run.
                this.succeedCallBack(responsedData);

                if (this.extendSucceededCallBack != null)
                {
                    StartCoroutine(this.extendSucceededCallBack(responsedData));
                }

                if (!this.manualDownloadedFlag)
                {
                    this.isDataDawnloaded = true;
                    Messenger.SendToListeners(new Message("DownloadManager.Downloaded", string.Empty));
                }

                if (!this.runInBackground)
                {
                    Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
                }
                this.isConnecting = false;
            }
            catch (Exception e)
            {
                if (!this.runInBackground)
                {
                    Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
                }
                this.isConnecting = false;
                this.errorMessage = e.Message;
                Debug.LogWarning("ERROR. url=" + this.mUrl + "\n" + e.Message + "\n" + e.StackTrace);
                this.wwwFailedCallBack(responsedData);

                if (this.extendFailedCallBack != null)
                {
                    StartCoroutine(this.extendFailedCallBack(responsedData));
                }
            }

            // Reached after both success and failure handling, releasing the wait loop in
            // wwwRequest.
            this.isDone = true;
        }
    }

    /// <summary>
    /// Adds headers only when a login is needed and a token is present; otherwise it posts the form
    /// as-is, or sends a bare request when there is no form.
    /// </summary>
    UnityEngine.WWW GetWWW(string url, WWWForm param)
    {
        string access_token = null;
        if (this.loginRequired && CommData.Login != null)
        {
            access_token = CommData.Login.item.access_token;
        }
        if (access_token != null)
        {
            // A form with one field gives the header path a request body to post even when the
            // caller sent no parameters.
            if (param == null)
            {
                param = new WWWForm();
                param.AddField("dummy", "dummy");
            }
            Hashtable headers = param.headers;
            headers[HTTP_HEADER_TOKEN] = access_token;
            headers[HTTP_HEADER_APP_VERSION] = "Android_" + Velnelix.Settings.App.AppVersion;
            headers[HTTP_HEADER_LANG] = PlayerPrefs.GetString("SystemLanguage");
            // The master-version header is sent only once basic info has been loaded.
            if(Velnelix.ServerResponse.DataBasicInfo.Instance != null)
                headers[HTTP_HEADER_VELNELIX_MASTER_VERSION] = Velnelix.ServerResponse.DataBasicInfo.Instance.item.master_version.ToString();
            // WWW takes headers as a string dictionary, so each Hashtable key and value is
            // converted with ToString.
            return new WWW(url, param.data, 
                headers.Cast<DictionaryEntry>().ToDictionary(kvp => kvp.Key.ToString(), 
                                                             kvp => kvp.Value.ToString()));
        }
        if (param != null)
        {
            return new WWW(url, param);
        }
        return new WWW(url);
    }

    /// <summary>
    /// Returns true only when a WWW exists and reports no error; every false result has either
    /// started a retry or shown a dialog.
    /// </summary>
    private bool NetworkCheck()
    {
        if (this.www == null || !string.IsNullOrEmpty(this.www.error))
        {
            Debug.LogWarning(this.www == null ? "Request timed out." : this.www.error);
            // Only a host-resolve timeout retries automatically, and only while connectTimes is
            // below maxReconnectTimes; every other error goes straight to the dialog.
            if (this.www != null && this.www.error.Contains("Resolving host timed out") && this.connectTimes < this.maxReconnectTimes)
            {
                Debug.Log("Auto Retry => times: " + this.connectTimes + " , \nurl :" + mUrl);
                StartCoroutine(wwwRequest());
            }
            else
            {
                // Setting retryFlag lets the next "Request.Reconnect" broadcast re-run this
                // request.
                this.isConnecting = false;
                this.retryFlag = true;
                if (this.displayBackToTopButtonWhenDisconnect || this.displayCancleButtonWhenDisconnect)
                {
                    this.DisplayReconnectAndTopWindow();
                }
                else
                {
                    this.DisplayReconnectWindow();
                }
                string logStr = string.Format("=== WWW Error ===\nURL:{0}", this.mUrl);
                if (this.www != null)
                {
                    logStr += "\nError:" + this.www.error;
                }
                Debug.LogWarning(logStr);
            }
            return false;
        }

        return true;
    }


    private bool isResponsedDataSucceed(ResponseData responsedData)
    {
        if (responsedData == null)
        {
            Debug.Log(string.Format("Response Error!! ErrorCode={0}; Json={1}", responsedData.error, responsedData.wwwText));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Two-button variant: the confirm button broadcasts a reconnect, and the cancel button either
    /// returns to the opening scene or just closes, depending on
    /// displayBackToTopButtonWhenDisconnect.
    /// </summary>
    private void DisplayReconnectAndTopWindow()
    {
        if (displayReconnectMessage)
        {
            return;
        }
        displayReconnectMessage = true;
        // Hides the connecting dialog so the error box is not covered.
        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
        
        MessageBox.Confirm box = new MessageBox.Confirm();
        box.titleLabel = string.Empty;
        box.contentLabel = Localization.instance.Get("Sc_loading_msg_network_error");
        box.confirmButtonLabel = Localization.instance.Get("common_retry");
        box.OnConfirmButtonClicked = delegate ()
        {
            // Goes to every request listening for reconnect, so all requests waiting on a retry
            // are sent again together.
            MessageManager.Instance.SendToListeners(new Message("Request.Reconnect", string.Empty));
            displayReconnectMessage = false;
        };
        // Shows the connecting dialog again once the button animation ends, matching the request
        // that has just been restarted.
        box.OnConfirmButtonTweenFinished = delegate ()
        {
            if(!this.runInBackground)
            {
                Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
            }
        };
        if(this.displayBackToTopButtonWhenDisconnect)
        {
            box.cancelButtonLabel = "common_to_touch_screen".Localize();
            box.OnCancelButtonClicked = delegate()
            {
                displayReconnectMessage = false;
                ClearToLoadLevel.NextLevel("sc_opening_screen");
            };
        }
        else
        {
            box.cancelButtonLabel = "Sc_quest_story_ST_button_cancel".Localize();
            // Closing this way leaves retryFlag set, so a later reconnect broadcast from another
            // dialog still re-runs this request.
            box.OnCancelButtonClicked = delegate ()
            {
                displayReconnectMessage = false;
            };
        }
        box.Display();
    }

    /// <summary>
    /// Retry-only variant of the dialog above, used when neither alternative button is enabled.
    /// </summary>
    private void DisplayReconnectWindow()
    {
        if (displayReconnectMessage)
        {
            return;
        }
        displayReconnectMessage = true;
        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));

        MessageBox.OneClick window = new MessageBox.OneClick();
        window.titleLabel = string.Empty;
        window.contentLabel = Localization.instance.Get("Sc_loading_msg_network_error");
        window.confirmButtonLabel = Localization.instance.Get("common_retry");
        window.OnConfirmButtonClicked = delegate ()
        {
            MessageManager.Instance.SendToListeners(new Message("Request.Reconnect", string.Empty));
            displayReconnectMessage = false;
        };
        window.OnConfirmButtonTweenFinished = delegate()
        {
            if(!this.runInBackground)
            {
                Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
            }
        };

        window.Display();
    }

    /// <summary>
    /// Builds the localization key "msg_" plus the error code, for example "x" becomes "msg_x", and
    /// shows the localized text or, when there is none, the key itself; a missing error code shows
    /// nothing.
    /// </summary>
    protected virtual void showErrorNotice(ResponseData responseData)
    {
        if (string.IsNullOrEmpty(responseData.error_code))
        {
            return;
        }
        string tmpErrorCode = "msg_" + responseData.error_code;
        string tmpContent = tmpErrorCode;
        if (Localization.instance != null && !string.IsNullOrEmpty(Localization.instance.Get(tmpErrorCode)))
        {
            tmpContent = Localization.instance.Get(tmpErrorCode);
        }
        MessageBox.OneClick notice = new MessageBox.OneClick();
        notice.OnConfirmButtonClicked = delegate()
        {
            Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
        };
        notice.contentLabel = tmpContent;
        notice.confirmButtonLabel = Localization.instance.Get("common_yes");
        notice.Display();
    }

}
namespace Velnelix.ServerAccess
{
    /// <summary>
    /// Starts a PvP battle for a chosen party slot and stores the parsed battle data.
    /// </summary>
    public class APIBattlePvp : BaseRequest
    {
        public class MessagePack
        {
            public Int32 party_slot;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // Lets other components start the battle by sending a "BattlePvp.PvpPartySelect"
            // message whose object is a MessagePack.
            Messenger.RegisterListener(new Listener("BattlePvp.PvpPartySelect", gameObject, "pvpStart"));
        }

        public void pvpStart(ObjectMessage objMsg)
        {
            // Calls sendRequest directly, skipping the login check and the attempt-counter reset
            // done by request.
            StartCoroutine(sendRequest(((MessagePack)objMsg.obj).party_slot));
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            WWWForm form = new WWWForm();
            // Parses the argument's string form, so a boxed int and a numeric string both work;
            // anything else throws FormatException.
            Int32 party_slot = Int32.Parse(args[0].ToString());
            form.AddField("party_slot", party_slot);

            initRequest(Settings.URL.BATTLE_PVP, form);
            yield return StartCoroutine(wwwRequest());
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            if (responseData.json.Contains("\"point\":null"))
            {
                // Rewrites only this exact spacing of a null point so that field deserializes as
                // 0.
                responseData.json = responseData.json.Replace("\"point\":null", "\"point\":0");
            }
            CommData.BattlePVP = JsonConvert.DeserializeObject<DataBattlePvp>(responseData.json);
        }

        protected override void wwwFailedCallBack(ResponseData responseData)
        {
            base.wwwFailedCallBack(responseData);
            Debug.Log(string.Format("{0}. FAILED!", this.GetType().ToString()));
        }
    }
}
namespace Velnelix.ServerAccess
{
    using Velnelix.ServerResponse;
    using Velnelix.Settings;
    using System;
    using System.Collections;
    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    /// <summary>
    /// Downloads the supporter list, drops recently used friends, then fetches unit details for
    /// every supporter and caches them by member id.
    /// </summary>
    public class APISupporters : BaseRequest, IDownloadQueue
    {
        public DataSupporters dataSupporters;

        public ShowUnit apiShowUnit;

        protected override void OnAwake()
        {
            base.OnAwake();
            // Completion is announced by sendRequest after the unit details are fetched, not by
            // the base class.
            manualDownloadedFlag = true;
        }

        public IEnumerator StartDownload()
        {
            yield return StartCoroutine(this.request(null));
            yield break;
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            initRequest(URL.getSUPPORTERS(), null, 40f);
            yield return StartCoroutine(this.wwwRequest());
            // dataSupporters is set only by a successful succeedCallBack, so the detail fetch
            // needs at least one earlier success.
            if (this.dataSupporters != null)
            {
                yield return StartCoroutine(this.FetchSupporterDetail());
            }
            // Sent whether or not the request succeeded, so the download queue always advances.
            Messenger.SendToListeners(new Message("DownloadManager.Downloaded", string.Empty));
            yield break;
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            this.dataSupporters = JsonConvert.DeserializeObject<DataSupporters>(responseData.json);
            this.IgnoreFriendByTimeSpan();
            this.dataSupporters.save();
        }

        /// <summary>
        /// Removes friends whose stored time is under one hour ago; for example, one stored 30
        /// minutes ago gives TotalHours 0.5 and is dropped. It iterates the original array and
        /// removes from a copy, which then replaces friends.
        /// </summary>
        private void IgnoreFriendByTimeSpan()
        {
            List<DataSupporters.Supporter> filteredFriend = dataSupporters.item.friends.ToList();
            foreach ( DataSupporters.Supporter friend in dataSupporters.item.friends )
            {
                if ( DataFriendSupporterTime.Data.ContainsKey(friend.member_id) &&
                     ( DateTime.Now - DataFriendSupporterTime.Data[friend.member_id]).TotalHours < 1 )
                {
                    filteredFriend.Remove(friend);
                    dataSupporters.item.allSupporters.Remove(friend);
                }
            }

            dataSupporters.item.friends = filteredFriend.ToArray();
        }

        /// <summary>
        /// Rebuilt on each detail fetch; maps member id to a unit item filled with that supporter's
        /// fields.
        /// </summary>
        public static Dictionary<string, DataUnitList.DataUnitItem> CachedSupporterData;

        private IEnumerator FetchSupporterDetail()
        {
            CachedSupporterData = new Dictionary<string, DataUnitList.DataUnitItem>();
            // allSupporters gets all friends and every player except the logged-in member.
            for (int index = 0; index < dataSupporters.item.friends.Length; index++)
            {
                dataSupporters.item.allSupporters.Add(dataSupporters.item.friends[index]);
            }
            for (int index = 0; index < dataSupporters.item.players.Length; index++)
            {
                if (CommData.MemberMe.item.member_id == long.Parse(dataSupporters.item.players[index].member_id))
                {
                    continue;
                }
                dataSupporters.item.allSupporters.Add(dataSupporters.item.players[index]);
            }
            List<DataSupporters.Supporter> tmp_crew = new List<DataSupporters.Supporter>();
            // unitIDs lists all friends then all players, the logged-in member included, in the
            // same order as tmp_crew.
            int total_count = dataSupporters.item.friends.Length + dataSupporters.item.players.Length;
            System.Object[] unitIDs = new System.Object[total_count];
            int supporterCount = 0;
            foreach (DataSupporters.Supporter c in dataSupporters.item.friends)
            {
                unitIDs[supporterCount] = c.unit_id;
                supporterCount++;
                tmp_crew.Add(c);
            }
            foreach (DataSupporters.Supporter c in dataSupporters.item.players)
            {
                unitIDs[supporterCount] = c.unit_id;
                supporterCount++;
                tmp_crew.Add(c);
            }
            if (unitIDs.Length > 0)
            {
                // The unit request borrows this request's background mode and gets its own
                // restored afterwards; manualDownloadedFlag stays true, so it never marks itself
                // downloaded and can be asked again.
                bool recordState = apiShowUnit.runInBackground;
                apiShowUnit.runInBackground = this.runInBackground;
                apiShowUnit.manualDownloadedFlag = true;
                yield return StartCoroutine(apiShowUnit.request(unitIDs));
                apiShowUnit.runInBackground = recordState;
            }
            FieldInfo[] supporterFields = typeof(DataSupporters.Supporter).GetFields();
            int showUnitIndex = 0;
            // Pairs the n-th returned unit item with the n-th entry of tmp_crew and copies every
            // public field whose name both types share.
            foreach (DataUnitList.DataUnitItem item in this.apiShowUnit.unitList.items)
            {
                foreach (FieldInfo field in supporterFields)
                {
                    FieldInfo dataUnitItemField = item.GetType().GetField(field.Name);
                    if (dataUnitItemField == null)
                    {
                        continue;
                    }
                    dataUnitItemField.SetValue(item, field.GetValue(tmp_crew[showUnitIndex]));
                }
                // The first item seen for a member id is kept; later duplicates are skipped
                // instead of throwing on Add.
                if (!APISupporters.CachedSupporterData.ContainsKey(tmp_crew[showUnitIndex].member_id.ToString()))
                {
                    APISupporters.CachedSupporterData.Add(tmp_crew[showUnitIndex].member_id.ToString(), item);
                }
                showUnitIndex++;
            }
            yield break;
        }
    }
}
namespace Velnelix.ServerAccess
{
    using System;
    using System.Collections;
    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>
    /// Downloads the collection unit list, initializes it and saves it locally.
    /// </summary>
    public class CollectionUnitList : BaseRequest, IDownloadQueue
    {
        public IEnumerator StartDownload()
        {
            yield return StartCoroutine(request(null));
            yield break;
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            initRequest(Settings.URL.COLLECTION_UNITS, null);
            yield return StartCoroutine(wwwRequest());
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            DataCollectionUnitList result = JsonConvert.DeserializeObject<DataCollectionUnitList>(responseData.json);
            result.Init();
            result.save();
        }
    }
}
namespace Velnelix.ServerAccess
{
    /// <summary>
    /// Posts a unit-combine request with a base unit and its material units, then parses the result
    /// or shows the raw JSON in a notice when parsing fails.
    /// </summary>
    public class Combine : BaseRequest
    {
        private bool _success;
        public bool success
        {
            get
            {
                return this._success;
            }
            private set
            {
                this._success = value;
            }
        }
        public ResponseData responseData;
        [HideInInspector]
        public DataCombineResult dataItem;

        protected override IEnumerator sendRequest(params object[] args)
        {
            success = false;

            // Arguments must be a boxed int and a List of DataUnitItem in that order; other types
            // throw InvalidCastException.
            int memberUnitId = (int)args[0];
            List<DataUnitList.DataUnitItem> combineUnits = (List<DataUnitList.DataUnitItem>)args[1];

            WWWForm param = new WWWForm();
            param.AddField("member_unit_id", memberUnitId);
            Debug.Log("member_unit_id=" + memberUnitId);
            foreach (DataUnitList.DataUnitItem item in combineUnits)
            {
                // The same field name is added once per material unit, so the form carries one
                // value per material.
                param.AddField("sozai_member_unit_id", item.member_unit_id);
                Debug.Log("sozai_member_unit_id=" + item.member_unit_id);
            }

            initRequest(URL.getUNIT_COMBINE(), param, 40f);
            yield return StartCoroutine(wwwRequest());
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            // Set before parsing, so success stays true even when the JSON parse below fails and
            // the error notice is shown.
            this.success = true;
            Debug.Log("Combine. json=" + responseData.json);

            try
            {
                this.dataItem = JsonConvert.DeserializeObject<DataCombineResult>(responseData.json);
            }
            catch
            {
                WindowObject obj = new WindowObject();
                obj.title = "JSON Phase Error";
                obj.content = responseData.json;
                Messenger.SendToListeners(new ObjectMessage("Window.NoticeOK", obj));
                Messenger.SendToListeners(new Message("MessageBox.DisplayNotice", "true"));
            }
        }

        protected override void wwwFailedCallBack(ResponseData responseData)
        {
            UITools.displayNoticeWindow(Localization.instance.Get("combine_failed"));
        }
    }
}

/// <summary>
/// Shape of the combine response JSON: a root item holding the updated unit, consumed material ids,
/// costs and level-up counts.
/// </summary>
public class DataCombineResult
{
        public DataResult item;

        public class DataResult
        {
            public DataUnitList.DataUnitItem unit;
            public List<string> sozai_member_unit_id;
            public int require_money;
            public int unit_exp;
            public int money;
            public string skill_exp;
            public int unit_level_up_count;
            public int skill_level_up_count;
        }
}
namespace Velnelix.ServerAccess
{
    using System;
    using System.Collections;
    using UnityEngine;
    using Velnelix.Settings;
    /// <summary>
    /// Downloads the equipment list only when the local copy's version is out of date.
    /// </summary>
    public class EquipmentList : BaseRequest, IDownloadQueue
    {
        public IEnumerator StartDownload()
        {
            yield return StartCoroutine(request(null));
            yield break;
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            // When current, it marks itself downloaded and notifies the download manager itself,
            // since no response will arrive to do it.
            if(DataVersionManager.IsUpToDate("equipment_list"))
            {
                this.isDataDawnloaded = true;
                Messenger.SendToListeners(new Message("DownloadManager.Downloaded", string.Empty));
                yield break;
            }

            initRequest(URL.getEQUIPMENT_LIST(), null, 40f);
            yield return StartCoroutine(wwwRequest());
        }

        protected override void succeedCallBack(ResponseData responsedData)
        {
            Debug.Log(responsedData.json);
            // The response is converted before saving, so storage holds the converted form, not
            // the server's.
            responsedData.json = DataEquipmentList.serverJsonToParsableJson(responsedData.json);
            responsedData.save(LocalStorage<DataEquipmentList>.StorageKey);

            // The version is recorded only after the data has been saved.
            DataVersionManager.UpdateVersion("equipment_list");
        }


    }
}
/// <summary>
/// Sells one equipment item by id and calls OnSuccessed when the server accepts.
/// </summary>
public class EquipmentSell : BaseRequest
{
    public System.Action OnSuccessed;

    protected override IEnumerator sendRequest(params object[] args)
    {
        string member_equipment_id = args[0].ToString();
        WWWForm wwwParams = new WWWForm();
        wwwParams.AddField("member_equipment_id", member_equipment_id);
        initRequest(Velnelix.Settings.URL.getEQUIPMENT_SELL(), wwwParams);
        yield return StartCoroutine(wwwRequest());
    }

    protected override void succeedCallBack(ResponseData responseData)
    {
        if(this.OnSuccessed != null)
        {
            this.OnSuccessed();
        }
    }
}
/// <summary>
/// Buys equipment from the player's own shop or a friend's shop and saves the result locally.
/// </summary>
public class MyEqptStoreBuy : BaseRequest
{
    public bool success { get; set; }
    /// <summary>
    /// Positions of the arguments sendRequest expects; FriendID is read only when the profile shown
    /// is not the player's own.
    /// </summary>
    public enum EnumParamType
    {
        EqptType,
        EqptCode,
        FriendID,
        Max
    }
    public System.Action OnSuccessCompleted;

    protected override IEnumerator sendRequest(params object[] args)
    {
        this.success = false;
        string eqptType = (string)args[(int)EnumParamType.EqptType];
        string eqptCode = (string)args[(int)EnumParamType.EqptCode];
        string url = string.Empty;
        if(ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Self)
        {
            // The URL template takes the type and code as format arguments; the friend template
            // takes the friend id as a third.
            url = string.Format(Velnelix.Settings.URL.getMY_SHOP_EQUIPMENT_BUY(), eqptType, eqptCode);
        }
        else
        {
            string friendID = (string)args[(int)EnumParamType.FriendID];
            url = string.Format(Velnelix.Settings.URL.getFriend_SHOP_EQUIPMENT_BUY(), eqptType, eqptCode, friendID);
        }
        // No form is passed; when a token is present GetWWW still posts a one-field form.
        initRequest(url, null);
        yield return StartCoroutine(wwwRequest());
    }

    protected override void succeedCallBack(ResponseData responseData)
    {
        this.success = true;
        responseData.save(LocalStorage<DataEqptWeaponBuy>.StorageKey);

        if(this.OnSuccessCompleted != null)
        {
            this.OnSuccessCompleted();
        }
    }

    protected override void wwwFailedCallBack(ResponseData responseData)
    {
        base.wwwFailedCallBack(responseData);

        MessageBox.Notice window = new MessageBox.Notice();
        window.contentLabel = Localization.instance.Get("equipshop_fail_message");
        // The failure notice closes itself after duringTime of 1.
        window.duringTime = 1f;
        window.Display();
    }
}
namespace Velnelix.ServerAccess
{
    /// <summary>
    /// Starts an event quest mission from the parameters held by the base class and posts them to
    /// the event quest start URL.
    /// </summary>
    public class APIEventMissionStart : APIMissionStart
    {
        protected override void OnAwake()
        {
            base.OnAwake();
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            // A failure here offers a cancel button instead of a return to the opening scene.
            this.displayBackToTopButtonWhenDisconnect = false;
            this.displayCancleButtonWhenDisconnect = true;
            // Shows the connecting dialog even when runInBackground is set.
            Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
            APIMissionStart.SendParameter parameterObj = new APIMissionStart.SendParameter();
            parameterObj.party_slot = this.paramMissionStart.party_slot;
            // The supporter's unit id is stored as a string and parsed here; a non-numeric value
            // throws FormatException.
            parameterObj.supporter_unit_id = int.Parse(this.paramMissionStart.supporter.member_unit_id);
            parameterObj.event_quest_id = this.paramMissionStart.event_quest_id;
            parameterObj.story_id = this.paramMissionStart.story_id;
            parameterObj.stage_id = this.paramMissionStart.stage_id;
            parameterObj.area_id = this.paramMissionStart.area_id;
            parameterObj.mission_id = this.paramMissionStart.mission_id;
            WWWForm parameters = ParameterTool.ConvertToWWWForm(parameterObj);
            this.initRequest(URL.EVENT_QUEST_START, parameters);
            yield return this.StartCoroutine(this.wwwRequest());
            yield break;
        }
    }
}
namespace Velnelix.ServerAccess
{
    using Velnelix.ServerResponse;
    using System;
    using System.Collections;
    using UnityEngine;
    using Velnelix.Settings;

    /// <summary>
    /// Fetches event quest stages and saves the raw response under that type's storage key.
    /// </summary>
    public class APIEventQuestStages : BaseRequest
    {
        protected override IEnumerator sendRequest(params object[] args)
        {
            initRequest(URL.EVENT_QUEST_STAGES, null);
            yield return StartCoroutine(wwwRequest());

            yield break;
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            Debug.Log(responseData.json);
            responseData.save(LocalStorage<Velnelix.ServerResponse.DataEventQuestStages>.StorageKey);
        }
    }
}
namespace Velnelix.ServerAccess
{
    /// <summary>
    /// Evolves one member unit and keeps the parsed result, or the server error code on failure.
    /// </summary>
    public class Evolution : BaseRequest
    {
        public bool succeed;
        public string error_code = string.Empty;
        [HideInInspector]
        public DataEvolutionResponse dataItem;

        protected override IEnumerator sendRequest(params object[] args)
        {
            this.resetSuccess();
            string memeberUnitId = (string)args[0];

            WWWForm param = new WWWForm();
            param.AddField("member_unit_id", memeberUnitId);
            Debug.Log("member_unit_id=" + memeberUnitId);

            initRequest(URL.getUNIT_EVOLUTION(), param, 40f);
            yield return StartCoroutine(wwwRequest());
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            this.succeed = true;
            Debug.Log(string.Format("Evolution. json={0}", responseData.json));
            // Removing this exact null entry leaves require_money out of the JSON, so the int
            // field keeps its default 0.
            responseData.json = responseData.json.Replace("\"require_money\": null,", string.Empty);
            this.dataItem = JsonConvert.DeserializeObject<DataEvolutionResponse>(responseData.json);
            Debug.Log(string.Format("Evolution. obj={0}", JsonTools.objToJson(this.dataItem)));
        }

        protected override void wwwFailedCallBack(ResponseData responseData)
        {
            // Lets callers read why the evolution failed after the request ends; resetSuccess
            // clears it before each send.
            this.error_code = responseData.error_code;
        }

        protected virtual void resetSuccess()
        {
            this.succeed = false;
            this.error_code = string.Empty;
        }
    }
}
namespace Velnelix.ServerAccess
{
    using UnityEngine;
    using System.Collections;
    using Velnelix.Settings;
    /// <summary>
    /// Root of the evolution response JSON: the evolved unit plus the money required and remaining.
    /// </summary>
    public class DataEvolutionResponse
    {
        public DataEvolutionResRoot item;
    }
    public class DataEvolutionResRoot
    {
        public DataUnitList.DataUnitItem unit;
        public int require_money;
        public int money;
    }
}

/// <summary>
/// Accepts a friend request by member id; instances made by CreateRequest send themselves on Start,
/// update the local waiting list and destroy their GameObject when done.
/// </summary>
public class FriendAccept : BaseRequest
{
    private enum EnumParams
    {
        friend_id,
    }

    private bool _success;

    public bool ifDeleteInSucceed;
    public string member_ID;

    public delegate void SucceedDelegate();
    public FriendAccept.SucceedDelegate overFunction;


    /// <summary>
    /// Creates a throwaway GameObject with this component; Unity calls Start on a later frame,
    /// which sends the request.
    /// </summary>
    public static void CreateRequest(string member_ID_, FriendAccept.SucceedDelegate overMethod_)
    {
        GameObject tmp = new GameObject();
        FriendAccept tmpRequest = tmp.AddComponent<FriendAccept>();
        tmpRequest.member_ID = member_ID_;
        tmpRequest.ifDeleteInSucceed = true;
        tmpRequest.overFunction = overMethod_;
    }

    public bool success
    {
        get
        {
            return _success;
        }
        private set
        {
            _success = value;
        }
    }

    public void Start()
    {
        // Components not made by CreateRequest wait for an explicit request call instead.
        if (!ifDeleteInSucceed)
        {
            return;
        }
        // Calls sendRequest directly, skipping request's login check and attempt-counter reset.
        StartCoroutine(this.sendRequest(member_ID));
    }

    protected override IEnumerator sendRequest(params object[] args)
    {
        success = false;

        WWWForm wwwParams = new WWWForm();
        // The field name comes from the enum member's name, "friend_id".
        wwwParams.AddField(EnumParams.friend_id.ToString(), args[0].ToString());

        initRequest(Velnelix.Settings.URL.getFRIEND_ACCEPT(), wwwParams);
        yield return StartCoroutine(wwwRequest());
    }

    protected override void succeedCallBack(ResponseData responseData)
    {
        success = true;
        Debug.Log(string.Format("{0}. JsonString={1}.", this.GetType().Name, responseData.json));

        if (!ifDeleteInSucceed)
        {
            return;
        }

        if (overFunction != null)
        {
            overFunction();
        }

        // Refreshes the friend list, then removes the first waiting entry for this member and
        // saves the list.
        Velnelix.ServerAccess.FriendList.CreateRequest();
        DataFriendWaitingPersons dataSource = CommData.FriendWaitingList;
        DataFriendWaitingPersons.FriendWaitingPersonData dataItem;
        for (int i = 0; i < dataSource.items.Count; i++)
        {
            dataItem = dataSource.items[i];
            if (dataItem.member_id == member_ID)
            {
                dataSource.items.RemoveAt(i);
                dataSource.save();
                break;
            }
        }

        // Decremented even when no waiting entry matched.
        FriendController.FriendWaitCount--;

        // Deleting the cached supporters makes the next supporter fetch reflect the new friend.
        PlayerPrefs.DeleteKey(LocalStorage<DataSupporters>.StorageKey);

        // Destroy is deferred to the end of the frame, so the rest of executeRequest still runs on
        // this component.
        Destroy(gameObject);
    }

    protected override void wwwFailedCallBack(ResponseData responseData)
    {
        // An already-friend or already-asking error is treated as harmless and shows no notice.
        if (responseData.error_code != "already_friend" && responseData.error_code != "already_asking")
        {
            showErrorNotice(responseData);
        }
        else
        {
            //Do nothing
        }

        if (!ifDeleteInSucceed)
        {
            return;
        }

        Destroy(gameObject);
    }


}
