/*
 * Runs one dot's life: it ages each physics step, waits out a mate cooldown, shrinks away once its
 * lifespan is reached and is destroyed below y = -50. Collisions with other dots jitter its scale
 * and mass. A male meeting a female, both older than five seconds, may spawn one child while the
 * shared count in script_dotsNumControl is under its cap. Strength is the sum of the three scale
 * axes.
 */
using UnityEngine;

[System.Serializable]
public class script_dotBeh : MonoBehaviour
{
	public float lifeSpan;
	public float lifeTime;
	public float dotStrength;
	public GameObject dotM;
	public GameObject dotF;
	public bool canMate;
	public float mateDelay;
	public int maxMateDelay;
	public float beginMass;
	public float currentMass;
	public int maxM;
	public int maxF;
	
	public virtual void Awake()
	{
		// Integer Random.Range excludes its maximum: cooldown is 10 to 29 seconds, lifespan 60 to
		// 119 seconds.
		maxMateDelay = UnityEngine.Random.Range(10, 30);
		lifeSpan = UnityEngine.Random.Range(60, 120);
		canMate = true;
	}
	
	public virtual void Start()
	{
		// A scale of (1, 1, 1) gives strength 3.
		dotStrength = transform.localScale.x + transform.localScale.y + transform.localScale.z;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FixedUpdate()
	{
		lifeTime += UnityEngine.Time.fixedDeltaTime;
		
		if (canMate == false) {
			mateDelay += UnityEngine.Time.fixedDeltaTime;
			
			// Once the cooldown elapses, the timer resets and the dot may mate again.
			if (mateDelay >= ((float)maxMateDelay)) {
				mateDelay = 0;
				canMate = true;
			}
		}
		
		// Past its lifespan, destroyDot runs every step, shrinking each axis by 0.02; a dot with x
		// scale 1 is gone after 50 steps.
		if (lifeTime >= lifeSpan) {
			destroyDot(gameObject);
		}
		if (transform.position.y < -50)
		{
			Debug.Log("destroyed due to y < -50");
			Destroy(gameObject);
		}
	}
	
	
	public virtual void calculateStrength()
	{
		dotStrength = transform.localScale.x + transform.localScale.y + transform.localScale.z;
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if ((collision.gameObject.tag == "dotM") || (collision.gameObject.tag == "dotF")) {
			var otherDot = collision.gameObject.GetComponent<script_dotBeh>();
			string otherTag = collision.gameObject.tag;
			float otherLifeTime = otherDot.lifeTime;
			// Collision power is 1 plus a tenth of the impact speed, truncated: a speed of 25
			// gives 3, any speed up to 10 gives 1.
			var collisionPower = 1;
			
			if (collision.relativeVelocity.magnitude > 1) {
				collisionPower += ((int)(collision.relativeVelocity.magnitude / 10));
			}
			
			Vector3 scale = transform.localScale;
			// Each axis moves by a random amount in [-0.1, 0.1] times the power, so a dot can grow
			// or shrink; with power 3, by up to 0.3.
			scale.x = scale.x - (UnityEngine.Random.Range(-0.1f, 0.1f) * collisionPower);
			scale.y = scale.y - (UnityEngine.Random.Range(-0.1f, 0.1f) * collisionPower);
			scale.z = scale.z - (UnityEngine.Random.Range(-0.1f, 0.1f) * collisionPower);
			transform.localScale = scale;
			
			// Mass drifts by up to ±0.1 while above 0.11; at or below that it gains 0.11.
			if (GetComponent<Rigidbody>().mass > 0.11f) {
				GetComponent<Rigidbody>().mass = GetComponent<Rigidbody>().mass + UnityEngine.Random.Range(-0.1f, 0.1f);
			}
			else {
				GetComponent<Rigidbody>().mass = GetComponent<Rigidbody>().mass + 0.11f;
			}
			
			// Only the male side of a pair passes this test, so one collision yields at most one
			// child and only the male's cooldown starts.
			if ((((this.gameObject.tag == "dotM") && (otherTag == "dotF")) 
				&& (lifeTime > 5))&& (otherLifeTime > 5)&& canMate) {
				canMate = false;
				// Integer range gives 0 or 1, picking male or female with even odds.
				var whichChild = UnityEngine.Random.Range(0, 2);
				
				// totalDots is refreshed only every 3 seconds, so several births in that window
				// can push the count over maxDots.
				if (script_dotsNumControl.totalDots < script_dotsNumControl.maxDots) {
					if (whichChild == 0) {
						// Integer offsets: x and z shift by -1 or 0, and y always rises by 1.
						var child = (GameObject)UnityEngine.Object.Instantiate(dotM, new UnityEngine.Vector3((transform.position.x + UnityEngine.Random.Range(-1, 1)), (transform.position.y + UnityEngine.Random.Range(1, 2)), (transform.position.z + UnityEngine.Random.Range(-1, 1))), UnityEngine.Quaternion.identity);
						// Males get mass 5 to 14; females below get 5 to 9.
						child.GetComponent<Rigidbody>().mass = ((float)UnityEngine.Random.Range(5, 15));
						var childObj = child.GetComponent<script_dotBeh>();
						childObj.lifeTime = 0;
						// The child's scale is the per-axis average of both parents.
						var avgX = (transform.localScale.x + collision.gameObject.transform.localScale.x) / 2;
						var avgY = (transform.localScale.y + collision.gameObject.transform.localScale.y) / 2;
						var avgZ = (transform.localScale.z + collision.gameObject.transform.localScale.z) / 2;
						child.transform.localScale = new UnityEngine.Vector3(avgX, avgY, avgZ);
						Debug.Log("Male spawned");
					}
					
					if (whichChild == 1) {
						var child2 = (GameObject)UnityEngine.Object.Instantiate(dotF, new UnityEngine.Vector3((transform.position.x + UnityEngine.Random.Range(-1, 1)), (transform.position.y + UnityEngine.Random.Range(1, 2)), (transform.position.z + UnityEngine.Random.Range(-1, 1))), UnityEngine.Quaternion.identity);
						child2.GetComponent<Rigidbody>().mass = ((float)UnityEngine.Random.Range(5, 10));
						var childObj2 = child2.GetComponent<script_dotBeh>();
						childObj2.lifeTime = 0;
						var avgX2 = (transform.localScale.x + collision.gameObject.transform.localScale.x) / 2;
						var avgY2 = (transform.localScale.y + collision.gameObject.transform.localScale.y) / 2;
						var avgZ2 = (transform.localScale.z + collision.gameObject.transform.localScale.z) / 2;
						child2.transform.localScale = new UnityEngine.Vector3(avgX2, avgY2, avgZ2);
						Debug.Log("Female Spawned");
					}
				}
				
				// Over the cap, both parents are removed.
				if (script_dotsNumControl.totalDots > script_dotsNumControl.maxDots) {
					Destroy(gameObject);
					Destroy(collision.gameObject);
					Debug.Log("dot destroyed due to pop limit 2");
				}
			 }
			dotStrength = transform.localScale.x + transform.localScale.y + transform.localScale.z;
		}
	}
			
	/// <summary>
	/// Shrinks the given dot by 0.02 per axis per call and destroys it once its x scale reaches 0
	/// or below.
	/// </summary>
	public virtual void destroyDot(GameObject dot)
	{
		Vector3 scale = dot.transform.localScale;
		scale.x = scale.x - 0.02f;
		scale.y = scale.y - 0.02f;
		scale.z = scale.z - 0.02f;
		dot.transform.localScale = scale;
		
		if (dot.transform.localScale.x <= 0){
			Destroy(dot);
			Debug.Log("dot destroyed due to something");
		}
		
	}
}
