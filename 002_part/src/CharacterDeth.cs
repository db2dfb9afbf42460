using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterDeth : MonoBehaviour
{
    public GameObject[] heartsBlue;
    public GameObject[] heartsRed;
    public GameObject[] maps;
    public GameObject deathScreen;
    public ModManager ModM;
    public GameObject icon;
    public GameObject blueConfetti;
    public GameObject redConfetti;
    public AudioSource auS;

    public void Dead(int n)
    {
        if(n==1)
        {
            heartsBlue[0].GetComponent<Image>().color = Color.red;
           
        }
        else if(n==2)
        {
            heartsBlue[1].GetComponent<Image>().color = Color.red;
        }
        else if(n==3)
        {
            heartsRed[0].GetComponent<Image>().color = Color.red;
        }
        else if(n==4)
        {
            heartsRed[1].GetComponent<Image>().color = Color.red;
        }
      
        ModM.revertAll(0f);
       Invoke("desactivar", 1f);
    }
    void desactivar() 
    {
        if (heartsBlue[0].GetComponent<Image>().color == Color.red && heartsBlue[1].GetComponent<Image>().color == Color.red)
        {
            icon.gameObject.SetActive(false);
            GameReset();
            StartCoroutine(d(1));
            IEnumerator d(int n) 
            {
                redConfetti.SetActive(true);
                auS.PlayOneShot(auS.clip);
                yield return new WaitForSeconds(3);
                deathScreen.SetActive(true);
                          AudioListener.pause = true;
                Time.timeScale = 0f;
                yield return null;
            }
        }
        else if(heartsRed[0].GetComponent<Image>().color == Color.red && heartsRed[1].GetComponent<Image>().color == Color.red)
        {
            icon.gameObject.SetActive(false);
            GameReset();
            StartCoroutine(d(1));
            IEnumerator d(int n)
            {
                blueConfetti.SetActive(true);
                auS.PlayOneShot(auS.clip);
                yield return new WaitForSeconds(3);
                deathScreen.SetActive(true);
                          AudioListener.pause = true;
                Time.timeScale = 0f;
                yield return null;
            }

        }
    }
    public void GameReset()
    {
        foreach (GameObject go in maps)
        {
            go.gameObject.SetActive(false);
        }
        foreach (GameObject h in heartsBlue)
        {
            h.GetComponent<Image>().color = Color.white;
        }
        foreach (GameObject h in heartsRed)
        {
            h.GetComponent<Image>().color = Color.white;
        }
     
    }
}
