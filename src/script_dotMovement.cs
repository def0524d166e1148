/*
 * Pushes a dot with a constant horizontal force that is re-rolled, along with its duration, each
 * time that duration runs out.
 */
using UnityEngine;

[System.Serializable]
public class script_dotMovement : MonoBehaviour
{
	public float xForce;
	public float zForce;
	public float forceTime = 5;
	public float forceLastTime;
	public float forceMultiplayer;
	public Rigidbody rigid;
	
	public virtual void Start()
	{
		generateForce();
	}
	
	public virtual void Awake()
	{
		// Caches the body before the first FixedUpdate uses it.
		rigid = GetComponent<Rigidbody>();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FixedUpdate()
	{
		forceLastTime += UnityEngine.Time.fixedDeltaTime;
		
		// The force is applied every step until forceTime is reached, then a new one is rolled.
		if (forceLastTime < forceTime) {
			rigid.AddForce(xForce, 0, zForce);
		}
		else {
			forceLastTime = 0;
			generateForce();
		}
	}
	
	public virtual void generateForce()
	{
		// Mass 10 gives multiplier 1 and force components from -50 to 49; mass 5 halves them. The
		// duration is 5 to 9 seconds.
		forceMultiplayer = GetComponent<Rigidbody>().mass / 10;
		forceTime = UnityEngine.Random.Range(5, 10);
		xForce = UnityEngine.Random.Range(-50, 50) * forceMultiplayer;
		zForce = UnityEngine.Random.Range(-50, 50) * forceMultiplayer;
	}
}
