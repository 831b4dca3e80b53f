/*
 * Builds an element_type filter before base setup. The default elementType of -1 becomes "ALL";
 * any other number is used in string form.
 */
using UnityEngine;

public class BtnUnitListElementFilter : BtnUnitListFilter {
        public int elementType = -1;

        protected override void OnAwake () {
                filterCondition = new FilterCondition();
                filterCondition.field = "element_type";
                filterCondition.value = (elementType == -1) ? "ALL" : elementType.ToString();
                base.OnAwake();
        }
}
