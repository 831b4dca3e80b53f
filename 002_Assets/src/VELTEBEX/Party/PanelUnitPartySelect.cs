/*
 * Hides its TextureUnitPartySelect children at Start, then on the first Update enables them and
 * hands each its party_slot.
 */
using UnityEngine;

public class PanelUnitPartySelect : MessageBehaviour
{
	public int party_slot = 1;
	public TextureUnitPartySelect[] texs;
	private bool isSet = false;

	void Start ()
	{
		if (isSet)
			return;

		foreach (var tex in texs)
			tex.enabled = false;
	}

	void Update ()
	{
		if (!isSet) {
			isSet = true;
			foreach (var tex in texs) {
				tex.enabled = true;
				tex.party_slot = party_slot;
			}
		}
	}
}
