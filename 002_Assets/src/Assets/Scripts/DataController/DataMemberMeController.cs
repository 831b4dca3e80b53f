using UnityEngine;

/// <summary>
/// Wraps the player's own data in CommData.MemberMe. Each currency property reads and writes the
/// shared item directly, and every set broadcasts the new value as text to the CommonUI update
/// listeners so the displays follow the change.
/// </summary>
public class DataMemberMeController
{
	


    public DataMemberMeController ()
	{
	}



	public DataMemberMe dataMemberMe {
		get{ return CommData.MemberMe; }
	}

	protected void save ()
	{
		this.dataMemberMe.save (null);
	}

	public long money {
		get{ return this.dataMemberMe.item.money; }
		set { 
			this.dataMemberMe.item.money = value;
            // The message value is the new amount as text; for example, setting 1500 sends "1500".
            MessageManager.Instance.SendToListeners(new Message("CommonUI.UpdateMoney", money.ToString ()), null);
            
		}
	}

	public int diamond {
		get{ return this.dataMemberMe.item.diamond; }
		set { 
			this.dataMemberMe.item.diamond = value;
            MessageManager.Instance.SendToListeners(new Message("CommonUI.UpdateDiamond", diamond.ToString ()), null);
		}
	}

	public int coin {
		get{ return this.dataMemberMe.item.coin; }
		set { 
			this.dataMemberMe.item.coin = value; 
            MessageManager.Instance.SendToListeners(new Message("CommonUI.UpdateCoin", coin.ToString ()), null);
	    }
    }

}
