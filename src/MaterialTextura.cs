/*
 * Component that only stores an array of materials, which Unity serializes and shows in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class MaterialTextura : MonoBehaviour {
    public Material[] materialTextura;
}
