/*
 * The two store sections, Goods at 0 and InApps at 1.
 */
namespace Eltanix
{
    public enum StoreSection
    {
        Goods = 0,
        InApps
    }
}
