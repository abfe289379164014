using UnityEngine;

/// <summary>
/// A bot that EnemyManager sends on its own timer; a player bullet destroys it.
/// </summary>
[System.Serializable]
public class Bots : MonoBehaviour
{
    [System.NonSerialized]
    public static int botImageFlag;
}
