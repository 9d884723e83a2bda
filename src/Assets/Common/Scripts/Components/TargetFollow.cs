using UnityEngine;

/// <summary>
/// Selects which Unity loop callback runs Follow. The other two callbacks still run each frame but
/// return at once.
/// </summary>
public enum UpdateType
{
	FixedUpdate = 0,
	Update = 1,
	LateUpdate = 2,
}
public class TargetFollow
	: MonoBehaviour
{
	public Transform target;

	public bool autoStartFollow = false;

	public UpdateType updateType;

	public float targetSmooth = 30.0f;
	public float smoothing = 30.0f;
	public float smoothingSpeed = 0.3f;

	private Vector3 offset;
	
	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;

	/// <summary>
	/// Disabled until StartFollow so no loop callback moves the object early. With autoStartFollow,
	/// a target set in the Inspector starts following here.
	/// </summary>
	void Awake()
	{
		enabled = false;
		if(autoStartFollow && target != null)
		{
			StartFollow();
		}
	}

	public void StartFollow(Transform target = null)
	{
		if(target != null)
		{
			this.target = target;
		}
		if(this.target == null)
		{
			throw new UnityException("No Target To Follow");
		}
		
		// The offset is captured only here, so the follower keeps the distance it had at start.
		// Call StartFollow again to re-capture it.
		offset = transform.position - this.target.position;
		enabled = true;
	}

	public void StopFollow()
	{
		enabled = false;
	}

	void FixedUpdate ()
	{
		if(updateType == UpdateType.FixedUpdate)
		{
			Follow();
		}
	}

	void Update ()
	{
		if(updateType == UpdateType.Update)
		{
			Follow();
		}
	}

	void LateUpdate ()
	{
		if(updateType == UpdateType.LateUpdate)
		{
			Follow();
		}
	}
	
	void Follow()
	{
		// With every axis off, this returns before smoothing is eased.
		if(target == null || (!followX && !followY && !followZ))
		{
			return;
		}
		
		// Eases smoothing toward targetSmooth. With smoothing 10, targetSmooth 30, smoothingSpeed
		// 0.3 and deltaTime 0.02: 10 + 20 × 0.006 = 10.12.
		smoothing = Mathf.Lerp(smoothing, targetSmooth, Time.deltaTime * smoothingSpeed);
		Vector3 position = target.transform.position + offset;

		// Set the x, y and z component of our position back to its original value if we don't want to follow them.
		if(!followX)
			position.x = transform.position.x;
		if(!followY)
			position.y = transform.position.y;
		if(!followZ)
			position.z = transform.position.z;
		
		// Set the position to be that of the player, but with the offset.
		transform.position =  Vector3.Lerp (transform.position, position, smoothing * Time.deltaTime);

	}


}
