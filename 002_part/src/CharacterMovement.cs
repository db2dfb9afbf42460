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
}
