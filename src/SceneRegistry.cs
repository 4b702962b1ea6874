using UnityEngine;

/// <summary>
/// A global registry of scenes used in the system, for referencing either in code.
/// </summary>
public static class SceneRegistry
{
    /// <summary>
    /// An enumeration of all the scenes in the game
    /// This has to match the build scene index exactly!
    /// </summary>
    public enum Scene {
        /// <summary>
        /// Adding or removing an entry shifts every later value, so the build scene list must
        /// change the same way.
        /// </summary>
        Default,
        _NULL,
        OpeningSplash,
        MainMenu,
        MissionSelect,
        Minigame,
        MissionResults,
        LoadingPopupScene,
        StandardPopupScene,
        TexturedPopupScene, //New Textured Popup
        CharacterUpgradePopup,
        CharacterDetail,
        CharacterPrep, //Main Character management screen
        GearDetail,
        StoreGacha,
        StoreGachaOffer,
        Login,
        LowCreditScene,
        LowStarsPopup,
        GachaReveal,
        CharacterUpgradeStats,
        EnergonRechargePopup,
        DebugPanel,
        GachaBonusPopup,
        Inbox,
        ReviveAfterDyingPopup,
        OpeningPreLoad,
        BankPage,
        Settings,
        PromoPopup,
        WebViewPopupScene,
        ConfirmationPopupScene,
        News,
        CharacterLevelupStats,
        Inventory,
        OpeningCinematic,
        MissionResultsTransition,
        RateUs,
        GachaConfirmationPopupScene,
        StoreCurrency,
        EventRewardsPopupScene,
        LeaderBoardPopupScene,
        MissionEvent,
        EventSummaryPopupScene,
        StoreConfirmationPopupScene,
        Store,
        EventReminderPopupScene,
        MissionChoicePopupScene,
        MapUnlockPopupScene,
        StarCountPopupScene,
        EventUX,
        BundlePopup,
    }

    public const float kDefaultSceneLoadingDelay = 1.0f;
    public static bool WaitForOldSceneBeforeNextLoads(SceneRegistry.Scene incomingScene)
    {
        switch (incomingScene)
        {
            // Only the minigame waits for the old scene before the next one loads; every other
            // scene returns false.
            case Scene.Minigame:
                return true;
        }
        return false;
    }
    public static bool ShowLoadingImmediately(SceneRegistry.Scene incomingScene)
    {
        switch (incomingScene)
        {
            // Every scene returns false here; a scene that should show loading at once needs its
            // own case above the default.
            default:
                return false;
        }
    }
}
