using UnityEngine;
using UnityEngine.UI;

public class StatsAnim : MonoBehaviour
{

    private float counter;
    public float Amount;

    // Start is called before the first frame update
    void Start()
    {
        // Splits Amount into 25 equal steps, e.g. 100 gives 4.
        this.counter = Amount / ((float)25);
    }
}
