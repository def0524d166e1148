// Stand-in for the Standard Assets camera scripts SmoothFollow and SmoothLookAt: only the target
// that src/ sets. Nothing is rendered, so they move nothing.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
}

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
}
