/*
 * Lays out the second galaxy's map from one saved count, cs_prism_allLevelProgress, read in Awake.
 * Start passes that count through three switches: CheckLevels picks a music playlist and puts each
 * of four levels into an open or closed look, CheckPos places the camera rig, and
 * CheckEnvParticles shows one level's environment particles and globe. The Level helper methods
 * write object states directly, and the Open variants reveal arch effects through delayed TurnOn
 * and TurnOff coroutines. CheckLevels handles counts 3 to 6 one by one; any other count, including
 * 0, falls into its default branch, which opens every level.
 */
using UnityEngine;
using System.Collections;

public class Galaxy02Manager : MonoBehaviour
{
    /// <summary>
    /// Seconds, counted from the call to an Open method, before its arch implosion, particles and
    /// flare appear. The coroutines run in parallel, so each delay is independent of the others.
    /// </summary>
    public float archImplodeTime;
    public float particleWaitTime;
    public float flareWaitTime;

    /// <summary>
    /// Shared by all three checks. A missing key reads as 0, which takes every default path: all
    /// levels open, no playlist change, the seventh level's particles and globe, and the camera
    /// left where the scene placed it.
    /// </summary>
    int progress;

    public GameObject level04Start;
    public GameObject level04Faces;
    public GameObject level04Finish;
    public GameObject path04;
    public GameObject level04Touch;
    public GameObject level04ArchImplosion;
    public GameObject level04ArchParticles;
    public GameObject level04ArchFlare;
    public GameObject level04EnvParticles;
    public GameObject level04Globe;

    public GameObject level05Start;
    public GameObject level05Faces;
    public GameObject level05Finish;
    public GameObject path05;
    public GameObject level05Touch;
    public GameObject level05ArchImplosion;
    public GameObject level05ArchParticles;
    public GameObject level05ArchFlare;
    public GameObject level05EnvParticles;
    public GameObject level05Globe;

    public GameObject level06Start;
    public GameObject level06Faces;
    public GameObject level06Finish;
    public GameObject path06;
    public GameObject level06Touch;
    public GameObject level06ArchImplosion;
    public GameObject level06ArchParticles;
    public GameObject level06ArchFlare;
    public GameObject level06EnvParticles;
    public GameObject level06Globe;

    public GameObject level07Start;
    public GameObject level07Faces;
    public GameObject level07Finish;
    public GameObject path07;
    public GameObject level07Touch;
    public GameObject level07ArchImplosion;
    public GameObject level07ArchParticles;
    public GameObject level07ArchFlare;
    public GameObject level07EnvParticles;
    public GameObject level07Globe;

    public GameObject coreClosed;
    public GameObject coreOpen;
    public GameObject coreLines;

    public Transform camX;
    public Transform camY;
    public Transform camPos;
    public Transform[] pos;
    public Vector3[] rot;

    void Awake()
    {
        progress = PlayerPrefs.GetInt("cs_prism_allLevelProgress", 0);
    }

    void Start()
    {
        CheckLevels();
        CheckPos();
        CheckEnvParticles();
    }

    void CheckEnvParticles()
    {
        // Only one of the four particle and globe pairs stays active: 3 shows the fourth level's,
        // 4 the fifth's, 5 the sixth's, and every other value, 6 included, the seventh's.
        switch (progress)
        {
            case 5:
                level04EnvParticles.SetActive(false);
                level05EnvParticles.SetActive(false);
                level06EnvParticles.SetActive(true);
                level07EnvParticles.SetActive(false);

                level04Globe.SetActive(false);
                level05Globe.SetActive(false);
                level06Globe.SetActive(true);
                level07Globe.SetActive(false);
                break;
            case 4:
                level04EnvParticles.SetActive(false);
                level05EnvParticles.SetActive(true);
                level06EnvParticles.SetActive(false);
                level07EnvParticles.SetActive(false);

                level04Globe.SetActive(false);
                level05Globe.SetActive(true);
                level06Globe.SetActive(false);
                level07Globe.SetActive(false);
                break;
            case 3:
                level04EnvParticles.SetActive(true);
                level05EnvParticles.SetActive(false);
                level06EnvParticles.SetActive(false);
                level07EnvParticles.SetActive(false);

                level04Globe.SetActive(true);
                level05Globe.SetActive(false);
                level06Globe.SetActive(false);
                level07Globe.SetActive(false);
                break;
            default:
                level04EnvParticles.SetActive(false);
                level05EnvParticles.SetActive(false);
                level06EnvParticles.SetActive(false);
                level07EnvParticles.SetActive(true);

                level04Globe.SetActive(false);
                level05Globe.SetActive(false);
                level06Globe.SetActive(false);
                level07Globe.SetActive(true);
                break;
        }
    }

