using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;
using UnityEngine.UIElements;
using TMPro;
using UnityEngine.SceneManagement;

public class ModManager : MonoBehaviour
{
    public float modFreq;
    public float modTimer;
    public GameObject p1;
    public GameObject p2;

    //Items to spawn
    public GameObject lemonPrefab;
    public GameObject ballPrefab;
    public GameObject text;

    //pause
    public bool canPause;
    public GameObject pauseScreen;

    public AudioSource audS;
    public delegate void MyFunctionDelegate();
    public void Start()
    {
        canPause = true;
    }
    public void revertAll(float timeToReset)
    {
        p1.GetComponent<CharacterMovement>().inmortal = false;
        p1.GetComponent<CharacterMovement>().spint = false;
        p1.GetComponent<CharacterMovement>().clickToWin = false;

        p2.GetComponent<CharacterMovement>().inmortal = false;
        p2.GetComponent<CharacterMovement>().spint = false;
        p2.GetComponent<CharacterMovement>().clickToWin = false;

    }

}
