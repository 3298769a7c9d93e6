/*
 * Eases ten emotion sliders toward their float targets each frame, then pushes the whole-number
 * sum of SliderList back toward MAXValue. Each slider in SliderList writes its own index into
 * CurIndex when its value changes. The overflow is taken evenly from every listed slider except
 * the one the user moved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateSlider : MonoBehaviour
{

    public List<Slider> SliderList = new List<Slider>();

    public Slider lovingslider;
    public Slider sweetslider;
    public Slider happyslider;
    public Slider inpainslider;
    public Slider angryslider;
    public Slider hopelessslider;
    public Slider indifferenceslider;
    public Slider pleasureslider;
    public Slider annoyedslider;
    public Slider eyesclosedslider;

    public float sweet;
    public float loving;
    public float happy;
    public float angry;
    public float inpain;
    public float pleasure;
    public float hopeless;
    public float indifference;
    public float annoyed;
    public float eyesclosed;

    public int MAXValue;
    int CurIndex;

    public void Awake()
    {

    }

    void Start()
    {
        // index is copied on each pass so that every listener captures its own value and not the
        // shared loop variable.
        for (int i = 0; i < SliderList.Count; i++)
        {
            int index = i;
            SliderList[i].onValueChanged.AddListener(delegate (float value) {
                CurIndex = index;
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The sliders written below report their changes too; the one the user moved stays CurIndex.
        int userIndex = CurIndex;
        // Lerp by Time.deltaTime closes that share of the gap each frame, about 1/60 at 60 fps, so
        // the sliders drift slowly toward their targets.
        lovingslider.value = Mathf.Lerp(lovingslider.value, loving, Time.deltaTime);
        sweetslider.value = Mathf.Lerp(sweetslider.value, sweet, Time.deltaTime);
        happyslider.value = Mathf.Lerp(happyslider.value, happy, Time.deltaTime);
        pleasureslider.value = Mathf.Lerp(pleasureslider.value, pleasure, Time.deltaTime);
        inpainslider.value = Mathf.Lerp(inpainslider.value, inpain, Time.deltaTime);
        angryslider.value = Mathf.Lerp(angryslider.value, angry, Time.deltaTime);
        hopelessslider.value = Mathf.Lerp(hopelessslider.value, hopeless, Time.deltaTime);
        indifferenceslider.value = Mathf.Lerp(indifferenceslider.value, indifference, Time.deltaTime);
        annoyedslider.value = Mathf.Lerp(annoyedslider.value, annoyed, Time.deltaTime);
        eyesclosedslider.value = Mathf.Lerp(eyesclosedslider.value, eyesclosed, Time.deltaTime);

        int curValuePoint = 0;
        // Sums the truncated slider values in list order and stops at the first slider where the
        // running sum passes MAXValue; for example, with MAXValue 100 and values 60, 50, 30, the
        // excess is 10, found at the second slider.
        for (int i = 0; i < SliderList.Count; i++)
        {
            curValuePoint += (int)SliderList[i].value;
            if (curValuePoint > MAXValue)
            {
                int compensation = curValuePoint - MAXValue;
                int AVGCom = 0;
                // The share is compensation divided by GetChangedNum; a share below 1 becomes 1,
                // and any other share is truncated. For example, 10 over 3 gives 3, and 2 over 3
                // gives 1.
                if ((float)compensation / (float)GetChangedNum() >= 0 && (float)compensation / (float)GetChangedNum() < 1f)
                {
                    AVGCom = 1;

                }
                else
                {
                    AVGCom = (int)((float)compensation / (float)GetChangedNum());
                }
                for (int j = 0; j < SliderList.Count; j++)
                {
                    // The user's slider keeps its value, and Slider clamps each reduced value at
                    // its minimum.
                    if (j != userIndex)
                    {
                        SliderList[j].value -= AVGCom;
                    }
                }
                // Only one correction is made per frame, and the sum is checked again on the next
                // frame.
                break;
            }
        }
        CurIndex = userIndex;
    }

    /// <summary>
    /// Counts the sliders above 1 and subtracts one; for example, four such sliders give 3.
    /// </summary>
    private int GetChangedNum()
    {
        int InitNum = -1;
        foreach (Slider slider in SliderList)
        {
            if (slider.value > 1)
            {
                InitNum += 1;
            }
        }
        // At least one, so that the compensation is never divided by zero or a negative count.
        return Mathf.Max(InitNum, 1);
    }

}
