/*
 * Drives the local player. While no GUI is open and the player is alive, Update reads weapon and
 * item keys, casts a ray from the main camera to place squad orders and the drone marker, and
 * offers door or object interactions nearby. FixedUpdate advances the medkit or interaction
 * progress bar by one step per physics tick and eases the injury post-effect. Squad orders move
 * Global.code.formation1 to the target and send each team member to the formation1 child that
 * matches its list position. Dying tags the object "D", switches the teams to auto combat and
 * later hands the view to a free camera that orbits teammates.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public Rigidbody rigid;
    /// <summary>
    /// Shared instance, set by the first Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static PlayerControl code;
    public ID _ID;
    /// <summary>
    /// Camera raycast mask built in Awake; it covers every layer except 8, 11, 16 and 17.
    /// </summary>
    int layerMask = 0;
    /// <summary>
    /// Last camera ray result, which the team-command branches of UpdateInteractions reuse.
    /// </summary>
    [HideInInspector] public RaycastHit hit;
    public Animation hitEffect;
    public UnityEngine.Rendering.Volume injuryEffect;
    public Animation deathEffect;
    public Animation flashbangEffect;
    /// <summary>
    /// Target weight for injuryEffect; FixedUpdate eases the volume's weight toward it.
    /// </summary>
    public float injuryEffectWeight = 0f;
    public Transform targetMarkerBlue;
    public Transform targetMarkerRed;
    /// <summary>
    /// Cursor shared by the F1 and F2 weapon cycling in UpdateKeys.
    /// </summary>
    public int testWeaponIndex;
    /// <summary>
    /// Set by AutoCombat and cleared by any manual team order; while it is set, CS10 may reissue
    /// attack orders.
    /// </summary>
    public bool autocombat = false;
    /// <summary>
    /// Index into Scene.code.friendlies of the teammate that the free camera follows after death.
    /// </summary>
    int deathCameraIndex;
    /// <summary>
    /// Follow targets for AllFollow, indexed in step with Global.code.combatagents.
    /// </summary>
    public Transform[] girlsSpawningPoints;
    /// <summary>
    /// Counts FixedUpdate ticks; the medkit or interaction finishes when the count reaches
    /// usingTargetTime.
    /// </summary>
    public float usingTime;
    public float usingTargetTime;
    /// <summary>
    /// True while the left mouse button is held with a medkit in hand.
    /// </summary>
    public bool isUsing;
    /// <summary>
    /// Object whose timed interaction is in progress; it is cleared on completion or when the
    /// player moves more than 3 units away.
    /// </summary>
    public InteractableObject interactingObject;
    public UnityEngine.Rendering.Volume[] scopeEffects;
    /// <summary>
    /// The scope volume that ChangeScope last activated.
    /// </summary>
    public UnityEngine.Rendering.Volume curScopeEffect;
    public Drone drone;

    public void Awake()
    {
        if (code == null)
        {
            code = this;
            _ID = GetComponent<ID>();
            rigid = GetComponent<Rigidbody>();
            injuryEffectWeight = 0f;

            // The player sits on layer 11, and the mask below leaves 11 out, so the camera ray
            // passes through this object.
            gameObject.layer = 11;
            layerMask = 1 << 11;
            layerMask += 1 << 8;
            layerMask += (1 << 16) + (1 << 17);
            // The four bits are distinct, so adding them equals OR-ing them; inverting turns them
            // into a mask of all other layers.
            layerMask = ~layerMask;

            // The drone and its marker start hidden until something turns them on.
            drone.gameObject.SetActive(false);
            drone.marker.gameObject.SetActive(false);

        }
        else
        {
            // A second PlayerControl removes its whole GameObject, and code keeps pointing at the
            // first one.
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    public void Start()
    {
        gameObject.SetActive(true);
        GetComponent<ID>().girl = Global.code.playerGirl;
        // CS runs every second after a one-second delay, CS10 runs every ten seconds, and Initiate
        // runs once after two seconds.
        InvokeRepeating("CS", 1, 1);
        InvokeRepeating("CS10", 10f, 10f);
        ChangeScope("");
        Invoke("Initiate", 2);
    }

    void Initiate()
    {
        AllFollow();
    }

    void CS10()
    {
        if (autocombat)
        {
            // Random.Range(0, 100) yields 0 to 99, so a new auto-combat order goes out on about
            // half of the ten-second ticks.
            int R = Random.Range(0, 100);
            if (R < 50)
            {
                AutoCombat();
            }
        }
    }

    /// <summary>
    /// Sends each team toward a random enemy plus an offset from the int overload of Random.Range,
    /// which gives -2 to 1 units on x and z; a team is skipped when it or the enemy list is empty.
    /// </summary>
    public void AutoCombat()
    {
        autocombat = true;
        if (Scene.code.redteam.items.Count > 0 && Scene.code.enemies.items.Count > 0)
        {
            // formation1 is moved here and its children, which follow it, become the goal points
            // read in the loop below.
            Global.code.formation1.position = Scene.code.enemies.items[Random.Range(0, Scene.code.enemies.items.Count)].position + new Vector3(Random.Range(-2, 2), 0, Random.Range(-2, 2));
            int index = 0;
            foreach (Transform t in Scene.code.redteam.items)
            {
                // The i-th member goes to the i-th child of formation1, so formation1 needs at
                // least as many children as the team has members.
                t.GetComponent<Character>().SetGoal(Global.code.formation1.GetChild(index).position);
                t.GetComponent<Character>().curCoverPose = Vector3.zero;
                index += 1;
            }
        }
        if (Scene.code.blueteam.items.Count > 0 && Scene.code.enemies.items.Count > 0)
        {
            // Blue picks its own random enemy, so the two teams may head for different targets.
            Global.code.formation1.position = Scene.code.enemies.items[Random.Range(0, Scene.code.enemies.items.Count)].position + new Vector3(Random.Range(-2, 2), 0, Random.Range(-2, 2));
            int index = 0;
            foreach (Transform t in Scene.code.blueteam.items)
            {
                t.GetComponent<Character>().SetGoal(Global.code.formation1.GetChild(index).position);
                t.GetComponent<Character>().curCoverPose = Vector3.zero;
                index += 1;
            }
        }
    }

    public void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the easing rate depends on
        // the physics rate.
        injuryEffect.weight = Mathf.Lerp(injuryEffect.weight, injuryEffectWeight, Time.deltaTime * 2f);
        // Publishes the rigidbody speed in units per second, refreshed every physics tick.
        _ID.movementSpeed = rigid.velocity.magnitude;

        if (isUsing)
        {
            // Progress counts physics ticks, not seconds; with usingTargetTime 100 and a 0.02 s
            // fixed step, a medkit takes about 2 seconds.
            usingTime += 1;
            Global.code.uiCombat.usingItemPanel.SetActive(true);
            Global.code.uiCombat.usingProgressBar.fillAmount = usingTime / usingTargetTime;
            Global.code.uiCombat.txtUsingTitle.text = "Using Medkit";
            if(usingTime >= usingTargetTime)
            {
                isUsing = false;
                // Healing happens only if the medkit is still in hand when the bar fills;
                // otherwise isUsing simply clears.
                if (_ID.itemInHand && _ID.itemInHand.name == "Medkit")
                {
                    // Heals 50 plus the player's medicalGrade, for example 53 at grade 3.
                    _ID.AddHealth(50 + Global.code.playerGirl.medicalGrade);
                    // Switches back to the item held before the medkit, unless there was none or
                    // it was a Medkit, HE Grenade or Flashbang; in those cases the hands are
                    // emptied.
                    if(_ID.previousItemInHand && _ID.previousItemInHand.name != "Medkit" && _ID.previousItemInHand.name != "HE Grenade" && _ID.previousItemInHand.name != "Flashbang")
                    {
                        PlayerWeapons.code.SelectWeaponByPrefab(_ID.previousItemInHand);
                    }
                    else
                    {
                        PlayerWeapons.code.HolsterCurrentWeapon();
                        _ID.itemInHand = null;
                    }
                    Global.code.playerGirl.ConsumeItemByName("Medkit");
                    // Stops the medkit sound that UpdateKeys started.
                    RM.code.aud.Stop();
                }
            }
        }
        else if(interactingObject)
        {
            // An interaction shares the usingTime counter with the medkit, and the bar title comes
            // from the object's description in the current language.
            usingTime += 1;
            Global.code.uiCombat.usingItemPanel.SetActive(true);
            Global.code.uiCombat.usingProgressBar.fillAmount = usingTime / usingTargetTime;
            Global.code.uiCombat.txtUsingTitle.text = interactingObject.description[Global.code.uiSettings.language];

            // Moving more than 3 units away cancels the interaction without calling InteractDone.
            if (Vector3.Distance(transform.position, interactingObject.transform.position) > 3f)
            {
                interactingObject = null;
            }
            else if (usingTime >= usingTargetTime)
            {
                // InteractDone runs once, then the reference is cleared so that the next tick
                // hides the panel.
                interactingObject.InteractDone();
                interactingObject = null;

            }
        }
        else
        {
            // With nothing in progress, the progress panel is hidden on every tick.
            Global.code.uiCombat.usingItemPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Slot keys equip the rifle or pistol if the player owns one. For grenades, flashbang, smoke
    /// and medkit, pressing the key of the item already in hand returns at once, which also skips
    /// every check after it in this call. Otherwise the current item is saved in previousItemInHand
    /// so that FixedUpdate can switch back after a medkit.
    /// </summary>
    public void UpdateKeys()
    {
        if (InputControl.code.primaryWeaponDown)
        {
            if(Global.code.playerGirl.rifle)
            PlayerWeapons.code.SelectWeaponByPrefab(Global.code.playerGirl.rifle);
        }
        if (InputControl.code.secondaryWeaponDown)
        {
            if (Global.code.playerGirl.pistol)
                PlayerWeapons.code.SelectWeaponByPrefab(Global.code.playerGirl.pistol);
        }
        if (InputControl.code.grenadeDown)
        {
            // Ownership is checked in the player's inventory, but the object equipped is the
            // shared prefab from RM.
            if (Global.code.playerGirl.GetItemByName("HE Grenade"))
            {
                if (_ID.itemInHand && _ID.itemInHand.name == "HE Grenade") return;
                if (_ID.itemInHand)
                {
                    _ID.previousItemInHand = _ID.itemInHand;
                }
                PlayerWeapons.code.SelectWeaponByPrefab(RM.code.grenade);
            }
        }
        if (InputControl.code.flashbangDown)
        {
            if (Global.code.playerGirl.GetItemByName("Flashbang"))
            {
                if (_ID.itemInHand && _ID.itemInHand.name == "Flashbang") return;
                if (_ID.itemInHand)
                {
                    _ID.previousItemInHand = _ID.itemInHand;
                }
                PlayerWeapons.code.SelectWeaponByPrefab(RM.code.flashbang);
            }
        }
        if (InputControl.code.smokeGrenadeDown)
        {
            if (Global.code.playerGirl.GetItemByName("Smoke Grenade"))
            {
                if (_ID.itemInHand && _ID.itemInHand.name == "Smoke Grenade") return;
                if (_ID.itemInHand)
                {
                    _ID.previousItemInHand = _ID.itemInHand;
                }
                PlayerWeapons.code.SelectWeaponByPrefab(RM.code.smokeGrenade);
            }
        }
        if (InputControl.code.medkitDown)
        {
            if (Global.code.playerGirl.GetItemByName("Medkit"))
            {
                if (_ID.itemInHand && _ID.itemInHand.name == "Medkit") return;
                if (_ID.itemInHand)
                {
                    _ID.previousItemInHand = _ID.itemInHand;
                }
                PlayerWeapons.code.SelectWeaponByPrefab(RM.code.medkit);
            }
        }
        // F1 equips from the full weapon list and wraps testWeaponIndex back to 0 past the list's
        // end.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            PlayerWeapons.code.SelectWeaponByPrefab(RM.code.allWeapons.items[testWeaponIndex]);
            testWeaponIndex += 1;
            if (testWeaponIndex >= RM.code.allWeapons.items.Count)
            {
                testWeaponIndex = 0;
            }
        }
        // F2 selects by index and counts down, wrapping to the last entry of weaponOrder, so F1
        // and F2 share one index but walk different lists.
        if (Input.GetKeyDown(KeyCode.F2))
        {
            PlayerWeapons.code.SelectWeapon(testWeaponIndex, false, false);
            testWeaponIndex -= 1;
            if(testWeaponIndex < 0)
            {
                testWeaponIndex = PlayerWeapons.code.weaponOrder.Length - 1;
            }
        }
        // Pressing the left button with a medkit in hand starts a 100-tick use and its sound;
        // releasing the button before FixedUpdate finishes cancels both.
        if (Input.GetMouseButtonDown(0) && _ID.itemInHand && _ID.itemInHand.name == "Medkit")
        {
            isUsing = true;
            usingTargetTime = 100f;
            usingTime = 0;
            RM.code.aud.clip = RM.code.sndUseMedkit;
            RM.code.aud.Play();
        }
        if (Input.GetMouseButtonUp(0) && _ID.itemInHand && _ID.itemInHand.name == "Medkit")
        {
            isUsing = false;
            RM.code.aud.Stop();
        }


    }

    /// <summary>
    /// Squad orders and the drone marker need a main camera and a ray hit within 1000 units, and
    /// the orders are placed at that hit point.
    /// </summary>
    public void UpdateInteractions()
    {
        if (Camera.main)
        {
            if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 1000, layerMask))
            {
                // While the drone is on, holding the left button moves its marker to the aimed
                // point on every frame.
                if (drone.ison)
                {
                    if(Input.GetMouseButton(0))
                    {
                        drone.marker.position = hit.point;
                        drone.marker.gameObject.SetActive(false);
                    }
                }

                if (InputControl.code.blueteamCommandDown)
                {
                    if (Scene.code.blueteam.items.Count > 0)
                    {
                        autocombat = false;
                        bool playRadio = false;

                        // Only one blue marker exists at a time; the old one is destroyed before
                        // the new one is placed.
                        if (targetMarkerBlue)
                        {
                            Destroy(this.targetMarkerBlue.gameObject);
                        }

                        // Aiming at a door sends the team to the door's own position instead of
                        // the exact hit point, and places the door marker.
                        if (hit.collider.GetComponent<DoorInteraction>())
                        {
                            Global.code.formation1.position = hit.collider.transform.position;
                            // formation1 faces from the player toward the target, and the next
                            // line keeps only the yaw so that the formation stays level.
                            Global.code.formation1.forward = hit.collider.transform.position - transform.position;
                            Global.code.formation1.eulerAngles = new Vector3(0f, Global.code.formation1.eulerAngles.y, 0f);
                            targetMarkerBlue = Instantiate(RM.code.openDoorMarkerBlue, hit.point, Quaternion.identity);
                        }
                        else
                        {
                            Global.code.formation1.position = hit.point;
                            Global.code.formation1.forward = hit.point - transform.position;
                            Global.code.formation1.eulerAngles = new Vector3(0f, Global.code.formation1.eulerAngles.y, 0f);
                            targetMarkerBlue = Instantiate(RM.code.targetMarkerBlue, hit.point, Quaternion.identity);
                        }

                        int index = 0;
                        foreach (Transform t in Scene.code.blueteam.items)
                        {
                            // Members take the formation1 children in list order, so formation1
                            // needs at least as many children as the team has members.
                            t.GetComponent<Character>().SetGoal(Global.code.formation1.GetChild(index).position);
                            t.GetComponent<Character>().curCoverPose = Vector3.zero;
                            // Only the first member plays the confirmation radio, so one order
                            // gives one reply.
                            if (!playRadio)
                            {
                                t.GetComponent<ID>().girl.PlayConfirmationRadio();
                                playRadio = true;
                            }
                            index += 1;
                        }
                    }
                }
                // Red orders mirror blue but keep their own marker, so both teams can hold
                // separate targets; if both commands fire in one frame, formation1 ends at red's
                // placement.
                if (InputControl.code.redteamCommandDown)
                {
                    if (Scene.code.redteam.items.Count > 0)
                    {
                        autocombat = false;
                        bool playRadio = false;
                        if (targetMarkerRed)
                        {
                            Destroy(this.targetMarkerRed.gameObject);
                        }

                        if (hit.collider.GetComponent<DoorInteraction>())
                        {
                            Global.code.formation1.position = hit.collider.transform.position;
                            Global.code.formation1.forward = hit.collider.transform.position - transform.position;
                            Global.code.formation1.eulerAngles = new Vector3(0f, Global.code.formation1.eulerAngles.y, 0f);
                            targetMarkerRed = Instantiate(RM.code.openDoortMarkerRed, hit.point, Quaternion.identity);
                        }
                        else
                        {
                            Global.code.formation1.position = hit.point;
                            Global.code.formation1.forward = hit.point - transform.position;
                            Global.code.formation1.eulerAngles = new Vector3(0f, Global.code.formation1.eulerAngles.y, 0f);
                            targetMarkerRed = Instantiate(RM.code.targetMarkerRed, hit.point, Quaternion.identity);
                        }

                        int index = 0;
                        foreach (Transform t in Scene.code.redteam.items)
                        {
                            t.GetComponent<Character>().SetGoal(Global.code.formation1.GetChild(index).position);
                            t.GetComponent<Character>().curCoverPose = Vector3.zero;
                            if (!playRadio)
                            {
                                t.GetComponent<ID>().girl.PlayConfirmationRadio();
                                playRadio = true;
                            }
                            index += 1;
                        }
                    }
                }
                // The follow command also removes both team markers.
                if (InputControl.code.allFollowCommandDown)
                {
                    AllFollow();
                    if (targetMarkerRed)
                    {
                        Destroy(this.targetMarkerRed.gameObject);
                    }

                    if (targetMarkerBlue)
                    {
                        Destroy(this.targetMarkerBlue.gameObject);
                    }
                }
            }

        }

        // Door and object hints run every frame, even when the ray hits nothing or there is no
        // main camera.
        DoorInteraction();
    }

    /// <summary>
    /// Scans doors and interactable objects within 2 units; in each list the last match in list
    /// order wins, not the nearest one. A door takes priority over an object, and a hint is shown
    /// each frame until nothing is in range.
    /// </summary>
    void DoorInteraction()
    {
        Transform doorObject = null;
        Transform interactableObject = null;
        if (Scene.code.doors.items.Count > 0)
        {
            foreach (Transform door in Scene.code.doors.items)
            {
                if (Vector3.Distance(transform.position, door.position) < 2f)
                {
                    doorObject = door;
                }
            }
        }
        if (Scene.code.interactableObjects.items.Count > 0)
        {
            foreach (Transform door in Scene.code.interactableObjects.items)
            {
                if (Vector3.Distance(transform.position, door.position) < 2f)
                {
                    interactableObject = door;
                }
            }

        }
        if (doorObject)
        {
            // A true doorStatus offers "Close door." and calls CloseDoor; a false one offers "Open
            // door." and calls OpenDoor.
            if (doorObject.GetComponent<DoorInteraction>().doorStatus)
            {
                Global.code.uiCombat.AddHint("Close door.");
                if (InputControl.code.interactPress)
                {
                    doorObject.GetComponent<DoorInteraction>().CloseDoor();
                }
            }
            else
            {
                Global.code.uiCombat.AddHint("Open door.");
                if (InputControl.code.interactPress)
                {
                    doorObject.GetComponent<DoorInteraction>().OpenDoor();
                }
            }
        }
        else if(interactableObject)
        {
            // The hint text is the object's description indexed by the current language setting.
            Global.code.uiCombat.AddHint(interactableObject.GetComponent<InteractableObject>().description[Global.code.uiSettings.language]);
            if (InputControl.code.interactPress)
            {
                interactableObject.GetComponent<InteractableObject>().Interact();
            }
        }
        else
        {
            Global.code.uiCombat.HideHint();
        }
    }

    /// <summary>
    /// Agent i follows girlsSpawningPoints[i], so the array needs at least as many entries as
    /// combatagents; empty agent slots are skipped but keep their index.
    /// </summary>
    public void AllFollow()
    {
        for (int i = 0; i < Global.code.combatagents.items.Count; i++)
        {
            if (Global.code.combatagents.items[i])
                Global.code.combatagents.items[i].GetComponent<Girl>().generatedModel.GetComponent<Character>().SetFollowGoal(girlsSpawningPoints[i],1f);
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Nothing is handled before Global exists or while a GUI is open.
        if (Global.code && !Global.code.onGUI)
        {
            // The "D" tag marks a dead player; it is set in Die and reset to "Player" in Revive.
            // While dead, a left click moves the free camera on to the next teammate.
            if (gameObject.tag != "D")
            {
                UpdateKeys();
                UpdateInteractions();
                // Zeroing the quaternion's x and z leaves only rotation about y, so the body stays
                // upright.
                Quaternion rotation = transform.rotation;
                rotation.x = 0f;
                rotation.z = 0f;
                this.transform.rotation = rotation;
            }
            else
            {
                if (Input.GetMouseButtonDown(0) && Global.code.freecamera.gameObject.activeSelf)
                {
                    SwitchToTeammateView();
                }
            }
        }
    }

    /// <summary>
    /// Runs once a second from the timer set in Start.
    /// </summary>
    public void CS()
    {
        if (_ID.itemInHand && _ID.itemInHand.GetComponent<WeaponRaycast>())
        {
            GetComponent<FPSRigidBodyWalker>().moveSpeedMult = 1f;
        }
        else
        {
            GetComponent<FPSRigidBodyWalker>().moveSpeedMult = 1f;
        }
        // Speed multiplier is 1 minus the speedReduction of worn armor and helmet; for example,
        // 0.15 and 0.05 give 0.8, and this final assignment sets the walker's value.
        float moveSpeed = 1f;
        if (_ID.girl.armor)
        {
            moveSpeed -= _ID.girl.armor.GetComponent<Item>().speedReduction;
        }
        if (_ID.girl.helmet)
        {
            moveSpeed -= _ID.girl.helmet.GetComponent<Item>().speedReduction;
        }
        GetComponent<FPSRigidBodyWalker>().moveSpeedMult = 1f * moveSpeed;
    }

    /// <summary>
    /// The "D" tag makes repeat calls do nothing until Revive resets it.
    /// </summary>
    public void Die()
    {
        if (transform.tag != "D")
        {
            transform.tag = "D";
            PlayerWeapons.code.HolsterCurrentWeapon();
            deathEffect.gameObject.SetActive(true);
            deathEffect.Play("death effect");
            GetComponent<FPSPlayer>().Die();
            // Hands the squads to automatic attacks, which CS10 may then reissue every ten
            // seconds.
            Scene.code.deathes += 1;
            isUsing = false;
            AutoCombat();
            // After 5 seconds, the view moves to a teammate.
            Invoke("SwitchToTeammateView", 5f);
        }
    }

    /// <summary>
    /// Advances deathCameraIndex, wrapping it to 0, and points the free camera at that friendly;
    /// the first call after death starts at index 1, or at 0 when there is one friendly.
    /// </summary>
    void SwitchToTeammateView()
    {
        if (transform.tag == "D")
        {
            deathCameraIndex++;
            // With no friendlies, the index wraps to 0, neither branch below acts, and the camera
            // stays as it is.
            if(deathCameraIndex >= Scene.code.friendlies.items.Count)
            {
                deathCameraIndex = 0;
            }
            if (Scene.code.friendlies.items.Count > deathCameraIndex)
            {
                Transform target = Scene.code.friendlies.items[deathCameraIndex];
                // Turns off the player camera and the drone before the free-look camera takes
                // over.
                RPGCamera.code.gameObject.SetActive(false);
                drone.GetComponent<Drone>().TurnOff();
                Global.code.freecamera.SetActive(true);
                Global.code.freecamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(target);
                deathEffect.gameObject.SetActive(false);
            }
            else
            {
                if (Scene.code.friendlies.items.Count > 0)
                {
                    SwitchToTeammateView();
                }
            }
        }
    }

    /// <summary>
    /// Undoes Die: restores the Player tag, revives the first-person controller and switches back
    /// from the free camera.
    /// </summary>
    public void Revive()
    {
        transform.tag = "Player";
        deathEffect.gameObject.SetActive(false);
        GetComponent<FPSPlayer>().Revive();
        RPGCamera.code.gameObject.SetActive(true);
        Global.code.freecamera.SetActive(false);
    }

    public void Stun()
    {
        // Rewinding first makes a new stun restart the animation even if it is still playing.
        flashbangEffect.Rewind();
        flashbangEffect.Play();
    }

    /// <summary>
    /// Activates every scope volume whose object name equals scopeName, deactivates the rest and
    /// skips null slots; if nothing matches, all are off and curScopeEffect keeps its previous
    /// value.
    /// </summary>
    public void ChangeScope(string scopeName)
    {
        foreach (UnityEngine.Rendering.Volume item in scopeEffects)
        {
            if (item)
            {
                if (item.name == scopeName)
                {
                    item.gameObject.SetActive(true);
                    curScopeEffect = item;
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }
}
