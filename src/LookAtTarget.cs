/*
 * Each frame, turns this object to face the first object tagged "Parking", and leaves its rotation
 * unchanged while none exists.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{

    private Transform target;

    void Start()
    {

    }



    void Update()
    {
        if (GameObject.FindGameObjectWithTag("Parking") != null)
        {
            target = GameObject.FindGameObjectWithTag("Parking").transform;
            transform.LookAt(target);
        }
    }
}
