/*
 * Plays the story lines in order on this object's TMP_Text, holding each one for the matching
 * tempos entry in scaled seconds. tempos needs at least as many entries as story. doUrThing starts
 * the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class StoryMode : MonoBehaviour
{
    public string[] story;
    public float[] tempos;

    public void doUrThing()
    {
        StartCoroutine(MostrarTextosConDelay());

    }

    private IEnumerator MostrarTextosConDelay()
    {
        int i = 0;
        while (i<story.Length)
        {
            GetComponent<TMP_Text>().text = story[i];
            yield return new WaitForSeconds(tempos[i]);
            i++;
        }

    }
}
