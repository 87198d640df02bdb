/*
 * Awake moves the object to a random local X between min and max, with Y and Z zero.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class RandPosX : MonoBehaviour
{
    public float min;
    public float max;

    private void Awake()
    {
        transform.localPosition = new Vector3(Random.Range(min, max), 0, 0);
    }
}