    void CheckLevels()
    {
        // Each branch sets all four levels, so the result does not depend on scene defaults.
        // Levels below the current one are opened, the current one is closed with its faces on,
        // and later ones are closed with faces off. For example, 5 opens the fourth and fifth
        // levels, shows the sixth's faces and hides the seventh's.
        switch (progress)
        {
            case 6:
                MusicEarth();

                Level04_Open();
                Level05_Open();
                Level05_FaceOff();
                Level06_Open();
                Level06_FaceOff();
                Level07_Closed();
                Level07_FaceOn();
                break;
            case 5:
                MusicFire();

                Level04_Open();
                Level05_Open();
                Level05_FaceOff();
                Level06_Closed();
                Level06_FaceOn();
                Level07_Closed();
                Level07_FaceOff();
                break;
            case 4:
                MusicEther();

                Level04_Open();
                Level05_Closed();
                Level05_FaceOn();
                Level06_Closed();
                Level06_FaceOff();
                Level07_Closed();
                Level07_FaceOff();
                break;
            case 3:
                MusicWater();

                Level04_Closed();
                Level05_Closed();
                Level05_FaceOff();
                Level06_Closed();
                Level06_FaceOff();
                Level07_Closed();
                Level07_FaceOff();
                break;
            default:
                // Counts outside 3 to 6 land here and open all four levels. MusicOpen only logs,
                // so this branch leaves the current playlist unchanged.
                MusicOpen();

                Level04_Open();
                Level05_Open();
                Level05_FaceOff();
                Level06_Open();
                Level06_FaceOff();
                // This is the only branch that calls Level07_Open, so the core swap happens only
                // for counts outside 3 to 6.
                Level07_Open();
                Level07_FaceOff();
                break;
        }
    }

    #region Levels

    //Level04
    void Level04_Closed()
    {
        // The fourth level has no FaceOn or FaceOff helper; closing it always shows its faces and
        // touch objects.
        level04Start.SetActive(true);
        level04Finish.SetActive(false);
        path04.SetActive(false);
        level04Faces.SetActive(true);
        level04Touch.SetActive(true);

        // Closing hides the arch particles and flare but does not switch the implosion object off.
        level04ArchParticles.SetActive(false);
        level04ArchFlare.SetActive(false);
    }

    void Level04_Open()
    {
        level04Start.SetActive(false);
        level04Finish.SetActive(true);
        path04.SetActive(true);
        // Faces are hidden, but level04Touch keeps whatever state the scene or an earlier call
        // gave it.
        level04Faces.SetActive(false);

        // All three coroutines start now and run independently. With archImplodeTime 0.5,
        // particleWaitTime 1 and flareWaitTime 2, the objects appear 0.5 s, 1 s and 2 s later, in
        // scaled time.
        StartCoroutine(TurnOn(level04ArchImplosion, archImplodeTime));
        StartCoroutine(TurnOn(level04ArchParticles, particleWaitTime));
        StartCoroutine(TurnOn(level04ArchFlare, flareWaitTime));
    }

    //Level05
    void Level05_Closed()
    {
        // Closed leaves faces and touch alone; CheckLevels follows every Level05_Closed call with
        // FaceOn or FaceOff to set them.
        level05Start.SetActive(true);
        level05Finish.SetActive(false);
        path05.SetActive(false);

        level05ArchParticles.SetActive(false);
        level05ArchFlare.SetActive(false);
    }

    void Level05_FaceOn()
    {
        level05Faces.SetActive(true);
        level05Touch.SetActive(true);
    }

    void Level05_FaceOff()
    {
        // Also called after Level05_Open, where it additionally hides the touch object that Open
        // leaves unchanged.
        level05Faces.SetActive(false);
        level05Touch.SetActive(false);
    }

    void Level05_Open()
    {
        level05Start.SetActive(false);
        level05Finish.SetActive(true);
        path05.SetActive(true);
        level05Faces.SetActive(false);

        StartCoroutine(TurnOn(level05ArchImplosion, archImplodeTime));
        StartCoroutine(TurnOn(level05ArchParticles, particleWaitTime));
        StartCoroutine(TurnOn(level05ArchFlare, flareWaitTime));
    }

