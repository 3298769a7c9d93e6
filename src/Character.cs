/*
 * Drives one combat character: it moves the navigation agent, steers the Animator and picks
 * targets, cover, weapons and grenades, and it switches between a live animated body and a ragdoll
 * on death. Start schedules repeating calls by faction: CS picks tactics and firing odds,
 * ScanTargets picks a target, CheckCombatStats fires and throttles the agent, and Strategy handles
 * goals and utility items. These write shared fields such as target, triggerChance, curCoverPose
 * and speed, and LateUpdate reads them each frame to turn the body and feed the Animator. A value
 * of Vector3.zero in the position fields means that nothing is set.
 */
using UnityEngine;
using UnityEngine.UI;
using RealisticEyeMovements;
using System.Collections.Generic;
using FIMSpace.BonesStimulation;
using UnityEngine.AI;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake so that the per-frame code does not call the transform property again.
    /// </summary>
    Transform myTransform;

    [HideInInspector]
    public ID _ID;
    AudioSource audioSource;
    Animator anim;
    NavMeshAgent agent;
    LODSwitcher lodswitcher;
    /// <summary>
    /// Hash of the "nomove" state tag. CheckCombatStats compares it with the current base-layer
    /// state to stop the agent during animations that must not move.
    /// </summary>
    int nomoveHash;

    public Transform target;
    [HideInInspector]
    public Transform targetHead;
    [HideInInspector]
    public Transform targetBody;
    public float inaccuracy;
    public bool canSurroundPlayer;
    /// <summary>
    /// Direction the body turns toward, set in LateUpdate. When it is zero, the current heading is
    /// kept.
    /// </summary>
    public Vector3 facingDir;
    /// <summary>
    /// Percent chance (0–100) that CheckCombatStats pulls the trigger on a tick. CS recomputes it
    /// from the distance to the target.
    /// </summary>
    float triggerChance;
    /// <summary>
    /// Written to the Animator "Stance" integer. SetStance treats 0 as standing and 1 as crouching.
    /// </summary>
    public int stance;
    /// <summary>
    /// Reset to 1 on every target change. Hit grows it only while it is below 1.
    /// </summary>
    public float spreadRate;

    public Transform necklower;
    public Transform head;
    public Transform neckupper;
    /// <summary>
    /// Bind-pose local positions of the neck and head bones, captured in Awake and written back in
    /// Die before the ragdoll takes over.
    /// </summary>
    public Vector3 neckupperPos;
    public Vector3 necklowerPos;
    public Vector3 headPos;

    public Transform rGrip;
    public bool weaponReady;

    [HideInInspector]
    public bool isDisplay;
    public Transform strategicGoalTarget;
    public Transform goalTarget;
    public Transform treatingTarget;
    /// <summary>
    /// Last known position of the target. LateUpdate keeps facing it after the target is lost,
    /// until SetGoal or a random tactics roll clears it to zero.
    /// </summary>
    public Vector3 previousTargetPosition;
    /// <summary>
    /// Last manual goal from SetGoal. FinishUseMedbox uses it to resume that goal after healing a
    /// teammate.
    /// </summary>
    public Vector3 previousGoalDestination;

    public Transform[] patrolPoints;

    public Transform chestBone;
    public Transform righthandIKTarget;
    public Transform lefthandIKTarget;
    public Transform forwardTarget;
    /// <summary>
    /// Chosen cover point, or zero when there is none. The tactics methods return here, and
    /// FindCover rerolls it.
    /// </summary>
    public Vector3 curCoverPose;

    /// <summary>
    /// Value for the Animator "Speed" parameter, set to 1 or 3 by CS.
    /// </summary>
    public float speed;

    public GameObject[] props;
    public GameObject[] hairs;

    public BonesStimulator simulatorLeftLeg;
    public BonesStimulator simulatorRightLeg;
    public BonesStimulator simulatorLeftArm;
    public BonesStimulator simulatorRightArm;
    public BonesStimulator simulatorLeftBreast;
    public BonesStimulator simulatorRightBreast;


    /// <summary>
    /// Counts CS ticks (one per second) since the last goal change or idle radio line.
    /// </summary>
    public int idleTimer;
    /// <summary>
    /// Cooldown in CS ticks before the engaging radio line may play again. FriendlyTactics counts
    /// it down, and SetTarget sets it to 20.
    /// </summary>
    public int engagingVoiceTimer;
    /// <summary>
    /// True while SetAnimation's action clip plays. It blocks hand IK and a second medbox use, and
    /// it makes LateUpdate face the patient.
    /// </summary>
    bool onOverrideAnimation;
    bool reloading;
    public bool targetInsight;
    /// <summary>
    /// Multiplier on Animator and agent speed, taken down by equipped armor and helmet in
    /// FriendlyTactics.
    /// </summary>
    float movementSpeedReduction = 1;
    /// <summary>
    /// Rolled once in Awake. When true, an enemy with no target skips the FindCover branch of
    /// EnemyTactics.
    /// </summary>
    bool AIStayWhereTheyAre;

    [HideInInspector]
    public UpdateSlider emotionControler;



    /// <summary>
    /// Ragdoll bones. Each one that has a Rigidbody is made kinematic while alive and given physics
    /// in Die.
    /// </summary>
    public List<Transform> bones = new List<Transform>();

    /// <summary>
    /// Caches components, creates a free "Goal" transform, turns off the props and bone
    /// stimulators, and records the neck and head bind positions. It ends with Revive so that each
    /// character starts animated with its ragdoll off.
    /// </summary>
    public void Awake()
    {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        _ID = GetComponent<ID>();
        agent = GetComponent<NavMeshAgent>();
        lodswitcher = GetComponent<LODSwitcher>();
        // Root motion moves the body from the animation, and an angular speed of 0 stops the agent
        // from rotating it. Turning is left to the facingDir lerp in LateUpdate.
        anim.applyRootMotion = true;
        anim.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
        myTransform = transform;
        HandleWeapon();
        // goalTarget is a separate object, so it can be parented under a followed transform
        // (SetFollowGoal) or left free at a fixed point (SetGoal).
        goalTarget = new GameObject().transform;
        goalTarget.name = "Goal";
        anim.SetLayerWeight(1, 0);
        agent.radius = 0.45f;
        agent.angularSpeed = 0;
        // 15% chance Ai will walk and stay its close quarters area
        if (Random.Range(0, 100) < 15)
        {
            AIStayWhereTheyAre = true;
        }
        gameObject.layer = 0;

        nomoveHash = Animator.StringToHash("nomove");

        // Null slots in the props array are skipped.
        foreach (GameObject g in props)
        {
            if (g)
                g.SetActive(false);
        }

        if (simulatorLeftLeg)
        {
            simulatorLeftLeg.enabled = false;
        }
        if (simulatorRightLeg)
        {
            simulatorRightLeg.enabled = false;
        }
        if (simulatorLeftArm)
        {
            simulatorLeftArm.enabled = false;
        }
        if (simulatorRightArm)
        {
            simulatorRightArm.enabled = false;
        }
        if (simulatorLeftBreast)
        {
            simulatorLeftBreast.enabled = false;
        }
        if (simulatorRightBreast)
        {
            simulatorRightBreast.enabled = false;
        }

        if (necklower)
            necklowerPos = necklower.localPosition;
        if (neckupper)
            neckupperPos = neckupper.localPosition;
        if (head)
            headPos = head.localPosition;


        Revive();

    }
    /// <summary>
    /// Sets up the scheduled AI only for characters that are not on display and not in gun-testing
    /// mode. Eye and head look scripts run only when Scene.code.isWorld is true.
    /// </summary>
    public void Start()
    {
        HolsterWeapon();

        if (GetComponent<EyeAndHeadAnimator>())
        {
            if (Scene.code.isWorld)
            {
                GetComponent<EyeAndHeadAnimator>().enabled = true;
                GetComponent<LookTargetController>().enabled = true;
            }
            else
            {
                GetComponent<EyeAndHeadAnimator>().enabled = false;
                GetComponent<LookTargetController>().enabled = false;
            }
        }


        if (!isDisplay && !Global.code.testingGuns)
        {
            if (_ID.isCivilian)
            {
                // Civilians get only CS and CheckCombatStats. They never scan for targets or run
                // Strategy.
                InvokeRepeating("CS", 0, 1); // civilian targeting update rate
                InvokeRepeating("CheckCombatStats", 0, 0.3f);
            }
            else
            {
                if (_ID.isFriendly)
                {
                    InvokeRepeating("ScanTargets", 0.25f, 0.3f); // friendly targeting update rate
                    InvokeRepeating("CS", 0, 1);

                }
                else
                {
                    InvokeRepeating("CS", 0, 1);
                    InvokeRepeating("ScanTargets", 0.25f, 0.4f); // enemy targeting update rate
                }
                InvokeRepeating("CheckCombatStats", 0, 0.35f);

                // Strategy first runs 2 seconds after Start and then every 10 seconds. It is the
                // only scheduled call besides CS that picks goals and items.
                InvokeRepeating("Strategy", 2, 10);
            }

            if (GetComponent<NavMeshAgent>() != null)
            {

                // The agent is disabled while the bones are made kinematic and moved to layer 9,
                // and it is enabled again afterwards.
                GetComponent<NavMeshAgent>().enabled = false;
            }

            foreach (Transform b in bones)
            {
                if (b.GetComponent<Rigidbody>() != null)
                {
                    b.GetComponent<Rigidbody>().useGravity = false;
                    b.GetComponent<Rigidbody>().isKinematic = true;
                    b.gameObject.layer = 9;
                }
            }

            // Non-friendly characters start with their map icon off. SetTarget can show it for a
            // time when a friendly carries the "TM" item.
            if (!_ID.isFriendly)
            {
                GetComponent<MapIcon>().enabled = false;
            }

            if (GetComponent<NavMeshAgent>() != null)
            {
                GetComponent<NavMeshAgent>().enabled = true;
            }

        }



        // In gun-testing mode the normal schedule is skipped, and a weapon is drawn once after one
        // second.
        if (Global.code.testingGuns)
        {
            Invoke("SwitchWeapon", 1);
        }

    }

    /// <summary>
    /// Runs after animation each frame. It freezes the character while a GUI is open, picks
    /// facingDir from the target, the last known position, the path or, for friendlies, the camera,
    /// and feeds the path direction to the Animator.
    /// </summary>
    public void LateUpdate()
    {
        // Characters tagged "D" by Die are skipped entirely.
        if (gameObject.tag == "D")
            return;

        if (Global.code.onGUI)
        {
            // anim.speed and agent.speed stay at 0 until the GUI closes. The next non-GUI frame
            // restores anim.speed, and CheckCombatStats restores agent.speed.
            anim.speed = 0;
            agent.speed = 0;
            if (_ID.itemInHand)
                _ID.itemInHand.SendMessage("StopTrigger", SendMessageOptions.DontRequireReceiver);
            return;
        }
        anim.speed = 1 * movementSpeedReduction;

        if (isDisplay)
            return;

        // Measured from the Animator, because root motion, not the agent, moves the body.
        _ID.movementSpeed = anim.velocity.magnitude;


        if (target)
        {

            facingDir = target.position - myTransform.position;
            facingDir = facingDir.normalized;

            // Only while the agent still has path left past its stopping distance does the local
            // move direction go to the Animator. Otherwise the blend parameters damp toward zero.
            if (agent.hasPath && agent.remainingDistance > agent.stoppingDistance)
            {
                Vector2 dir = GetDirection(transform.forward, agent.desiredVelocity.normalized);
                // The damp time is 1 s, and the frame delta is tripled so the damping settles
                // about three times faster.
                anim.SetFloat("X", dir.x, 1f, Time.deltaTime * 3);
                anim.SetFloat("Y", dir.y, 1f, Time.deltaTime * 3);
                anim.SetFloat("Speed", speed, 1f, Time.deltaTime * 3);
            }
            else
            {
                anim.SetFloat("X", 0, 1f, Time.deltaTime * 3);
                anim.SetFloat("Y", 0, 1f, Time.deltaTime * 3);
                anim.SetFloat("Speed", 0, 1f, Time.deltaTime * 3);
            }

        }
        else
        {

            // With no target, the body keeps facing the last known target position until that
            // field is cleared to zero.
            if (previousTargetPosition != Vector3.zero)
            {
                facingDir = previousTargetPosition - myTransform.position;
            }
            else
            {
                // Faces along the path only when it is really walking: a non-zero desired
                // velocity, more than 2 units still to go and an actual speed above 0.2.
                if (agent.desiredVelocity != Vector3.zero && agent.remainingDistance > 2 && agent.velocity.magnitude > 0.2f)
                {
                    facingDir = agent.desiredVelocity;
                }
                else
                {
                    if (_ID.isFriendly)
                    {
                        // An idle friendly has a 2% chance per frame to turn the way the camera
                        // looks. This happens only if a 5-unit ray from the eye toward the
                        // player's hit point finds nothing on layer 0 (mask 1).
                        if (Random.Range(0, 1000) < 20)
                        {

                            int layermask = 1;

                            if (!Physics.Raycast(_ID.eye.position, PlayerControl.code.hit.point - _ID.eye.position, 5, layermask))
                            {
                                facingDir = RPGCamera.code.transform.forward;
                            }
                        }
                    }
                    else
                    {
                        // An idle non-friendly keeps its current heading.
                        facingDir = Vector3.zero;
                    }
                }

            }

            facingDir = facingDir.normalized;
            if (agent.hasPath && agent.remainingDistance > agent.stoppingDistance)
            {
                print(transform.name);
                Vector2 dir = GetDirection(transform.forward, agent.desiredVelocity.normalized);
                anim.SetFloat("X", dir.x, 1, Time.deltaTime * 3);
                anim.SetFloat("Y", dir.y, 1, Time.deltaTime * 3);
                anim.SetFloat("Speed", speed, 1, Time.deltaTime * 3);

            }
            else
            {
                anim.SetFloat("X", 0, 1, Time.deltaTime * 3);
                anim.SetFloat("Y", 0, 1, Time.deltaTime * 3);
                anim.SetFloat("Speed", 0, 1, Time.deltaTime * 3);
            }


        }

        // Reaching within 1 unit of the patient starts the medbox. While that animation plays, the
        // body turns to face the patient even if a target was set.
        if (treatingTarget)
        {
            if (Vector3.Distance(treatingTarget.position, myTransform.position) < 1)
            {
                UseMedbox();
            }
            if (onOverrideAnimation)
            {
                facingDir = treatingTarget.position - myTransform.position;
                facingDir = facingDir.normalized;
            }
        }

        if (facingDir != Vector3.zero)
        {
            // Unclamped lerp with t = deltaTime × 10. At 60 fps t is about 0.17, so roughly a
            // sixth of the remaining turn is covered each frame.
            myTransform.forward = Vector3.LerpUnclamped(myTransform.forward, facingDir, Time.deltaTime * 10);
        }
        // Pitch and roll are zeroed so the character stays upright whatever facingDir points at.
        myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);

        if (Global.code.testingGuns)
        {
            if (Global.code.crouch)
                SetStance(1);
            else
                SetStance(0);
        }

    }

    public void SetDirection(Vector3 dir)
    {


    }


    /// <summary>
    /// Moves to a random spot around the character. The integer Random.Range gives −5 to 4 on each
    /// of x and z, so the offset can also be zero.
    /// </summary>
    public void Evade()
    {
        SetDestination(myTransform.position + new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)));
    }

    /// <summary>
    /// Holsters first, then equips the stored pistol or rifle and sets its Animator weapon index.
    /// An unknown type, or a missing weapon, leaves the character empty-handed with layer 1 at
    /// weight 0. weaponReady turns on one second later.
    /// </summary>
    public void DrawWeapon(string type)
    {




        HolsterWeapon();
        if (type == "pistol")
        {
            if (_ID.tempPistol)
            {

                anim.SetInteger("WeaponIndex", 2);

                _ID.itemInHand = _ID.tempPistol;

            }
        }
        else if (type == "rifle")
        {
            if (_ID.tempRifle)
            {

                anim.SetInteger("WeaponIndex", 1);

                _ID.itemInHand = _ID.tempRifle;

            }

        }
        SetEquipmentLocation(_ID.itemInHand, rGrip);
        if (_ID.itemInHand)
        {
            // Friendlies without a Girl component get a new right-hand IK target built from the
            // weapon's prefab. Any earlier target is destroyed first, so only one exists.
            if (_ID.isFriendly && !GetComponent<Girl>())
            {
                if (righthandIKTarget)
                {
                    Destroy(righthandIKTarget.gameObject);
                }
                righthandIKTarget = Utility.Instantiate(_ID.itemInHand.GetComponent<WeaponRaycast>().iktarget);
                righthandIKTarget.GetComponent<RightHandIKTarget>().Initiate(this);
            }
            anim.SetLayerWeight(1, 1);
        }
        Invoke("WeaponReady", 1);
    }

    void WeaponReady()
    {
        weaponReady = true;
        HandleWeapon();
    }

    /// <summary>
    /// Hides the held weapon, resets the weapon index and layer 1 weight, and clears weaponReady.
    /// The layer weight is reset even when nothing was held.
    /// </summary>
    public void HolsterWeapon()
    {

        if (_ID.itemInHand)
        {
            _ID.itemInHand.gameObject.SetActive(false);
            anim.SetInteger("WeaponIndex", 0);
            _ID.itemInHand = null;
            weaponReady = false;
        }
        if (anim)
            anim.SetLayerWeight(1, 0);

    }



    /// <summary>
    /// Reaction to being shot: a random action from 100 to 105 for 0.5 s, a 15% radio call for
    /// friendlies, an evade move and a 25% chance to crouch.
    /// </summary>
    public void Hit(float point)
    {

        SetAnimation(Random.Range(100, 106), 0.5f, false);
        if (Random.Range(0, 100) < 15)
            if (_ID.isFriendly)
                _ID.girl.PlayHelpRadio();
        Evade();

        // Grows by 10% only while below 1, so for example 0.8 becomes 0.88. A value of 1, which
        // SetTarget sets, stays at 1.
        if (spreadRate < 1)
            spreadRate *= 1.1f;

        if (Random.Range(0f, 1f) < 0.25f)
            SetStance(1);

    }

    /// <summary>
    /// Runs once per character, because the "D" tag set first makes later calls do nothing. It
    /// stops the scheduled calls (CS keeps running but returns early), turns off the agent and
    /// animator, turns on ragdoll physics, drops the weapon and reports the kill.
    /// </summary>
    public void Die()
    {
        if (gameObject.tag != "D")
        {
            gameObject.tag = "D";

            // CS is not cancelled, so LOD switching by distance still runs on a dead body.
            CancelInvoke("ScanTargets");
            CancelInvoke("CheckCombatStats");
            CancelInvoke("Strategy");

            // The neck and head bones go back to their bind positions before the ragdoll takes
            // over.
            if (necklower)
                necklower.localPosition = (necklowerPos);
            if (neckupper)
                neckupper.localPosition = (neckupperPos);
            if (head)
                head.localPosition = (headPos);

            if (agent != null)
                agent.enabled = false;

            if (GetComponent<MapIcon>())
                Destroy(GetComponent<MapIcon>());
            if (GetComponent<Animator>())
                GetComponent<Animator>().enabled = false;
            if (GetComponent<CharacterController>())
                GetComponent<CharacterController>().enabled = false;
            if (GetComponent<NavMeshAgent>())
                GetComponent<NavMeshAgent>().enabled = false;

            foreach (Transform b in bones)
            {
                if (b.GetComponent<Rigidbody>() != null)
                {
                    b.GetComponent<Rigidbody>().useGravity = true;
                    b.GetComponent<Rigidbody>().isKinematic = false;
                }
            }

            if (_ID.itemInHand)
            {
                // The weapon is unparented and given physics so that it falls on its own. This
                // assumes the weapon has a Rigidbody.
                _ID.itemInHand.transform.SetParent(null);
                _ID.itemInHand.GetComponent<Rigidbody>().useGravity = true;
                _ID.itemInHand.GetComponent<Rigidbody>().isKinematic = false;
            }


            // Attribution needs a damageSource that has an ID component. With no source, no hint
            // or money is given.
            if (_ID.damageSource)
            {
                if (_ID.damageSource.GetComponent<ID>().isFriendly)
                {
                    if (_ID.damageSource.GetComponent<PlayerControl>())
                    {
                        if (_ID.headshot)
                        {
                            Global.code.uiCombat.AddRollHint("You killed " + _ID.girl.GetName() + "(Headshot)", Color.white);
                        }
                        else
                        {
                            Global.code.uiCombat.AddRollHint("You killed " + _ID.girl.GetName(), Color.white);
                        }
                        Scene.code.kills += 1;
                        Global.code.AddAchievementsPoint(AchievementType.Kill_10);
                        SteamMain.code.SteamAchievements.AchiInfo.AddSteamAchiPrograss(SteamAchievementKeys.KILL_MAN_10);

                    }
                    else
                    {

                        if (_ID.headshot)
                        {
                            Global.code.uiCombat.AddRollHint(_ID.damageSource.GetComponent<ID>().girl.GetName() + " killed " + _ID.girl.GetName() + "(Headshot)", Color.white);
                        }
                        else
                        {
                            Global.code.uiCombat.AddRollHint(_ID.damageSource.GetComponent<ID>().girl.GetName() + " killed " + _ID.girl.GetName(), Color.white);
                        }
                        _ID.damageSource.GetComponent<ID>().girl.PlayTargetDownRadio();
                        _ID.damageSource.GetComponent<ID>().girl.AddExp(50);
                    }

                    // Any friendly killer earns 50 plus the mission level, whatever the victim. A
                    // friendly killing a civilian on a level 3 mission nets 53 − 300 = −247.
                    Scene.code.AddMoneyEarned(50 + Global.code.curmission.level);
                }
                else if (_ID.isFriendly)
                {
                    if (_ID.headshot)
                    {
                        Global.code.uiCombat.AddRollHint(_ID.girl.GetName() + " is down (Headshot)", Color.red);
                    }
                    else
                    {
                        Global.code.uiCombat.AddRollHint(_ID.girl.GetName() + " is down", Color.red);
                    }
                }

                // Killing a civilian
                if (_ID.isCivilian)
                {
                    // The civilian penalty applies whoever fired. Only the player-controlled
                    // killer also sees the prompt.
                    Scene.code.AddMoneyEarned(-300);
                    if (_ID.damageSource.GetComponent<PlayerControl>())
                        Global.code.uiCombat.AddPrompt("Stop shooting at civilians!", Color.white);
                }

            }

        }

    }

    /// <summary>
    /// Puts the character back into animated mode: agent and Animator on, and every bone Rigidbody
    /// kinematic with no gravity. Awake relies on this for the starting state.
    /// </summary>
    public void Revive()
    {


        agent.enabled = true;


        anim.enabled = true;


        foreach (Transform b in bones)
        {
            if (b.GetComponent<Rigidbody>() != null)
            {
                b.GetComponent<Rigidbody>().isKinematic = true;
                b.GetComponent<Rigidbody>().useGravity = false;
            }
        }



    }
    /// <summary>
    /// Consumes a medbox, plays action 9000 for 3.5 s with the weapon hidden, and heals the patient
    /// by 5 plus medicalGrade. The onOverrideAnimation guard stops LateUpdate from starting it
    /// again every frame while in range.
    /// </summary>
    void UseMedbox()
    {
        if (!onOverrideAnimation)
        {

            target = null;

            _ID.girl.ConsumeItemByName("Medbox");
            SetAnimation(9000, 3.5f, true);
            print("Treating Teammate");
            treatingTarget.GetComponent<ID>().AddHealth(5 + _ID.girl.medicalGrade);
            CancelInvoke("FinishUseMedbox");
            // FinishUseMedbox runs at 3 s, before the 3.5 s animation ends. treatingTarget is
            // therefore cleared while the guard is still up, and the patient is not treated twice.
            Invoke("FinishUseMedbox", 3);

        }
    }
    /// <summary>
    /// Ends treatment and returns to the last manual goal, if one was ever set. A follow goal from
    /// SetFollowGoal is not restored.
    /// </summary>
    void FinishUseMedbox()
    {
        if (treatingTarget)
        {
            treatingTarget = null;
            if (previousGoalDestination != Vector3.zero)
                SetGoal(previousGoalDestination);
        }
    }

    /// <summary>
    /// Heals the character itself by 50 plus medicalGrade if a medkit is in the inventory.
    /// Otherwise it does nothing.
    /// </summary>
    void UseMedkit()
    {
        if (_ID.girl.GetItemByName("Medkit"))
        {
            _ID.girl.ConsumeItemByName("Medkit");
            print("Using Medkit");
            _ID.AddHealth(50 + _ID.girl.medicalGrade);
            Global.code.uiCombat.AddRollHint(_ID.girl.characterName[Global.code.uiSettings.language] + " used medkit", Color.white);
        }
    }

    /// <summary>
    /// Throws a frag only if one is carried. The grenade is spawned 80 units above the aim point
    /// with a horizontal scatter of ±(0.25 × (100 − proficiency) + 5); at proficiency 60 that is
    /// ±15 units.
    /// </summary>
    void UseGrenade(Vector3 pos)
    {
        if (_ID.girl.GetItemByName("HE Grenade"))
        {
            _ID.girl.ConsumeItemByName("HE Grenade");
            SetAnimation(8001, 1.7f, false);
            print("frag out");
            _ID.girl.PlayGrenadeRadio();
            Transform grenadeobj = Instantiate(RM.code.grenade, pos, Quaternion.identity) as Transform;

            float inaccuracy = 100 - _ID.girl.proficiencyGrenade;
            inaccuracy *= 0.25f;
            inaccuracy += 5;
            grenadeobj.position = pos + new Vector3(Random.Range(-inaccuracy, inaccuracy), 80, Random.Range(-inaccuracy, inaccuracy));

            grenadeobj.GetComponent<Explosive>().owner = transform;
            grenadeobj.GetComponent<Grenade>().Trigger();
        }
    }

    /// <summary>
    /// Unlike the hand-thrown items, this one needs no inventory item. It scatters ±50 units
    /// (integer range −50..49) and spawns 80 to 159 units up.
    /// </summary>
    void UseRifleGrenade(Vector3 pos)
    {

        print("rifle grenades out");

        Transform grenadeobj = Instantiate(RM.code.rifleGrenade, pos, Quaternion.identity) as Transform;
        grenadeobj.position = pos + new Vector3(Random.Range(-50, 50), Random.Range(80, 160), Random.Range(-50, 50));

        grenadeobj.GetComponent<Explosive>().owner = transform;
        grenadeobj.GetComponent<Grenade>().Trigger();
    }

    /// <summary>
    /// Same scheme as UseGrenade with a 0.20 factor. At proficiency 60 the scatter is ±(40 × 0.20 +
    /// 5) = ±13 units.
    /// </summary>
    void UseFlashbang(Vector3 pos)
    {
        if (_ID.girl.GetItemByName("Flashbang"))
        {
            _ID.girl.ConsumeItemByName("Flashbang");
            SetAnimation(8001, 1.7f, false);
            print("flash out");
            _ID.girl.PlayFlashbangRadio();
            Transform flashbangobj = Instantiate(RM.code.flashbang, pos, Quaternion.identity) as Transform;
            float inaccuracy = 100 - _ID.girl.proficiencyGrenade;
            inaccuracy *= 0.20f;
            inaccuracy += 5;
            flashbangobj.position = pos + new Vector3(Random.Range(-inaccuracy, inaccuracy), 80, Random.Range(-inaccuracy, inaccuracy));

            flashbangobj.GetComponent<Explosive>().owner = transform;
            flashbangobj.GetComponent<Grenade>().Trigger();
        }

    }

    /// <summary>
    /// Uses the same scatter formula as the flashbang and plays no radio line. Strategy calls it on
    /// the character's own position.
    /// </summary>
    void UseSmoke(Vector3 pos)
    {
        if (_ID.girl.GetItemByName("Smoke Grenade"))
        {
            _ID.girl.ConsumeItemByName("Smoke Grenade");
            SetAnimation(8001, 1.7f, false);
            print("smoke out");
            Transform smokeobj = Instantiate(RM.code.smokeGrenade, pos, Quaternion.identity) as Transform;

            float inaccuracy = 100 - _ID.girl.proficiencyGrenade;
            inaccuracy *= 0.20f;
            inaccuracy += 5;
            smokeobj.position = pos + new Vector3(Random.Range(-inaccuracy, inaccuracy), 80, Random.Range(-inaccuracy, inaccuracy));

            smokeobj.GetComponent<Explosive>().owner = transform;
            smokeobj.GetComponent<Grenade>().Trigger();
        }
    }

    /// <summary>
    /// Ignored while the GameObject is inactive. The crouching flag on _ID changes only while a
    /// weapon is held, but the Animator stance is always set.
    /// </summary>
    public void SetStance(int _stance)
    {
        if (gameObject.activeSelf == false)
            return;

        stance = _stance;
        anim.SetInteger("Stance", stance);

        if (_ID.itemInHand)
        {

            if (_stance == 0)
            {
                _ID.crouching = false;
            }
            else if (_stance == 1)
            {
                _ID.crouching = true;
            }
        }

    }



    /// <summary>
    /// The reloading flag makes repeat calls do nothing until Reloaded clears it.
    /// </summary>
    public void Reload()
    {
        if (_ID.itemInHand && !reloading)
        {
            _ID.girl.PlayReloadingRadio();

            _ID.itemInHand.SendMessage("Reload", SendMessageOptions.DontRequireReceiver);
            DetachWeapon();
            reloading = true;
        }
    }

    public void Reloaded()
    {
        if (_ID.itemInHand)
            _ID.itemInHand.SendMessage("Reloaded", SendMessageOptions.DontRequireReceiver);
        reloading = false;
        HandleWeapon();
    }

    /// <summary>
    /// Picks a cover point or, when no cover object is close, a nearby terrain tree, and walks
    /// there. A character already within 2 units of its current cover point searches again only 20%
    /// of the time.
    /// </summary>
    public void FindCover()
    {


        List<Transform> coverSpots = new List<Transform>();

        bool findCover = false;

        if (curCoverPose != Vector3.zero && Vector3.Distance(curCoverPose, transform.position) < 2)
        {
            if (Random.Range(0, 100) < 20)
            {
                findCover = true;
            }
        }
        else
        {
            findCover = true;
        }
        // Friendlies only look for cover within 5 units and enemies within 15. Both also require
        // less than 2 units of height difference.
        float distThreshold = 15;
        if (_ID.isFriendly)
        {
            distThreshold = 5;
        }
        if (findCover)
        {
            foreach (Transform cover in Scene.code.covers.items)
            {
                if (cover && Vector3.Distance(cover.position, myTransform.position) < distThreshold && Mathf.Abs(cover.position.y - myTransform.position.y) < 2)
                    coverSpots.Add(cover);
            }

            if (coverSpots.Count > 0)
            {
                Transform n = coverSpots[Random.Range(0, coverSpots.Count)];
                // With a target, the chosen cover's pose farthest from that target is used.
                // Without one, friendlies take the pose nearest the player and enemies the one
                // farthest from the player.
                if (target != null)
                {
                    curCoverPose = Utility.GetFarestObject(n.GetComponent<Cover>().coverPoses, target).position;
                }
                else
                {
                    if (_ID.isFriendly)
                        curCoverPose = Utility.GetNearestObject(n.GetComponent<Cover>().coverPoses, PlayerControl.code.transform).position;
                    else
                        curCoverPose = Utility.GetFarestObject(n.GetComponent<Cover>().coverPoses, PlayerControl.code.transform).position;
                }

                SetDestination(curCoverPose);
            }
            else
            {
                Vector3 bushpos;
                if (_ID.isFriendly)
                    bushpos = GetNearestTreePos(myTransform.position, 10);
                else
                    bushpos = GetNearestTreePos(myTransform.position, 25);

                // GetNearestTreePos returns zero when nothing is found, and in that case the
                // current cover point is kept.
                if (bushpos != Vector3.zero)
                {
                    curCoverPose = bushpos;
                    SetDestination(curCoverPose);
                }
            }
        }
    }

    /// <summary>
    /// Parents goalTarget to the followed transform so it moves along with it. FriendlyTactics then
    /// keeps steering toward it while it is more than 2 units away.
    /// </summary>
    public void SetFollowGoal(Transform goal, float stoppingDist)
    {
        goalTarget.SetParent(goal);
        goalTarget.localPosition = Vector3.zero;
        SetDestination(goal.position);
        agent.stoppingDistance = stoppingDist;
        idleTimer = 0;

        if (_ID.girlCombatIcon)
            _ID.girlCombatIcon.iconFollowing.SetActive(true);
    }

    /// <summary>
    /// Sets a fixed goal. goalTarget is unparented and placed at the destination, and
    /// previousTargetPosition is cleared so LateUpdate stops facing an old target spot.
    /// </summary>
    public void SetGoal(Vector3 destination)
    {
        previousTargetPosition = Vector3.zero;
        goalTarget.position = destination;
        goalTarget.SetParent(null);
        SetDestination(destination);
        agent.stoppingDistance = 0.25f;

        previousGoalDestination = destination;

        idleTimer = 0;
        if (_ID.girlCombatIcon)
            _ID.girlCombatIcon.iconFollowing.SetActive(false);
    }

    /// <summary>
    /// Zero is taken to mean "no position", so a destination exactly at the world origin is also
    /// dropped. Dead characters, and agents that are disabled or off the NavMesh, are not given a
    /// path.
    /// </summary>
    public void SetDestination(Vector3 _destination)
    {
        if (_destination == Vector3.zero)
            return;

        if (agent != null && gameObject.tag != "D" && agent.enabled && agent.isOnNavMesh)
        {
            agent.destination = (_destination);
        }
    }

    /// <summary>
    /// Signed angle between fwd and targetDir around upDir. With forward +z, target +x and up +y,
    /// AngleDir gives +1 and the result is +90.
    /// </summary>
    public float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
    {
        float angle = Vector3.Angle(fwd, targetDir);

        if (AngleDir(fwd, targetDir, upDir) == -1)
        {
            return -angle;
        }

        return angle;
    }

    /// <summary>
    /// The sign of (fwd × targetDir) · up gives which side targetDir lies on: 1, −1, or 0 when the
    /// vectors are parallel.
    /// </summary>
    public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        float dir = Vector3.Dot(Vector3.Cross(fwd, targetDir), up);

        if (dir > 0.0f)
        {
            return 1f;
        }
        else if (dir < 0.0f)
        {
            return -1f;
        }
        else
        {
            return 0f;
        }
    }

    /// <summary>
    /// Records the target's position on every call, even an unchanged target. Head, body and spread
    /// are set up only when the target changes. Passing null stops firing and clears the target.
    /// </summary>
    public void SetTarget(Transform trg)
    {



        if (trg != null)
        {

            previousTargetPosition = trg.position;

            // A 10% chance to sidestep when the target is within 30 units.
            if (Random.Range(0, 100) < 10)
            {
                if (trg && Vector3.Distance(trg.position, transform.position) < 30)
                {

                    Evade();

                }
            }

            if (target != trg)
            {

                target = trg;
                // Assumes the target carries an ID component with eye and body transforms.
                targetHead = target.GetComponent<ID>().eye;
                targetBody = target.GetComponent<ID>().body;
                spreadRate = 1;

                if (_ID.isFriendly)
                {
                    // The radio line needs the cooldown to be used up. Setting it to 20 blocks it
                    // for about 20 CS ticks, roughly 20 seconds.
                    if (Random.Range(0, 100) < 80 && engagingVoiceTimer <= 0)
                    {
                        engagingVoiceTimer = 20;
                        _ID.girl.PlayEngagingRadio();
                    }

                    if (_ID.girl.GetItemByName("TM"))
                    {
                        target.GetComponent<MapIcon>().EnableForDuration(10);
                    }


                }

            }
            if (_ID.girlCombatIcon)
                _ID.girlCombatIcon.iconEngaging.SetActive(true);
        }
        else
        {
            if (_ID.itemInHand)
            {
                _ID.itemInHand.SendMessage("StopTrigger", SendMessageOptions.DontRequireReceiver);
            }


            target = null;
            targetHead = null;
            targetBody = null;
            spreadRate = 1;
            // The engaging icon is hidden only on a 20% roll, so it can stay on for several scans
            // after the target is lost.
            if (_ID.girlCombatIcon)
                if (Random.Range(0, 100) < 20)
                    _ID.girlCombatIcon.iconEngaging.SetActive(false);
        }
    }



    /// <summary>
    /// True when the target lies within _angle degrees of origin's forward. CheckCombatStats passes
    /// 50, which gives a 100° cone in total.
    /// </summary>
    public bool IsLookingAtTarget(Transform origin, Transform target, float _angle)
    {
        if (target == null)
        {
            return false;
        }
        Vector3 targetDir = target.position - origin.position;
        Vector3 forward = origin.forward;
        if (Vector3.Angle(targetDir, forward) < _angle)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



    /// <summary>
    /// Mounts an item at a locator. Its collider is switched off, it is activated, parented,
    /// snapped to the locator's pose and given unit scale. Null equipment or locator leaves
    /// everything unchanged.
    /// </summary>
    public void SetEquipmentLocation(Transform equipment, Transform locator)
    {

        if (equipment != null && locator != null)
        {
            if (equipment.GetComponent<Collider>() != null)
                equipment.GetComponent<Collider>().enabled = false;

            equipment.gameObject.SetActive(true);

            equipment.parent = (locator);
            equipment.position = locator.position;
            equipment.rotation = locator.rotation;

            equipment.localScale = Vector3.one;

        }
    }



    /// <summary>
    /// Converts a world direction into a local stick value for the Animator blend: x is the
    /// sideways part and y the forward part. With forward +z and dir +x the angle is 90°, the sign
    /// is +1, and the result is (1.00, 0.00).
    /// </summary>
    public Vector2 GetDirection(Vector3 _forward, Vector3 _dir)
    {

        float dirangle = Vector3.Angle(_dir, _forward);
        Vector3 dirCross = Vector3.Cross(_dir, Vector3.up);
        // The sign comes from which side of dir the forward vector lies on, using dir × up as the
        // reference.
        dirangle = ((Vector3.Dot(_forward, dirCross) < 0) ? -1 : 1) * dirangle;

        dirangle *= 0.0174532925f; // converting deg to rad

        float xangle = Mathf.Sin(dirangle);
        float yangle = Mathf.Cos(dirangle);

        // Rounds each component to two decimals by formatting and parsing it again.
        xangle = float.Parse(xangle.ToString("f2"));
        yangle = float.Parse(yangle.ToString("f2"));

        return new Vector2(xangle, yangle);
    }

    public void AddExp(int exp) {

    }

    public void AIBuyEquipment()
    {




    }

    /// <summary>
    /// Pins both hands to the IK targets at full weight outside world scenes. This needs
    /// lefthandIKTarget, righthandIKTarget and forwardTarget to be set, and it is skipped while an
    /// action animation plays.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        if (!onOverrideAnimation)
        {
            if (lefthandIKTarget && !Scene.code.isWorld)
            {
                righthandIKTarget.eulerAngles = forwardTarget.eulerAngles;
                anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
                anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);
                anim.SetIKPosition(AvatarIKGoal.LeftHand, lefthandIKTarget.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, lefthandIKTarget.rotation);
                anim.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
                anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);
                anim.SetIKPosition(AvatarIKGoal.RightHand, righthandIKTarget.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, righthandIKTarget.rotation);
            }
        }
    }

    /// <summary>
    /// Friendlies search the enemy list and others search the friendly list for the nearest visible
    /// one. The first sighting can trigger a crouch or, for enemies, a cover search. Losing sight
    /// drops the target only on some rolls.
    /// </summary>
    public void ScanTargets()
    {
        if (Scene.code.isWorld)
            return;

        if (Global.code.onGUI)
            return;

        if (gameObject.tag != "D")
        {


            Transform t;
            if (_ID.isFriendly)
            {
                t = Utility.GetNearestVisibleTargets(Scene.code.enemies.items.ToArray(), transform, 110);
            }
            else
            {

                t = Utility.GetNearestVisibleTargets(Scene.code.friendlies.items.ToArray(), transform, 110);
            }
            if (t) // See target
            {

                targetInsight = true;

                if (target == null)
                {
                    if (Random.Range(0f, 1f) < 0.2f && !Global.code.testingGuns)
                        SetStance(1);

                    if (!_ID.isFriendly)
                    {
                        FindCover();
                    }
                }

                SetTarget(t);


            }
            else   // No target
            {

                targetInsight = false;
                if (target)
                {
                    // A dead target is dropped on a 50% roll per scan. A living target out of
                    // sight is dropped at 50% only by friendlies, so enemies keep chasing.
                    if (target.tag == "D")
                    {
                        if (Random.Range(0, 1000) < 500)
                        {
                            SetTarget(null);
                        }
                    }
                    else
                    {
                        if (_ID.isFriendly)
                        {
                            if (Random.Range(0, 1000) < 500)
                            {
                                SetTarget(null);
                            }
                        }
                    }
                }
                else
                {
                    // With no target, SetTarget(null) still runs 30% of the time, which can hide
                    // the engaging icon.
                    if (Random.Range(0, 1000) < 300)
                    {
                        SetTarget(null);
                    }
                }




            }


        }


    }
    /// <summary>
    /// Once-a-second tick. It sets LOD by distance to the player, rolls the movement speed, handles
    /// doors and runs faction tactics. Armed factions also swap or reload weapons and set
    /// triggerChance from distance.
    /// </summary>
    public void CS()
    {
        if (Scene.code.isWorld)
            return;

        if (Global.code.onGUI)
            return;
        if (lodswitcher)
        {
            if (PlayerControl.code)
            {
                // Characters within 15 units of the player use LOD level 0, and the rest use level
                // 1.
                if (Vector3.Distance(transform.position, PlayerControl.code.transform.position) < 15)
                {
                    lodswitcher.SetLODLevel(0);
                }
                else
                {
                    lodswitcher.SetLODLevel(1);
                }
            }
        }

        if (gameObject.tag == "D") // if dead
            return;

        speed = 1;

        if (agent.isOnNavMesh)
        {
            // Speed value 3 is chosen 60% of the time with a target and 80% without one when more
            // than 20 units of path remain, and 50% of the time otherwise.
            if (agent.remainingDistance > 20)
            {
                if (target)
                {
                    if (Random.Range(0, 100) < 40)
                    {
                        speed = 1;
                    }
                    else
                    {
                        speed = 3;
                    }
                }
                else
                {
                    if (Random.Range(0, 100) < 20)
                    {
                        speed = 1;
                    }
                    else
                    {
                        speed = 3;
                    }
                }

            }
            else
            {
                if (Random.Range(0, 100) < 50)
                {
                    speed = 1;
                }
                else
                {
                    speed = 3;
                }
            }
        }
        else
        {
            if (Random.Range(0, 100) < 50)
            {
                speed = 1;
            }
            else
            {
                speed = 3;
            }
        }



        DoorInteraction();

        if (_ID.isCivilian)
        {

            CivilianTactics();

        }
        else
        {
            if (!_ID.isFriendly)
            {

                EnemyTactics();
            }
            else
            {

                FriendlyTactics();
            }


            // if no weapon, find a new one
            if (!_ID.itemInHand)
            {
                SwitchWeapon();
            }
            else if (_ID.itemInHand.GetComponent<WeaponRaycast>().ammo <= 0)
            {

                SwitchWeapon();
            }

            if (_ID.itemInHand && _ID.itemInHand.GetComponent<WeaponRaycast>().curMag <= 0)
            {
                Reload();
            }



            if (target && _ID.itemInHand)
            {
                float dist = Vector3.Distance(target.position, myTransform.position);

                WeaponRaycast wpn = _ID.itemInHand.GetComponent<WeaponRaycast>();

                // The chance drops with distance: under 10 → 90, under 30 → 60, up to 60 → 45,
                // over 150 → 15, and 30 in between. At 100 units it is 30.
                if (dist < 10)
                {
                    triggerChance = 90;
                }
                else if (dist < 30)
                {
                    triggerChance = 60;
                }
                else if (dist <= 60)
                {
                    triggerChance = 45;
                }
                else if (dist > 150)
                {
                    triggerChance = 15;
                }
                else
                {
                    triggerChance = 30;
                }
                // Weapons with a magazine of 30 or more get a 5% roll that sets 60. This can also
                // lower the close-range 90.
                if (wpn.magSize >= 30)
                {
                    if (Random.Range(0, 100) < 5)
                        triggerChance = 60;
                }
                // Stun wins over every distance rule.
                if (_ID.stun) {
                    triggerChance = 5;
                }
                if (target.tag == "D")
                {
                    SetTarget(null);
                }
            }

        }
    }

    /// <summary>
    /// If several doors are within 2 units, the last one in the list is used. A closed door is
    /// always opened, and an open one is closed only by non-friendlies on a 20% roll.
    /// </summary>
    void DoorInteraction()
    {
        Transform t = null;
        if (Scene.code.doors.items.Count > 0)
        {
            foreach (Transform door in Scene.code.doors.items)
            {
                if (Vector3.Distance(transform.position, door.position) < 2)
                {
                    t = door;
                }
            }
        }

        if (t)
        {
            if (t.GetComponent<DoorInteraction>().doorStatus)
            {
                if (Random.Range(0, 100) < 20)
                {
                    if (!_ID.isFriendly)
                    {
                        t.GetComponent<DoorInteraction>().CloseDoor();
                    }
                }
            }
            else
            {
                t.GetComponent<DoorInteraction>().OpenDoor();
            }
        }
    }

    /// <summary>
    /// Friendly tick: counts the voice and idle timers, chases the goal or a cover point, adjusts
    /// stance and applies equipment speed penalties. An idle line plays after more than 15 idle
    /// ticks, on a 30% roll, if the character is standing still with no target.
    /// </summary>
    void FriendlyTactics()
    {
        engagingVoiceTimer--;
        idleTimer++;

        if (idleTimer > 15 && Random.Range(0, 100) < 30)
        {
            if (agent.velocity.magnitude < 0.5f)
                if (!target)
                {
                    idleTimer = 0;
                    if (!target)
                        _ID.girl.PlayIdleRadio();
                }
        }

        if (_ID.girlCombatIcon)
            _ID.girlCombatIcon.txtmeter.text = (int)Vector3.Distance(transform.position, PlayerControl.code.transform.position) + "m";
        if (goalTarget.position != Vector3.zero)
        {
            if (Vector3.Distance(myTransform.position, goalTarget.position) > 2)
            {
                SetDestination(goalTarget.position);
            }
            else
            {
                // A fixed goal is cleared to zero once reached, so the next tick goes to cover
                // instead. A followed goal has a parent and is kept.
                if (!goalTarget.parent) // manual goal
                {
                    goalTarget.position = Vector3.zero;
                }
            }
        }
        else
        {
            if (curCoverPose != Vector3.zero)
            {
                SetDestination(curCoverPose);
            }
            else
            {
                FindCover();
            }
        }

        if (target)
        {
            if (Random.Range(0f, 1f) < 0.8f && !Global.code.testingGuns)
            {
                if (Random.Range(0, 100) < 10)
                    SetStance(1);
                else if (Random.Range(0, 100) < 30)
                    SetStance(0);
            }
        }
        else
        {
            SetStance(0);
            if (Random.Range(0, 100) < 5)
                previousTargetPosition = Vector3.zero;
        }
        if (curCoverPose != Vector3.zero && Vector3.Distance(transform.position, curCoverPose) < 1)
        {
            if (Random.Range(0, 100) < 30)
                SetStance(1);
        }
        // Rebuilt from 1 each tick so the penalties do not stack. For example, armor 0.1 and
        // helmet 0.05 give 0.85.
        movementSpeedReduction = 1;
        if (_ID.girl.armor)
        {
            movementSpeedReduction -= _ID.girl.armor.GetComponent<Item>().speedReduction;
        }
        if (_ID.girl.helmet)
        {
            movementSpeedReduction -= _ID.girl.helmet.GetComponent<Item>().speedReduction;
        }
        anim.speed = 1 * movementSpeedReduction;
    }

    /// <summary>
    /// Civilians are put into stance 1 on each tick. Random.Range(0, 100) returns 0 to 99, so the
    /// check always passes.
    /// </summary>
    void CivilianTactics()
    {
        if (Random.Range(0, 100) < 100)
        {
            SetStance(1);
        }
    }

    /// <summary>
    /// Enemy tick with a target: 10% evade, 30% new cover, 40% return to the current cover and 20%
    /// no move. Afterwards it drifts back to goalTarget, at 50% if more than 10 units away and 5%
    /// otherwise.
    /// </summary>
    void EnemyTactics()
    {


        if (target)
        {
            int rand = Random.Range(0, 100);

            if (rand < 10)
            {
                Evade();
            }
            else if (rand < 40)
            {
                FindCover();
            }
            else if (rand < 80)
            { 
                if (curCoverPose != Vector3.zero)
                    SetDestination(curCoverPose);
            }

            if (Vector3.Distance(myTransform.position, goalTarget.position) > 10)
            {
                if (Random.Range(0, 1000) < 500)
                {
                    SetDestination(goalTarget.position);
                }
            }
            else
            {
                if (Random.Range(0, 1000) < 50)
                {
                    SetDestination(goalTarget.position);
                }
            }
        }
        else
        {
            // Without a target: 30% head for the goal, 10% look for cover unless
            // AIStayWhereTheyAre, 40% return to cover, and a 5% chance to forget the last target
            // position.
            int rand = Random.Range(0, 100);

            if (rand < 30)
            {
                SetDestination(goalTarget.position);
            }
            else if (rand < 40)
            {
                if (!AIStayWhereTheyAre)
                    FindCover();
            }
            else if (rand < 80)
            {
                if (curCoverPose != Vector3.zero)
                    SetDestination(curCoverPose);
            }

            if (Random.Range(0, 100) < 5)
            {
                previousTargetPosition = Vector3.zero;
            }

        }

        if (Random.Range(0f, 1f) < 0.8f && !Global.code.testingGuns)
        {
            if (Random.Range(0, 100) < 10)
                SetStance(1);
            else if (Random.Range(0, 100) < 30)
                SetStance(0);
        }
        if (curCoverPose != Vector3.zero && Vector3.Distance(transform.position, curCoverPose) < 1)
        {
            if (Random.Range(0, 100) < 30)
                SetStance(1);
        }

    }


    /// <summary>
    /// Draws the rifle if it has ammo, otherwise the pistol if it has ammo. With neither, nothing
    /// changes.
    /// </summary>
    public void SwitchWeapon()
    {
        if (_ID.tempRifle && _ID.tempRifle.GetComponent<WeaponRaycast>().ammo > 0)
        {
            DrawWeapon("rifle");
        }
        else if (_ID.tempPistol && _ID.tempPistol.GetComponent<WeaponRaycast>().ammo > 0)
        {
            DrawWeapon("pistol");
        }

    }

    /// <summary>
    /// Runs several times a second. It stops the agent during "nomove"-tagged states and otherwise
    /// sets its speed to 0.8 × movementSpeedReduction. It then pulls the trigger on a triggerChance
    /// roll when the living target is in sight and inside the 50° cone.
    /// </summary>
    public void CheckCombatStats()
    {
        if (Scene.code.isWorld)
            return;

        if (Global.code.onGUI)
            return;

        if (gameObject.activeSelf == false)
            return;

        if (agent)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).tagHash == nomoveHash)
            {
                agent.speed = 0;
                agent.velocity = Vector3.zero;
            }
            else
            {
                agent.speed = 0.8f * movementSpeedReduction;// animation speed min =  motion speed / animation speed max
            }
        }
        if (_ID.itemInHand)
        {



            if (target)
            {
                // A failed roll or a lost sight line releases the trigger. A target outside the
                // cone leaves the trigger as it was.
                if (Random.Range(0, 100) < triggerChance && targetInsight && target.tag != "D")
                {
                    if (IsLookingAtTarget(transform, target, 50f))
                    {
                        _ID.itemInHand.SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);


                        HandleWeapon();


                    }
                }
                else
                {
                    _ID.itemInHand.SendMessage("StopTrigger", SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                _ID.itemInHand.SendMessage("StopTrigger", SendMessageOptions.DontRequireReceiver);
            }

        }
    }

    /// <summary>
    /// Ten-second tick. It moves toward the player or a strategic goal, then may use one utility
    /// item: a frag at a target within 50 (20%), a flashbang within 20 (20%), or smoke on itself
    /// when the target is beyond 20 and health is below half (20%).
    /// </summary>
    public void Strategy()
    {
        if (Scene.code.isWorld)
            return;

        if (gameObject.tag != "D")
        {
            if (canSurroundPlayer)
            {
                // Surrounding characters pick a random point within −20..19 units of the player on
                // x and z every tick.
                SetDestination(PlayerControl.code.transform.position + new Vector3(Random.Range(-20, 20), 0, Random.Range(-20, 20)));
            }
            else
            {
                if (strategicGoalTarget)
                {
                    if (Vector3.Distance(transform.position, strategicGoalTarget.position) > 15)
                    {
                        SetGoal(strategicGoalTarget.position);

                    }
                    else if (!strategicGoalTarget.GetComponent<ID>())
                    {
                        strategicGoalTarget = null;
                    }
                }
            }

            bool noTarget = true;
            if (target)
            {

                int rand = Random.Range(0, 100);
                if (rand < 20)
                {
                    if (Vector3.Distance(transform.position, target.position) < 50)
                    {
                        UseGrenade(target.position);


                    }
                }
                else if (rand < 40)
                {
                    if (Vector3.Distance(transform.position, target.position) < 20)
                    {
                        UseFlashbang(target.position);


                    }
                }
                else if (rand < 60)
                {
                    if (Vector3.Distance(transform.position, target.position) > 20)
                    {
                        if (_ID.health < _ID.maxHealth * 0.50f)
                        {
                            UseSmoke(transform.position);


                        }
                    }
                }
                noTarget = false;
            }
            // A medkit is used only when no target is set and health is under half.
            if (noTarget)
            {
                if (_ID.health < _ID.maxHealth * 0.50f)
                {
                    UseMedkit();
                }
            }

            // A friendly carrying a medbox follows the nearest other friendly below half health.
            // LateUpdate then starts the treatment within 1 unit.
            if (_ID.isFriendly)
                if (_ID.girl.GetItemByName("Medbox"))
                {
                    CommonArray frtInNeed = new CommonArray();
                    foreach (Transform frt in Scene.code.friendlies.items)
                    {
                        if (frt && frt != transform && frt.GetComponent<ID>().health < frt.GetComponent<ID>().maxHealth * 0.50f)
                        {
                            frtInNeed.AddItem(frt);
                        }
                    }
                    Transform teammateInNeed = Utility.GetNearestObject(frtInNeed.items, transform);
                    if (teammateInNeed)
                    {
                        SetFollowGoal(teammateInNeed, 0.5f);
                        treatingTarget = teammateInNeed;
                    }
                }
        }

    }

    /// <summary>
    /// Plays an Action clip for a fixed time. A new call cancels the pending StopAnimation, so the
    /// latest duration wins.
    /// </summary>
    public void SetAnimation(int index, float duration, bool hideweapon)
    {
        onOverrideAnimation = true;
        anim.SetInteger("Action", index);
        CancelInvoke("StopAnimation");
        Invoke("StopAnimation", duration);
        if (hideweapon && _ID.itemInHand)
            _ID.itemInHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets Action back to −1 and shows the held weapon again, whether or not SetAnimation hid it.
    /// </summary>
    public void StopAnimation()
    {
        anim.SetInteger("Action", -1);
        onOverrideAnimation = false;
        if (_ID.itemInHand)
            _ID.itemInHand.gameObject.SetActive(true);
    }

    public void HandleWeapon() {        
    }

    public void DetachWeapon()
    {     
    }



    /// <summary>
    /// Tree positions are stored in normalized terrain coordinates, so each one is scaled by the
    /// terrain size and offset by the terrain position to get world space. A random tree within
    /// searchDist is returned. With no active terrain or no tree in range it returns zero, which
    /// callers read as "none".
    /// </summary>
    public Vector3 GetNearestTreePos(Vector3 pos, float searchDist)
    {
        Terrain ter = Terrain.activeTerrain;
        if (!ter)
            return Vector3.zero;
        TerrainData terData = ter.terrainData;

        TreeInstance[] trees = ter.terrainData.treeInstances;

        Vector3 treepos = Vector3.zero;

        List<Vector3> nearTrees = new List<Vector3>();
        foreach (var tree in trees)
        {
            treepos = Vector3.Scale(tree.position, terData.size) + ter.transform.position;
            if (Vector3.Distance(pos, treepos) < searchDist)
            {
                nearTrees.Add(tree.position);
            }
        }
        {
            if (nearTrees.Count > 0)
                return Vector3.Scale(nearTrees[Random.Range(0, nearTrees.Count)], terData.size) + ter.transform.position;
        }
        return Vector3.zero;

    }


    /// <summary>
    /// Only civilians react to a noise, by evading. Other factions ignore it.
    /// </summary>
    public void ReceiveNoise(Transform source)
    {
        if (_ID.isCivilian)
        {
            Evade();
        }
    }
}
