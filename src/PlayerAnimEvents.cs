/*
 * Passes named events from the player's model on to PlayerController, the camera and the particle
 * factory. Effects come from ParticleFactory's pool and are placed at this object, at a foot, or
 * parented under a chosen bound node. SetNextNode must come before PlayBoundParticles to choose
 * the node, and that choice persists across calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAnimEvents : MonoBehaviour {
    public List<Transform> boundNodes = new List<Transform>();

    /// <summary>
    /// Index into boundNodes used by PlayBoundParticles. It is never reset, so repeated calls reuse
    /// the last node chosen.
    /// </summary>
    int nextNodeIndex = 0;

    private MinigameTrailRenderer[] trails;

    public Transform damageTransform;

    public Transform leftFoot;
    public GameObject[] leftFootImpactFX;

    public Transform rightFoot;
    public GameObject[] rightFootImpactFX;

    void Awake() {
        // GetComponentsInChildren without includeInactive skips inactive children, so trails under
        // objects that are inactive at Awake are never toggled.
        trails = GetComponentsInChildren<MinigameTrailRenderer>();
    }

    void ShakeCamera(float intensity) {
        CameraManager.instance.SetCameraEffect(CameraEffect.Shake, intensity);
    }

    void PlayParticles(GameObject particleSys) {
        GameObject particleObj = Singleton<ParticleFactory>.Instance.GetParticleSystem(particleSys);
        particleObj.transform.position = transform.position;
    }

    void SetNextNode(int nodeIndex) {
        nextNodeIndex = nodeIndex;
    }

    void PlayBoundParticles(GameObject particleSys) {
        // An index past the end of the list plays nothing.
        if (boundNodes.Count > nextNodeIndex) {
            GameObject particleObj = Singleton<ParticleFactory>.Instance.GetParticleSystem(particleSys);

            // Zeroed local position and rotation and a unit scale make the effect follow the node
            // exactly.
            particleObj.transform.parent = boundNodes[nextNodeIndex];
            particleObj.transform.localScale = Vector3.one;
            particleObj.transform.localPosition = Vector3.zero;
            particleObj.transform.localRotation = Quaternion.identity;
        }
    }

    void DashDamagePoint() {
        PlayerController.instance.OnDashDamagePoint();
    }

    public void OnLeftFootImpact(int fxIndex) {
        // fxIndex picks an entry from the prefab array, and values beyond its end are ignored.
        if(fxIndex < leftFootImpactFX.Length) {
            StartFootImpact(leftFoot.transform, leftFootImpactFX[fxIndex]);
        }
    }

    public void OnRightFootImpact(int fxIndex) {
        if(fxIndex < rightFootImpactFX.Length) {
            StartFootImpact(rightFoot.transform, rightFootImpactFX[fxIndex]);
        }
    }

    public void StartFootImpact(Transform sourceObject, GameObject fxPrefab){
        if(sourceObject && fxPrefab){
            GameObject particleSys = Singleton<ParticleFactory>.Instance.GetParticleSystem(fxPrefab);
            particleSys.transform.position = sourceObject.position;
            particleSys.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            // Only the height is overridden: the effect keeps the foot's x and z but sits at 0.01,
            // however high the foot is.
            particleSys.transform.position = new Vector3(particleSys.transform.position.x,
                                                         0.01f,
                                                         particleSys.transform.position.z);
        }
    }

    public void OnCrumpleEvent() {
    }

    public void OnRightHeadButt() {
        // The right head-butt passes false and the left passes true.
        PlayerController.instance.DoAltMeleeAttack(false);
    }

    public void OnLeftHeadButt() {
        PlayerController.instance.DoAltMeleeAttack(true);
    }

    public void AltToMeleeTrailOn() {
        foreach(MinigameTrailRenderer trail in trails) {
            trail.EnableTrail("altToMelee");
        }
    }

    public void AltToMeleeTrailOff() {
        foreach(MinigameTrailRenderer trail in trails) {
            trail.DisableTrail("altToMelee");
        }
    }

    public void StartDealFireDamage() {
        PlayerController.instance.StartDealFireDamage();
    }

    public void StopDealFireDamage() {
        PlayerController.instance.StopDealFireDamage();
    }

    public void AttackAnimEnd() {
        PlayerController.instance.OnAttackAnimEnd();
    }

    public void HideAllWeapons() {
        PlayerController.instance.HideWeapons();
    }

    public void ShowAllWeapons() {
        PlayerController.instance.ShowWeapons();
    }

}
