/*
 * After BtnClicked sets a flag, Update spins the settings button toward a half turn, starting a
 * new 0.75 second local-rotation tween every frame until the check below clears the flag.
 */
using DG.Tweening;
using UnityEngine;

public class RotateScript : MonoBehaviour
{

    public GameObject btnSetting;
    private bool canButtonRotate;

    void Start()
    {

    }

    public void BtnClicked()
    {
        this.canButtonRotate = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.canButtonRotate)
        {
            this.btnSetting.transform.DOLocalRotate(new Vector3(0, 0, 180), 0.75f);
            if(this.btnSetting.transform.rotation.z > 0.9f)
            {
                this.canButtonRotate = false;
            }
        }

    }
}
