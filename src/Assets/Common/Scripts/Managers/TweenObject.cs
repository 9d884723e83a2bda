/*
 * Eases its object from start toward end: each frame covers Time.deltaTime * speed of the
 * remaining gap, so with speed 1 at 0.02 s per frame it moves 2% of the distance left. Once a
 * frame's step is shorter than stopDistance it snaps to end, stops, and destroys the object if
 * autoDestroy is set.
 */
using UnityEngine;

public class TweenObject : MonoBehaviour
{
	private bool inTween;

	public bool autoDestroy = true;
	
	public Vector3 start = Vector3.zero;
	public Vector3 end = Vector3.zero;
	public float speed = 1;
	public float stopDistance = 0.1f;

	public void StartTween (Vector3 start, Vector3 end)
	{
		this.start = start;
		this.end = end;
		StartTween();
	}

	public void StartTween ()
	{
		gameObject.SetActive(true);
		transform.position = start;
		inTween = true;
	}

	public void StopTween ()
	{
		inTween = false;
	}

	void Update ()
	{
		if(inTween)
		{
			Vector3 ori = transform.position;
			// Unclamped, so a deltaTime * speed above 1 overshoots end.
			Vector3 pos = Vector3.LerpUnclamped (ori, end, Time.deltaTime * speed);

			if(Vector3.Distance(ori, pos) < stopDistance)
			{
				transform.position = end;
				inTween = false;
				if(autoDestroy)
				{
					Destroy(transform.gameObject);
				}
			}else{
				transform.position = pos;
			}
		}
	}
}
