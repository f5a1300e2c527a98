/*
 * Categories a chest can belong to, with None at 0 as the enum's default value.
 */
namespace Eltanix
{
    public enum ChestCategory
    {
        None = 0,
        Generic,
        Ben,
        FourArms,
        HeatBlast,
        DiamondHead,
        XLR8,
        CannonBolt,
        Overflow,
        Upgrade,
        Wildvine,
        GreyMatter,
        Stinkfly        
    }
}
