/*
 * Has no behaviour; Start and FixedUpdate are both empty.
 */
using UnityEngine;

[System.Serializable]
public class script_playerControl : MonoBehaviour
{
	
	public virtual void Start()
	{
	}
	
	public virtual void FixedUpdate()
	{
	}
	
}
