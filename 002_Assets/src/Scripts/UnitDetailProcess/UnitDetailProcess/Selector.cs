/*
 * Maps each of the four DetailType values to a new process object; any other value, reachable only
 * by casting, is logged and yields null.
 */
using UnityEngine;

namespace UnitDetailProcess{
	public static class Selector{
		public static IProcess GenerateProcess(UnitDetailHandler.DetailType type){
			switch(type){
			case UnitDetailHandler.DetailType.Selected:
				return new SelectProcess();
			case UnitDetailHandler.DetailType.Summon:
				return new SummonProcess();
            case UnitDetailHandler.DetailType.Collection:
                return new CollectionProcess();
            case UnitDetailHandler.DetailType.SummonLineUp:
                return new SummonLineUpProcess();
			default:
				Debug.Log("Unknow Type !" + type);
				return null;
			}
		}
	}
}
