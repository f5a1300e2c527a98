/*
 * Scene lifecycle states from Reset at 0; Count equals 7, the number of states.
 */
namespace Eltanix
{
	public enum SceneStateEnum
	{
		Reset,
		Preload,
		Load,
		Unload,
		Postload,
		Ready,
		Run,
		
		Count
	}
}
