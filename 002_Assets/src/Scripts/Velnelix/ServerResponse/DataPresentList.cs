/*
 * Keeps a LocalStorage-backed list of presents and looks them up by member_present_box_id, taking
 * the first match.
 */
using System.Collections.Generic;

public class DataPresentList : LocalStorage<DataPresentList>
{
    public List<DataOnePresent> items;

    public DataOnePresent getData( string presentBoxId )
    {
        foreach( DataOnePresent pc in items )
        {
            if( pc.member_present_box_id == presentBoxId )
            {
                return pc;
            }
        }
        return null;
    }

    public bool removeData( string presentBoxId )
    {
        DataOnePresent pc = getData( presentBoxId );
        if( pc != null )
        {
            items.Remove( pc );
            // Saves only when an entry was removed; an unknown id returns false without saving.
            save();
            return true;
        }
        return false;
    }

}
