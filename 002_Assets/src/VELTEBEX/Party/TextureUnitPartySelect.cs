/*
 * Polls each frame to draw the icon, element frame textures and level of the unit at index in the
 * party for party_slot. It stops once a skin code has been applied.
 */
using UnityEngine;

public class TextureUnitPartySelect : MessageBehaviour {
	public	VELNELIXUnitLoadToTexture			icon;
	public 	UITexture						TextureElementFR;
	public 	UITexture						TextureElementBG;
	public	LevelDisplay					level;
	public DataMemberParty.Item.MemberUnitIndex index;
	public DataMemberParty.Item		party;
	public int							party_slot	= 1;
	public bool isSettinged;

	void Start ()
	{
		party	= DataMemberPartyList.GetParty(party_slot);
	}

	void Update ()
	{
		// If no party was found at Start, this returns every frame and never retries the lookup.
		if (icon == null || party == null || isSettinged)
			return;

		// Slot ids are compared as strings, so slot 2 matches a party_slot of "2"; a mismatch, as
		// after PanelUnitPartySelect assigns the slot, reloads the party.
		if (party.party_slot != party_slot.ToString()) {
			party	= DataMemberPartyList.GetParty(party_slot);
		}

		DataUnitBase unit = party.convertDataUnit((int)index);
		if (unit == null){
			icon.self.enabled		= false;
			TextureElementFR.enabled	= false;
			TextureElementBG.enabled	= false;
			return;
		}

		TextureElementFR.mainTexture 	= Resources.Load(string.Format ("img/unit/frame_icon_{0}", unit.element_type), typeof(Texture2D)) as Texture2D;
		TextureElementBG.mainTexture 	= Resources.Load(string.Format ("img/unit/frame_background_icon_{0}", unit.element_type), typeof(Texture2D)) as Texture2D;

		if (string.IsNullOrEmpty(unit.skin_code) || unit.skin_code == "0") {
			icon.self.enabled		= false;
			return;
		}
		isSettinged = true;
		icon.setSkinCode(unit.skin_code,unit.size,true);
		level.setUnit(unit);
	}
}
