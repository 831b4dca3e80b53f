/*
 * Drives Unibiller store purchases and uploads their receipts to the server. OnEnable hooks the
 * billing events and initializes the biller once per process. The state field gates PurchaseItem
 * so only one purchase runs at a time, and the completion, cancel and failure paths return it to
 * Waiting. Receipts are appended to a JSON list in PlayerPrefs and removed only after the server
 * accepts them, so failed uploads stay queued for a later send. UploadReceipt stores
 * PurchaseMessage objects while the Android path stores plain strings, both under the same key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using Newtonsoft.Json;
using Velnelix.ServerAccess;

public class PurchaseController : MessageBehaviour {
  public static bool hasUploadFailedReceipt = false;
  /// <summary>
  /// Static, so a later instance skips Initialise and goes straight to Waiting.
  /// </summary>
  public static bool isInitialized = false;
  /// <summary>
  /// Key built from the type name plus a suffix, shared by every read and write of the unsent
  /// receipt list.
  /// </summary>
  private static string UnsendPurchaseMessageListKey = typeof(PurchaseController) + ".UnsendPurchaseMessageList";

  public enum State {
    /// <summary>
    /// Default until OnBillerReady reports success or a critical error; PurchaseItem ignores calls
    /// in this state.
    /// </summary>
    Pending,
    Waiting,
    Billing,
    FailedInitialize,
    UploadReceipt,
  }

  public State state;
  public APIPurchase api;
  public APIPurchaseAndroid androidAPI;
  public APIPurchaseUnity unityAPI;
  public GameObject noticeWindowPrefab;

  /// <summary>
  /// Read-modify-write of the whole stored list; duplicates are kept.
  /// </summary>
  private static void AddUnsendPurchaseMessage(APIPurchase.PurchaseMessage message) {
    string tmp = PlayerPrefs.GetString(UnsendPurchaseMessageListKey);
    var messages = string.IsNullOrEmpty(tmp)
      ? new List<APIPurchase.PurchaseMessage> ()
        : JsonConvert.DeserializeObject<List<APIPurchase.PurchaseMessage>>(tmp);
    messages.Add(message);

    string json = JsonConvert.SerializeObject (messages, Formatting.Indented);
    PlayerPrefs.SetString(UnsendPurchaseMessageListKey, json);
  }

  private static void AddUnsendPurchaseMessageForAndroid(string receipt) {
    Debug.Log("AddUnsendPurchaseMessageForAndroid" + receipt);
    string tmp = PlayerPrefs.GetString(UnsendPurchaseMessageListKey);
    var messages = string.IsNullOrEmpty(tmp)
      ? new List<string> ()
        : JsonConvert.DeserializeObject<List<string>>(tmp);
    messages.Add(receipt);

    string json = JsonConvert.SerializeObject (messages, Formatting.Indented);
    PlayerPrefs.SetString(UnsendPurchaseMessageListKey, json);
  }

  private static void RemoveUnsendPurchaseMessage(APIPurchase.PurchaseMessage message) {
    string tmp = PlayerPrefs.GetString(UnsendPurchaseMessageListKey);
    if (string.IsNullOrEmpty(tmp)) {
      return;
    }
    var messages = JsonConvert.DeserializeObject<List<APIPurchase.PurchaseMessage>>(tmp);
    if (0 == messages.Count) {
      return;
    }
    // Entries are deserialized copies, so matching is by transaction code and receipt together
    // rather than by reference.
    messages.RemoveAll(m => m.transaction_code == message.transaction_code && m.receipt == message.receipt);

    string json = JsonConvert.SerializeObject(messages, Formatting.Indented);
    PlayerPrefs.SetString(UnsendPurchaseMessageListKey, json);
  }

  private static int UnsendPurchaseMessageCount {
    get {
      string tmp = PlayerPrefs.GetString(UnsendPurchaseMessageListKey);
      var messages = string.IsNullOrEmpty(tmp)
        ? new List<string> ()
          : JsonConvert.DeserializeObject<List<string>>(tmp);
      return messages.Count;
    }
  }

  /// <summary>
  /// 購入に関するギミックの設定
  /// ※課金ボタンを押す事で、徐々にUnibillの購入フローが始まって行く
  /// </summary>
  void OnEnable() {
    Unibiller.onBillerReady += this.OnBillerReady;
    Unibiller.onPurchaseCancelled += this.OnPurchaseCancelled;
    Unibiller.onPurchaseComplete += this.OnPurchaseComplete;
    Unibiller.onPurchaseFailed += this.OnPurchaseFailed;

    // Only the first enable in a process shows the connecting dialog and starts initialization;
    // OnBillerReady hides the dialog again.
    if (!isInitialized) {
      Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
      Unibiller.Initialise();
    } else {
      state = State.Waiting;
    }
  }

  void OnDisable() {
    Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
    // Removing the same handlers added in OnEnable keeps a re-enabled instance from receiving each
    // event twice.
    Unibiller.onBillerReady -= OnBillerReady;
    Unibiller.onPurchaseCancelled -= OnPurchaseCancelled;
    Unibiller.onPurchaseComplete -= OnPurchaseComplete;
    Unibiller.onPurchaseFailed -= OnPurchaseFailed;
  }

  public IEnumerator Initialize() {
    if (null == Resources.Load("unibillInventory.json")) {
      Debug.LogError("You must define your purchasable inventory within the inventory editor!");
      yield break;
    }
  }

  public void PurchaseItem(PurchasableItem item) {
    // Moving to Billing makes repeated taps ignored until a purchase callback or an upload puts
    // the state back to Waiting.
    if (state != State.Waiting) {
      return;
    }
    state = State.Billing;
    Unibiller.initiatePurchase(item);
  }
  public IEnumerator UploadReceipt(PurchasableItem item) {
    string key = "velnelix_playerprefs_key_parchase_data";
    string data = PlayerPrefs.GetString(key);
    if (string.IsNullOrEmpty(data)) {
      Debug.LogError("=============================================================\nError! Fail Purchase Product Id >> " + item.Id);
      yield break;
    }
    // The stored purchase data is JSON whose transaction-id becomes the transaction code for every
    // receipt of this item.
    Dictionary<string, object> response = (Dictionary<string, object>)Unibill.Impl.MiniJSON.jsonDecode(data);
    var msg = new APIPurchase.PurchaseMessage();
    msg.transaction_code = response["transaction-id"].ToString();
    msg.receipt = null;

    string[] receipts = Unibiller.GetAllPurchaseReceipts(item);

    for (int i = 0; i < receipts.Length; i++) {
      msg.receipt = StringTools.strToStr64USAscii(receipts[i]);
      // The same message object is reused, which works because each add serializes it immediately;
      // three receipts give three entries sharing one transaction code.
      AddUnsendPurchaseMessage(msg);
    }

    yield return StartCoroutine("SendPurchaseMessages");

    // Deletion follows the send coroutine whatever its outcome; the queued list keeps anything the
    // server did not accept.
    PlayerPrefs.DeleteKey("velnelix_playerprefs_key_parchase_data");
    state = State.Waiting;
  }

  public IEnumerator UploadReceiptForAndroid(PurchasableItem item) {
    string[] receipts = Unibiller.GetAllPurchaseReceipts(item);
    foreach (string receipt in receipts) {
      AddUnsendPurchaseMessageForAndroid(receipt);
    }

    // Receipts are queued as plain strings and sent, and the state returns to Waiting only after
    // the send ends.
    yield return StartCoroutine("SendPurchaseMessagesForAndroid");

    PlayerPrefs.DeleteKey("velnelix_playerprefs_key_parchase_data");
    state = State.Waiting;

    float itemPrice = 0.0f;
    // A price string that is not a plain number is reduced to digits and dots; for example,
    // "$4.99" becomes "4.99" and parses as 4.99.
    if (!float.TryParse(item.localizedPriceString, out itemPrice)) {
      string priceString = string.Empty;
      for (int i = 0; i < item.localizedPriceString.Length; ++i) {
        var c = item.localizedPriceString[i];
        if ((c >= '0' && c <= '9') || c == '.') {
          priceString += c;
        }
      }
      itemPrice = float.Parse(priceString);
    }
  }

  public IEnumerator UploadReceiptForUnityEditor(PurchasableItem item) {
    // Passes the item's Google Play local id as the single argument that the string form of
    // StartCoroutine allows.
    yield return StartCoroutine("SendPurchaseMessagesForUnityEditor", item.LocalIds[Unibill.Impl.BillingPlatform.GooglePlay]);

    state = State.Waiting;
  }

  public IEnumerator SendPurchaseMessages() {
    int count = 0;
    string key = "velnelix_playerprefs_key_parchase_data";
    // Raw purchase data, when present, is sent before the queued list; a present but empty value
    // ends the coroutine without sending the queue.
    if (PlayerPrefs.HasKey(key)) {
      string data = PlayerPrefs.GetString(key);
      if (string.IsNullOrEmpty(data)) {
        Debug.LogError("=============================================================\nError! Fail Purchase Product Id >> ");
        yield break;
      }
      yield return StartCoroutine(api.request( new object[] {data}));
    }

    string tmp = PlayerPrefs.GetString(UnsendPurchaseMessageListKey);
    var messages = string.IsNullOrEmpty(tmp)
      ? new List<APIPurchase.PurchaseMessage> ()
        : JsonConvert.DeserializeObject<List<APIPurchase.PurchaseMessage>>(tmp);
    // Iterates the list loaded here, while RemoveUnsendPurchaseMessage edits a fresh copy read
    // from PlayerPrefs, so removal does not disturb the loop.
    foreach (var message in messages) {
      yield return StartCoroutine(api.request (new object[] { message }));
      if (api.isSucceed) {
        Debug.Log("IsSucceed: " + message.transaction_code);
        RemoveUnsendPurchaseMessage(message);
        ++count;
      } else {
        Debug.LogWarning("IsFailed: " + message.transaction_code);
        // The first rejected message stops the loop, leaving it and every later entry queued for
        // the next call.
        break;
      }
    }
  }

  public IEnumerator SendPurchaseMessagesForAndroid() {
    var count = 0;
    var tmp = PlayerPrefs.GetString(UnsendPurchaseMessageListKey);
    var messages = string.IsNullOrEmpty(tmp)
      ? new List<string> ()
        : JsonConvert.DeserializeObject<List<string>>(tmp);
    // Iterates a snapshot because RemoveAll edits the list inside the loop; with [A, A], a
    // successful send removes both, and the second pass finds null and skips.
    foreach (var message in messages.ToArray()) {
      var receipt = messages.Find(item => item == message);
      if (null != receipt) {
        Debug.Log("receipt: [" + ++count + "] " + receipt);

        androidAPI.encodedReceipt = receipt;
        yield return StartCoroutine(androidAPI.request());

        if (androidAPI.isSucceed) {
          Debug.Log("IsSucceed: " + receipt);
          messages.RemoveAll(item => item == receipt);
        } else {
          // Failed receipts stay in the list, and the loop moves on to the next one.
          Debug.LogWarning("IsFailed: " + receipt);
        }
      }
    }

    // The remaining list is written back only after the loop, so removals persist only when the
    // coroutine runs to its end.
    tmp = JsonConvert.SerializeObject(messages, Formatting.Indented);
    PlayerPrefs.SetString(UnsendPurchaseMessageListKey, tmp);
  }

  public IEnumerator SendPurchaseMessagesForUnityEditor(string id) {
    // The editor API component is added on first use and reused afterwards.
    if (null == unityAPI) {
      unityAPI = gameObject.AddComponent<APIPurchaseUnity>();
      unityAPI.runInBackground = true;
    }
    unityAPI.msg = id;

    yield return StartCoroutine(unityAPI.request(new object[0]));
  }

  private void OnBillerReady(UnibillState billerState) {
    Debug.Log("onBillerReady: " + billerState);

    Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
    // Both success states allow purchases; a state other than these three only hides the dialog.
    if (billerState == UnibillState.SUCCESS || billerState == UnibillState.SUCCESS_WITH_ERRORS) {
      isInitialized = true;
      state = State.Waiting;

      Messenger.SendToListeners(new Message("DiamondShop.InitializedBiller", "true"));

    } else if (billerState == UnibillState.CRITICAL_ERROR) {
      state = State.FailedInitialize;
      Messenger.SendToListeners(new Message("DiamondShop.InitializedBiller", "false"));
    }
  }

  void OnPurchaseCancelled(PurchasableItem item) {
    Debug.Log ("### OnPurchaseCancelled:" + item);
    state = State.Waiting;
    Messenger.SendToListeners(new Message("DiamondShop.PurchaseCancel", string.Empty));
  }

  void OnPurchaseComplete(PurchasableItem item) {
    Debug.Log(string.Format("### OnPurchaseComplete: [{0}] {1}", item.Id, item.name));
    Debug.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));

    // The state stays Billing until the upload coroutine finishes and sets Waiting.
    StartCoroutine("UploadReceiptForAndroid", item);
  }

  void OnPurchaseFailed(PurchasableItem item) {
    Debug.Log(string.Format("### OnPurchaseFailed:{0}", item));
    state = State.Waiting;
    Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
    Messenger.SendToListeners(new Message("DiamondShop.PurchaseFailed", string.Empty));
  }

  void OnPurchaseRefunded(PurchasableItem item) {
    Debug.Log(string.Format("OnPurchaseRefunded:{0}", item));
  }

  void OnPurchaseRestored(PurchasableItem item) {
    Debug.Log(string.Format("OnPurchaseRestored:{0}", item));

    Debug.Log(string.Format("OnPurchaseComplete: [{0}] {1}", item.Id, item.name));
    Debug.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
    string[] receipts = Unibiller.GetAllPurchaseReceipts(item);
    Debug.Log("--------------------------receipt >> "+receipts.Length + "  > " + receipts);

    // Logs each receipt raw, trimmed and converted by strToStr64; nothing is queued or sent here.
    for (int i = 0; i < receipts.Length; i++) {
      Debug.Log(receipts[i].ToString());
      Debug.Log(receipts[i].Trim());
      Debug.Log(StringTools.strToStr64(receipts[i].Trim()));
    }
    Debug.Log(string.Format("receipt json: {0}", PlayerPrefs.GetString("velnelix_playerprefs_key_parchase_data")));
  }

  public string EncodeBase64(string data){
    // Turns spaces into '+', the Base64 character that URL form decoding turns into a space, then
    // pads with '=' to a multiple of four (length 10 gets two) before Base64-decoding and reading
    // the bytes as UTF-8.
    string s = data.Trim().Replace(" ", "+");
    if(s.Length % 4 > 0){
      s = s.PadRight(s.Length + 4 - s.Length % 4, '=');
    }
    return Encoding.UTF8.GetString(Convert.FromBase64String(s));
  }
}
