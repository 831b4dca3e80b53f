/*
 * Pages vertically through the areas of one story. AssignPageNavigatorComponent points the
 * PageNavigator at the Area_List panel and grid, jumps to the given area and sets the title. While
 * "Questory.GestureState" allows it, a mostly vertical drag sends Next or Previous to the
 * navigator, and the title is then refreshed from its current page.
 */
using UnityEngine;

namespace QuestStory {
    public class QuestStoryAreasPage : MonoBehaviour {
        public DragDetector dragDetector;
        public PageNavigator pageNavigatorArea;
        public UILabel storyTitle;

        /// <summary>
        /// False until a GestureState message carries "true", so drags are ignored at first.
        /// </summary>
        private bool isAllowGesture;
        private int storyID;

        void Awake() {
            // Registered in Awake and removed in OnDestroy, together with the drag handler added
            // in Start.
            MessageManager.Instance.RegisterListener(new Listener("Questory.GestureState", gameObject, GestureState));
        }

        void Start() {
            Gesture.onDraggingEndE += dragHandler;
        }

        void OnDestroy() {
            Gesture.onDraggingEndE -= dragHandler;
            if (MessageManager.Instance != null)
                MessageManager.Instance.RemoveListener("Questory.GestureState", gameObject);
        }

        void GestureState(Message msg) {
            this.isAllowGesture = bool.Parse(msg.MessageValue);
        }

        public void AssignPageNavigatorComponent(int storyID , int areaIndex, Transform currentArea) {
            this.storyID = storyID;
            this.pageNavigatorArea.pagePanel = currentArea.GetComponent<UIPanel>();
            this.pageNavigatorArea.pageUIGrid = currentArea.GetComponent<UIGrid>();
            // initStartPosInfo is sent only after pagePanel and pageUIGrid are set, because it
            // reads them.
            this.pageNavigatorArea.SendMessage("initStartPosInfo");
            //if not in current area, disable layer for invoke combination effect
            this.pageNavigatorArea.OnMoveFinished = () => {
                // After each finished page move, the area list moves from the "preparation" layer
                // to "game_UI".
                currentArea.gameObject.setLayer(LayerMask.NameToLayer("game_UI"));
            };

            this.pageNavigatorArea.setPage(areaIndex);
            setupStoryContent();
        }

        private void dragHandler(DragInfo info) {
            if (!isAllowGesture)
                return;

            Vector2 deltaAbs = new Vector2(Mathf.Abs(info.delta.x), Mathf.Abs(info.delta.y));

            // The vertical distance must reach minDragDistance and exceed the horizontal one. With
            // delta (10, -80) and a minimum of 50, an upward drag sends Next, and a positive y
            // sends Previous.
            if (deltaAbs.y >= this.dragDetector.minDragDistance && deltaAbs.x < deltaAbs.y) {
                if (info.delta.y < 0) {
                    MessageManager.Instance.SendToListeners(new Message("PageNavigator.Next", string.Empty), pageNavigatorArea.gameObject);
                }
                else if (info.delta.y > 0) {
                    MessageManager.Instance.SendToListeners(new Message("PageNavigator.Previous", string.Empty), pageNavigatorArea.gameObject);
                }
            }
            setupStoryContent();
        }

        private void setupStoryContent() {
            // currentPage is 1-based, so page 1 shows the name of area index 0.
            storyTitle.text =   CommData.Quest.stories[this.storyID].item.areas[pageNavigatorArea.currentPage -1].name;
        }
    }
}
