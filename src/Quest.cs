/*
 * Holds one quest's settings and state. Start launches two coroutines that each wait one frame.
 * Generate picks a random questType when generate is set and none was given. Initiate begins
 * polling WaitForStart every second; once the loaded level is not named Desktop, that call accepts
 * an active quest and stops polling. Complete, Abandon and Failed cancel the CS timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Quest : MonoBehaviour
{
    public Texture2D iconKill;
    public Texture2D iconDelievery;
    public Texture2D iconTrainSoldiers;
    public Texture2D iconTakePrisoner;
    public bool isWinner = false;
    public string questName;
    public bool isActive = false;
    public bool isCompleted = false;
    public string desc;
    public Transform[] collectableGoods;
    public Transform[] prisoners;
    public Transform[] soldiers;
    public bool generate = false;
    public string questType;
    public string targetName;
    public int amount;
    public int finishedAmount;
    public Transform origin;
    public string destinationName;
    public int rewardCoins;
    public int rewardExp;
    public Texture2D icon;
    public int timeLimits;
    public int timePassed;
    public bool canGetReward = false;

    public void Start()
    {
        StartCoroutine(Generate());
        StartCoroutine(Initiate());
        // Cancelling first leaves exactly one CS timer running.
        CancelInvoke("CS");
        InvokeRepeating("CS", 1, 1);
    }

    public IEnumerator Generate()
    {
        yield return null;
        if (generate)
        {
            // A seed from 0 to 99 splits the types as kill 30%, deliever 20%, trainsoldiers 10%,
            // takeprisoners 20% and collect 20%; for example, seed 55 gives trainsoldiers.
            int seed = Random.Range(0, 100);
            if (string.IsNullOrEmpty(questType))
            {
                if (seed < 30)
                {
                    questType = "kill";
                }
                else if (seed < 50)
                {
                    questType = "deliever";
                }
                else if (seed < 60)
                {
                    questType = "trainsoldiers";
                }
                else if (seed < 80)
                {
                    questType = "takeprisoners";
                }
                else
                {
                    questType = "collect";
                }
            }
        }
    }

    public IEnumerator Initiate()
    {
        yield return null;
        InvokeRepeating("WaitForStart", 1, 1);
    }

    public void WaitForStart()
    {
        // loadedLevelName is the name of the active scene, and polling keeps going while it is
        // Desktop.
        if (Application.loadedLevelName != "Desktop")
        {
            if (isActive)
            {
                Accept();
            }
            CancelInvoke("WaitForStart");
        }
    }

    public void Accept()
    {
        
    }

    public void Abandon()
    {
        CancelInvoke("CS");
    }

    public void Failed()
    {
        CancelInvoke("CS");
    }

    public void Complete()
    {
        // The guard makes repeated Complete calls do nothing.
        if (!isCompleted)
        {
            CancelInvoke("CS");
            isCompleted = true;

        }

    }

    public void CS()
    {

    }

    /// <summary>
    /// True only for a kill quest whose reward is not yet claimable; every other quest type returns
    /// false.
    /// </summary>
    public bool KilledArmy(Transform army)
    {
        if (questType == "kill")
        {
            if (canGetReward)
                return false;
            return true;
        }
        return false;

    }

    public void EnterLocation(Transform location)
    {
    }

    public float GetProgress()
    {
        float val = 0f;
        return val;
    }
}
