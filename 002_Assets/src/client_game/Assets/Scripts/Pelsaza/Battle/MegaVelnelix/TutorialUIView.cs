/*
 * Indexes the inspector pool of tutorial objects by name and records each one's starting layer at
 * Awake. TutorialUIController uses these to look objects up and to restore their layers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class TutorialUIView : MonoBehaviour
	{
		public GameObject[] tutorialComponentsPool;

		public Dictionary<string, GameObject> components = new Dictionary<string, GameObject>();
		public Dictionary<string, int> componentLayers = new Dictionary<string, int>();

		// ********************************* Override methods ******************************************************
		void Awake()
		{
			foreach (GameObject comp in tutorialComponentsPool)
			{
				// Dictionary.Add throws on a repeated key, so every pool entry needs a distinct
				// name.
				components.Add(comp.name, comp);
				componentLayers.Add(comp.name, comp.layer);
			}
		}

		/// <summary>
		/// Unknown names give null.
		/// </summary>
		public GameObject GetTutorialComponent(string goName)
		{
			GameObject targetComponent = null;
			if (components.ContainsKey(goName))
			{
				targetComponent = components[goName];
			}

			return targetComponent;
		}
	}
}
