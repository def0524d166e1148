/*
 * Fills the scene with dots at start and can reload it. Start sets both counts to 80 and spawns
 * the dots. Each loop pass creates one male and one female, so the loop bound maxDotM sets both
 * totals.
 */
using UnityEngine;

[System.Serializable]
public class script_startSpawn : MonoBehaviour
{
	public GameObject dotM;
	public GameObject dotF;
	public int maxDotM;
	public int maxDotF;
	
	public virtual void Start()
	{
		maxDotM = 80;
		maxDotF = 80;
		spawnDots();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void spawnDots()
	{
		for(int i = 0; i < maxDotM; i++)
		{
			// Integer ranges place dots at x 5–249, y 5–14, z 5–194.
			var male = (GameObject)UnityEngine.Object.Instantiate(dotM, new UnityEngine.Vector3((float)UnityEngine.Random.Range(5, 250), (float)UnityEngine.Random.Range(5, 15), (float)UnityEngine.Random.Range(5, 195)), UnityEngine.Quaternion.identity);
			// Males weigh 5 to 14 and females 5 to 9, matching births in script_dotBeh.
			male.GetComponent<Rigidbody>().mass = ((float)UnityEngine.Random.Range(5, 15));
			var female = (GameObject)UnityEngine.Object.Instantiate(dotF, new UnityEngine.Vector3((float)UnityEngine.Random.Range(5, 250), (float)UnityEngine.Random.Range(5, 15), (float)UnityEngine.Random.Range(5, 195)), UnityEngine.Quaternion.identity);
			female.GetComponent<Rigidbody>().mass = ((float)UnityEngine.Random.Range(5, 10));
		}
	}
	
	public virtual void restartScene()
	{
		// Reloads the scene named "game"; static fields such as totalDots keep their values until
		// recalculated.
		Application.LoadLevel("game");
	}
}
