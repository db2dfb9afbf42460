using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class StoryMode : MonoBehaviour
{
    public string[] story;
    public float[] tempos;

    public void doUrThing() 
    {
        StartCoroutine(narra());
        IEnumerator narra() 
        {
            TMP_Text t = this.GetComponent<TMP_Text>();
            for (int i = 0; i < story.Length; i++)
            {
                t.text = story[i];
                if (i < tempos.Length)
                {
                    yield return new WaitForSeconds(tempos[i]);
                }
                else
                {
                    yield return null;
                }

            }


        }
            
    }
}
