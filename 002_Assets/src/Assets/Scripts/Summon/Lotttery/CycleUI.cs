using UnityEngine;

namespace Summon {
    /// <summary>
    /// リストのルートに付けて、中央に来たオブジェクトを基準に子供を左右へ並べ直す。
    /// リストの端が無くなり、左右どちらへも送れる（循環する）
    /// </summary>
    public class CycleUI : MonoBehaviour {
        /// <summary>
        /// 子供同士の間隔
        /// </summary>
        public float interval = 550f;
        /// <summary>
        /// 最後に中央に来たオブジェクト
        /// </summary>
        private Transform center;

        /// <summary>
        /// 中央に来たオブジェクトを覚える。
        /// nullの時は覚えているオブジェクトを基準に子供を並べ直す
        /// </summary>
        /// <param name="target"></param>
        public void CenterObject(Transform target) {
            if(target != null) {
                center = target;
                return;
            }
            Arrange();
        }

        private void Arrange() {
            if(center == null || center.parent != transform) {
                return;
            }
            var count = transform.childCount;
            //3つ未満の時は循環させない
            if(count < 3) {
                return;
            }
            var centerIndex = 0;
            for(var i = 0; i < count; i++) {
                if(transform.GetChild(i) == center) {
                    centerIndex = i;
                }
            }
            //中央から近い順に右、左へ振り分ける
            for(var i = 0; i < count; i++) {
                var offset = ((i - centerIndex) % count + count) % count;
                if(offset > count / 2) {
                    offset -= count;
                }
                var child = transform.GetChild(i);
                child.localPosition = new Vector3(
                    center.localPosition.x + offset * interval,
                    child.localPosition.y,
                    child.localPosition.z);
            }
        }
    }
}
