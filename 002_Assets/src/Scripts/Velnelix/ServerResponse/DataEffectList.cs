/*
 * Maps string keys to battle Effect objects in a LocalStorage-backed store.
 */
using System.Collections.Generic;
using Pelsaza.Battle;

public class DataEffectList : LocalStorage<DataEffectList>
{
    public Dictionary<string, Effect> item;
}
