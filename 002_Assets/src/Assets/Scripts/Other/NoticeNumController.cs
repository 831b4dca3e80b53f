/*
 * Shows a numeric badge for one named notice counter, driven by two messenger messages whose
 * payload names the target GameObject. The name is compared without regard to case. SetNum writes
 * the count into labelNum and shows or hides gameObjContent, while Display only toggles
 * gameObjContent.
 */
using UnityEngine;

[RequireComponent ( typeof (UILabel) )]

public class NoticeNumController : MessageBehaviour {

    public GameObject gameObjContent = null;
    public UILabel labelNum = null;
    /// <summary>
    /// Cap on the displayed count: a newNum of 150 is shown as 99.
    /// </summary>
    private const int MAX_NUM = 99;
    
    public class DataSetNum {
        public string gameObjName = string.Empty;
        public int newNum = 0;
    }

    public class DataDisplay {
        public string gameObjName = string.Empty;
        public bool display = false;
    }

    protected override void OnAwake() {
        this.registerListener();
    }
    
    private void OnDestroy() {
        this.unregisterListener();
    }
    

    private void registerListener() {
        this.Messenger.RegisterListener(new Listener("NoticeNum.SetNum"  , this.gameObject, "msgSetNum"));
        this.Messenger.RegisterListener(new Listener("NoticeNum.Display" , this.gameObject, "msgDisplay"));
    }
    
    private void unregisterListener() {
        this.Messenger.RemoveListener("NoticeNum.SetNum"    , this.gameObject);
        this.Messenger.RemoveListener("NoticeNum.Display"   , this.gameObject);
    }

	// Update is called once per frame
	void Update () {
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
    
    private void msgSetNum(ObjectMessage m) {
        // Any exception, such as a payload that is not a DataSetNum, is caught and the message is
        // ignored.
        try {
            DataSetNum data = (DataSetNum)m.obj;
            if (data != null && this.labelNum != null && data.gameObjName.Equals(this.gameObject.name, System.StringComparison.CurrentCultureIgnoreCase)) {
                // A count of zero or less hides the badge instead of showing 0, and the label
                // keeps its previous text.
                if (data.newNum <= 0) {
                    this.setContentDisplay(false);
                }
                else {
                    if (data.newNum > MAX_NUM) {
                        // The clamp is written back into the payload object, so the sender's
                        // DataSetNum also ends up holding 99.
                        data.newNum = MAX_NUM;
                    }
                    this.labelNum.text = data.newNum.ToString();
                    this.setContentDisplay(true);
                }
            }
        }
        catch {
        }
    }
    
    private void msgDisplay(ObjectMessage m) {
        try {
            DataDisplay data = (DataDisplay)m.obj;
            if (data != null && this.gameObjContent != null && data.gameObjName.Equals(this.gameObject.name, System.StringComparison.CurrentCultureIgnoreCase)) {
                this.setContentDisplay(data.display);
            }
        }
        catch {
        }
    
    }
    
    private void setContentDisplay(bool display) {
        if (this.gameObjContent != null) {
            this.gameObjContent.SetActive(display);
        }
    }
    
}
