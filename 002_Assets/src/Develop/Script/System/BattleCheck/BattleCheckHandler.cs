/*
 * Builds a horizontal carousel of party cards, one per party, placed 640 units apart under
 * unitListRoot, and scrolls it with the next/prev buttons or with drag gestures. The
 * "QuestStory.GenerateBattleCheck" message runs generateProcess, which builds the cards only on
 * its first call but sends "QuestStory.GenerateBattleCheckComplete" on every call.
 * "QuestStory.DisplayBattleCheck" shows or hides the carousel and adds or removes the drag
 * handler. The index field holds the root's x offset in card widths. eventNext and eventPrev step
 * that offset, call GetCenterObject to move a far card into any empty neighbour slot, and then
 * spring the root to the new offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleCheckHandler : MonoBehaviour
{
    private const int MAX_INDEX = 10;
    private const int MIN_INDEX = 1;

    public UIButton buttonNextParty;
    public UIButton buttonPrevParty;
    public Transform unitListRoot;
    public GameObject battleCheckUnitPrefab;
    private MessageRegisterHelper msgRegHelper;
    /// <summary>
    /// Root x offset counted in card widths. Card for party key k sits at x = (k-1)*640, so index =
    /// -(k-1) centres it; for key 3, index is -2 and the root x is -1280.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Guards generateProcess so the cards are instantiated only once for this component's
    /// lifetime.
    /// </summary>
    private bool isFirst = true;

    void Awake()
    {
        // Sets a local x of 1000 as soon as the component wakes, before any message arrives.
        transform.localPosition = new Vector3(1000, 0, 0);
    }

    void OnEnable()
    {
        RegisterListen();
    }

    void OnDisable()
    {
        if (msgRegHelper != null)
            msgRegHelper.unregisterAll();

        // The drag handler may have been added by onDisplay or OnEnableDrag, so it is removed here
        // as well. Removing a delegate that is not subscribed has no effect.
        Gesture.onDraggingEndE -= OnGestureDragggingEnd;

        if (buttonNextParty != null)
            UIEventListener.Get(buttonNextParty.gameObject).onClick -= eventNext;
        if (buttonPrevParty != null)
            UIEventListener.Get(buttonPrevParty.gameObject).onClick -= eventPrev;
    }

    void RegisterListen()
    {
        if (msgRegHelper == null)
            msgRegHelper = new MessageRegisterHelper();
        // Listeners are bound by method name; the helper keeps them so that unregisterAll in
        // OnDisable can drop every one.
        msgRegHelper.register(new Listener("QuestStory.GenerateBattleCheck", gameObject, "generateProcess"));
        msgRegHelper.register(new Listener("QuestStory.DisplayBattleCheck", gameObject, "onDisplay"));

        // for drag
        msgRegHelper.register(new Listener("QuestStory.MissionStart", gameObject, "OnDisableDrag"));        
        // "QuestStory.MissionStart" removes drag handling and this failure message puts it back,
        // so swipes cannot move the carousel during a start attempt.
        msgRegHelper.register(new Listener("QuestStory.MissionStartFail", gameObject, "OnEnableDrag"));

        if (buttonNextParty != null)
            UIEventListener.Get(buttonNextParty.gameObject).onClick += eventNext;
        if (buttonPrevParty != null)
            UIEventListener.Get(buttonPrevParty.gameObject).onClick += eventPrev;
    }

    void generateProcess(Message msg)
    {
        // On repeat requests, the completion message is still sent, so any listener waiting on it
        // continues without a rebuild.
        if(isFirst == false)
        {
            Message generated_msg = new Message("QuestStory.GenerateBattleCheckComplete", string.Empty);
            MessageManager.Instance.SendToListeners(generated_msg);
            return;
        }

        isFirst = false;

        foreach (KeyValuePair<int, DataMemberParty.Item> entry in DataMemberPartyList.instance.parties)
        {
            GameObject obj = Instantiate(battleCheckUnitPrefab) as GameObject;

            obj.transform.parent = unitListRoot;
            obj.transform.localScale = Vector3.one;
            // Places each card by its party key, so key 1 is at x 0 and key 3 is at x 1280. The
            // key is also used as the object name.
            obj.transform.localPosition = new Vector3((entry.Key - 1) * 640, 0);
            obj.name = entry.Key.ToString();

            BattleCheckUnit bchk = obj.GetComponent<BattleCheckUnit>();
            bchk.SetupPartyAndSetIndex(entry.Key, entry.Value);
        }

        // init InitialParty
        int InitialParty = VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot - 1;
        // TargetPartySlot is 1-based. For slot 2, InitialParty is 1, index is -1 and the root
        // moves to x -640, which brings card 2 (at 640) to the centre.
        index = 0 - InitialParty;
        unitListRoot.localPosition = new Vector3(index*640, 0, 0);
        // Runs after the root has been placed, so the wrap check uses the starting position.
        GetCenterObject();


        Message msg2 = new Message("QuestStory.GenerateBattleCheckComplete", string.Empty);
        MessageManager.Instance.SendToListeners(msg2);
    }

    void onDisplay(Message msg)
    {
        // Boolean.Parse accepts only "True" or "False" in any letter case and throws on any other
        // value.
        bool display = System.Boolean.Parse(msg.MessageValue);

        unitListRoot.gameObject.SetActive(display);

        if(display == true)
        {
            GetCenterObject();

            Gesture.onDraggingEndE += OnGestureDragggingEnd;
        }
        else
        {
            Gesture.onDraggingEndE -= OnGestureDragggingEnd;
        }

        buttonNextParty.gameObject.SetActive(display);
        buttonPrevParty.gameObject.SetActive(display);

        collider.enabled = display;
    }

    void OnDisableDrag(Message msg)
    {
        Gesture.onDraggingEndE -= OnGestureDragggingEnd;
    }

    void OnEnableDrag(Message msg)
    {
        Gesture.onDraggingEndE += OnGestureDragggingEnd;
    }

    void OnGestureDragggingEnd(DragInfo dragInfo)
    {
        // A drag with a positive x delta goes to the previous party. Zero or a negative delta goes
        // to the next one.
        if (dragInfo.delta.x > 0)
        {
            eventPrev(null);
        }
        else
        {
            eventNext(null);
        }
    }

    void eventNext(GameObject gObj)
    {
        // Decreasing index moves the root 640 to the left, which brings the card on the right to
        // the centre. GetCenterObject runs before the spring starts, so it sees the root's current
        // position, not the target.
        index -= 1;
        GetCenterObject();
        // SpringPosition animates the root toward the target offset with strength 10 instead of
        // jumping there.
        SpringPosition.Begin(unitListRoot.gameObject, new Vector3(index * 640, 0,0), 10f);

    }

    void eventPrev(GameObject gObj)
    {
        index += 1;
        GetCenterObject();
        SpringPosition.Begin(unitListRoot.gameObject, new Vector3(index*640, 0,0), 10f);

    }

    /// <summary>
    /// Finds the card nearest the centre, which is the negated root position in root space, then
    /// checks the slots 640 to its left and right. If the card nearest an empty neighbour slot is
    /// the centre card itself, that slot is empty, so the card farthest from the world origin is
    /// moved into it. With cards at 0, 640 and 1280 and the root at 0, the left slot -640 resolves
    /// to card 0, so the card at 1280 is moved to -640.
    /// </summary>
    void GetCenterObject()
    {
        // get  cloests pos;
        Transform cloest = GetClosetByLocalPostion(-unitListRoot.localPosition);

        Vector3 leftObj = cloest.localPosition;
        leftObj.x -= 640;

        Vector3 rightObj = cloest.localPosition;
        rightObj.x += 640;

        Transform left = GetClosetByLocalPostion(leftObj);
        Transform right = GetClosetByLocalPostion(rightObj);

        if (left == cloest)
        {
            Transform maxObj = GetMaxCloset();
            maxObj.localPosition = leftObj;
        }

        if (right == cloest)
        {
            Transform maxObj = GetMaxCloset();
            maxObj.localPosition = rightObj;
        }
    }

    Transform GetClosetByLocalPostion(Vector3 offset)
    {
        float closetDistance = float.MaxValue;
        Transform closetUnit = null;

        foreach (Transform unit in unitListRoot)
        {
            // Squared distance is enough for comparison. On ties the earlier child wins because
            // the test is strict.
            float distance = Vector3.SqrMagnitude(unit.localPosition - offset);
            if (distance < closetDistance)
            {
                closetDistance = distance;
                closetUnit = unit;
            }
        }

        return closetUnit;
    }

    Transform GetMaxCloset()
    {
        float maxDistance = float.MinValue;
        Transform closetUnit = null;

        foreach (Transform unit in unitListRoot)
        {
            // Uses world position, unlike the local-space search above, so it picks the child
            // farthest from the world origin.
            float distance = Vector3.SqrMagnitude(unit.position);
            if (distance > maxDistance)
            {
                maxDistance = distance;
                closetUnit = unit;
            }
        }

        return closetUnit;
    }
}
