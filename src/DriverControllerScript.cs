using UnityEngine;

public class DriverControllerScript : MonoBehaviour
{
	public Animator animator;
	// Use this for initialization
	 void Start ()
	{

	
		// Falls back to the Animator on this object only when none is assigned.
		if (animator == null) {
			animator = GetComponent<Animator> ();

		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Full left (-1) gives 0, centred gives 0.5, full right gives 1.
		animator.SetFloat ("Steer", (Input.GetAxis ("Horizontal") + 1) / 2); // changing from -1 to 1 values to 0-1 values so that blendin in the animator could get proper values.
		
	}
}
