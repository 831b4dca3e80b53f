/*
 * Works out where a unit's level and skill level land after gaining experience and pushes the
 * results to the power-up screen. Difference sliders get start and end fill ratios, and labels get
 * the experience still short of the next level and the new level against its cap. Slider targets
 * are the objects carrying two tags, gathered by refreshSliderGameObjList; until that runs the
 * target lists are empty and slider messages go nowhere. Experience math comes from FORMULA, and
 * this class only adds, caps and divides its results.
 */
using System.Collections.Generic;
using UnityEngine;
using static VELNELIX;

public class PowerUpDetailExpHandler {
    /// <summary>
    /// Tags used to find the slider objects; the lists below hold the matches from the last
    /// refresh.
    /// </summary>
    protected string expDiffGameObjTag = "PowerUp Exp Slider";
    protected string skillExpDiffGameObjTag = "PowerUp Skill Exp Slider";
    protected List< GameObject > listExpDiffGameObj = new List<GameObject>();
    protected List< GameObject > listSkillExpDiffGameObj = new List<GameObject>();

    public void UpdateExpUIs( DataUnitList.DataUnitItem unitData, long gainUnitExp ) {
        // Gained experience is added to the stored total before the level lookup, so the result is
        // the level after combining.
        long curUnitExp = unitData.unit_exp + gainUnitExp;
        int curUnitLevel = FORMULA.culc_level_from_exp( curUnitExp, unitData.rarity );

        int newUnitLevel = curUnitLevel;
        // At or past the cap, the level is held at max_unit_level, experience is fixed at that
        // level's amount, and the slider targets one level below. Example: cap 50 and a gain
        // reaching level 53 give label 50/50, slider level 49 and 0 short.
        if( curUnitLevel >= unitData.max_unit_level ) {
            curUnitLevel = unitData.max_unit_level;
            curUnitExp = FORMULA.calc_unit_exp( unitData.rarity, curUnitLevel );
            newUnitLevel = curUnitLevel - 1;
        }

        // The slider starts from the stored level and experience, while the short amount and the
        // label use the capped level.
        UpdateExpDiffSlider( unitData.unit_level, unitData.rarity, unitData.unit_exp, newUnitLevel, curUnitExp );
        ShowShortExp( curUnitLevel, unitData.rarity, curUnitExp, unitData.max_unit_level );

        updateNewLevel( curUnitLevel, unitData.max_unit_level );
    }

    private void UpdateExpDiffSlider( int unitLevel, int rarity, long unitExp, int newUnitLevel, long newUnitExp ) {
        // 次のレベル情報から計算
        float curValue = ( float )FORMULA.CalcRemainUnitExp (  unitLevel, rarity, unitExp ) / ( float )FORMULA.CalcRequiredUnitExp (  unitLevel, rarity );
        // Fill is the FORMULA remaining amount over the required amount for that level; the
        // division is in float, so a zero required amount gives Infinity or NaN rather than an
        // exception.
        float newValue = ( float )FORMULA.CalcRemainUnitExp (  newUnitLevel, rarity, newUnitExp ) / ( float )FORMULA.CalcRequiredUnitExp (  newUnitLevel, rarity );

        ExpDiffSliderController.DataSliderAnim data = new ExpDiffSliderController.DataSliderAnim ();
        data.curValueSlider.level = unitLevel;
        data.curValueSlider.sliderValue = curValue;
        // Only the start bar is flagged to jump to its value at once.
        data.curValueSlider.isImmediately = true;
        data.newValueSlider.level = newUnitLevel;
        data.newValueSlider.sliderValue = newValue;
        
        SendExpDiffPlayAnim( data, "ExpDiffSlider.PlayAnim", listExpDiffGameObj );
    }

    private void ShowShortExp(int unitLevel, int rarity, long unitExp, int maxLevel){
        // 残り経験値の計算
        long exp = FORMULA.CalcRequiredUnitExp(unitLevel, rarity);
        long rmExp = FORMULA.CalcRemainUnitExp(unitLevel, rarity, unitExp);
        // Example: 1000 required and 350 from CalcRemainUnitExp give 650 short; at the cap the
        // amount is forced to 0.
        long shortExp = exp - rmExp;
        if ( unitLevel >= maxLevel ) {
            shortExp = 0;
        }
        updateShortExp(shortExp);
    }

    public void UpdateSkillExpUIs( DataUnitList.DataUnitItem unitData, long gainSkillExp ) {
        // Skill experience follows the same steps, using the skill FORMULA methods and
        // skill_max_level as the cap.
        long curSkillExp = unitData.skill_exp + gainSkillExp;
        int curSkillLevel = FORMULA.culc_skill_level_from_exp( curSkillExp, unitData.rarity );

        int newSkillLevel = curSkillLevel;
        if( curSkillLevel >= unitData.skill_max_level ) {
            curSkillLevel = unitData.skill_max_level;
            curSkillExp = FORMULA.culc_skill_exp_from_level( curSkillLevel, unitData.rarity );
            newSkillLevel = curSkillLevel - 1;
        }

        UpdateSkillExpDiffSlider( unitData.skill_level, unitData.skill_exp, newSkillLevel, curSkillExp, unitData.rarity );
        ShowShortSkillExp( curSkillLevel, curSkillExp, unitData.rarity, unitData.skill_max_level );

        updateNewSkillLevel( curSkillLevel, unitData.skill_max_level );
    }

