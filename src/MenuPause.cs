/*
 * Pause menu controller that toggles the game's pause state. Pausing sets timeScale 0, disables
 * EasyTouch input, enables the menu objects, calls send.Send and moves and scales this
 * RectTransform to its end layout. Unpausing restores timeScale 1 and input, starts the delayed
 * disable of the menu objects, and returns to the start layout. Escape while paused unpauses and
 * plays a sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.Analytics;

public class MenuPause : MonoBehaviour 
{

    public float startPosX;
    public float startPosY;
    public float startScaleX;
    public float startScaleY;
    public float endPosX;
    public float endPosY;
    public float endScaleX;
    public float endScaleY;
    public bool isPaused;
    GameObject easyTouchObj;
    EasyTouch easyTouch;
    RectTransform rectTrans;
    public SendMessage send;
    public EnableObj enable;
    public DisableMultipleObj disable;


	private void Awake () 
    {
        isPaused = false;
        rectTrans = GetComponent<RectTransform>();
	}


    private void Start()
    {
        easyTouchObj = GameObject.Find("EasyTouch");
        easyTouch = easyTouchObj.GetComponent<EasyTouch>();
        Debug.Log(isPaused);
    }

	// Update is called once per frame
	private void Update () 
    {
        // Update and Input.GetKeyDown still run at timeScale 0, so Escape works while paused.
        if (Input.GetKeyDown(KeyCode.Escape) && isPaused)
        {
            UnPause();
            MasterAudio.PlaySoundAndForget("sfx_square_unlock");
        }
    }

    public void Pause()
    {     
        if(isPaused)
        {
            isPaused = false;
            Time.timeScale = 1f;
            easyTouch.enable = true;
            // The disable waits with WaitForSeconds on scaled time. It is started only after
            // timeScale is back to 1, so the wait can finish.
            disable.DisableObject();
            SetStart();
            
        }
        else
        {
            isPaused = true;
            Time.timeScale = 0f;
            easyTouch.enable = false;
            enable.Enable();
            send.Send();
            SetEnd();
        }
    }

    public void UnPause()
    {
        isPaused = false;
        Time.timeScale = 1f;
        easyTouch.enable = true;
        disable.DisableObject();
        SetStart();
    }

    void SetStart()
    {
        // z is pinned to 0 and z scale to 1, so only the x and y settings matter.
        rectTrans.anchoredPosition3D = new Vector3(startPosX, startPosY , 0);
        rectTrans.localScale = new Vector3(startScaleX, startScaleY, 1);
    }

    void SetEnd()
    {
        rectTrans.anchoredPosition3D = new Vector3(endPosX, endPosY , 0);
        rectTrans.localScale = new Vector3(endScaleX, endScaleY, 1);
    }
}
