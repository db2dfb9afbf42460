/*
 * Per-map setup that runs each time this map object is enabled. It points PlayerAcces at this
 * map's players, moves them to spawn points SwPB and SwPR, spawns the countdown object CE as a
 * child and locks movement. A coroutine then destroys the countdown and unlocks movement after 4
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MapCode : MonoBehaviour
{
    public Transform SwPB;
    public Transform SwPR;
    public GameObject Blue;
    public GameObject Red;
    public GameObject CE;
    GameObject countdown;
    private void OnEnable()
    {
        PlayerAcces.BluePlayer = Blue;
        PlayerAcces.RedPlayer = Red;
        Blue.SetActive(true);
        Red.SetActive(true);
        Blue.GetComponent<Transform>().position = SwPB.position;
        Red.GetComponent<Transform>().position = SwPR.position;
        Blue.GetComponent<CharacterMovement>().movementAllowed = false;
        Red.GetComponent<CharacterMovement>().movementAllowed = false;
        countdown = Instantiate(CE, transform);
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        // Counts unscaled time, so the countdown still ends while the time scale is 0.
        yield return new WaitForSecondsRealtime(4);
        Destroy(countdown);
        Blue.GetComponent<CharacterMovement>().movementAllowed = true;
        Red.GetComponent<CharacterMovement>().movementAllowed = true;
    }
}
