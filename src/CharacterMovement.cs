/*
 * Moves a player's Rigidbody2D from four configurable keys and pushes players apart when they
 * collide. With clickToWin, only the frame a key goes down counts. Otherwise held keys push
 * continuously. movementAllowed blocks only input, not collision bounces.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    public float movForce;
    public float bounceBase;
    public float diffCanviDir;

    public KeyCode up;
    public KeyCode down;
    public KeyCode right;
    public KeyCode left;
    public bool inmortal;
    public bool clickToWin;
    public bool spint;
    public bool movementAllowed;

    void Update()
    {
        if (!movementAllowed) return;
        Vector2 dir = new Vector2(0, 0);
        // Keys add up, so opposite keys cancel and diagonals are not normalized: up plus right
        // gives (1,1), about 1.41 times the force.
        if (pulsada(up)) dir.y += 1;
        if (pulsada(down)) dir.y -= 1;
        if (pulsada(right)) dir.x += 1;
        if (pulsada(left)) dir.x -= 1;
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        //Pulsar empuja una vez; mantener empuja segun el tiempo, no segun los frames
        if (clickToWin) rb.AddForce(dir * movForce);
        else rb.AddForce(dir * movForce * Time.deltaTime, ForceMode2D.Impulse);
    }

    bool pulsada(KeyCode k)
    {
        //Lo de que gana el mas rapido: solo cuenta el momento de pulsar
        if (clickToWin) return Input.GetKeyDown(k);
        return Input.GetKey(k);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Only bounces off other players; walls and the map are ignored here.
        if (col.gameObject.GetComponent<CharacterMovement>() == null) return;
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        // Points away from the other player: at (2,0) with the other at (0,0) it gives (2,0),
        // normalized to (1,0).
        Vector2 dir = transform.position - col.gameObject.transform.position;
        rb.AddForce(dir.normalized * bounceBase, ForceMode2D.Impulse);
        if (spint) rb.AddTorque(bounceBase);
    }
}
