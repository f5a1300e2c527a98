/*
 * Contract for controllers that are advanced by an elapsed time on each update call.
 */
namespace Eltanix
{	
	public interface IUILiveController
	{			
		void UpdateAction(float deltaTime);
	}
}
