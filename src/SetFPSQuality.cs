using UnityEngine;

public class SetFPSQuality : MonoBehaviour
{

    private float deltaTime = 0.0f;
    public IOSDeviceCheck deviceCheck;
    private bool checkOn = true;

    // Use this for initialization
    void Start () {
        // The check runs once, half a second after start, so that the smoothed frame time has a
        // few frames to settle.
        Invoke("CheckFPS", 0.5f);
    }

    void CheckFPS ()
    {
        // The smoothed frame time is inverted into frames per second, so 0.04 seconds per frame
        // gives 25 fps. Anything below 25 fps picks low quality.
        if (1.0f / deltaTime < 25)
        {
            Low();
        }
        else
        {
            Hi();
        }
        Invoke("TurnCheckOff", 1.0f);
    }

    void TurnCheckOff ()
    {
        checkOn = false;
    }
    
	// Update is called once per frame
	void Update () {
        // The first frame time seeds the estimate, so it does not start from zero.
        if(checkOn)
            deltaTime += (Time.deltaTime - deltaTime) * (deltaTime == 0 ? 1f : 0.1f);
    }

    void Low ()
    {
        PlayerPrefs.SetInt("cs_prism_lowquality", 1);
        deviceCheck.LowQuality();
        Debug.Log("Low");
    }
    void Hi()
    {
        PlayerPrefs.SetInt("cs_prism_lowquality", 0);
        deviceCheck.HiQuality();
        Debug.Log("Hi");
    }
}
