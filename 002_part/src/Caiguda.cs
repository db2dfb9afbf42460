using UnityEngine;

public class Caiguda : MonoBehaviour
{
    public GameObject papa;
    public CharacterDeth Cd;
    public int n;
    public bool jajano;



}
