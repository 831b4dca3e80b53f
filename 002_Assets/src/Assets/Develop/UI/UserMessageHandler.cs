/*
 * Routes messages between users through the messenger. SendUserMessage packs an id, a key and two
 * arbitrary values into a private container and broadcasts it as "User.UserMessage". Each handler
 * registers in OnAwake and unregisters in OnDestroy; on receipt it unwraps the container and calls
 * the overridable MsgProc when the id is null or equals its m_id.
 */
using UnityEngine;

/// <summary>
/// ユーザーからユーザーへのメッセージをハンドリングするハンドラ
/// </summary>
public class UserMessageHandler : MessageBehaviour {
    /// <summary>
    /// Set in the inspector; a message with a null id reaches every handler whatever this holds.
    /// </summary>
    [SerializeField] private string m_id;

    override protected void OnAwake() {
        Messenger.RegisterListener(new Listener("User.UserMessage", gameObject, "OnUserMessageReceived"));
    }

    private void OnDestroy() {
        Messenger.RemoveListener("User.UserMessage", gameObject);
    }

    private void OnUserMessageReceived(ObjectMessage msg) {
        if (msg == null) {
            return;
        }

        // The container type is private to this class, so only payloads built by SendUserMessage
        // pass this cast.
        var container = msg.obj as UserMessageContainer;
        if (container == null) {
            return;
        }

        // 受領者がnullまたは自分と同じ場合にのみメッセージ受け取る
        if (container.id == null || container.id == m_id) {
            MsgProc(container.id, container.message, container.param1, container.param2);
        }
    }

    /// <summary>
    /// メッセージ受領時に起動される前提のメソッド
    /// 各アプリケーションにおいて使用する場合はこのメソッドをオーバーライドしてください
    /// </summary>
    virtual protected void MsgProc(string id, string message, object param1, object param2) {
        Debug.Log("@@@@ UserMessageHandler.MsgProc()");
    }

    /// <summary>
    /// メッセージを送信する
    /// </summary>
    /// <param name="id">送信者のクラス名</param>
    /// <param name="message">送信するメッセージのキー</param>
    /// <param name="param1">送信する任意のデータ</param>
    /// <param name="param2">送信する任意のデータ</param>
    public static void SendUserMessage(string id, string message, object param1, object param2) {
        var container = new UserMessageContainer();
        container.id = id;
        container.message = message;
        container.param1 = param1;
        container.param2 = param2;

        // With no MessageManager instance the message is dropped without notice.
        if (MessageManager.Instance != null) {
            MessageManager.Instance.SendToListeners(new ObjectMessage("User.UserMessage", container));
        }
    }

    private class UserMessageContainer {
        public string id;
        public string message;
        public object param1;
        public object param2;
    }
}
