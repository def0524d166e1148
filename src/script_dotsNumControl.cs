/*
 * Keeps the population cap and current dot count in static fields that dots read when mating.
 * Start sets the cap to 300. Every 3 seconds after a 2-second delay it recounts all dotF and dotM
 * objects. Until the first recount, totalDots stays 0.
 */
using UnityEngine;

[System.Serializable]
public class script_dotsNumControl : MonoBehaviour
{
	public int maxDotsTemp;
	[System.NonSerialized]
	public static int maxDots;
	public int totalDotsTemp;
	[System.NonSerialized]
	public static int totalDots;
	
	public virtual void Start()
	{
		maxDotsTemp = 300;
		maxDots = maxDotsTemp;
		InvokeRepeating("calculateDots", 2f, 3f);
	}
	
	public virtual void FixedUpdate()
	{
	}
	
	public virtual void calculateDots()
	{
		// The cap is re-read from the instance field on each recount, so a change to maxDotsTemp
		// takes effect within 3 seconds.
		maxDots = maxDotsTemp;
		totalDots = (GameObject.FindGameObjectsWithTag("dotF").Length + GameObject.FindGameObjectsWithTag("dotM").Length);
		totalDotsTemp = totalDots;
	}
}
