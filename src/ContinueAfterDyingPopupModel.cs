/*
 * Carries cancel and resume callbacks and attack info for a continue-after-dying popup, plus a
 * shared static Instance starting null.
 */
using System;
using UnityEngine;
using ThriftProtocol;
using ThriftDataModel;

public class ContinueAfterDyingPopupModel : StandardPopupDataModel
{
    public Action cancelAction;
    public Action resumeAction;
    public AttackInfo damage;

    public ContinueAfterDyingPopupModel() : base()
    {

    }
    public static ContinueAfterDyingPopupModel Instance = null;
}
