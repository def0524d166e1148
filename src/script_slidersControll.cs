/*
 * Maps UI slider values onto the player camera's field of view and the player's z position. It
 * also handles the showSliders and hideSliders messages from script_cameraControl.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class script_slidersControll : MonoBehaviour
{
	public Slider zoomSlider;
	public Slider posSlider;
	public Camera playerCamera;
	public GameObject player;
	public Slider zoomSlider2;
	public Slider posSlider2;
	public Vector3 posVector;
	public Vector3 zoomVector;
	
	public virtual void Update()
	{
	}
	public virtual void zoomChange(int z)
	{
		// The parameter is overwritten by the slider's value; a value of 20 gives a field of view
		// of 41.
		z = ((int)zoomSlider.value);
		playerCamera.fieldOfView = ((float)(61 - z));
	}
	
	public virtual void posChange(int x)
	{
		x = ((int)posSlider.value);
		// Integer division: a slider value of 101 gives 50, placing the player at z = 200.
		var newZ = (250 - (x / 2));
		Vector3 position = player.transform.position;
		position.z = ((float)newZ);
		player.transform.position = position;
	}
	
	public virtual void showSliders(GameObject sender)
	{
		// Only zoomSlider and posSlider are toggled; the second pair is left as is.
		zoomSlider.gameObject.SetActive(true);
		posSlider.gameObject.SetActive(true);
	}
	
	public virtual void hideSliders(GameObject sender)
	{
		zoomSlider.gameObject.SetActive(false);
		posSlider.gameObject.SetActive(false);
	}
}
