/*
 * Base for damageable characters that switch between forms. It keeps hit points and picks one
 * CharacterFormInfo from characterForms as the active form. It also enables or disables
 * EnemyWeapon and CombatBehavior components to suit that form. Awake defaults to the first form,
 * while Initialize clears it so the next TransformTo runs full setup: it pushes the form's speed
 * to the Motor and disarms the new form. Each actor owns an AudioSource whose volume follows the
 * VolumeController until destroyed. A static list shared by every actor collects kill-particle
 * callbacks, which DoKillParticles fires once and then discards on a form change.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Actor : MonoBehaviour, ITransformable, DamageReceiver, IKillParticles
{
    
    protected Motor motor;

    public List<CharacterFormInfo> characterForms;
    public CharacterFormInfo curFormInfo;

    public float maxHP = 1.0f;
    protected float currentHP = 1.0f;

    protected bool knockBackEnabled = true;

    private AudioSource actorAudio;

    /// <summary>
    /// Static, so callbacks registered through any actor are shared by all actors and fired by
    /// whichever one next changes form.
    /// </summary>
    private static List<KillParticlesDelegate> killParticlesDelegates = new List<KillParticlesDelegate>();
    public static event KillParticlesDelegate KillParticles
    {
        add
        {
            killParticlesDelegates.Add(value);
        }

        remove
        {
            killParticlesDelegates.Remove(value);
        }
    }

    public bool KnockBackEnabled
    {
        get
        {
            return knockBackEnabled;
        }

        set
        {
            knockBackEnabled = value;
        }
    }

    public void Awake()
    {
        motor = GetComponent<Motor>();
        InitAudio();
        
        // Without forms curFormInfo stays null, so SetActiveWeapon only warns and CurrentForm
        // reports NoChange.
        if(characterForms == null || characterForms.Count == 0)
        {
            Debug.LogError(""+gameObject.name + "is an Actor with no forms!");
            return;
        }

        curFormInfo = characterForms[0];
    }

    //Creates an audio source and registers it with the volume controller
    private void InitAudio()
    {
        actorAudio = gameObject.AddComponent<AudioSource>();

        // Rolloff range for this actor's source: full volume within 25 units, attenuating out to
        // 50.
        actorAudio.minDistance = 25f;
        actorAudio.maxDistance = 50f;

        // OnDestroy removes the same method group; the two delegates compare equal because they
        // share target and method.
        Singleton<VolumeController>.Instance.RegisterVolumeController(SetVolume);
    }

    public void SetVolume(float sfxVolume, float musicVolume)
    {
        // Only the effects volume is applied; actors ignore musicVolume.
        actorAudio.volume = sfxVolume;
    }

    private void OnDestroy()
    {
        Singleton<VolumeController>.Instance.RemoveVolumeController(SetVolume);
    }

    public virtual void Initialize()
    {
        // Clearing the form makes the next TransformTo run its full setup, even for the default
        // form, and skip the kill-particle flush.
        curFormInfo = null;
    }

    public abstract void TakeDamage(AttackInfo damage);
    public void TakeDamage(float amount)
    {
        // No clamping here: HP can go below zero, and a negative amount raises it.
        currentHP -= amount;
    }

    public virtual void TakeKnockBack(Vector3 knockback)
    {
        //can't be knocked around
        return;
    }


    public float GetMaxHP()
    {
        return maxHP;
    }

    public float GetCurrentHP()
    {
        return currentHP;
    }

    public float GetCurrentHPRatio()
    {
        // E.g. 30 of 100 gives 0.3; overkill to -5 gives 0, and overheal above maxHP gives 1.
        return Mathf.Clamp01(currentHP / maxHP);
    }

    public virtual void TransformTo(CharacterForm formIn)
    {
        // Asking for the form already active does nothing, while a cleared form always runs setup.
        if (curFormInfo == null || formIn != curFormInfo.form)
        {
            //Don't need to do all of this again if we're being called to initialize.
            if (curFormInfo != null)
            {
                DoKillParticles();
            }

            // The first entry whose form matches wins; later duplicates are never chosen.
            foreach (CharacterFormInfo checkForm in characterForms)
            {
                if (checkForm.form == formIn)
                {
                    curFormInfo = checkForm;
                    break;
                }
            }

            // Reached from the cleared state: e.g. after Initialize, asking for a form absent from
            // characterForms falls back to characterForms[0].
            if (curFormInfo == null)
            {
                curFormInfo = characterForms[0];
                Debug.LogError("Tried to transform to form that does not exist reverting to default");
            }

            if (curFormInfo != null)
            {
                motor.SetSpeed(curFormInfo.speed);
            }

            // A new form starts disarmed; callers choose a weapon afterwards.
            SetActiveWeapon(WeaponChoice.NoFire);
        }
    }

    public CharacterForm CurrentForm()
    {
        if (curFormInfo != null)
        {
            return curFormInfo.form;
        }
        return CharacterForm.NoChange;
    }

    public void SetActiveWeapon(WeaponChoice weaponChoice)
    {
        if (curFormInfo == null)
        {
            Debug.LogWarning("curFormInfo is null! " + gameObject.name);
            return;
        }
        
        // Includes inactive children, so weapons on hidden forms are disabled and reset too.
        foreach (CharacterFormInfo form in characterForms)
        {
            EnemyWeapon[] allWeaponComponents = form.gameObject.GetComponentsInChildren<EnemyWeapon>(true);

            foreach (EnemyWeapon weapon in allWeaponComponents)
            {
                if (form.form != curFormInfo.form)
                {
                    // disable and reset weapons for all other forms
                    weapon.enabled = false;
                    weapon.Initialize();
                }
                else
                {
                    // Only the current form's weapons can turn on: Melee enables every
                    // EnemyWeaponMelee, RangedCMS just the ranged weapon that form.CMSWeapon()
                    // returns, RangedOther every other ranged one.
                    switch (weaponChoice)
                    {
                        case WeaponChoice.NoFire:
                            weapon.enabled = false;
                            break;
                        case WeaponChoice.Melee:
                            weapon.enabled = (weapon is EnemyWeaponMelee);
                            break;
                        case WeaponChoice.RangedCMS:
                            weapon.enabled = (weapon is EnemyWeaponRanged) && (weapon == form.CMSWeapon());
                            break;
                        case WeaponChoice.RangedOther:
                            weapon.enabled = (weapon is EnemyWeaponRanged) && (weapon != form.CMSWeapon());
                            break;
                    }

                    // disable and reset weapons that arent the current selection
                    if (!weapon.enabled)
                    {
                        weapon.Initialize();
                    }
                }
            }

            foreach (CombatBehavior comp in form.combatBehaviors)
            {
                if (form.form != curFormInfo.form)
                {
                    // disable and reset combat behaviors for all other forms
                    comp.enabled = false;
                    comp.Initialize();
                }
                else
                {
                    // Combat behaviors run only while Melee is chosen for the current form.
                    comp.enabled = (weaponChoice == WeaponChoice.Melee);

                    if (!comp.enabled)
                    {
                        comp.Initialize();
                    }
                }
            }
        }
    }

    public bool IsFiring()
    {
        if(curFormInfo == null)
        {
            return false;
        }
        // Without the include-inactive flag, weapons under inactive objects are skipped, and the
        // first enabled weapon alone decides the answer.
        EnemyWeapon[] allWeaponComponents = curFormInfo.gameObject.GetComponentsInChildren<EnemyWeapon>();
        foreach(EnemyWeapon weapon in allWeaponComponents)
        {
            if(weapon.enabled)
            {
                return weapon.IsAttacking();
            }
        }
        return false;
    }

    //Plays the requested sound through the actors's audio source
    public void PlayDamgeSfx(AudioClip sfxClip)
    {
        if(sfxClip != null)
        {
            // PlayOneShot lets overlapping clips play without cutting each other off.
            actorAudio.PlayOneShot(sfxClip);
        }
    }

    public GameObject HitTarget()
    {
        if(curFormInfo != null)
        {
            return curFormInfo.hitTarget;
        }
        return null;
    }

    public void KillParticlesRegister(KillParticlesDelegate func)
    {
        // Both register methods go through the static event, so they change the list shared by all
        // actors.
        KillParticles += func;
    }

    public void KillParticlesUnregister(KillParticlesDelegate func)
    {
        KillParticles -= func;
    }

    public void DoKillParticles()
    {
        // Snapshot first, so callbacks can register or unregister during the loop without altering
        // what is being iterated.
        KillParticlesDelegate[] invCache = killParticlesDelegates.ToArray();
        
        //We're about to run the delegates that will remove themselves from the list.  Instead, clear the list.
        killParticlesDelegates.Clear();
        
        for(int i = 0; i < invCache.Length; ++i)
        {
            invCache[i]();
        }
    }

}
