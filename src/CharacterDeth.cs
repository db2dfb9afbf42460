/*
 * Runs a match of rounds between two players. Each side has three lives shown as hearts, and one
 * random map from maps is active per round. Dead(n) is the entry point: it makes both players
 * immortal, then a coroutine takes a life from the loser, spawns confetti in the other side's
 * prefab, plays a sound and updates the hearts. It then either ends the match through Wins or,
 * after 2 s, swaps to a new random map and resets the modifiers. GameReset, called from
 * DeathScreen, restores lives and starts a fresh round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterDeth : MonoBehaviour
{
    Color32 blu = new Color32(0, 174, 213, 255);
    Color32 red = new Color32(0, 174, 213, 255);

    int lifesBlue = 3;
    int lifesRed = 3;
    public GameObject[] heartsBlue;
    public GameObject[] heartsRed;
    public GameObject[] maps;
    private int selectedMap;
    public GameObject deathScreen;
    public ModManager ModM;
    public GameObject icon;
    public GameObject blueConfetti;
    public GameObject redConfetti;
    public AudioSource auS;

    // Start is called before the first frame update
    void Start()
    {
        // Enabling a map runs MapCode.OnEnable, which registers the players in PlayerAcces and
        // starts the countdown, so this line begins the first round.
        selectedMap = Random.Range(0,maps.Length);
        maps[selectedMap].SetActive(true);
        ModM.canPause = true;
    }

    /// <summary>
    /// n == 0 means blue died; any other value counts as red dying.
    /// </summary>
    public void Dead(int n)
    {
        PlayerAcces.BluePlayer.GetComponent<CharacterMovement>().inmortal = true;
        PlayerAcces.RedPlayer.GetComponent<CharacterMovement>().inmortal = true;
        StartCoroutine(delay(n));
    }
    private IEnumerator delay(int n)
    {
        if (n == 0)
        {
            // Ha mort el blau
            lifesBlue--;
            // Two confetti bursts are placed at x = -9 and x = 9, angled inward from both sides of
            // the screen.
            Instantiate(redConfetti, new Vector3(-9,0, 0), Quaternion.Euler(new Vector3(-43.79f, 90, -90)));
            Instantiate(redConfetti, new Vector3(9,0, 0), Quaternion.Euler(new Vector3(-127, 90, -90)));
            auS.Play();
            logicHearts();
            if (lifesBlue == 0)
            {
                // Wins freezes time and no new map is chosen, so the players stay immortal until
                // GameReset runs mapChoose.
                Wins(1);
            }
            else
            {
                // This wait uses scaled time, so pausing also delays the next round.
                yield return new WaitForSeconds(2);
                mapChoose();
            }
        }
        else
        {
            //Ha mort el vermell
            lifesRed--;
            Instantiate(blueConfetti, new Vector3(-9, 0, 0), Quaternion.Euler(new Vector3(-43.79f, 90, -90)));
            Instantiate(blueConfetti, new Vector3(9, 0, 0), Quaternion.Euler(new Vector3(-127, 90, -90)));
            auS.Play();
            logicHearts();
            if(lifesRed == 0)
            {
                Wins(0);
            }
            else
            {
                yield return new WaitForSeconds(2);
                mapChoose();
            }
        }
    }

    private void Wins(int winner)
    {
        ModM.canPause = false;
        Time.timeScale = 0;
        deathScreen.SetActive(true);
        deathScreen.GetComponent<DeathScreen>().SetScreen(winner);
        
    }

    /// <summary>
    /// Hearts 0 to lives-1 are shown and the rest hidden, which needs three hearts per side and
    /// lives between 0 and 3. For example, with lifesBlue = 1, heartsBlue[0] is on while [1] and
    /// [2] are off.
    /// </summary>
    private void logicHearts()
    {
        for (int i = 0; i < lifesBlue; i++)
        {
            heartsBlue[i].SetActive(true);
        }
        for (int i = lifesBlue;  i < 3; i++) {
            heartsBlue[i].SetActive(false);
        }
        for (int i = 0; i < lifesRed; i++)
        {
            heartsRed[i].SetActive(true);
        }
        for (int i = lifesRed; i < 3; i++) {
            heartsRed[i].SetActive(false);
        }

    }

    /// <summary>
    /// The current map is turned off before a new one is drawn. If Random.Range returns the same
    /// index, the off-then-on cycle still re-runs MapCode.OnEnable, so the respawn and countdown
    /// happen anyway.
    /// </summary>
    private void mapChoose()
    {
        PlayerAcces.BluePlayer.GetComponent<CharacterMovement>().inmortal = true;
        PlayerAcces.RedPlayer.GetComponent<CharacterMovement>().inmortal = true;
        PlayerAcces.RedPlayer.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        PlayerAcces.BluePlayer.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        icon.SetActive(false);
        maps[selectedMap].SetActive(false);
        selectedMap = Random.Range(0,maps.Length);
        maps[selectedMap].SetActive(true);
        // Immortality is lifted here, but MapCode keeps movement locked for its 4 s countdown.
        PlayerAcces.BluePlayer.GetComponent<CharacterMovement>().inmortal = false;
        PlayerAcces.RedPlayer.GetComponent<CharacterMovement>().inmortal = false;
        // Clears every modifier and schedules the next one in 7 s.
        ModM.revertAll(7);
    }

    public void GameReset()
    {
        lifesBlue = 3;
        lifesRed = 3;
        logicHearts();
        mapChoose();
        // This runs after mapChoose's revertAll(7), so the first modifier after a reset comes in 9
        // s.
        ModM.revertAll(9);
        // Undoes the time scale of 0 that Wins set.
        Time.timeScale = 1;
        ModM.canPause = true;
        PlayerAcces.BluePlayer.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        PlayerAcces.RedPlayer.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        PlayerAcces.BluePlayer.GetComponent<CharacterMovement>().clickToWin = false;
        PlayerAcces.RedPlayer.GetComponent<CharacterMovement>().clickToWin = false;
    }
}
