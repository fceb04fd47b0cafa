/*
 * Holds four public GameObject prefab arrays, filled in through the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class Prefaburi : MonoBehaviour
{
    public GameObject[] prefabMargini1;
    public GameObject[] prefabMargini2;
    public GameObject[] prefabObstacole;
    public GameObject[] prefabCoins;
}
