/*
 * Inputs a tutorial step can wait for: four swipes, a tap, Continue, a generic Transformation,
 * then one transformation per named alien.
 */
namespace Eltanix.TutorialSystem
{
    public enum TutorialGestureEnum
    {
		SwipeRightEvent = 0,
		SwipeLeftEvent,
		SwipeUpEvent,
		SwipeDownEvent,
		TapEvent,
		Continue,
		Transformation,
		TransformationFourArms,
		TransformationHeatBlast,
		TransformationDiamondHead,
		TransformationXLR8,
		TransformationCannonbolt,
		TransformationOverflow,
		TransformationUpgrade,
		TransformationWildvine,
		TransformationGreyMatter,
		TransformationStinkfly		
    }
}
