/*
 * Contract for UI controllers to initialise, bind or unbind events, and play sound clips.
 */
using UnityEngine;

namespace Eltanix
{	
	public interface IUIController
	{
		void Init(bool forceLoad=false);
		void InitControllers(bool forceLoad=false);
		void BindEvents();
		void UnBindEvents();
		void PlaySoundEffect(AudioClip soundClip);
	}
}
