/*
 * Per-map controller. Start sets up the UI, music and reflection probes, then on combat maps
 * schedules the player, squad girls, friendlies, civilians and survival waves to spawn after short
 * delays. CS runs once a second, counting down a clock shown in the combat UI. Once the
 * enemy-generation delay has passed, CS also checks whether all enemies or all friendlies are
 * tagged dead. Survival waves advance until maxRounds is reached, and a lost fight shows defeat.
 * The spawner lists are shared, and most generators remove the spawner they use, so later spawns
 * pick another.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;
using UnityEngine.SceneManagement;

// stores data within the map
public class Scene : MonoBehaviour
{
    public static Scene code; // access this monobehaviour through a global variable

    // combat scene data
    public int sightBonus;
    /// <summary>
    /// Counts CS calls, about one per second since the map started. CS compares it with
    /// enemyGenerationDelay + 1 before it starts the win and loss checks.
    /// </summary>
    public int mapTime;
    /// <summary>
    /// Countdown clock that Start sets to 5:00 on combat maps and CS decrements.
    /// </summary>
    public int minutes;
    public int seconds;
    public CommonArray waypoints;
    /// <summary>
    /// Latched true the first time the countdown reaches 0:00.
    /// </summary>
    public bool timerDone;

    /// <summary>
    /// The win and loss checks in CS read friendlies and enemies, and an entry tagged "D" counts as
    /// dead.
    /// </summary>
    public CommonArray friendlies;
    public CommonArray enemies;
    public CommonArray civilians;
    public CommonArray allCharacters;
    public CommonArray covers;
    public CommonArray doors;
    public CommonArray interactableObjects;
    /// <summary>
    /// GenerateFriendly, GenerateCivilian and GenerateEnemy outside survival missions remove the
    /// spawner they use, so each spawner hosts one character. Survival waves reuse enemy spawners.
    /// </summary>
    public CommonArray enemySpawners;
    public CommonArray playerSpawners;
    public CommonArray civilianSpawners;
    public CommonArray friendlySpawners;

    /// <summary>
    /// GenerateGirls fills these: squad slots 0 and 1 join blueteam, and slots 2 and 3 join
    /// redteam.
    /// </summary>
    public CommonArray blueteam;
    public CommonArray redteam;

    public int wins;
    public int defeats;
    public int deathes;
    public int kills;
    /// <summary>
    /// Zero-based index of the current survival wave, used to pick its enemy count; NewRound also
    /// increments it.
    /// </summary>
    public int curRounds;
    /// <summary>
    /// Number of survival waves, taken from the length of enemyNumbersSurvival.
    /// </summary>
    public int maxRounds;
    /// <summary>
    /// AddMoneyEarned keeps this at zero or above.
    /// </summary>
    public int moneyEarned;

    /// <summary>
    /// On world maps, Start shows the world GUI, removes the player controller and spawns nothing,
    /// and CS skips the round checks.
    /// </summary>
    public bool isWorld;
    bool roundFinished;

    public bool friendlyWins;
    /// <summary>
    /// Set when the last survival wave is cleared, at the moment CS stops ticking.
    /// </summary>
    public bool canWin; //survival 

    public ReflectionProbe[] reflectionProbes;

    public void Awake()
    {
        // Each new Scene overwrites the static reference, so it points at the most recently woken
        // instance.
        code = this;
    }
    void Start()
    {
        DynamicGI.UpdateEnvironment();

        // The one-second tick starts after one second and is cancelled on defeat or once the final
        // survival wave is cleared.
        InvokeRepeating("CS", 1, 1f);
        curRounds = 0;
        
        // Each entry of enemyNumbersSurvival is one wave's enemy count, so {4, 6, 8} gives
        // maxRounds 3. This line runs on world maps too, so curmission must carry a LevelData
        // there as well.
        maxRounds = Global.code.curmission.GetComponent<LevelData>().enemyNumbersSurvival.Length;

        Global.code.uiCombat.HidePanels();

        Global.code.freecamera.SetActive(false);

        // Clears objective entries that are still in the combat UI before this map adds its own.
        foreach (Transform t in Global.code.uiCombat.optionalObjectiveGroup)
        {
            Destroy(t.gameObject);
        }

        foreach (Transform t in Global.code.uiCombat.objectiveGroup)
        {
            // Keeps optionalObjectiveGroup alive if it sits among objectiveGroup's children; only
            // its contents, cleared above, are removed.
            if(t != Global.code.uiCombat.optionalObjectiveGroup)
            {
                Destroy(t.gameObject);
            }
        }

        Global.code.uiTutorial.Close();

        Global.code.overlayPanelManager.PanelAnim(0);

        if (isWorld)
        {
            Global.code.uiCombat.combatGUIGroup.SetActive(false);
            Global.code.uiCombat.worldGUIGroup.SetActive(true);
            if (PlayerControl.code)
            {
                // World maps spawn no player, so any existing player controller object is removed.
                Destroy(PlayerControl.code.gameObject);
            }
            // Random.Range with int bounds never returns the upper bound, so the index stays
            // inside a non-empty array.
            MusicPlayer.code.PlayMusic(RM.code.worldMusics[UnityEngine.Random.Range(0, RM.code.worldMusics.Length)], true, 1f);
        }
        else
        {
            Global.code.uiCombat.combatGUIGroup.SetActive(true);
            Global.code.uiCombat.worldGUIGroup.SetActive(false);

            MusicPlayer.code.PlayMusic(RM.code.combatMusics[UnityEngine.Random.Range(0, RM.code.combatMusics.Length)], true, 0.25f);

            if (Global.code.curmission.missionType == MissionType.eliminate)
            {
                // Eliminate missions have no waves, so the wave counter is hidden.
                Global.code.uiCombat.txtWaves.transform.parent.gameObject.SetActive(false);
            }
            else if (Global.code.curmission.missionType == MissionType.survival)
            {
                // The first wave spawns after enemyGenerationDelay plus half a second. CS starts
                // its checks only when mapTime exceeds enemyGenerationDelay + 1, which is after
                // that wave has spawned.
                Invoke("GenerateSurvivalEnemies", 0.5f + Global.code.curmission.enemyGenerationDelay);
                Global.code.uiCombat.txtWaves.transform.parent.gameObject.SetActive(true);
                Global.code.uiCombat.AddTitle("Defend Your Position", "New Objective");
            }

            // GeneratePlayer runs first, at 0.2 s, because GenerateGirls at 1 s places the girls
            // at PlayerControl.code's girlsSpawningPoints.
            Invoke("GenerateFriendlies", 1f);
            Invoke("GenerateGirls", 1f);            
            Invoke("GeneratePlayer", 0.2f);
            Invoke("GenerateCivilians", 1f);
            // Combat maps start a 5:00 countdown.
            seconds = 0;
            minutes = 5;
        }

        // Re-enables player input on both world and combat maps.
        InputControl.code.cantControl = false;

        // Unloads unreferenced assets and forces a full garbage collection once setup is
        // scheduled.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();


        // Every probe is deactivated here and reactivated by ResetProbe 0.5 s later.
        // FindObjectsOfType returns only active objects, so this saved array is how ResetProbe
        // finds them again.
        reflectionProbes = FindObjectsOfType<ReflectionProbe>();
        if (reflectionProbes.Length > 0)
        {
            foreach(ReflectionProbe refr in reflectionProbes)
            {
                if (refr)
                {
                    refr.gameObject.SetActive(false);
                }
            }
            Invoke("ResetProbe", 0.5f);
        }
    }

    void ResetProbe()
    {
        // The null check skips probes destroyed during the half-second wait.
        foreach (ReflectionProbe refr in reflectionProbes)
        {
            if (refr)
            {
                refr.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Spawns the player at a random spawner, which stays in the list, offset by up to 1 m in x and
    /// z and raised 1 m. The drone is then placed over the spawner, 20 m above the player's height.
    /// playerSpawners must not be empty.
    /// </summary>
    void GeneratePlayer()
    {
        Global.code.mainPanelManager.PanelAnim(3);

        Transform playerSpawner = playerSpawners.items[UnityEngine.Random.Range(0, playerSpawners.items.Count)];
        Transform player = Utility.Instantiate(RM.code.fpsPlayer);
        player.transform.position = playerSpawner.position + new Vector3(UnityEngine.Random.Range(-1, 1f), 1f, UnityEngine.Random.Range(-1, 1f));
        player.transform.forward = playerSpawner.forward;
        player.gameObject.SetActive(true);

        PlayerControl.code.drone.transform.position = new Vector3(playerSpawner.position.x, PlayerControl.code.transform.position.y + 20, playerSpawner.position.z);
        PlayerControl.code.drone.transform.forward = playerSpawner.forward;
    }
    /// <summary>
    /// Spawns enemyNumber enemies, each a random pick from possibleEnemies. A null pick is skipped
    /// without a retry, so fewer enemies may appear.
    /// </summary>
    void GenerateEnemies()
    {
        LevelData missionData = Global.code.curmission.GetComponent<LevelData>();
        for (int i = 0; i < missionData.enemyNumber; i++)
        {
            Transform enemy = missionData.possibleEnemies[UnityEngine.Random.Range(0, missionData.possibleEnemies.Length)];
            if (enemy)
            {
                GenerateEnemy(enemy);
            }
        }
    }
    void GenerateSurvivalEnemies()
    {
        LevelData missionData = Global.code.curmission.GetComponent<LevelData>();
        //delete dead enemy from list
        foreach (Transform t in enemies.items)
        {
            if (t && t.tag == "D")
            {
                Destroy(t.gameObject);
            }
        }
        enemies.ArrangeItems();

        // Spawns enemyNumbersSurvival[curRounds] enemies. CS stops calling this once curRounds
        // reaches maxRounds, so the index stays in range.
        for (int i = 0; i < missionData.enemyNumbersSurvival[curRounds]; i++)
        {
            Transform enemy = missionData.possibleEnemies[UnityEngine.Random.Range(0, missionData.possibleEnemies.Length)];
            if (enemy)
            {
                GenerateEnemy(enemy);
            }
        }
    }
    /// <summary>
    /// Instantiates the prefab as a hostile and places it within 0.2 m of a random enemy spawner,
    /// so enemySpawners needs at least one entry. It then gives the enemy a random weapon from
    /// possibleWeapons.
    /// </summary>
    void GenerateEnemy(Transform enemy)
    {
        LevelData missionData = Global.code.curmission.GetComponent<LevelData>();
        Transform character = Utility.Instantiate(enemy);
        character.GetComponent<ID>().isFriendly = false;
        Transform spawner = enemySpawners.items[UnityEngine.Random.Range(0, enemySpawners.items.Count)];
        // Survival waves keep reusing the same spawners, so this removal applies only to other
        // mission types.
        if (spawner && Global.code.curmission.missionType != MissionType.survival)
        {
            enemySpawners.RemoveItem(spawner);
        }

        // A random offset of up to 0.2 m in x and z keeps characters on a reused spawner from
        // standing on exactly the same spot.
        character.position = spawner.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0, UnityEngine.Random.Range(-0.2f, 0.2f));

        Transform gun = missionData.possibleWeapons[UnityEngine.Random.Range(0, missionData.possibleWeapons.Length)];
        if (gun)
        {
            // The weapon's Item.slotType picks the slot: pistols go to pistol, everything else to
            // rifle. The field stores the prefab reference itself.
            if (gun.GetComponent<Item>().slotType == SlotType.pistol)
            {
                character.GetComponent<Girl>().pistol = gun;
            }
            else
            {
                character.GetComponent<Girl>().rifle = gun;
            }
        }
    }

    void GenerateFriendlies()
    {
        LevelData missionData = Global.code.curmission.GetComponent<LevelData>();
        for (int i = 0; i < missionData.friendlyNumber; i++)
        {
            Transform friendly = missionData.possibleFriendlies[UnityEngine.Random.Range(0, missionData.possibleFriendlies.Length)];
            if (friendly)
            {
                GenerateFriendly(friendly);
            }
        }
    }
    /// <summary>
    /// Unlike GenerateEnemy, this accepts an empty friendlySpawners list; the character then keeps
    /// the position it was instantiated at.
    /// </summary>
    void GenerateFriendly(Transform friendly)
    {
        LevelData missionData = Global.code.curmission.GetComponent<LevelData>();
        Transform character = Utility.Instantiate(friendly);
        Transform spawner = friendlySpawners.items.Count > 0 ? friendlySpawners.items[UnityEngine.Random.Range(0, friendlySpawners.items.Count)] : null;

        character.GetComponent<ID>().isFriendly = true;

        if (spawner)
        {
            friendlySpawners.RemoveItem(spawner);
        }
        if (spawner)
            character.position = spawner.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0, UnityEngine.Random.Range(-0.2f, 0.2f));

        // possibleFriendlyWeapons must not be empty. A null pick leaves the character's weapons
        // unchanged.
        Transform gun = missionData.possibleFriendlyWeapons[UnityEngine.Random.Range(0, missionData.possibleFriendlyWeapons.Length)];
        if (gun)
        {
            if (gun.GetComponent<Item>().slotType == SlotType.pistol)
            {
                character.GetComponent<Girl>().pistol = gun;
            }
            else
            {
                character.GetComponent<Girl>().rifle = gun;
            }
        }
    }

    void GenerateCivilians()
    {
        LevelData missionData = Global.code.curmission.GetComponent<LevelData>();
        for (int i = 0; i < missionData.civilianNumber; i++)
        {
            Transform civilian = missionData.possibleCivilians[UnityEngine.Random.Range(0, missionData.possibleCivilians.Length)];
            if (civilian)
            {
                GenerateCivilian(civilian);
            }
        }
    }
    /// <summary>
    /// Does nothing once civilianSpawners is empty. A civilianNumber larger than the spawner count
    /// therefore yields only as many civilians as there are spawners.
    /// </summary>
    void GenerateCivilian(Transform civilian)
    {
        if (civilianSpawners.items.Count > 0)
        {
            Transform character = Utility.Instantiate(civilian);
            Transform spawner = civilianSpawners.items[UnityEngine.Random.Range(0, civilianSpawners.items.Count)];

            if (spawner)
            {
                civilianSpawners.RemoveItem(spawner);
            }

            character.position = spawner.position + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), 0, UnityEngine.Random.Range(-0.3f, 0.3f));
        }
    }
    /// <summary>
    /// Creates a scene model for each squad member in combatagents from the Resources prefab under
    /// "Girl Prefabs/" with that member's name. It links both ways: the data Girl's generatedModel
    /// points at the model, and the model's ID points at the data Girl.
    /// </summary>
    void GenerateGirls()
    {
        for (int i = 0; i < Global.code.combatagents.items.Count; i++)
        {
            if (Global.code.combatagents.items[i])
            {
                Transform girl = Utility.Instantiate(Resources.Load<Transform>("Girl Prefabs/" + Global.code.combatagents.items[i].name));
                Global.code.combatagents.items[i].GetComponent<Girl>().generatedModel = girl;

                // Slot i uses spawning point i, so girlsSpawningPoints needs an entry for every
                // slot index that holds a member. Empty slots leave their point unused.
                girl.position = PlayerControl.code.girlsSpawningPoints[i].position;
                girl.forward = PlayerControl.code.girlsSpawningPoints[i].forward;
                girl.GetComponent<Character>().facingDir = PlayerControl.code.girlsSpawningPoints[i].forward;
                girl.GetComponent<ID>().girl = Global.code.combatagents.items[i].GetComponent<Girl>();

                // Slot index decides team and map colour: slots 0–1 are cyan on blueteam, and
                // slots 2–3 are red on redteam. Slots 4 and above get neither.
                switch (i)
                {
                    case 0:
                        blueteam.AddItem(girl);
                        girl.GetComponent<MapIcon>().indicatorColor = Color.cyan;
                        break;
                    case 1:
                        blueteam.AddItem(girl);
                        girl.GetComponent<MapIcon>().indicatorColor = Color.cyan;
                        break;
                    case 2:
                        redteam.AddItem(girl);
                        girl.GetComponent<MapIcon>().indicatorColor = Color.red;
                        break;
                    case 3:
                        redteam.AddItem(girl);
                        girl.GetComponent<MapIcon>().indicatorColor = Color.red;
                        break;
                }
            }
        }

        // Combat icons are built only after every girl has been placed.
        Global.code.uiCombat.GenerateCombatIcons();
    }

    /// <summary>
    /// InvokeRepeating calls this once per second, so each call is one clock second.
    /// </summary>
    public void CS()
    {
        mapTime++;
        #region timer

        // Trace from 5:00: the first call takes the else branch to 4:59, later calls count down to
        // 4:00, and the next call gives 3:59. From 0:01 the clock reaches 0:00 and stays there,
        // because neither branch applies once minutes is 0.
        if (minutes >= 0 && seconds != 0)
        {
            seconds -= 1;
        }
        else if(seconds <= 0 && minutes > 0)
        {
            minutes--;
            seconds = 59;
        }
        if (minutes <= 0)
        {
            minutes = 0;
            if (seconds <= 0 && !timerDone)
            {
                timerDone = true;
            }
        }
        
        //GUI timer
        if (seconds > 9)
        {
            Global.code.uiCombat.timer.text = minutes.ToString() + ":" + seconds.ToString();
        }
        else
        {
            Global.code.uiCombat.timer.text = minutes.ToString() + ":0" + seconds.ToString();
        }
        // The timer turns red only at 0:00.
        if(minutes > 0 || seconds != 0)
        {
            Global.code.uiCombat.timer.color = Color.white;
        }
        else
        {
            Global.code.uiCombat.timer.color = Color.red;
        }
        #endregion

        if (!isWorld)
        {
            //wait until all enemies are generated
            if (mapTime > Global.code.curmission.enemyGenerationDelay + 1)
            {
                #region round
                // Starts true and is cleared by the first enemy not tagged "D", so an empty list
                // counts as a win. hasLost below works the same way on friendlies.
                bool hasWon = true;
                if(enemies.items.Count > 0)
                {
                    foreach (Transform t in enemies.items)
                    {
                        if (t.tag != "D")
                        {
                            hasWon = false;
                            break;
                        }
                    }
                }

                bool hasLost = true;
                if(friendlies.items.Count > 0)
                {
                    foreach(Transform t in friendlies.items)
                    {
                        if(t.tag != "D")
                        {
                            hasLost = false;
                            break;
                        }
                    }
                }

                // A win is checked before a loss in the same tick. Eliminate missions take no
                // action here.
                if (hasWon)
                {
                    if(Global.code.curmission.missionType == MissionType.eliminate)
                    {
                    }
                    else if(Global.code.curmission.missionType == MissionType.survival)
                    {
                        // Clearing wave k sets curRounds to k+1. If that equals maxRounds, canWin
                        // is set, curRounds is clamped and the tick stops. Otherwise the title
                        // shows the next wave one-based, so curRounds 1 shows "Wave 2", and that
                        // wave spawns at once.
                        curRounds++;
                        if(curRounds >= maxRounds)
                        {
                            canWin = true;
                            curRounds = maxRounds;
                            CancelInvoke("CS");
                        }
                        else
                        {
                            Global.code.uiCombat.AddTitle("Wave " + (curRounds+1), "New Wave");
                            GenerateSurvivalEnemies();
                        }
                    }
                }
                else if (hasLost)
                {
                    Global.code.uiResult.Defeat();
                    // Cancelling the tick also freezes the clock display.
                    CancelInvoke("CS");
                }
                #endregion
            }
        }
    }

    /// <summary>
    /// Advances the round counter, closes the round UI and revives each non-null character in
    /// allCharacters that has an ID component.
    /// </summary>
    public void NewRound()
    {
        roundFinished = false;
        curRounds++;
        Global.code.uiRound.Close();

        foreach(Transform t in allCharacters.items)
        {
            if (t)
            {
                if (t.GetComponent<ID>())
                {
                    t.GetComponent<ID>().Revive();
                }
            }
        }
    }

    /// <summary>
    /// Casts straight down from y = 2 at the given x and z against layer 10 only, and returns the
    /// hit point. A miss returns Vector3.zero. Ground higher than y = 2 is not found because the
    /// ray starts below it.
    /// </summary>
    public Vector3 GetPointOnMap(Vector3 pos)
    {
        // 1 << 10 is the bitmask for layer 10 alone.
        int layermask = 1 << 10;
        RaycastHit hitInfo = new RaycastHit();
        pos.y = 2;
        if (Physics.Raycast(pos, Vector3.down, out hitInfo, 300000, layermask))
        {
            return hitInfo.point;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Same downward cast but from y = 10000, so it finds the highest layer-10 surface below that
    /// height. A miss returns 0, which looks the same as ground at height 0.
    /// </summary>
    public float GetYOnMap(Vector3 pos)
    {
        int layermask = 1 << 10;
        RaycastHit hitInfo = new RaycastHit();
        Vector3 temp = pos;
        temp.y = 10000;
        if (Physics.Raycast(temp, Vector3.down, out hitInfo, 300000, layermask))
        {
            return hitInfo.point.y;
        }
        return 0;
    }

    /// <summary>
    /// Adds money, which may be negative, and clamps the total at zero, so a total of 30 plus -50
    /// becomes 0. The popup shows the requested amount, not the amount actually removed. It plays
    /// "add cash" for positive amounts and "remove cash" for zero or negative ones.
    /// </summary>
    public void AddMoneyEarned(int money)
    {
        moneyEarned += money;
        if(moneyEarned < 0)
        {
            moneyEarned = 0;
        }

        if (money > 0)
        {
            Global.code.uiCombat.txtAddCash.text = "+" + money.ToString();
            Global.code.uiCombat.txtAddCash.GetComponent<Animation>().Play("add cash");
        }
        else
        {
            Global.code.uiCombat.txtAddCash.text = money.ToString();
            Global.code.uiCombat.txtAddCash.GetComponent<Animation>().Play("remove cash");
        }
    }
}
