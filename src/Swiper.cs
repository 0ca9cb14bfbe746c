/*
 * Rotates the cam object from touch drags. Each moved touch turns yaw and roll by its offset from
 * where it began, scaled by frame time, rotSpeed and dir. Roll is clamped to ±20 degrees and pitch
 * is forced to 0.
 */
using UnityEngine;

public class Swiper : MonoBehaviour
{
    Touch initTouch = new Touch();
    public float rotSpeed = 0.5f;
    public float dir = -1;
    float rotz;
    float roty;
    Vector3 originRot;

    public GameObject cam;


    // Use this for initialization
    void Start()
    {
        originRot = cam.transform.eulerAngles;
        rotz = originRot.z;
        roty = originRot.y;
    }

    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                initTouch = touch;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // The offset is measured from the touch's starting point, not the previous frame,
                // so a drag held away from its start keeps rotating every frame.
                float deltaX = initTouch.position.x - touch.position.x;
                float deltaY = initTouch.position.y - touch.position.y;
                rotz -= deltaY * Time.deltaTime * rotSpeed * dir;
                roty += deltaX * Time.deltaTime * rotSpeed * dir;
                rotz = Mathf.Clamp(rotz, -20, 20);
                cam.transform.eulerAngles = new Vector3(0f, roty, rotz);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                initTouch = new Touch();
            }
        }
    }
}
