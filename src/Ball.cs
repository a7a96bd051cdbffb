using UnityEngine;

public class Ball : MonoBehaviour
{
	private bool touched;

	// The first pin or the pit that this ball meets starts the Controller's count, once for this ball; each pin it
	// meets plays the pin hit sound.
	void OnCollisionEnter(Collision col)
	{
		bool pin = col.gameObject.name == "pin";

		if(pin)
		GameObject.Find("Main Camera").SendMessage("hit_pin");

		if(!touched && (pin || col.gameObject.GetComponent<Base_down>() != null))
		{
			touched = true;
			Controller.touched = true;
		}
	}
}