    //Level06
    void Level06_Closed()
    {
        // As with the fifth level, every caller pairs this with FaceOn or FaceOff, since Closed
        // does not set faces or touch.
        level06Start.SetActive(true);
        level06Finish.SetActive(false);
        path06.SetActive(false);

        level06ArchParticles.SetActive(false);
        level06ArchFlare.SetActive(false);
    }

    void Level06_FaceOn()
    {
        level06Faces.SetActive(true);
        level06Touch.SetActive(true);
    }

    void Level06_FaceOff()
    {
        level06Faces.SetActive(false);
        level06Touch.SetActive(false);
    }

    void Level06_Open()
    {
        level06Start.SetActive(false);
        level06Finish.SetActive(true);
        path06.SetActive(true);
        level06Faces.SetActive(false);

        StartCoroutine(TurnOn(level06ArchImplosion, archImplodeTime));
        StartCoroutine(TurnOn(level06ArchParticles, particleWaitTime));
        StartCoroutine(TurnOn(level06ArchFlare, flareWaitTime));
    }

    //Level07
    void Level07_Closed()
    {
        // Every caller follows this with FaceOn or FaceOff; only count 6 turns the seventh level's
        // faces on.
        level07Start.SetActive(true);
        level07Finish.SetActive(false);
        path07.SetActive(false);

        level07ArchParticles.SetActive(false);
        level07ArchFlare.SetActive(false);
    }

    void Level07_FaceOn()
    {
        level07Faces.SetActive(true);
        level07Touch.SetActive(true);
    }

    void Level07_FaceOff()
    {
        level07Faces.SetActive(false);
        level07Touch.SetActive(false);
    }

    void Level07_Open()
    {
        level07Start.SetActive(false);
        level07Finish.SetActive(true);
        path07.SetActive(true);
        level07Faces.SetActive(false);

        StartCoroutine(TurnOn(level07ArchImplosion, archImplodeTime));
        StartCoroutine(TurnOn(level07ArchParticles, particleWaitTime));
        StartCoroutine(TurnOn(level07ArchFlare, flareWaitTime));
        // Opening the last level also swaps the core from closed to open and shows its lines,
        // timed with the flare.
        StartCoroutine(TurnOff(coreClosed, flareWaitTime));
        StartCoroutine(TurnOn(coreOpen, flareWaitTime));
        StartCoroutine(TurnOn(coreLines, flareWaitTime));
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// Waits waitTime seconds, then activates obj. The wait stops early, leaving obj unchanged, if
    /// this component's GameObject is deactivated or destroyed first.
    /// </summary>
    IEnumerator TurnOn(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        obj.SetActive(true);
    }

    /// <summary>
    /// Deactivates obj after the delay; in this class it is used only to hide the closed core.
    /// </summary>
    IEnumerator TurnOff(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        obj.SetActive(false);
    }
    #endregion

    void CheckPos()
    {
        // At counts 0 to 2 the camera rig is left as placed in the scene.
        if (progress > 2)
        {
            // Counts above 7 are clamped so the index stays at most 4: 3→0, 4→1, 5→2, 6→3, and 7
            // or more→4. The pos and rot arrays therefore need at least five entries to cover
            // counts of 7 and above.
            int progressTemp = Mathf.Min(progress, 7);

            camPos.position = pos[progressTemp - 3].position;

            // Yaw is written only to camY and pitch only to camX, with other axes zeroed; rot's z
            // component is ignored.
            camY.localEulerAngles = new Vector3(0, rot[progressTemp - 3].y, 0);
            camX.localEulerAngles = new Vector3(rot[progressTemp - 3].x, 0, 0);
        }
    }

    void MusicFire()
    {
        // Switches MasterAudio to the playlist with this name and logs the change. The other
        // playlist methods called from CheckLevels follow the same pattern with their own names.
        DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Fire", true);
        Debug.Log("Music Fire");
    }

    void MusicEarth()
    {
        DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Earth", true);
        Debug.Log("Music Earth");
    }

    void MusicAir()
    {
        DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Air", true);
        Debug.Log("Music Air");
    }

    void MusicWater()
    {
        DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Water", true);
        Debug.Log("Music Water");
    }

    void MusicEther()
    {
        DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Ether", true);
        Debug.Log("Music Ether");
    }

    void MusicOpen()
    {
        // Makes no playlist change and only logs, so the default branch of CheckLevels keeps
        // whatever playlist is current.
        Debug.Log("Music Open");
    }
}
