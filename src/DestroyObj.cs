using UnityEngine;
using UnityEngine.UI;

public class DestroyObj : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // The object removes itself 3.2 seconds after it starts.
        Destroy(this.gameObject, 3.2f);
    }

}
