using UnityEngine;

public class SetViewPort : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Stores the top-right screen corner in world units, so the camera must exist when this
        // runs.
        GameManager._obj.SCREEN_SIZE = GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
    }
}
