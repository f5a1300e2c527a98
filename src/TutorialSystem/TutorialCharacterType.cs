/*
 * Characters that can appear in the tutorial, with Gwen being 0.
 */
namespace Eltanix.TutorialSystem
{
    public enum TutorialCharacterType
    {
		Gwen = 0,
		Ben,
		Boss		
    }
}
