using UnityEngine;

public class MapCode : MonoBehaviour
{
    public Transform SwPB;
    public Transform SwPR;
    public GameObject Blue;
    public GameObject Red;
    public GameObject CE;



}
