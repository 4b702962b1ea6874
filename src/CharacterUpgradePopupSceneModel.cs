/*
 * Standard popup model extended with callbacks for a character evolution's success and failure.
 */
using System;
using UnityEngine;

using ThriftProtocol;

public class CharacterUpgradePopupSceneModel : StandardPopupDataModel {
    public Action callbackCharacterEvolutionSuccess;
    public Action callbackCharacterEvolutionFailure;
}
