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
	/// <summary>
	/// Toggles the two cameras so that exactly one is enabled. The sliders are shown with the
	/// player camera and hidden with the dot camera.
	/// </summary>
	public virtual void switchCamera()
	{
		bool b = ((bool)true);
		
		if (dotCamera.enabled == b) {
			SendMessage("showSliders", ((GameObject)this.gameObject));
			playerCamera.enabled = ((bool)true);
			dotCamera.enabled = ((bool)false);
		}
		else {
			SendMessage("hideSliders", ((GameObject)this.gameObject));
			playerCamera.enabled = ((bool)false);
			dotCamera.enabled = ((bool)true);
		}
	}
}
