/*
 * Calls Cd.Dead(n) when a collider with MapCode leaves this trigger, unless papa is inmortal.
 */
using UnityEngine;

public class Caiguda : MonoBehaviour
{
    public GameObject papa;
    public CharacterDeth Cd;
    public int n;
    public bool jajano;

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.GetComponent<MapCode>() != null && !papa.GetComponent<CharacterMovement>().inmortal)
        {
            Cd.Dead(n);
        }
    }
}
