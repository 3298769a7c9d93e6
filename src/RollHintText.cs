/*
 * Five seconds after Start, begins lowering the alpha of the attached Text and Image by 0.01 per
 * frame. Two seconds later it destroys the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RollHintText : MonoBehaviour
{
    private Text txt;
    private Image image;
    private bool die;
    void Start()
    {
        txt = GetComponent<Text>();
        image = GetComponent<Image>();
        Invoke("Die", 5f);
    }

    void Die()
    {
        die = true;
        StartCoroutine(Destroy());
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }

    private void Update()
    {
        if (die)
        {
            if (txt)
            {
                Color c = txt.color;
                // At 60 fps, two seconds is 120 frames, so a full alpha of 1 reaches zero before
                // the object is destroyed.
                c.a -= 0.01f;
                txt.color = c;
            }

            if (image)
            {
                Color c = image.color;
                c.a -= 0.01f;
                image.color = c;
            }
        }
    }
}
