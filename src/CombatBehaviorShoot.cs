/*
 * Drives an enemy's ranged attack on a timer. A tell phase shows tellObject, a firing phase shoots
 * every fireRate seconds, and a cooldown follows. currentFiringTime runs across tell and firing
 * together, while the firing flag switches between that span and the cooldown. Flags choose
 * whether shots aim at the player and whether the enemy's Mover turns around while firing.
 */
using UnityEngine;

public class CombatBehaviorShoot : CombatBehavior
{

    public GameObject weaponHook;
    private Enemy enemy;

    public Actor playerActor;

    public bool fireAtPlayer;
    public bool fireDownAtPlayer;
    public bool turnTowardsPlayer;

    public GunController gun;

    public float tellTime = 0.5f;
    public float fireRate = 0.5f;
    public float fireTime = 4;
    public float coolDownTime = 3;
    private bool firing;
    private float currentFiringTime;
    private float currentShotSpacing;

    // Alert tell
    public float flashRate = 0.05f;
    private float flashTime;
    public GameObject tellObject;
    private bool flash;

    // If true, the enemy will rotate so it's facing backwards when firing.
    // This is useful for forward-facing enemies that are meant to charge
    // at the player without facing them but are also meant to turn around
    // when firing.
    public bool turnWhenNotFiring;

    public float turnSpeed = 360f;
    private bool turning;
    private float turnAngle;

    void Start()
    {
        enemy = Utilities.GetComponentInParents<Enemy>(transform);
        playerActor = PlayerController.instance.gameObject.GetComponent<Actor>();
        Initialize();
    }

    public override void Initialize()
    {
        base.Initialize();

        // With a gun present, this starts in firing mode, so the first cycle opens with the tell
        // immediately.
        firing = (gun != null);
        currentFiringTime = 0f;
        currentShotSpacing = 0f;
        flash = false;
        flashTime = 0f;

        if (tellObject != null)
        {
            tellObject.SetActive(false);
        }
    }

    void Update()
    {
        if (gun == null)
        {
            return;
        }

        currentFiringTime += Time.deltaTime;

        if (firing)
        {
            // Tell plus firing lasts tellTime + fireTime, 4.5 seconds by default. Initialize
            // resets the counters and hides the tell; firing is then cleared so the cooldown
            // counts up from zero.
            if (currentFiringTime >= tellTime + fireTime)
            {
                Initialize();
                firing = false;
                if (turnWhenNotFiring)
                {
                    enemy.GetComponent<Mover>().RotateTowards(0);
                }
            }
        }
        else
        {
            // After coolDownTime seconds (3 by default), the timer restarts and the next tell
            // begins.
            if (currentFiringTime >= coolDownTime)
            {
                currentFiringTime = 0f;
                firing = true;
                if (turnWhenNotFiring)
                {
                    enemy.GetComponent<Mover>().RotateTowards(180);
                }
            }
        }

        if (firing)
        {
            // Called on every frame of the firing mode, including the tell.
            enemy.TriggerUseRangedWeapon(null);

            // If we're still in telling mode
            if (currentFiringTime < tellTime)
            {
                if (tellObject != null)
                {
                    tellObject.SetActive(true);
                }

                // The flash flag flips every flashRate seconds during the tell.
                flashTime += Time.deltaTime;
                if (flashTime >= flashRate)
                {
                    flash = !flash;
                    flashTime = 0f;
                }

            }
                // We're actually firing
            else
            {
                if (tellObject != null)
                {
                    tellObject.SetActive(false);
                }

                // Spacing starts at 0, so the first shot comes as soon as the tell ends and later
                // shots follow every fireRate. With fireTime 4 and fireRate 0.5, that is about
                // eight shots.
                currentShotSpacing -= Time.deltaTime;
                if (currentShotSpacing <= 0f)
                {
                    currentShotSpacing = fireRate;
                    if (turnTowardsPlayer && playerActor)
                    {
                        transform.LookAt(playerActor.transform);
                    }
                    // fireAtPlayer takes precedence over fireDownAtPlayer; only the latter passes
                    // true to FireAtActor.
                    if (fireAtPlayer)
                    {
                        gun.FireAtActor(playerActor, false);
                    }
                    else if (fireDownAtPlayer)
                    {
                        gun.FireAtActor(playerActor, true);
                    }
                    else
                    {
                        gun.Fire();
                    }
                }
            }
        }
    }

    public override void SetDamage(float damage)
    {
        Log.Error("Deprecated function, do not use this nonsense");
    }

    public bool IsFiring()
    {
        return firing;
    }
}
