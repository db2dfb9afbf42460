/*
 * Drives random modifiers that change controls and physics for both players. When modTimer runs
 * out, changeMod undoes everything through revertAll, runs one of nine entries from myFunctionList
 * once, and shows its caption through Animacion with the same index. Modifiers needing per-frame
 * work set a flag in activeFunc (0 Lagged, 1 Shout, 2 Lemons, 3 Spin), and Update runs the
 * matching cont method while that flag is set. Lagged, Lemons and Spin share timer1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModManager : MonoBehaviour
{
    /// <summary>
    /// Seconds until the next modifier. revertAll sets it, and Update counts it down with scaled
    /// delta, so it stops while the time scale is 0.
    /// </summary>
    public float modTimer;
    public float modFreq = 1;
    public GameObject p1;
    public GameObject p2;
    private Rigidbody2D rb1;
    private Rigidbody2D rb2;
    private CharacterMovement mv1;
    private CharacterMovement mv2;

    public delegate void MyFunctionDelegate();
    /// <summary>
    /// Entry order matters because the index is also passed to Animacion.acttext to pick the
    /// caption.
    /// </summary>
    List<MyFunctionDelegate> myFunctionList = new List<MyFunctionDelegate>();
    bool[] activeFunc = new bool[4];

    //Lagged
    float timer1;
    float timer2;
    /// <summary>
    /// Holds the velocity swapped out of each player during Lagged, to be put back at the next
    /// tick.
    /// </summary>
    Vector2 storedVelocity1;
    Vector2 storedVelocity2;

    //Shout
    AudioClip microphoneInput;

    //Lemons
    public GameObject lemonPrefab;

    //Football
    public GameObject ballPrefab;
    public GameObject text;

    Animacion animacion;
    public bool canPause;
    public GameObject pauseScreen;
    public AudioSource audS;

    // Start is called before the first frame update
    public void Start()
    {
        // The first modifier arrives 9 s after start.
        modTimer = 9;

        myFunctionList.Add(SlipperyGround);
        myFunctionList.Add(MindControl);
        myFunctionList.Add(Dizzy);
        myFunctionList.Add(Lagged);
        myFunctionList.Add(Shout);
        myFunctionList.Add(Lemons);
        myFunctionList.Add(Spin);
        myFunctionList.Add(ClickToWin);
        myFunctionList.Add(Football);

        rb1 = p1.GetComponent<Rigidbody2D>();
        rb2 = p2.GetComponent<Rigidbody2D>();

        mv1 = p1.GetComponent<CharacterMovement>();
        mv2 = p2.GetComponent<CharacterMovement>();

        // Records a looping 1-second clip at 44100 Hz from the default device, which contShout
        // samples.
        microphoneInput = Microphone.Start(null, true, 1, 44100);
        animacion = text.GetComponent<Animacion>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && canPause)
        {
            // Only a time scale of exactly 1 counts as running, so any other value resumes to 1.
            // The pause screen is shown through its alpha, not by activating it.
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
                SpriteRenderer pScreen = pauseScreen.GetComponent<SpriteRenderer>();
                Color color = pScreen.color;
                color.a = 0.75f;
                pScreen.color = color;
            }
            else
            {
                Time.timeScale = 1;
                SpriteRenderer pScreen = pauseScreen.GetComponent<SpriteRenderer>();
                Color color = pScreen.color;
                color.a = 0;
                pScreen.color = color;
            }
        }

        modTimer -= Time.deltaTime;
        if (modTimer <= 0)
        {
            changeMod();
        }

        if (activeFunc[0])
        {
            contLagged();
        }

        if (activeFunc[1])
        {
            contShout();
        }

        if (activeFunc[2])
        {
            contLemons();
        }

        if (activeFunc[3])
        {
            contSpin();
        }
    }

    /// <summary>
    /// revertAll(10) means each modifier lasts 10 s, unless a death cuts it short through
    /// revertAll(7).
    /// </summary>
    void changeMod()
    {
        revertAll(10);
        audS.Play();
        // The integer Range excludes its maximum, giving 0 to 8.
        int i = Random.Range(0, myFunctionList.Count);
        myFunctionList[i]();
        animacion.acttext(i);
    }

    /// <summary>
    /// Restores the defaults: drag 1, WASD for player 1 and IJKL for player 2, force 15, bounce 18
    /// and no spin. It also clears all flags and both clickToWin and spint, destroys every object
    /// tagged ball or lemon, and sets the next modifier delay.
    /// </summary>
    public void revertAll(float timeToReset)
    {
        for (int i = 0; i < activeFunc.Length; i++)
        {
            activeFunc[i] = false;
        }
        rb1.drag = 1;
        rb2.drag = 1;

        mv1.up = KeyCode.W;
        mv2.up = KeyCode.I;

        mv1.down = KeyCode.S;
        mv2.down = KeyCode.K;

        mv1.right = KeyCode.D;
        mv2.right = KeyCode.L;

        mv1.left = KeyCode.A;
        mv2.left = KeyCode.J;

        mv1.movForce = 15;
        mv2.movForce = 15;

        mv1.bounceBase = 18;
        mv2.bounceBase = 18;

        rb1.angularVelocity = 0;
        rb2.angularVelocity = 0;

        modTimer = timeToReset;

        //Lo de que gana el mas rapido
        mv1.clickToWin = false;
        mv2.clickToWin = false;
        //Para desactivar el spin de rebotar aqui
        mv1.spint = false;
        mv2.spint = false;

        GameObject[] Balones = GameObject.FindGameObjectsWithTag("ball");
        foreach (GameObject balón in Balones)
        {
            Destroy(balón);
        }

        GameObject[] Limones = GameObject.FindGameObjectsWithTag("lemon");
        foreach (GameObject limón in Limones)
        {
            Destroy(limón);
        }

    }

    //Retro
    void SlipperyGround()
    {
        Debug.Log("Slippery");
        rb1.drag = 0.001f;
        rb2.drag = 0.001f;
    }

    void MindControl()
    {
        Debug.Log("MindControl");
        KeyCode aux;
        aux = mv1.up;
        mv1.up = mv2.up;
        mv2.up = aux;

        aux = mv1.down;
        mv1.down = mv2.down;
        mv2.down = aux;

        aux = mv1.right;
        mv1.right = mv2.right;
        mv2.right = aux;

        aux = mv1.left;
        mv1.left = mv2.left;
        mv2.left = aux;
    }

    void Dizzy()
    {
        Debug.Log("Dizzy");
        // A Fisher–Yates shuffle of player 1's four keys only. It can leave the keys unchanged,
        // which is 1 of the 24 orders.
        KeyCode[] keys = new KeyCode[] { mv1.up, mv1.down, mv1.left, mv1.right };
        for (int i = keys.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            KeyCode temp = keys[i];
            keys[i] = keys[j];
            keys[j] = temp;
        }
        mv1.up = keys[0];
        mv1.down = keys[1];
        mv1.left = keys[2];
        mv1.right = keys[3];
    }

    void Lagged()
    {
        activeFunc[0] = true;
        Debug.Log("Lagged");
        // The first swap comes after a random 0–0.3 s; later swaps come every 0.1–0.3 s.
        timer1 = Random.Range(0f, 0.3f);
        timer2 = Random.Range(0f, 0.3f);
        // For Vector2, index 0 is x and index 1 is y.
        storedVelocity1[0] = 0;
        storedVelocity1[1] = 0;
        storedVelocity2[0] = 0;
        storedVelocity2[1] = 0;

        //Lo desactivo porque en caso contrario puedes hacer lag forever.
        mv1.spint = true;
        mv2.spint = true;
    }

    void Shout()
    {
        activeFunc[1] = true;
        Debug.Log("Shout");
    }

    void Lemons()
    {
        activeFunc[2] = true;
        timer1 = 0.8f;
        Debug.Log("Lemon");
    }

    void Spin()
    {
        activeFunc[3] = true;
        timer1 = 0.1f;

        //Lo desactivo porque en caso contrario puedes hacer lag forever.
        mv1.spint = true;
        mv2.spint = true;
    }

    void ClickToWin()
    {
        mv1.clickToWin = true;
        mv2.clickToWin = true;
    }

    void Football()
    {
        // The ball is moved to the origin and removed after 5 s, or earlier by revertAll through
        // its ball tag.
        GameObject newObj = Instantiate(ballPrefab, transform.position, transform.rotation);
        newObj.GetComponent<Transform>().position = new Vector3(0, 0, 0);
        Destroy(newObj, 5);
    }

    void Turtle()
    {

    }

    //Actualizar Funciones

    void contLagged()
    {
        // Each player alternates independently. At a tick, the live velocity is swapped with the
        // stored one and movForce toggles between 15 and 0. For example, a player moving at (5,0)
        // with stored (0,0) stops and loses input; at the next tick, (5,0) comes back and input
        // returns.
        timer1 -= Time.deltaTime;
        timer2 -= Time.deltaTime;
        if (timer1 <= 0)
        {
            timer1 = Random.Range(0.1f, 0.3f);
            Vector2 des = rb1.velocity;
            rb1.velocity = storedVelocity1;
            storedVelocity1 = des;
            if (mv1.movForce == 0) mv1.movForce = 15;
            else mv1.movForce = 0;
        }
        if (timer2 <= 0)
        {
            timer2 = Random.Range(0.1f, 0.3f);
            Vector2 des = rb2.velocity;
            rb2.velocity = storedVelocity2;
            storedVelocity2 = des;
            if (mv2.movForce == 0) mv2.movForce = 15;
            else mv2.movForce = 0;
        }
    }
    void contShout()
    {
        //getOutPut
        float[] samples = new float[44100];
        // Reads the whole looping clip. pos is the sample just behind the write head, so level is
        // a single raw sample. Negative or small values under 0.03 become 0, so the force is 0 in
        // silence. For example, a level of 0.1 gives a movForce of 20.
        microphoneInput.GetData(samples, 0);

        int pos = Microphone.GetPosition(null) > 0 ? Microphone.GetPosition(null) - 1 : 0;

        float level = samples[pos];

        if (level < 0.03f)
        {
            level = 0;
        }

        mv1.movForce = level * 100 * 2;
        mv2.movForce = level * 100 * 2;
    }


    /// <summary>
    /// Every 0.8 s, spawns a lemon on an ellipse around the origin with half-widths 30 and 15. It
    /// aims at a random player with velocity 0.65 times the offset, so, ignoring other forces, it
    /// reaches that spawn-time position in about 1.5 s. Each lemon is destroyed after 10 s or by
    /// revertAll.
    /// </summary>
    void contLemons()
    {
        timer1 -= Time.deltaTime;
        if (timer1 < 0)
        {
            timer1 = 0.8f;
            GameObject newObj = Instantiate(lemonPrefab, transform.position, transform.rotation);
            Rigidbody2D rb = newObj.GetComponent<Rigidbody2D>();
            Vector2 v = new Vector2(0, 0);
            // 6.28 approximates 2π, so any angle on the ellipse is possible.
            float alpha = Random.Range(0f, 6.28f);
            v[0] += Mathf.Cos(alpha) * 30;
            v[1] += Mathf.Sin(alpha) * 15;
            newObj.GetComponent<Transform>().position = new Vector3(v[0], v[1], 0);
            newObj.GetComponent<Rigidbody2D>().AddTorque(1);
            Vector2 dir;
            if (Random.Range(0f, 1f) < 0.5f)
            {
                dir = (Vector2)p1.GetComponent<Transform>().position - (Vector2)newObj.transform.position;
            }
            else
            {
                dir = (Vector2)p2.GetComponent<Transform>().position - (Vector2)newObj.transform.position;
            }
            rb.velocity = new Vector2(dir.x * 0.65f, dir.y * 0.65f);
            Debug.Log(dir);
            Destroy(newObj, 10);
        }
    }

    void contSpin()
    {
        // The first torque comes 0.1 s after Spin starts, then every 0.2 s on both players.
        // revertAll zeroes the angular velocity.
        timer1 -= Time.deltaTime;
        if (timer1 < 0 && activeFunc[3] == true)
        {
            timer1 = 0.2f;
            rb1.AddTorque(10);
            rb2.AddTorque(10);
        }
    }
}
