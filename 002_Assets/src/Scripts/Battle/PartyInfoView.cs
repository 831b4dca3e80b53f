/*
 * Holds the labels, icon handler and honor mark that PartyInfoController fills for one side.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
public class PartyInfoView : MonoBehaviour
{
    public UILabel memberName;
    public UnitIconHandler unitIconHandler;
    public UILabel memberLevel;
    public UILabel honor;
    public UILabel record;    
    public HonerMarkView honorMarkView;
}
}
