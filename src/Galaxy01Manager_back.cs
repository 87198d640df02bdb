/*
 * Restores the first galaxy's map screen from saved progress. Awake reads five PlayerPrefs
 * integers. Start then uses them to switch each of three level groups between a closed and a
 * finished look, to place the camera rig, and to choose which single environment particle object
 * is shown. Per-level progress decides closed versus finished, nextLevel decides which closed
 * level shows its faces and touch objects and which particles play, and currentLevel picks the
 * camera pose. Finished levels reveal their arch effects through delayed coroutines, so those
 * objects appear some seconds after Start rather than at once.
 */
using UnityEngine;
using System.Collections;

public class Galaxy01Manager_back : MonoBehaviour
{
    /// <summary>
    /// Delays in seconds, measured from Start, before a finished level's arch implosion, arch
    /// particles and arch flare are activated. The coroutines run side by side, so each delay
    /// counts from the same moment rather than from the previous effect.
    /// </summary>
    public float archImplodeTime;
    public float particleWaitTime;
    public float flareWaitTime;

    /// <summary>
    /// Any nonzero value marks the matching level as finished. Only zero counts as closed, so
    /// negative stored values are treated as finished too.
    /// </summary>
    int level01Progress;
    int level02Progress;
    int level03Progress;
    /// <summary>
    /// Index into both pos and rot in CheckPos, read without clamping, so it must be in range for
    /// both arrays.
    /// </summary>
    int currentLevel;
    /// <summary>
    /// Selects which closed level shows faces and which environment particles play: 1 means the
    /// second level, 2 the third, and any other value falls back to the first level for particles.
    /// </summary>
    int nextLevel;

    public GameObject level01Start;
    public GameObject level01Faces;
    public GameObject level01Finish;
    public GameObject path01;
    public GameObject level01Touch;
    public GameObject level01ArchImplosion;
    public GameObject level01ArchParticles;
    public GameObject level01ArchFlare;
    public GameObject level01EnvParticles;

    public GameObject level02Start;
    public GameObject level02Faces;
    public GameObject level02Finish;
    public GameObject path02;
    public GameObject level02Touch;
    public GameObject level02ArchImplosion;
    public GameObject level02ArchParticles;
    public GameObject level02ArchFlare;
    public GameObject level02EnvParticles;

    public GameObject level03Start;
    public GameObject level03Faces;
    public GameObject level03Finish;
    public GameObject path03;
    public GameObject level03Touch;
    public GameObject level03ArchImplosion;
    public GameObject level03ArchParticles;
    public GameObject level03ArchFlare;
    public GameObject level03EnvParticles;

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
        // Missing keys read as 0, so a fresh install shows every level closed, only the first
        // level with faces and touch, the first level's particles, and the camera at pos[0].
        level01Progress = PlayerPrefs.GetInt("cs_prism_galaxy01Level01Progress", 0);
        level02Progress = PlayerPrefs.GetInt("cs_prism_galaxy01Level02Progress", 0);
        level03Progress = PlayerPrefs.GetInt("cs_prism_galaxy01Level03Progress", 0);

