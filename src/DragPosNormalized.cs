/*
 * Each frame, maps this object's local x between the min and max markers onto a local z value from
 * 0 to animMax. That z is applied to every object in objAnim. AnimToFinish sets all of them
 * straight to animMax.
 */
using UnityEngine;

public class DragPosNormalized : MonoBehaviour {

    GameObject objToDrag;

    public Transform min;
    public Transform max;
    public GameObject[] objAnim;
    public float animMin;
    public float animMax;

    void Awake()
    {
        objToDrag = gameObject;
    }

	// Update is called once per frame
	void Update () 
    {
        DragObj();	
	}

    public void DragObj()
    {
        if (objToDrag != null)
        {
            float pos = objToDrag.transform.localPosition.x;
            // Example: min x 0, max x 2, pos 1, animMax 4 gives 0.5 × 4 = 2. Positions past the
            // markers clamp to 0 or animMax.
            float animTime = Mathf.Clamp((pos - min.localPosition.x) / (max.localPosition.x - min.localPosition.x) * animMax, 0f, animMax);
            for (int i = 0; i < objAnim.Length; i++)
            {
                // Keeps each object's own x and y and replaces only z.
                objAnim[i].transform.localPosition = new Vector3(objAnim[i].transform.localPosition.x, objAnim[i].transform.localPosition.y, animTime);
            }
        }
    }

    public void AnimToFinish()
    {
        for (int i = 0; i < objAnim.Length; i++)
        {
            objAnim[i].transform.localPosition = new Vector3(objAnim[i].transform.localPosition.x, objAnim[i].transform.localPosition.y, animMax);
        }
    }
}