    private void UpdateSkillExpDiffSlider( int skillLevel, long skillExp, int newSkillLevel, long newSkillExp, int rarity ) {
        // 次のレベル情報から計算
        float curValue = ( float )FORMULA.CalcRemainSkillExp ( skillLevel, skillExp, rarity ) / ( float )FORMULA.CalcRequiredSkillExp ( skillLevel, rarity );
        float newValue = ( float )FORMULA.CalcRemainSkillExp (  newSkillLevel, newSkillExp, rarity ) / ( float )FORMULA.CalcRequiredSkillExp (  newSkillLevel, rarity );

        ExpDiffSliderController.DataSliderAnim data = new ExpDiffSliderController.DataSliderAnim ();
        data.curValueSlider.level = skillLevel;
        data.curValueSlider.sliderValue = curValue;
        data.curValueSlider.isImmediately = true;
        data.newValueSlider.level = newSkillLevel;
        data.newValueSlider.sliderValue = newValue;
        
        SendExpDiffPlayAnim( data, "ExpDiffSlider.PlayAnim", listSkillExpDiffGameObj );
    }

    private void ShowShortSkillExp(int skillLevel, long skillExp, int rarity, int maxSkillLevel){
        // 残り経験値の計算
        long exp = FORMULA.CalcRequiredSkillExp(skillLevel, rarity);
        long rmExp = FORMULA.CalcRemainSkillExp(skillLevel, skillExp, rarity);
        long shortExp = exp - rmExp;
        if (skillLevel >= maxSkillLevel) {
            shortExp = 0;
        }
        updateShortSkillExp(shortExp);
    }

    // 合成素材ユニットの選択状態クリアによって 合成素材ユニット数に変化があった場合に呼ばれる。
    private void resetExpSliderBar() {
        ExpDiffSliderController.DataSliderAnim data = new ExpDiffSliderController.DataSliderAnim ();
        // Both bars go to level 1 with empty fill, and the same data object is sent to unit and
        // skill sliders.
        data.curValueSlider.level = 1;
        data.curValueSlider.sliderValue = 0;
        data.newValueSlider.level = 1;
        data.newValueSlider.sliderValue = 0;
        SendExpDiffPlayAnim( data, "ExpDiffSlider.PlayAnim", listExpDiffGameObj );
        SendExpDiffPlayAnim( data, "ExpDiffSlider.PlayAnim", listSkillExpDiffGameObj );
    }

    private void sendMessageToSlider(string message, float currentValue, float maxValue){
        sendMessageToSlider(message, currentValue, maxValue, null);
    }

    private void sendMessageToSlider(string message, float currentValue, float maxValue, GameObject targetGameObj){
        SliderGoalValue goalValue = new SliderGoalValue();
        goalValue.goalValue = currentValue;
        goalValue.maxValue = maxValue;
        // The goal and max values travel in a SliderGoalValue inside an ObjectMessage sent to the
        // given object.
        MessageManager.Instance.SendToListeners(new ObjectMessage(message, goalValue), targetGameObj);
    }

    private void sendMessageToSliders(string message, float currentValue, float maxValue, List<GameObject> targets)
    {
        foreach (GameObject target in targets)
        {
            sendMessageToSlider(message, currentValue, maxValue, target);
        }
    }

    public void refreshSliderGameObjList()
    {
        // Lists are cleared first so repeated refreshes don't duplicate entries;
        // FindGameObjectsWithTag returns only active objects, so sliders inactive at refresh time
        // are not targeted.
        listExpDiffGameObj.Clear();
        GameObject[] wwww = GameObject.FindGameObjectsWithTag(expDiffGameObjTag);
        for (int i = 0; i < wwww.Length; i++)
        {
            listExpDiffGameObj.Add(wwww[i]);
        }

        listSkillExpDiffGameObj.Clear();
        wwww = GameObject.FindGameObjectsWithTag(skillExpDiffGameObjTag);
        for (int j = 0; j < wwww.Length; j++)
        {
            listSkillExpDiffGameObj.Add(wwww[j]);
        }
    }

    private void SendExpDiffPlayAnim(ExpDiffSliderController.DataSliderAnim data, string msgName, List< GameObject > listGameObj) {
        foreach(GameObject tobj in listGameObj)
        {
            // One message per target, all sharing the same data object.
            MessageManager.Instance.SendToListeners(new ObjectMessage( msgName, data ), tobj);
        }
    }

    private void updateShortExp( long shortExp )
    {
        // Short amounts go out as strings; level pairs go out as DataCurMaxValue objects.
        MessageManager.Send( "UnitPowerUp.UpdateShortExp", shortExp.ToString() );
    }

    private void updateShortSkillExp( long shortExp )
    {
        MessageManager.Send( "UnitPowerUp.UpdateShortSkillExp", shortExp.ToString() );
    }

    private void updateNewLevel(int newLevel,int maxLevel)
    {
        CurMaxLabelHandler.DataCurMaxValue data = new CurMaxLabelHandler.DataCurMaxValue();
        data.curValue = newLevel;
        data.maxValue = maxLevel;
        MessageManager.Send( "UnitPowerUp.UpdateLevelCurMax", data );
    }

    private void updateNewSkillLevel( int newSkillLevel,int maxSkillLevel)
    {
        CurMaxLabelHandler.DataCurMaxValue data = new CurMaxLabelHandler.DataCurMaxValue();
        data.curValue = newSkillLevel;
        data.maxValue = maxSkillLevel;
        MessageManager.Send( "UnitPowerUp.UpdateSkillLevelCurMax", data );
    }
}
