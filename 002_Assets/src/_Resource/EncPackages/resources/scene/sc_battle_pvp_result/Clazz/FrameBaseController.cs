/*
 * Base class for result-screen frames. It subscribes to the "BattlePvpResult.StateChanged"
 * broadcast on Awake, drops all its subscriptions on OnDestroy, and leaves each subclass to decide
 * what to do per state. Subclasses that override Awake or OnDestroy must call the base versions.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public abstract class FrameBaseController : MonoBehaviour
	{
		protected MessageRegisterHelper msgRegHelper;
		
		protected virtual void Awake()
		{
			RegisterListeners();
		}
		
		protected virtual void OnDestroy()
		{
			RemoveListeners();
		}
		
		protected virtual void RegisterListeners()
		{
			// Created lazily so that a subclass override can register extra listeners through the
			// same helper after calling the base.
			if (msgRegHelper == null) {
				msgRegHelper = new MessageRegisterHelper();
			}
			
			msgRegHelper.register(new Listener("BattlePvpResult.StateChanged", gameObject, HdrStateChanged));
		}
		
		protected virtual void RemoveListeners()
		{
			if (msgRegHelper != null) {
				msgRegHelper.unregisterAll();
			}
		}
		
		protected abstract void HdrStateChanged(Message msg);
	}
}
