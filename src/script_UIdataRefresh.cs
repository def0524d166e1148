/*
 * Refreshes on-screen text on timers. Every 3 seconds (first after 1 second) it counts dots by
 * their dotF and dotM tags. Every second it shows the stats of the dot held in
 * script_viewSwitch.currentDot, so that panel stays unchanged until a dot is selected.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class script_UIdataRefresh : MonoBehaviour
{
	public Text maleNumText;
	public Text femaleNumText;
	public GameObject currentDotObj;
	public Text dotStrength;
	public Text dotMateTimer;
	public Text dotLife;
	public GameObject mainCamera;
	
	public virtual void Start()
	{
		// countDots starts after 1 second and repeats every 3; dotData starts at once and repeats
		// every second.
		InvokeRepeating("countDots", 1f, 3f);
		InvokeRepeating("dotData", 0f, 1f);
	}
	
	public virtual void FixedUpdate()
	{
	}
	
	public virtual void countDots()
	{
		GameObject[] dotsF = null;
		GameObject[] dotsM = null;
		dotsF = GameObject.FindGameObjectsWithTag("dotF");
		dotsM = GameObject.FindGameObjectsWithTag("dotM");
		// Shows one less than the number of tagged objects found, so 81 females found displays as
		// 80.
		femaleNumText.text = "Female : " + (dotsF.Length - 1).ToString();
		maleNumText.text = "Male : " + (dotsM.Length - 1).ToString();
	}
	public virtual void dotData()
	{
		currentDotObj = script_viewSwitch.currentDot;
		if (currentDotObj) {
			var dotScript = currentDotObj.gameObject.GetComponent<script_dotBeh>();
			dotStrength.text = "Strength : " + dotScript.dotStrength.ToString();
			// Remaining cooldown: with maxMateDelay 20 and mateDelay 5 this shows 15. mateDelay
			// only advances while canMate is false.
			dotMateTimer.text = "Mate Cooldown : " + (dotScript.maxMateDelay - dotScript.mateDelay).ToString();
			dotLife.text = "Lifetime : " + dotScript.lifeTime.ToString() + " / " + dotScript.lifeSpan.ToString();
		}
	}
}
