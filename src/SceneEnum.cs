/*
 * Scenes of the game, numbered from PreSplash at 0 to Story at 3.
 */
namespace Eltanix
{	
	public enum SceneEnum
	{
		PreSplash = 0,
		Splash,
		Gameplay,
        Story
		
	}
}
