/*
 * Toggles between dotCamera and playerCamera, and messages this object's components to show the
 * sliders when the player camera turns on or hide them when the dot camera does.
 */
using UnityEngine;

[System.Serializable]
public class script_cameraControl : MonoBehaviour
{
	public Camera playerCamera;
	public Camera dotCamera;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	public virtual void switchCamera()
	{
		if (dotCamera.enabled) {
			SendMessage("showSliders", gameObject);
			playerCamera.enabled = true;
			dotCamera.enabled = false;
		}
		else {
			SendMessage("hideSliders", gameObject);
			playerCamera.enabled = false;
			dotCamera.enabled = true;
		}
	}
}
