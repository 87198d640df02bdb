/*
 * Restores the second galaxy's map from per-level saved state. Awake reads four per-level progress
 * values plus currentLevel and nextLevel from PlayerPrefs. Start uses them to set each of four
 * level groups to closed or finished, place the camera rig and pick one environment particle
 * object. A level is finished when its stored progress is nonzero, nextLevel chooses which closed
 * level shows its faces and touch objects, and currentLevel indexes the camera poses. Finished
 * levels bring in their arch effects through delayed coroutines, and finishing the last level also
 * opens the core.
 */
using UnityEngine;
using System.Collections;

public class Galaxy02Manager_back : MonoBehaviour
{
    /// <summary>
    /// Seconds after Start at which a finished level's implosion, particles and flare are
    /// activated. All three run in parallel from the same moment, so only their values set the
    /// order.
    /// </summary>
    public float archImplodeTime;
    public float particleWaitTime;
    public float flareWaitTime;


    /// <summary>
    /// Zero means closed; any other value, negative included, means finished.
    /// </summary>
    int level04Progress;
    int level05Progress;
    int level06Progress;
    int level07Progress;
    /// <summary>
    /// Must index both pos and rot in CheckPos; it is read without clamping.
    /// </summary>
    int currentLevel;
    /// <summary>
    /// Decides which environment particles play, with 0 and unmatched values falling back to the
    /// fourth level. It also decides which of the fifth to seventh levels shows faces and touch
    /// while closed: 1 for the fifth, 2 for the sixth, 3 for the seventh.
    /// </summary>
    int nextLevel;

    public GameObject level04Start;
    public GameObject level04Faces;
    public GameObject level04Finish;
    public GameObject path04;
    public GameObject level04Touch;
    public GameObject level04ArchImplosion;
    public GameObject level04ArchParticles;
    public GameObject level04ArchFlare;
    public GameObject level04EnvParticles;

    public GameObject level05Start;
    public GameObject level05Faces;
    public GameObject level05Finish;
    public GameObject path05;
    public GameObject level05Touch;
    public GameObject level05ArchImplosion;
    public GameObject level05ArchParticles;
    public GameObject level05ArchFlare;
    public GameObject level05EnvParticles;

    public GameObject level06Start;
    public GameObject level06Faces;
    public GameObject level06Finish;
    public GameObject path06;
    public GameObject level06Touch;
    public GameObject level06ArchImplosion;
    public GameObject level06ArchParticles;
    public GameObject level06ArchFlare;
    public GameObject level06EnvParticles;

    public GameObject level07Start;
    public GameObject level07Faces;
    public GameObject level07Finish;
    public GameObject path07;
    public GameObject level07Touch;
    public GameObject level07ArchImplosion;
    public GameObject level07ArchParticles;
    public GameObject level07ArchFlare;
    public GameObject level07EnvParticles;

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
        // Absent keys read as 0: every level closed, only the fourth level with faces and touch,
        // the fourth level's particles on, and the camera at pos[0].
        level04Progress = PlayerPrefs.GetInt("cs_prism_galaxy02Level04Progress", 0);
        level05Progress = PlayerPrefs.GetInt("cs_prism_galaxy02Level05Progress", 0);
        level06Progress = PlayerPrefs.GetInt("cs_prism_galaxy02Level06Progress", 0);
        level07Progress = PlayerPrefs.GetInt("cs_prism_galaxy02Level07Progress", 0);

