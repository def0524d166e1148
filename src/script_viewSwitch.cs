/*
 * Points both follow cameras at a randomly chosen male dot and stores it in the static currentDot
 * that script_UIdataRefresh reads.
 */
using UnityEngine;

[System.Serializable]
public class script_viewSwitch : MonoBehaviour
{
	public GameObject mainCamera;
	public GameObject playerCamera;
	[System.NonSerialized]
	public static GameObject currentDot;
	
	public virtual void Start()
	{
		viewNextM();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void viewNextM()
	{
		var dot = GameObject.FindGameObjectsWithTag("dotM");
		var mainSrc = mainCamera.gameObject.GetComponent<SmoothFollow>();
		var playerSrc = playerCamera.gameObject.GetComponent<SmoothLookAt>();
		// The index falls in 0 to Length-1; with no dotM objects the range is empty and dot[0]
		// throws IndexOutOfRangeException.
		var random = UnityEngine.Random.Range(0, dot.Length);
		mainSrc.target = dot[random].transform;
		playerSrc.target = dot[random].transform;
		currentDot = dot[random];
	}
}
