/*
 * Flips all listed components between enabled and disabled on each CompSwitch call. compOn starts
 * true, so the first call disables them.
 */
using UnityEngine;

public class ComponentOnOffSwitch : MonoBehaviour 
{
	public Component[] comp;
	bool compOn = true;

	void CompOff ()	
	{
		foreach (MonoBehaviour each in comp)	{   each.enabled = false;   }
		compOn = false;
	}

	void CompOn ()	
	{
		foreach (MonoBehaviour each in comp)	{   each.enabled = true;   }
		compOn = true;
	}

	public void CompSwitch ()	
	{
		if (compOn)	
			CompOff();
		else	
			CompOn();
	}
}
