/*
 * Animates a girl's affection meter. AddAffection raises the target value at once, and CS, run
 * every 0.1 seconds, moves the current value toward it in steps of 2, levelling up at 100. Two
 * fill images show current and target on a 0 to 100 scale, and at level 5 the level is held there
 * and a max effect is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AffectionDisplay : MonoBehaviour
{
    public Text txtAffection;
    public Image affectionFill;
    public Image targetAffectionFill;
    public Animation addAffectionEffect;
    public GameObject maxAffectionEffect;
    public Girl girl;
    public int delayedExp;

    public Text txtAddAffectionValue;
    public Text txtAffectionString;

    public void Start()
    {
        InvokeRepeating("CS", .1f, .1f);
    }

    public void Initiate(Girl _girl)
    {
        girl = _girl;
    }

    public void DelayedAddAffection(int exp, float delay)
    {
        // The delayed amounts add up and the first timer to fire adds them all. For example, 10
        // after 1 s then 20 after 0.5 s adds 30 at 0.5 s and 0 at 1 s.
        delayedExp += exp;
        Invoke("AddDelayedAffectionExp", delay);
    }

    void AddDelayedAffectionExp()
    {
        AddAffection(delayedExp);
        delayedExp = 0;
    }

    public void AddAffection(int point)
    {
        girl.targetAffectionExp += point;
        // Only positive points replay the animation, while the text and sound always run.
        if(point > 0)
        {
            addAffectionEffect.Rewind();
            addAffectionEffect.Play("add affection");
        }
        if (txtAddAffectionValue)
        {
            txtAddAffectionValue.text = "+" + point;
            txtAddAffectionValue.gameObject.SetActive(true);
        }
        RM.code.PlayOneShot(RM.code.sndAddAffection);
    }

    public void RefreshAffectionInfo()
    {
        affectionFill.fillAmount = girl.affectionExp * 1f / 100;
        targetAffectionFill.fillAmount = girl.targetAffectionExp * 1f / 100;
        txtAffection.text = girl.affectionLevel.ToString();
        if (girl.affectionLevel >= 5)
        {
            maxAffectionEffect.SetActive(true);
            girl.affectionLevel = 5;
        }
        else
        {
            maxAffectionEffect.SetActive(false);
        }
        string str = Global.code.GetAffectionString(girl.affectionLevel);
        txtAffectionString.text = str;
    }

    public void CS()
    {
        if(girl)
        {
            if(girl.affectionExp < girl.targetAffectionExp)
            {
                // Steps of 2 can pass the target by one, e.g. 29 moving toward 30 becomes 31, and
                // the next tick sets it back to 30.
                girl.affectionExp += 2;
            }
            else
            {
                girl.affectionExp = girl.targetAffectionExp;
            }
            if (girl.affectionExp >= 100)
            {
                // The excess over 100 carries into the next level, so a target of 110 climbed from
                // 98 goes on to 10.
                girl.affectionExp = 0;
                girl.targetAffectionExp = Mathf.Max(0, girl.targetAffectionExp - 100);
                // At level 5, reaching 100 again makes the level 6, and the RefreshAffectionInfo
                // call below sets it straight back to 5.
                girl.affectionLevel ++;
                RM.code.PlayOneShot(RM.code.sndAffectionLevelup);
            }
            RefreshAffectionInfo();
        }
    }
}
