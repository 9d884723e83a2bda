/*
 * Logs this object's position at most once every recordInterval seconds, but only while its Z is
 * inside the optional [min, max] window and either autoStartRecord is set or one of recordKeys is
 * held. Awake disables the component, so something must enable it before it records.
 */
using UnityEngine;

public class TraceRecorder : MonoBehaviour {

	public float recordInterval = 0.5f;
	public float[] recordRangeZ; // 0 min Z and 1 max Z

	public bool autoStartRecord = false;
	public KeyCode[] recordKeys;
	private float timer;
	void Awake () {
		this.enabled = false;
	}

	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer >= recordInterval)
		{
			if(recordRangeZ.Length == 2)
			{
				if(gameObject.transform.position.z < recordRangeZ[0] || gameObject.transform.position.z > recordRangeZ[1])
				{
					// Outside the window the timer is not reset, so a log fires as soon as the
					// object comes back inside.
					return;
				}
			}

			bool keyPressed = false;
			foreach (KeyCode c in recordKeys) {
				if(Input.GetKey(c)){
					keyPressed = true;
					break;
				}
			}
			if(autoStartRecord || keyPressed)
			{
				timer = 0;
				Debug.Log("TracePosition:" + gameObject.transform.position);
			}
		}else{
			timer += Time.deltaTime;
		}
	}
}
