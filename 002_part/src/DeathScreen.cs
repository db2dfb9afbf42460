using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using static System.Net.Mime.MediaTypeNames;
using Random = UnityEngine.Random;

public class DeathScreen : MonoBehaviour
{
    public TMP_Text winner;
    public TMP_Text loserTxt;
    public TMP_Text loser;
    public string[] loser_Motivation;

    public CharacterDeth Cd;
    public void SetScreen(int ww) 
    {
        if (ww == 1) 
        {
            winner.text = "BLUE CHARACTER";
            loser.text = "RED CHARACTER";
            Cd.icon.GetComponentInChildren<Animacion>().acttext(4);
            Cd.icon.GetComponent<Camera>().backgroundColor = new Color(183 / 255f, 65 / 255f, 68 / 255f, 0f);
        }
        else if(ww==2)
        {
            winner.text = "RED CHARACTER";
            loser.text = "BLUE CHARACTER";
            Cd.icon.GetComponentInChildren<Animacion>().acttext(1);
            Cd.icon.GetComponent<Camera>().backgroundColor = new Color(65/255f , 71/255f, 183/255f,0f);

        }
        int t = Random.Range(0,5);
        loserTxt.text = loser_Motivation[t];
    }
}
