using UnityEngine;

/// <summary>
/// Sets the engine's quality level to the lowest or the highest one.
/// </summary>
public class IOSDeviceCheck : MonoBehaviour
{
	public void LowQuality ()
	{
		QualitySettings.SetQualityLevel(0, true);
	}

	public void HiQuality ()
	{
		QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1, true);
	}
}
