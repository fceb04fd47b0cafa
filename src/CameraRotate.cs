using UnityEngine;

public class CameraRotate : MonoBehaviour {

    Vector3 limitRotation;
    Vector3 currentRot;

    Vector3 currentRotRight;
    Vector3 currentRotLeft;
    bool isRotatingByHand;
    Vector3 newRot = Vector3.zero;

    [Tooltip("el centru de rotatie")]
    public GameObject target;
    public float rotatingSpeed;
    [Tooltip("in ce directie se roteste camera (in jurul axei Y)")]
    public bool rotatingRight;

    Vector3 initialPosition;
    Vector3 initialRotation;
    /// <summary>
    /// Both step vectors are built from rotatingSpeed here, so changing that field after Start does
    /// not change the step.
    /// </summary>
    void Start() {
        initialPosition = transform.localPosition;
        initialRotation = transform.localEulerAngles;

        currentRotRight = new Vector3(0, rotatingSpeed, 0);
        currentRotLeft = new Vector3(0, -rotatingSpeed, 0);

        initializare();
    }
    private void OnEnable() {

    }


    //functia alege daca vom incepe cu miscarea spre dreapta sau spre stanga
    void initializare() {
      
        // Direction is fixed at Start; toggling rotatingRight later has no effect.
        if (rotatingRight) {
            currentRot = currentRotRight;
        } else {
            currentRot = currentRotLeft;
        }

    }

    // Update is called once per frame
    void LateUpdate() {
        // While isRotatingByHand is set, newRot keeps its last value instead of the automatic
        // step.
        if (!isRotatingByHand) {
            newRot = currentRot;
        }
        // faem rotatia camerei fata de obiectul pe care il dorim
        transform.RotateAround(target.transform.position, Vector3.up, newRot.y);

    }


}
