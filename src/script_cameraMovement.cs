/*
 * Has no behaviour; Start and Update are both empty.
 */
using UnityEngine;

[System.Serializable]
public class script_cameraMovement : MonoBehaviour
{
	
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
}
