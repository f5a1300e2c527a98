/*
 * Kinds of item a store entry can hold, numbered from SoftCoins at 0.
 */
namespace Eltanix
{
    public enum Ben10StoreItemType
    {
        SoftCoins = 0,
        HardCoins,
        Lives,
        Chest,
        Pack,
        Booster,
        CollectibleItem,
        Skin,
		CollectibleDailyPrize
    }
}
