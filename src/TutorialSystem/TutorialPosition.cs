/*
 * Screen placements for tutorial content; Count is 3, the number of placements.
 */
namespace Eltanix.TutorialSystem
{
    public enum TutorialPosition
    {
		Up = 0,
		Center,
		Down,		
		Count
    }
}