        currentLevel = PlayerPrefs.GetInt("cs_prism_galaxy02CurrentLevel", 0);
        nextLevel = PlayerPrefs.GetInt("cs_prism_galaxy02NextLevel", 0);
    }

    void Start()
    {
        CheckLevels();
        CheckPos();
        CheckEnvParticles();
    }

    void CheckEnvParticles()
    {
        // Exactly one of the four particle objects is active afterwards. For example, nextLevel 7
        // falls to default and shows the fourth level's particles.
        switch (nextLevel)
        {
            case 3:
                level04EnvParticles.SetActive(false);
                level05EnvParticles.SetActive(false);
                level06EnvParticles.SetActive(false);
                level07EnvParticles.SetActive(true);
                break;
            case 2:
                level04EnvParticles.SetActive(false);
                level05EnvParticles.SetActive(false);
                level06EnvParticles.SetActive(true);
                level07EnvParticles.SetActive(false);
                break;
            case 1:
                level04EnvParticles.SetActive(false);
                level05EnvParticles.SetActive(true);
                level06EnvParticles.SetActive(false);
                level07EnvParticles.SetActive(false);
                break;
            default:
                level04EnvParticles.SetActive(true);
                level05EnvParticles.SetActive(false);
                level06EnvParticles.SetActive(false);
                level07EnvParticles.SetActive(false);
                break;
        }
    }

    void CheckLevels()
    {
        //level04
        if (level04Progress == 0)
        {
            level04Start.SetActive(true);
            level04Finish.SetActive(false);
            path04.SetActive(false);
            level04Faces.SetActive(true);
            level04Touch.SetActive(true);

            // Closing hides arch particles and flare; the implosion object is not switched off
            // here.
            level04ArchParticles.SetActive(false);
            level04ArchFlare.SetActive(false);
        }
        else
        {
            level04Start.SetActive(false);
            level04Finish.SetActive(true);
            path04.SetActive(true);
            // The finished branch hides faces but leaves level04Touch as it was; the same holds
            // for the other three levels below.
            level04Faces.SetActive(false);

            // The coroutines start together here. With archImplodeTime 0.5, particleWaitTime 1 and
            // flareWaitTime 2, the objects appear 0.5 s, 1 s and 2 s after Start, in scaled time.
            StartCoroutine(TurnOn(level04ArchImplosion, archImplodeTime));
            StartCoroutine(TurnOn(level04ArchParticles, particleWaitTime));
            StartCoroutine(TurnOn(level04ArchFlare, flareWaitTime));
        }

        //level05
        if (level05Progress == 0)
        {
            level05Start.SetActive(true);
            level05Finish.SetActive(false);
            path05.SetActive(false);

            level05ArchParticles.SetActive(false);
            level05ArchFlare.SetActive(false);

            // Faces and touch show only on the closed level that nextLevel names, so at most one
            // of the fifth to seventh levels shows them.
            if(nextLevel == 1)
            {
                level05Faces.SetActive(true);
                level05Touch.SetActive(true);
            }
            else
            {
                level05Faces.SetActive(false);
                level05Touch.SetActive(false);
            }
        }
        else
        {
            level05Start.SetActive(false);
            level05Finish.SetActive(true);
            path05.SetActive(true);
            level05Faces.SetActive(false);

            StartCoroutine(TurnOn(level05ArchImplosion, archImplodeTime));
            StartCoroutine(TurnOn(level05ArchParticles, particleWaitTime));
            StartCoroutine(TurnOn(level05ArchFlare, flareWaitTime));
        }

        //level06
        if (level06Progress == 0)
        {
            level06Start.SetActive(true);
            level06Finish.SetActive(false);
            path06.SetActive(false);

            level06ArchParticles.SetActive(false);
            level06ArchFlare.SetActive(false);

            if (nextLevel == 2)
            {
                level06Faces.SetActive(true);
                level06Touch.SetActive(true);
            }
            else
            {
                level06Faces.SetActive(false);
                level06Touch.SetActive(false);
            }
        }
        else
        {
            level06Start.SetActive(false);
            level06Finish.SetActive(true);
            path06.SetActive(true);
            level06Faces.SetActive(false);

            StartCoroutine(TurnOn(level06ArchImplosion, archImplodeTime));
            StartCoroutine(TurnOn(level06ArchParticles, particleWaitTime));
            StartCoroutine(TurnOn(level06ArchFlare, flareWaitTime));
        }

        //level07
        if (level07Progress == 0)
        {
            level07Start.SetActive(true);
            level07Finish.SetActive(false);
            path07.SetActive(false);

            level07ArchParticles.SetActive(false);
            level07ArchFlare.SetActive(false);

            if(nextLevel == 3)
            {
                level07Faces.SetActive(true);
                level07Touch.SetActive(true);
            }
            else
            {
                level07Faces.SetActive(false);
                level07Touch.SetActive(false);
            }
        }
        else
        {
            level07Start.SetActive(false);
            level07Finish.SetActive(true);
            path07.SetActive(true);
            level07Faces.SetActive(false);

            StartCoroutine(TurnOn(level07ArchImplosion, archImplodeTime));
            StartCoroutine(TurnOn(level07ArchParticles, particleWaitTime));
            StartCoroutine(TurnOn(level07ArchFlare, flareWaitTime));
            // Finishing the seventh level also opens the core: after flareWaitTime the closed core
            // hides and the open core with its lines appears.
            StartCoroutine(TurnOff(coreClosed, flareWaitTime));
            StartCoroutine(TurnOn(coreOpen, flareWaitTime));
            StartCoroutine(TurnOn(coreLines, flareWaitTime));
        }
    }

    /// <summary>
    /// Activates obj after waitTime seconds. The coroutine stops early, leaving obj unchanged, if
    /// this component's GameObject is deactivated or destroyed before then.
    /// </summary>
    IEnumerator TurnOn(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        obj.SetActive(true);
    }

    /// <summary>
    /// Used only for the closed core, hiding it at the moment the open core appears.
    /// </summary>
    IEnumerator TurnOff(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        obj.SetActive(false);
    }

    void CheckPos()
    {
        // An out-of-range currentLevel throws here, after CheckLevels has run and before
        // CheckEnvParticles runs.
        camPos.position = pos[currentLevel].position;

        // Yaw lands on camY and pitch on camX, with other axes zeroed, and rot's z is dropped. For
        // rot[2] = (15, 180, 30), camY gets (0, 180, 0) and camX (15, 0, 0).
        camY.localEulerAngles = new Vector3(0, rot[currentLevel].y, 0);
        camX.localEulerAngles = new Vector3(rot[currentLevel].x, 0, 0);
    }
}
