/*
 * Awake spawns numLines unrotated copies of line, each in a random direction from the world origin
 * at a random distance between minDist and maxDist.
 */
using UnityEngine;

public class TitleCreateLines : MonoBehaviour
{
    public GameObject line;
    public int numLines;
    public float minDist;
    public float maxDist;

	private void Awake ()
    {
		for(int i = 0; i < numLines; i++)
        {
            Instantiate(line, Random.onUnitSphere * Random.Range(minDist, maxDist), Quaternion.identity);
        }
    }
}
