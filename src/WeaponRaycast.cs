/*
 * Fires a mounted gun's bullets through the attached Ballistics.Weapon and tracks magazine and
 * reserve ammo. Start and InstallMod call Initiate, which refills the magazine and rebuilds the
 * bullet settings. Mount links the gun to a character whose target it aims at. Trigger is a
 * coroutine that keeps calling OpenFire with a random pause. OpenFire spends a round, calls
 * ShotsFired once per shotNum, and starts Reload when the magazine is empty; the shared
 * isBreaking, loopHandle and isReloading flags decide whether the next shot may go out.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Handles firing of bullets through the ballistics weapon
/// </summary>
public class WeaponRaycast : MonoBehaviour
{
    public Transform owner;
    private Character _Character;
    private Item _Item;
    private Ballistics.Weapon _Weapon;
    private ID _ID;

    public float muzzleSpeed = 150;
    public float recoil = (float)0.5;
    public float recoilRevoerySpeed = 3;
    public Transform iktarget;
    public int curMag = 30;
    public int ammo;
    public float damage;
    public float piercing;
    public float firingNoise;
    public float spread;
    public float inaccuracy;
    public float range;
    public float weight;
    public float movementSpeed;
    public int rof = 600;
    public int shotNum;
    public int magSize;
    public int bulletsToReload;
    public GameObject magPrefab;

    [HideInInspector]
    public float interval;
    
    [HideInInspector] 
    public float intervalTemp;

    AudioSource audioSource;

    public AudioClip curFiringSound;
    public AudioClip sndUnsilenced, sndsilenced, sndBolt, sndReload;
    

    private bool isBreaking = false;
    private bool loopHandle = false;
    private bool isReloading = false;
    private bool weaponReady = true;
    public Transform locator;
    private RaycastHit hit;

    private void Awake()
    {
        _Item = this.GetComponent<Item>();
        audioSource = GetComponent<AudioSource>();
        _Weapon = GetComponent<Ballistics.Weapon>();
        // A copy of a silenced gun keeps the silenced sound it was made with.
        if (curFiringSound == null)
        {
            curFiringSound = sndUnsilenced;
        }
    }

    public void Start()
    {
        Initiate();
    }

    /// <summary>
    /// Scales the stats by the mod's factors and adds its magazine bonus, so several mods compound;
    /// for example rof 600 with a factor of 1.2 becomes 720. Initiate then refills to the new size
    /// and applies the new muzzle speed.
    /// </summary>
    public void InstallMod(Item mod)
    {
        firingNoise *= mod.modFiringNoiseReduction;
        spread *= mod.modSpreadReduction;
        inaccuracy *= mod.modInaccuracyReduction;
        recoil *= mod.modRecoilReduction;
        muzzleSpeed *= mod.muzzleSpeedIncrease;
        recoilRevoerySpeed *= mod.modHandlingIncrease;
        damage *= mod.modDamageIncrease;
        rof = (int) (rof * mod.modRofIncrease);
        magSize += mod.modMagSizeIncrease;
        bulletsToReload = magSize;
        if (mod.isSilencer)
        {
            curFiringSound = sndsilenced;
        }

        Initiate();
    }

    /// <summary>
    /// Builds a fresh BulletInfo carrying this component's muzzleSpeed plus the mass, drag,
    /// diameter and hit mask already set on the Ballistics.Weapon.
    /// </summary>
    public void Initiate()
    {
        curMag = magSize;
        // A shotNum of zero would make OpenFire's loop shoot nothing, so it is raised to one.
        if (shotNum == 0)
        {
            shotNum = 1;
        }

        var m_Weapon = this.GetComponent<Ballistics.Weapon>();
        Ballistics.BulletInfo nBulletInfo = new Ballistics.BulletInfo();
        nBulletInfo.muzzleSpeed = muzzleSpeed;
        nBulletInfo.mass = m_Weapon.bulletInfo.mass;
        nBulletInfo.dragCoefficient = m_Weapon.bulletInfo.dragCoefficient;
        nBulletInfo.diameter = m_Weapon.bulletInfo.diameter;
        nBulletInfo.hitMask = m_Weapon.bulletInfo.hitMask;

        m_Weapon.bulletInfo = nBulletInfo;
    }

    /// <summary>
    /// Clears the flags that gate Trigger and Reload, so a later shot or reload is not blocked by
    /// state left over from before.
    /// </summary>
    public void OnDisable()
    {
        isBreaking = false;
        isReloading = false;
    }

    public void Mount(Transform _owner)
    {
        owner = _owner;
        _Character = owner.GetComponent<Character>();
        _ID = owner.GetComponent<ID>();
        // Kinematic and gravity-free so the gun follows its owner instead of being moved by
        // physics.
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;
        isBreaking = false;
        isReloading = false;
        StopTrigger();
    }


    public void DisMount()
    {
        transform.parent = RM.code.gameObject.transform;
        isBreaking = false;
        StopTrigger();
    }

    public void Draw()
    {
        isBreaking = false;
        isReloading = false;
        StopTrigger();
    }

    public void Holster()
    {
        isBreaking = false;
        isReloading = false;
        StopTrigger();
    }

    public void Drop()
    {
        transform.parent = Global.code.gameObject.transform;
        isBreaking = false;
        StopTrigger();
    }

    public IEnumerator Trigger()
    {
        // Seconds between shots from rounds per minute; rof 600 gives 0.1 s.
        interval = 60f / rof * 1f;
        loopHandle = true;
        weaponReady = true;
        if (_Character)
        {
            // Readiness is read only once, when the trigger is pulled.
            weaponReady = _Character.weaponReady;
        }

        while (loopHandle && !isBreaking && weaponReady)
        {
            if (isReloading)
            {
                yield break;
            }

            // Marks a shot in progress; it is cleared only after the pause, which ends one loop
            // pass.
            isBreaking = true;
            OpenFire();

            if (sndBolt != null)
            {
                yield return new WaitForSeconds(0.4f);
            }

            // Pistols wait the interval plus 0.1 to 0.35 s. Other guns wait 1.5 to 3 times the
            // interval half of the time, so at 0.1 s that pause is 0.15 to 0.3 s.
            if (_Item.itemType == ItemType.pistol)
            {
                intervalTemp = interval + Random.Range(0.1f, 0.35f);
            }
            else
            {
                if (Random.Range(0, 100) < 50)
                {
                    intervalTemp = interval * Random.Range(1.5f, 3f);
                }
                else
                {
                    intervalTemp = interval * Random.Range(1, 1);
                }
            }
            yield return new WaitForSeconds(intervalTemp);
            isBreaking = false;
            yield return null;
        }
    }

    public void StopTrigger()
    {
        loopHandle = false;
    }

    /// <summary>
    /// Does nothing while reloading or with no reserve ammo. Otherwise it stops the trigger loop
    /// and, if the magazine is not full, hides the magazine model, plays the bolt sound, starts the
    /// reload animation and calls Reloaded after 3 s.
    /// </summary>
    public IEnumerator Reload()
    {
        if (!isReloading && (ammo > 0))
        {
            StopTrigger();
            if (magSize - curMag > 0)
            {
                isReloading = true;

                // Swap Mag
                if (magPrefab != null)
                {
                    magPrefab.SetActive(false);
                }

                if (sndBolt != null)
                {
                    audioSource.clip = sndBolt;
                    audioSource.Play();
                }

                owner.GetComponent<Animator>().SetTrigger("IsReload");
                yield return new WaitForSeconds(3);
                Reloaded();
            }
            else
            {
                isReloading = false;
            }
        }
    }

    public void Reloaded()
    {
        isReloading = false;
        int needed = magSize - curMag;
        if (ammo > needed)
        {
            curMag = magSize;
        }
        else
        {
            curMag = curMag + ammo;
        }

        if (magPrefab != null)
        {
            magPrefab.SetActive(true);
        }
    }

    public void OpenFire()
    {
        // A gun whose owner is dead (tagged "D") or gone never fires.
        if (owner == null || owner.tag == "D")
        {
            return;
        }

        if ((curMag > 0) && !isReloading && (ammo > 0))
        {
            curMag--;
            ammo--;
            var _muzzle = Instantiate(RM.code.muzzleFlash, locator.position, locator.rotation);
            _muzzle.transform.forward = transform.forward;

            PlayAudioAtPos.PlayClipAt(curFiringSound, transform.position, 0.3f, 1, Random.Range(0.8f, 1.2f), 5, 500, 1.02f);

            // Without a mounted Character the round is still spent and the flash and sound still
            // play, but no bullet is shot.
            if (_Character)
            {
                owner.GetComponent<Animator>().SetTrigger("IsShoot");

                // Each shot cuts spreadRate by 20% while it is above 0.3, for example from 1.0 to
                // 0.8.
                if (_Character != null && _Character.spreadRate > 0.3f)
                {
                    _Character.spreadRate *= 0.8f;
                }

                for (int i = 0; i < shotNum; i++)
                {
                    ShotsFired();
                }
            }
        }

        // Runs even if no round went out, so an empty magazine always leads to a reload.
        if (curMag <= 0 && !isReloading)
        {
            StartCoroutine(Reload());
        }
    }

    /// <summary>
    /// Aims the locator at the body 75% of the time, with a vertical offset of -0.5 to 0.35, and
    /// otherwise at the head, with -0.1 to 0.2. It then jitters pitch and yaw by up to the owner's
    /// shakiness and shoots at double muzzle speed. Expects a mounted owner, because _Character and
    /// its _ID are read directly.
    /// </summary>
    public void ShotsFired()
    {
        //加入准星偏移
        if (_Character != null && _Character.target != null)
        {
            if (Random.Range(0f, 1f) < 0.75f)
            {
                locator.forward = _Character.targetBody.position + new Vector3(0, Random.Range(-0.5f, 0.35f), 0) - locator.position;
            }
            else
            {
                locator.forward = _Character.targetHead.position + new Vector3(0, Random.Range(-0.1f, 0.2f), 0) - locator.position;
            }
        }

        float finalShakness = _Character._ID.GetFinalShakeness();
        //枪口方向偏移
        Vector3 currentEulerAngles = locator.eulerAngles;
        currentEulerAngles.x -= Random.Range(-finalShakness, finalShakness);
        currentEulerAngles.y -= Random.Range(-finalShakness, finalShakness);
        locator.eulerAngles = currentEulerAngles;

        _Weapon.bulletInfo.muzzleSpeed = muzzleSpeed*2;
        GetComponent<Ballistics.Weapon>().Shoot(locator.forward, _Character.transform);
    }

    /// <summary>
    /// Waits one frame, then pushes the hit rigidbody at the hit point along the gun's forward with
    /// damage times 20, so 5 damage gives 100.
    /// </summary>
    public IEnumerator AddForce(RaycastHit hit, float _damage)
    {
        yield return null;
        if (hit.rigidbody != null)
        {
            hit.rigidbody.AddForceAtPosition(_damage * 20 * transform.forward, hit.point);
        }
    }
}
