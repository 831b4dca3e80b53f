/*
 * Wraps step sheet data for local storage: the constructor puts one StepSheet inside a new
 * DataEventStepSheet, and the pack type holds a list of them.
 */
using System.Collections.Generic;

[System.Serializable]
public class DataMemberLotteryDrawBox : LocalStorage<DataMemberLotteryDrawBox>
{
    public DataEventStepSheet item;    // ステップシート

    public DataMemberLotteryDrawBox(StepSheet sourceData)
    {
        this.item = new DataEventStepSheet();
        this.item.stepsheet_item = sourceData;
    }
}

[System.Serializable]
public class DataMemberLotteryDrawBoxPack : LocalStorage<DataMemberLotteryDrawBox>
{
    public List<DataEventStepSheet> items;    // ステップシート
}
