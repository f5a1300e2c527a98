/*
 * Where a gate stands, with None at 0 as the default value.
 */
namespace Eltanix
{	
	public enum GatePosition
	{
		None = 0,
		Right,
		Left,
		Center
	}
}
