// A small working replacement for the iTween asset, which no registry serves: MoveTo and RotateTo take the object's
// position, or its angles, to the target evenly over the given seconds of scaled time, frame by frame.
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool rotate;
	Vector3 from, to;
	float time, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Tween(target, false, position, time); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Tween(target, true, rotation, time); }

	// A new tween of the same kind takes the place of the one running on that object.
	static void Tween(GameObject target, bool rotate, Vector3 to, float time)
	{
		iTween tween = target.components.OfType<iTween>().FirstOrDefault(t => t.rotate == rotate) ?? target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.from = rotate ? target.transform.localEulerAngles : target.transform.position;
		tween.to = to;
		tween.time = time;
		tween.elapsed = 0;
	}

	void Update()
	{
		if (elapsed >= time)
			return;
		elapsed += Time.deltaTime;
		Vector3 v = Vector3.Lerp(from, to, elapsed / time);
		if (rotate)
			transform.localEulerAngles = v;
		else
			transform.position = v;
	}
}
