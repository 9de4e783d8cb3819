using UnityEngine;

// What the camera's SmoothFollow takes on when it follows this target.
public class CamTargetFollowData : MonoBehaviour
{
    public float distance;
    public float height;
    public float rotationDamping;
    public float heightDamping;
}
