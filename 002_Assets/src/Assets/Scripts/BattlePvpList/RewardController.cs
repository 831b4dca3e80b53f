using UnityEngine;

namespace BattlePvpHonorList {
	public class RewardController : MonoBehaviour {
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
	}
}
