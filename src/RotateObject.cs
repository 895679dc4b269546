using UnityEngine;

/// <summary>
/// With a child Rigidbody the child is rotated through physics; otherwise this transform rotates
/// directly.
/// </summary>
public class RotateObject : MonoBehaviour
{
    public string obstacleRotationName;
    public Vector3 rotation;
    public Space space;
    public Rigidbody childRB;

    private void OnEnable()
    {
        childRB = GetComponentInChildren<Rigidbody>();
    }

    private void Update()
    {
        if (childRB)
        {
            // The per-frame step is added to the child's rotation, e.g. (0,0,90) at 0.02s turns it
            // 1.8 degrees further.
            Vector3 jointRotation = rotation * Time.deltaTime;
            Quaternion rot = Quaternion.Euler(jointRotation);
            childRB.MoveRotation(childRB.rotation * rot);
        }
        else
        {
            transform.Rotate(rotation * Time.deltaTime, space);
        }
    }
}
