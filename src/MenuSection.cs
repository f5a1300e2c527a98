/*
 * Menu sections, with None last at 3 after Store, Map and Team.
 */
namespace Eltanix
{
    public enum MenuSection
    {
        Store = 0,
        Map,
        Team,
        None
    }
}
