/*
 * Which transformation slots a container shows, from ShowAll at 0 to ShowNone at 7.
 */
namespace Eltanix
{
	public enum TransformationContainerOptions
    {
		ShowAll = 0,
		ShowLeft,
		ShowCenter,
		ShowRight,
		ShowFirstTwo,
		ShowLastTwo,
		ShowFistAndLast,
		ShowNone
    }
}
