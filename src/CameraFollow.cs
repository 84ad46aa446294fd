/*
 * Each frame eases the camera's x and y toward objectToFollow, aiming two units below it on y and
 * leaving z unchanged.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject objectToFollow;
    public float speed = 2.0f;
    void Update()
    {
        float interpVelocity;
        Vector3 posNoZ;
        Vector3 targetPos;

        posNoZ = transform.position;
        posNoZ.y = transform.position.y;

        // The share of the gap covered per frame is speed times frame time: at a speed of 2 and 60
        // fps, about 0.033.
        interpVelocity = speed * Time.deltaTime;

        targetPos = transform.position;
        targetPos.y = Mathf.Lerp(posNoZ.y, objectToFollow.transform.position.y - 2, interpVelocity);
        targetPos.x = Mathf.Lerp(posNoZ.x, objectToFollow.transform.position.x, interpVelocity);

        transform.position = targetPos;
    }
}
