/*
 * Restores each direct child to the local position and rotation it had when ResetPrefabPos was
 * first called.
 */
using UnityEngine;

public class ResetPrefab : MonoBehaviour {

    Vector3[] pozitie;
    Vector3[] rotatie;

    GeneralScript generalScript;

    public void ResetPrefabPos()
    {
        // The first call records the children's current state, so later calls undo any movement
        // made since then.
        if (pozitie == null)
        {
            pozitie = new Vector3[transform.childCount];
            rotatie = new Vector3[transform.childCount];
            for (int i = 0; i < transform.childCount; i++)
            {
                pozitie[i] = transform.GetChild(i).localPosition;
                rotatie[i] = transform.GetChild(i).localEulerAngles;
            }
        }
        // Children are matched to stored values by index.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = pozitie[i];
            transform.GetChild(i).localEulerAngles = rotatie[i];
        }
    }
}
