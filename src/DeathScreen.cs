/*
 * Result screen enabled by CharacterDeth.Wins. SetScreen writes the winner and loser names in
 * their colours, plus a random line from loser_Motivation. While the screen is active, Return
 * restarts through CharacterDeth.GameReset and hides the screen, and Space loads MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class DeathScreen : MonoBehaviour
{
    public TMP_Text winner;
    public TMP_Text loserTxt;
    public TMP_Text loser;
    public string[] loser_Motivation;
    public CharacterDeth Cd;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Cd.GameReset();
            gameObject.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Loading a scene keeps Time.timeScale, and Wins left it at 0, so it is restored
            // first.
            Time.timeScale = 1;
            SceneManager.LoadScene("MainMenu");
        }
    }

    public void SetScreen(int whoWon)
    {
        // 0 means blue won; any other value means red won.
        if (whoWon == 0)
        {
            winner.text = "BLUE";
            winner.color = Color.blue;
            loser.text = "RED";
            loser.color = Color.red;
        }
        else
        {
            winner.text = "RED";
            winner.color = Color.red;
            loser.text = "BLUE";
            loser.color = Color.blue;
        }

        // loser_Motivation needs at least one entry, or the index throws.
        loserTxt.text = loser_Motivation[Random.Range(0,loser_Motivation.Length)];
    }
}
