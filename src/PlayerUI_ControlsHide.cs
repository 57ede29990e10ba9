using UnityEngine;
using UnityEngine.UI;// to use Image

public class PlayerUI_ControlsHide : MonoBehaviour
{
    public static PlayerUI_ControlsHide ControlsHide;                                                                                   // Singleton instance of the touch controls

    public Image JoyStickBG;                                                                                                            // Reference to the JoyStickBG Image Gameobject in the scene
    public Image JoyStick;                                                                                                              // Reference to the JoyStick Image Gameobject in the scene
    public Image Jump;                                                                                                                  // Reference to the Jump Image Gameobject in the scene
    public Image TouchRotate;                                                                                                           // Reference to the TouchRotate Image Gameobject in the scene


    private void Awake()
    {
        // Set in Awake so other scripts can call off() from their Start. A later instance
        // overwrites it.
        ControlsHide = this;
    }

    public void Start()
    {
        JoyStickBG.enabled = true;
        JoyStick.enabled = true; 
        Jump.enabled = true;
        TouchRotate.enabled = true;
    }

    public void off()
    {
        JoyStickBG.enabled = false;
        JoyStick.enabled = false; 
        Jump.enabled = false;
        TouchRotate.enabled = false;
    }
}
