/*
 * Identifies each pop-up screen by a numeric value, running from Main at 0 to PurchaseFail at 29.
 */
namespace Eltanix
{
    public enum Ben10PopUpType
    {
        Main = 0,
        TeamSelection,
        LevelInfo,
        LevelCompleted,
        LevelFailed,
        Splash,
        LoadingScreen,
        Pause,
        Settings,
        MapSelection,
        ImproveOmnitrix,
        ImproveAlien,
        BenSkin,
        LevelCompleteExperience,
        BoosterSelection,
        StoreItemInfo,
        StoreReward,
        Tutorial,
        Language,
        Continue,
        Reward,
        StoreWaiting,
        ShopSuccess,
        Debug,
        TermsOfUsePopUp,
        TermsOfUseDetail,
        Credits,
        ParentalControl,
        ExitGame,
        PurchaseFail,        
        /// <summary>
        /// None is pinned at 30, one past PurchaseFail, so Count follows as 31.
        /// </summary>
        None = 30,
        Count
    }
}