        currentLevel = PlayerPrefs.GetInt("cs_prism_galaxy01CurrentLevel", 0);
        nextLevel = PlayerPrefs.GetInt("cs_prism_galaxy01NextLevel", 0);
    }

    void Start()
    {
        // Levels are set before the camera moves.
        CheckLevels();
        CheckPos();
        CheckEnvParticles();
    }

    void CheckEnvParticles()
    {
        // Exactly one of the three environment objects ends up active. For example, nextLevel 5
        // hits default and shows the first level's particles.
        switch (nextLevel)
        {
            case 2:
                level01EnvParticles.SetActive(false);
                level02EnvParticles.SetActive(false);
                level03EnvParticles.SetActive(true);
                break;
            case 1:
                level01EnvParticles.SetActive(false);
                level02EnvParticles.SetActive(true);
                level03EnvParticles.SetActive(false);
                break;
            default:
                level01EnvParticles.SetActive(true);
                level02EnvParticles.SetActive(false);
                level03EnvParticles.SetActive(false);
                break;
        }
    }

    void CheckLevels()
    {
        //level01
        if (level01Progress == 0)
        {
            level01Start.SetActive(true);
            level01Finish.SetActive(false);
            path01.SetActive(false);
            level01Faces.SetActive(true);
            level01Touch.SetActive(true);

            // Closing hides particles and flare but does not switch the implosion object off.
            level01ArchParticles.SetActive(false);
            level01ArchFlare.SetActive(false);
        }
        else
        {
            level01Start.SetActive(false);
            level01Finish.SetActive(true);
            path01.SetActive(true);
            level01Faces.SetActive(false);
            level01Touch.SetActive(false);

            // All three coroutines start in this frame. With archImplodeTime 0.5, particleWaitTime
            // 1 and flareWaitTime 2, the effects appear 0.5 s, 1 s and 2 s after Start.
            // WaitForSeconds follows scaled time, so a zero timeScale holds them back.
            StartCoroutine(TurnOn(level01ArchImplosion, archImplodeTime));
            StartCoroutine(TurnOn(level01ArchParticles, particleWaitTime));
            StartCoroutine(TurnOn(level01ArchFlare, flareWaitTime));
        }

        //level02
        if (level02Progress == 0)
        {
            level02Start.SetActive(true);
            level02Finish.SetActive(false);
            path02.SetActive(false);

            level02ArchParticles.SetActive(false);
            level02ArchFlare.SetActive(false);

            // Faces and touch appear only on the closed level that nextLevel names, so at most one
            // of the second and third levels shows them.
            if (nextLevel == 1)
            {
                level02Faces.SetActive(true);
                level02Touch.SetActive(true);
            }
            else
            {
                level02Faces.SetActive(false);
                level02Touch.SetActive(false);
            }
        }
        else
        {
            level02Start.SetActive(false);
            level02Finish.SetActive(true);
            path02.SetActive(true);
            level02Faces.SetActive(false);
            level02Touch.SetActive(false);

            StartCoroutine(TurnOn(level02ArchImplosion, archImplodeTime));
            StartCoroutine(TurnOn(level02ArchParticles, particleWaitTime));
            StartCoroutine(TurnOn(level02ArchFlare, flareWaitTime));
        }

        //level03
        if(level03Progress == 0)
        {
            level03Start.SetActive(true);
            level03Finish.SetActive(false);
            path03.SetActive(false);

            level03ArchParticles.SetActive(false);
            level03ArchFlare.SetActive(false);

            if (nextLevel == 2)
            {
                level03Faces.SetActive(true);
                level03Touch.SetActive(true);
            }
            else
            {
                level03Faces.SetActive(false);
                level03Touch.SetActive(false);
            }
        }
        else
        {
            level03Start.SetActive(false);
            level03Finish.SetActive(true);
            path03.SetActive(true);
            level03Faces.SetActive(false);
            level03Touch.SetActive(false);

            StartCoroutine(TurnOn(level03ArchImplosion, archImplodeTime));
            StartCoroutine(TurnOn(level03ArchParticles, particleWaitTime));
            StartCoroutine(TurnOn(level03ArchFlare, flareWaitTime));
            // Finishing the third level also opens the core: after flareWaitTime the closed core
            // is hidden and the open core and its lines are shown, in step with the flare.
            StartCoroutine(TurnOff(coreClosed, flareWaitTime));
            StartCoroutine(TurnOn(coreOpen, flareWaitTime));
            StartCoroutine(TurnOn(coreLines, flareWaitTime));
        }
    }

    /// <summary>
    /// Activates obj after waitTime seconds. If this component's GameObject is deactivated or
    /// destroyed first, the coroutine stops and obj is left unchanged.
    /// </summary>
    IEnumerator TurnOn(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        obj.SetActive(true);
    }

    IEnumerator TurnOff(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        obj.SetActive(false);
    }

    void CheckPos()
    {
        // A currentLevel outside either array throws here, after CheckLevels has run and before
        // CheckEnvParticles runs.
        camPos.position = pos[currentLevel].position;

        // Yaw goes only to camY and pitch only to camX, with the other axes zeroed, and rot's z is
        // ignored. For rot = (20, 90, 5), camY gets (0, 90, 0) and camX (20, 0, 0).
        camY.localEulerAngles = new Vector3(0, rot[currentLevel].y, 0);
        camX.localEulerAngles = new Vector3(rot[currentLevel].x, 0, 0);
    }
}
