/*
 * Static helpers for common UI chores: setting label text, recoloring buttons, parenting new
 * prefab instances, animating a list item out, changing local positions, setting layers, and
 * requesting message windows or notices. The label setters feed into one another. A name is looked
 * up with GameObject.Find, or a parent and child name are resolved, and the call then reaches the
 * GameObject overload that fetches the UILabel. Each step does nothing when something is null.
 * Message windows are sent as two MessageManager messages, while notices are only queued on
 * MessageBox.
 */
using UnityEngine;

/// <summary>
/// UIツールクラス
/// </summary>
public static class UITools {

    /// <summary>
    /// UI_ラベルオブジェクトのテキストを設定します
    /// </summary>
    /// <param name='labelGameObjName'>
    /// ラベルオブジェクト名
    /// </param>
    /// <param name='text'>
    /// テキスト
    /// </param>
    public static void setLabelText(string labelGameObjName, string text){
        // GameObject.Find searches only active objects; when none matches it returns null and the
        // call changes nothing.
        GameObject labelGameObj = GameObject.Find (labelGameObjName);
        setLabelText (labelGameObj, text);
    }


    /// <summary>
    /// Takes the label component directly and skips the lookup; a null label is ignored.
    /// </summary>
    public static void setLabelText(UILabel uiLabel, string text){
        if( uiLabel != null ){
            uiLabel.text = text;
        }
    }

    /// <summary>
    /// UI_Labelのテキストを設定します
    /// </summary>
    /// <param name='labelGameObj'>
    /// 設定対象のオブジェクト
    /// </param>
    /// <param name='text'>
    /// テキスト
    /// </param>
    public static void setLabelText(GameObject labelGameObj, string text){
        if( labelGameObj != null ){
            UILabel uiLabel = labelGameObj.GetComponent<UILabel>();
            if( uiLabel != null ){
                uiLabel.text = text;
            }
        }
    }

    /// <summary>
    /// 設定対象の子要素オブジェクトのテキストを設定します
    /// </summary>
    /// <param name='parentGameObj'>
    /// 親オブジェクト
    /// </param>
    /// <param name='childGameObjName'>
    /// 子オブジェクト名
    /// </param>
    /// <param name='text'>
    /// テキスト
    /// </param>
    public static void setChildLabelText(GameObject parentGameObj, string childGameObjName, string text){
        if( parentGameObj != null ){
            // FindChild matches a direct child by name, or follows a path written with '/'
            // separators; a missing child leaves everything unchanged.
            Transform childTransform = parentGameObj.transform.FindChild(childGameObjName);
            if( childTransform != null ){
                setLabelText(childTransform.gameObject, text);
            }
        }
    }

    /// <summary>
    /// ボタンの色を変更する.
    /// スプライト画像の色を上書きします.
    /// </summary>
    /// <param name="button">Button.</param>
    /// <param name="newColor">New color.</param>
    public static void changeButtonColor(UIButton button, Color newColor) {
        if (button != null) {
            // The color is stored as the button's default before UpdateColor runs, so the refresh
            // draws with the new color rather than the old default.
            button.defaultColor = newColor;
            button.UpdateColor(true, true);
        }
    }

    // <summary>
    //プレハブオブジェクトからインスタンスを生成する.
    //インスタンス生成後にparent配下へ移動させます.
    //この時、parentのtransform.scaleの値によって小さくなる等の弊害がありますが、
    //ローカルポジション、ローカルスケールを使うので、ローカルは狂わないようにしています.
    // </summary>
    // <param name="prefab">Prefab.</param>
    // <param name="parent">Parent.</param>
    public static GameObject createPrefab(GameObject prefab, Transform parent) {
        if (prefab != null) {
            GameObject inst = Object.Instantiate(prefab) as GameObject;
            // With a null parent the instance is still returned, left at the scene root with the
            // prefab's own transform values.
            if (inst != null && parent != null) {
                //ローカル座標の避難場所
                Vector3 hinan_pos = inst.transform.localPosition;
                Vector3 scale = inst.transform.localScale;
                // Setting transform.parent keeps the world transform, so Unity rewrites the local
                // values against the parent. A local scale of 1 under a parent scaled 0.5 would
                // become 2, and the two restores below undo this.
                inst.transform.parent = parent;
                inst.transform.localPosition = hinan_pos;
                inst.transform.localScale = scale;
            }

            return inst;
        }
        return null;
    }


