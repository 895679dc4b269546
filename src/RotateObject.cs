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
            // The per-frame step becomes an absolute rotation, e.g. (0,0,90) at 0.02s gives 1.8
            // degrees, not a running total.
            Vector3 jointRotation = rotation * Time.deltaTime;
            Quaternion rot = Quaternion.Euler(jointRotation);
            childRB.MoveRotation(rot);
        }
        else
        {
            transform.Rotate(rotation * Time.deltaTime, space);
        }
    }
}
