/*
 * Fills one row of the supporter list. SetupContent copies a supporter's name, level and friend
 * flag into labels and styles the leader-skill labels. InitIcon then asks the pool for a unit
 * icon; when it arrives, IconCallBack adds a click handler, a collider, a widget and a drag
 * component, and applies the last sort field. CollectUnitIcon removes those components and returns
 * the icon to the pool, both before each new request and on destroy. Clicking the background
 * broadcasts the supporter as the selection.
 */
using UnityEngine;
using Velnelix.RequestParameter;
using Velnelix.ServerResponse;
using Velnelix.ServerAccess;

public class SupporterContentHandler : MessageBehaviour
{
	/// <summary>
	/// Coin counts shown for friend rows and for other supporters respectively.
	/// </summary>
	protected const int FRIEND_COIN = 10;
	protected const int SUPPORTER_COIN = 5;
	
	#region Inspector
	public UILabel labelSupporterName;
	public UILabel labelSupporterLevel;
	public UILabel labelLeaderSkillTitle;
	public UILabel labelLeaderSkill;
	public UILabel labelLeaderSkillDescription;
	public UILabel labelMegamiCoin;

	public UISprite spriteFriend;
	public UISprite spriteBackground;

	public UIDragCamera dragCameraControl;
	#endregion

	#region Variables
	protected UIDragCamera dragCameraUnitIcon;

	protected GameObject unitIcon;
	protected DataSupporters.Supporter supporter;
	public string memberId = string.Empty;

	protected ButtonSupporterHandler btnSupporterHandler;
	/// <summary>
	/// Kept so an icon that arrives after a sort request still gets that sort data; starts as
	/// "level".
	/// </summary>
	string currentSortedField = "level";

	#endregion

	protected override void OnAwake ()
	{
		base.OnAwake ();
		UIEventListener.Get(spriteBackground.gameObject).onClick += OnClicked;
	}

	protected virtual void OnDestroy ()
	{
		CollectUnitIcon();
	}
	
	public void SetupContent(DataSupporters.Supporter data, bool isFriend, UIDraggableCamera cam)
	{
		supporter = data;
		labelSupporterName.text = data.member_name;
		labelSupporterLevel.text = data.member_level.ToString();
		memberId = data.member_id;
		spriteFriend.enabled = isFriend;
		// Must follow the assignment of supporter, because SetSkillInfo reads from it.
		SetSkillInfo(isFriend);
		dragCameraControl.draggableCamera = cam;
	}

	protected virtual void SetSkillInfo(bool isFriend)
	{
		labelLeaderSkill.text = supporter.leader_skill_name;
		if (isFriend)
		{
			labelMegamiCoin.text = FRIEND_COIN.ToString();
			Color c = new Color (233.0f / 255.0f, 190.0f / 255.0f, 19.0f / 255.0f);
			labelLeaderSkill.color = c;
			labelLeaderSkillTitle.color = c;
			labelLeaderSkillDescription.color = Color.white;
			// An empty skill name shows the localized no-skill text instead of a description.
			if (supporter.leader_skill_name != string.Empty) {
				labelLeaderSkillDescription.text = supporter.leader_skill_description;
			} else {
				labelLeaderSkillDescription.text = Localization.instance.Get("supporter_no_skill");
			}
		} else {
			// Non-friend supporters always show the skill as off, in grey, whatever skill they
			// have.
			labelMegamiCoin.text = SUPPORTER_COIN.ToString();
			Color c = new Color (0.77f, 0.77f, 0.77f);
			labelLeaderSkill.color = c;
			labelLeaderSkillTitle.color = c;
			labelLeaderSkillDescription.color = new Color (0.77f, 0.77f, 0.77f);
			labelLeaderSkillDescription.text = Localization.instance.Get ("supporter_skill_off");
			labelLeaderSkillDescription.width = 480;
		}
	}
	
	public virtual void InitIcon()
	{
		// Returns any earlier icon first, so repeated calls do not keep several icons.
		CollectUnitIcon();
		UnitIconRuntimePool.GetUnitIcon(supporter.unit_id.ToString(), supporter.unit_level.ToString(), transform, new Vector3(-252, -6, 0), Vector3.one,
		                                IconCallBack, UnitIconRuntimePool.Priority.High);
	}
	protected void IconCallBack(Transform icon)
	{
		unitIcon = icon.gameObject;
		btnSupporterHandler = icon.gameObject.AddComponent<ButtonSupporterHandler>();
		btnSupporterHandler.memberID = supporter.member_id;
		BoxCollider collider = unitIcon.AddComponent <BoxCollider>();
		collider.isTrigger = true;
		collider.size = new Vector3(100, 100, 0);
		unitIcon.AddComponent<UIWidget> ();
		dragCameraUnitIcon = unitIcon.AddComponent<UIDragCamera>();
		// Reuses the camera set by SetupContent, so SetupContent must run before InitIcon.
		dragCameraUnitIcon.draggableCamera = dragCameraControl.draggableCamera;
		// Applies the stored field, because a sort may have been requested before this icon
		// existed.
		SetUnitIconSortedField (currentSortedField);
	}

	void CollectUnitIcon()
	{
		if (unitIcon == null)
			return;
		
		BoxCollider collider = unitIcon.GetComponent<BoxCollider>();
		if (collider != null)
			GameObject.Destroy(collider);

		if (dragCameraUnitIcon != null)
		{
			GameObject.Destroy (dragCameraUnitIcon);
			dragCameraUnitIcon = null;
		}
		if (btnSupporterHandler != null)
		{
			GameObject.Destroy(btnSupporterHandler);
			btnSupporterHandler = null;
		}
		
		// Strips the added components before despawning so the pooled icon comes back without
		// them.
		UnitIconRuntimePool.DespawnUnitIcon(unitIcon, supporter.unit_id);
		unitIcon = null;
	}
	protected void OnClicked(GameObject go)
	{
		Messenger.SendToListeners(new ObjectMessage("QuestStory.SelectSupporter", supporter));
	}

	public void SetUnitIconSortedField(string sortField)
	{
		currentSortedField = sortField;

		if (unitIcon == null)
			return;

		UnitIconHandler handler = unitIcon.GetComponent<UnitIconHandler>();
		if (handler == null)
			return;

		DataUnitList.DataUnitItem unitItem;
		// Rows whose member has no cached unit data keep their current sort display.
		APISupporters.CachedSupporterData.TryGetValue (supporter.member_id, out unitItem);
		if (unitItem != null)
		{
			handler.SetSortData (sortField, unitItem);
		}
	}
}
