/*
 * Declares a MonoBehaviour whose only member, OnEnable, is empty.
 */
using UnityEngine;


namespace Eltanix{
	public class DailyChallengeCollectibleSpawner : MonoBehaviour {

		private void OnEnable() {
			
		}
		
	}
}