    /// <summary>
    /// リスト項目を削除演出付きで削除する
    /// </summary>
	/// <param name="listRoot">
	/// アイテム一覧含むオブジェクト
	/// </param>
	public static void effectDeleteListItem(GameObject target, GameObject listRoot, GameObject callbackReceiver, string animFinishedMethodName){


		// Any missing argument skips the whole animation, so the finish callback never fires
		// either.
		if(target == null || listRoot == null || callbackReceiver == null){
			return;
		}

        // Becomes true once the target is reached, so only children after it in sibling order
        // slide.
        bool isAfterTarget = false;
        Vector3 beforePos = Vector3.zero;
        foreach(Transform t in listRoot.transform){
            if( t.gameObject == target ){
                isAfterTarget = true;
                // An existing TweenScale is removed first so the new one is not stacked on it;
                // Destroy takes effect at the end of the frame.
                Object.Destroy(t.GetComponent<TweenScale>());
                TweenScale ts = t.gameObject.AddComponent<TweenScale>();
                if (ts != null) {
                    ts.from = Vector3.one;
                    // The item shrinks to near-zero width and height over 0.3 seconds with z left
                    // at 1. When it ends, the tween calls animFinishedMethodName on
                    // callbackReceiver.
                    ts.to = new Vector3(0.001f, 0.001f, 1f);
                    ts.duration = 0.3f;
					ts.eventReceiver = callbackReceiver;
					ts.callWhenFinished = animFinishedMethodName;
                }
            } else {
                if( isAfterTarget ){
                    Object.Destroy(t.GetComponent<TweenPosition>());
                    TweenPosition tp = t.gameObject.AddComponent<TweenPosition>();
                    if (tp != null) {
                        // Each later item moves from its own spot to its predecessor's. With items
                        // at y 0, -100 and -200, removing the middle one slides the last from -200
                        // to -100 over 0.4 seconds.
                        tp.from = t.localPosition;
                        tp.to = beforePos;
                        tp.duration = 0.4f;
                    }
                }
            }
            // Recorded after every child, the target included, so the first follower takes the
            // target's position.
            beforePos = t.localPosition;
        }
    }

    /// <summary>
    /// Vector3 is a value type, so the position is copied, edited and assigned back; only y
    /// changes.
    /// </summary>
    public static void changeLocalPosY(GameObject targetGameObj, float newY) {
        if (targetGameObj != null) {
            Vector3 pos = targetGameObj.transform.localPosition;
            pos.y = newY;
            targetGameObj.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Same copy, edit and assign pattern, changing only x.
    /// </summary>
    public static void changeLocalPosX(GameObject targetGameObj, float newX) {
        if (targetGameObj != null) {
            Vector3 pos = targetGameObj.transform.localPosition;
            pos.x = newX;
            targetGameObj.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// An extension method whose recursive call reaches every descendant, so the whole hierarchy
    /// ends on newLayer.
    /// </summary>
    public static void setLayer(this GameObject targetGameObj, int newLayer) {
        if (targetGameObj != null) {
            targetGameObj.layer = newLayer;
            foreach (Transform child in targetGameObj.transform) {
                UITools.setLayer(child.gameObject, newLayer);
            }
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the object itself but by default skips inactive children,
    /// whose SpriteRenderers keep their sorting layer.
    /// </summary>
    public static void SetChildsSpriteRenderLayer(GameObject targetGameObj, string layerName)
    {
        var matchedSudPartsComponents = targetGameObj.GetComponentsInChildren<SpriteRenderer>();      // カレント以下にあるコンポーネントを配列として取得
        foreach (SpriteRenderer sp in matchedSudPartsComponents)        // foreachで配列の要素を一つずつ処理する
            sp.sortingLayerName = layerName; 

    }

    public static void ChangeLayersRecursively( Transform trans ,int layer)
    {
        trans.gameObject.layer = layer;
        foreach( Transform child in trans )
        {
            ChangeLayersRecursively( child ,layer );
        }
    }

    /// <summary>
    /// ウィンドウメッセージを表示する
    /// </summary>
    public static void displayMessageWindow(MessageManager msgMgr, string content) {
        displayMessageWindow(msgMgr, content, 0f);
    }


    /// <summary>
    /// ウィンドウメッセージを表示する
    /// </summary>
    /// <param name="content">Content.</param>
    /// <param name="duration">Duration.指定時間で閉じる場合は１以上を指定.
    /// 0以下の場合は×ボタンで閉じる</param>
    public static void displayMessageWindow(MessageManager msgMgr, string content, float duration) {
        displayMessageWindow(msgMgr, content, duration, null);
    }

    /// <summary>
    /// ウィンドウメッセージを表示する
    /// </summary>
    /// <param name="msgMgr">Message manager.</param>
    /// <param name="content">Content.</param>
    /// <param name="duration">Duration.</param>
    /// <param name="finishedCallback">Finished callback.</param>
    public static void displayMessageWindow(MessageManager msgMgr, string content, float duration, ButtonClickEvent finishedCallback) {
        if (msgMgr == null) {
            return;
        }
        
        MessageWindowHandler.DataMessageWindow data = new MessageWindowHandler.DataMessageWindow();
        data.content = content;
        data.duration = duration;
        data.callbackOnFinished = finishedCallback;
        
        // Init carries the data and is sent before Display, so listeners already hold the content
        // and callback when asked to show the window.
        msgMgr.SendToListeners(new ObjectMessage("WindowMessage.Init", data));
        msgMgr.SendToListeners(new Message("WindowMessage.Display", "true"));
    }

	// Add and show the note in the queue.
	public static void displayNoticeWindow(string text)
	{
		// Only enqueues a notice with an empty title and a duringTime of 1.5; nothing here
		// displays it.
		var notice = new MessageBox.Notice ();
		notice.titleLabel = string.Empty;
		notice.contentLabel = text;
		notice.duringTime = 1.5f;
		MessageBox.MessageWindowQueue.Enqueue (notice);
	}
}
