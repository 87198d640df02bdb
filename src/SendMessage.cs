using UnityEngine;

/// <summary>
/// Sends each method name to its component, skipping empty entries and inactive objects.
/// </summary>
public class SendMessage : MonoBehaviour {
	public Component[] componentName;
	public string[] methodName;

	public void Send(){
		for (int i=0; i<componentName.Length; i++) {
			if(componentName[i]!=null)
			if(componentName[i].gameObject.activeSelf)
				componentName[i].SendMessage(methodName[i]);
		}
	}
}
