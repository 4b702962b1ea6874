/*
 * Standard popup model that carries a character detail scene model for upgrade stats.
 */
using UnityEngine;

    public class CharacterUpgradeStatsModel : StandardPopupDataModel {
        public CharacterDetailSceneModel charDetailSceneModel;
}
