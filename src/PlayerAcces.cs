/*
 * Static slots that let any script reach the blue and red players.
 */
using UnityEngine;

public static class PlayerAcces 
{

    public static GameObject BluePlayer;
    public static GameObject RedPlayer;
}
