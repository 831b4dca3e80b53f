/*
 * Describes a PvP battle response: both members' info, the reward, and a Record holding party
 * states before and after, plus a list of Battle steps. Each Battle step pairs both parties'
 * member statuses with FrameEvents, in which a sender acts and Effects land on receivers.
 * Action.AttackAction wraps a FrameEvent for playback and picks its effect type from how many
 * effects that frame has.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

[System.Serializable]
public class DataBattlePvp : LocalStorage<DataBattlePvp>
{	
	[System.Serializable]
	public class Item
	{
		/// <summary>
		/// The -1 defaults here, in honor_level and in Record.result remain whenever nothing
		/// assigns these fields.
		/// </summary>
		public int has_reward = -1;
		public int is_won = -1;
		public Info member_info;
		public Info rival_info;
		public	Record	record;
		public int next_level_pvp_exp;
		public int current_level_exp;
		public int pvp_won_count;
		public int pvp_lost_count;
		public int reward_pvp_exp;
		public int pvp_exp;
		public Reward reward;
		
		public int honor_level = -1;
	}

	public Item item;
	
	[System.Serializable]
	public class Info
	{
		public int honor_level;
		public int next_level_pvp_exp;
		public int current_level_exp;
		public long member_id;
		public int member_level;
		public string member_name;
		public int pvp_won_count;
		public int pvp_lost_count;
	}
	
	[System.Serializable]
	public class Record
	{
		public int result = -1;
		public BeforeAfter before;
		public List<Battle> battle;
		public BeforeAfter after;
	}

	[System.Serializable]
	public class Reward
	{
		public int diamond;
		public int unit_id;
		public string armor_code;
		public string weapon_code;
		public string accessory_code;
	}
	
	[System.Serializable]
	public class BeforeAfter
	{
		public Party party_a;
		public Party party_b;
	}
	
	[System.Serializable]
	public class Battle
	{
		/// <summary>
		/// These lists start empty rather than null, so a fresh step can be looped over at once.
		/// </summary>
		public List<MemberStatus>	party_a = new List<MemberStatus>();
		public List<MemberStatus>	party_b = new List<MemberStatus>();
		public List<FrameEvent>		frame = new List<FrameEvent>();
	}
	
	[System.Serializable]
	public class FrameEvent
	{
		public enum Action
		{
			_NONE,
			_RECOVER,
			_AGGRAVATE,
			_CURE,
			_ENHANCE,
			_EXPIRE,
			_ATTACK,
			_POISON,
			_SKILL,
			_HEAVY_POISON = 997
		}
        public int					sender;
		/// <summary>
		/// Inside FrameEvent the name Action resolves to the nested enum, not to the outer Action
		/// class.
		/// </summary>
		public Action				action;
		public string				skill_code;
		public string				skill_name;
		public List<Effect>			effects = new List<Effect>();
		public string message;
	}
	
	[System.Serializable]
	public class Party
	{
		public List<DataUnitBase>	units;
	}
	
	[System.Serializable]
	public class MemberStatus
	{
		public int hp;
		public long member_unit_id;
		public List<Status>			current_state = new List<Status>();
		// 今受けている行動（記録を再生する時に設定する）
		[Newtonsoft.Json.JsonIgnore]
		public Action current_action;
		/// <summary>
		/// Explicit int values let a number from the data map straight to a state. Values 23 to 29
		/// are unused, and _AUTO_RECOVER jumps to 30.
		/// </summary>
		public enum Status:int
		{
			_NONE,
			_POISON=1,
			_HEAVY_POISON=2,
			_STONE=3,
			_BLIND=4,
			_SILENCE=5,
			_STUN=6,
			_RESISTANT_POISON=7,
			_RESISTANT_HEAVY_POISON=8,
			_RESISTANT_STONE=9,
			_RESISTANT_BLIND=10,
			_RESISTANT_SILENCE=11,
			_RESISTANT_STUN=12,
			_ATTACK_UP=13,
			_DEFENSE_UP=14,
			_ATTACK_SPEED_UP=15,
			_DEFENSE_SPEED_UP=16,
			_SPEED_UP=17,
			_ATTACK_DOWN=18,
			_DEFENSE_DOWN=19,
			_ATTACK_SPEED_DOWN=20,
			_DEFENSE_SPEED_DOWN=21,
			_SPEED_DOWN=22,
			_AUTO_RECOVER=30
		}

	}
	
	// 記録の中の行動
	public class Action
	{
		// 攻撃。受けた人数で単体（ES）か全体（EP）のエフェクトになる
		public class AttackAction : Action
		{
			public enum EffectType
			{
				ES,
				EP
			}

			public FrameEvent frame;

			public AttackAction(FrameEvent frameEvent)
			{
				frame = frameEvent;
			}

			public EffectType GetRelatedEffectType()
			{
				// For example, 3 effects give EP, while 1 or 0 effects give ES. Both frame and its
				// effects list must be set.
				return frame.effects.Count > 1 ? EffectType.EP : EffectType.ES;
			}
		}
	}

	[System.Serializable]
	public class Effect
	{
		public int					receiver;
		public Result				result;
		public int					point;
		public string				screen_effect_code;
		public string				message;
		public bool isCritical;
		public int effect_loop_count = 1;
		public enum Result
		{
			None = 0,
			_HIT=1,
			_MISS=2,
			_DAMAGE=3,
			_RECOVERY=4,
			_POISON=5,
			_HEAVY_POISON=6,
			_STONE=7,
			_BLIND=8,
			_SILENCE=9,
			_STUN=10,
			attack_up=11,
			defense_up=12,
			attack_speed_up=13,
			defense_speed_up=14,
			speed_up=15,
			attack_down=16,
			defense_down=17,
			attack_speed_down=18,
			defense_speed_down=19,
			speed_down=20,
			resistant_poison=21,
			resistant_heavy_poison=22,
			resistant_stone=23,
			resistant_blind=24,
			resistant_silence=25,
			resistant_stun=26,
			attack_with_poison=27,
			attack_with_heavy_poison=28,
			attack_with_stone=29,
			attack_with_blind=30,
			attack_with_silence=31,
			attack_with_stun=32,
			cure_poison=33,
			cure_heavy_poison=34,
			cure_stone=35,
			cure_blind=36,
			cure_silence=37,
			cure_stun=38,
			critical=39,
			turn_recovery=40,
			revive=41,
			critical_up=42,
			shorten_charge_turn=43,
			critical_down=44,
			/// <summary>
			/// Both names map to 45, so parsing either one gives the same value, and ToString on 45
			/// may return either name.
			/// </summary>
			reset_effect=45,		// 旧cancel_bad_effect
			cancel_bad_effect=45,
			cancel_good_effect=46,
			avoid_death=47,
			cut_damage=48,
			max_hp_up=10000
		}
	}
}
