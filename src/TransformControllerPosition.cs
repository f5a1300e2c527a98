/*
 * Three slots for a transform controller, with Center being 0.
 */
namespace Eltanix
{
	public enum TransformControllerPosition
	{
		Center,
		Left,
		Right
	}
}
