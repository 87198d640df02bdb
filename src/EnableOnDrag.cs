/*
 * Watches moveObj each frame. The first time it strays more than threshold from startPos on any
 * world axis, activates every object in obj and stops checking. ShowObj also has that effect when
 * called directly.
 */
using UnityEngine;

public class EnableOnDrag : MonoBehaviour 
{
	public GameObject[] obj;
	public Transform moveObj;
	public Transform startPos;
	bool hasMoved;
    public float threshold = 0.1f;

	void Update ()	
	{
		if (!hasMoved)
			CheckPos();
	}

	public void ShowObj ()	
	{
		hasMoved = true;
		for (int i = 0; i < obj.Length; i++)	{   obj[i].SetActive(true);   }
	}


	void CheckPos ()	
	{
		// Each axis is tested on its own. With threshold 0.1, a 0.15 move on y alone triggers, but
		// a move of 0.08 on both x and y does not.
		if (moveObj.position.x < (startPos.position.x - threshold))
			ShowObj();
		else if (moveObj.position.x > (startPos.position.x + threshold))
			ShowObj();
		else if (moveObj.position.y < (startPos.position.y - threshold))
			ShowObj();
		else if (moveObj.position.y > (startPos.position.y + threshold))
			ShowObj();
		else if (moveObj.position.z < (startPos.position.z - threshold))
			ShowObj();
		else if (moveObj.position.z > (startPos.position.z + threshold))
			ShowObj();
	}
}
