using UnityEngine;

/// <summary>
/// Slides a 3D piece along z, away from its start and back, and plays a short click.
/// </summary>
public class MoveZ : MonoBehaviour {

	public int defdirection = 1;
	public float track = 2f;
	public float framesinroad = 0.3f;
	public float framesclick = 1f;
	public bool positionnearstart = true;
	public float startpos;
	public float clickdepth = 0.3f;

	float start, target, clickstart, clickrest;
	bool isMoving, isClicking, started;

	public bool isStatic {
		get { return !isMoving; }
	}

	public bool NotClicked {
		get { return !isClicking; }
	}

	float z {
		get { return transform.localPosition.z; }
		set { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value); }
	}

	void SetStart() {
		if (started) return;
		started = true;
		start = positionnearstart ? z : startpos;
		z = start;
		target = start;
	}

	public void MoveDirect() {
		SetStart();
		target = start + defdirection * track;
		isMoving = true;
	}

	public void MoveBack() {
		SetStart();
		target = start;
		isMoving = true;
	}

	public void Stop() {
		isMoving = false;
	}

	public void ShowClick() {
		SetStart();
		isClicking = true;
		clickstart = Time.time;
		clickrest = z;
	}

	void Start () {
		SetStart();
	}

	void Update () {
		if (isMoving) {
			float step = track / framesinroad * Time.deltaTime;
			if (Mathf.Abs(target - z) <= step) {
				z = target;
				isMoving = false;
			} else {
				z += (target > z ? step : -step);
			}
		}
		if (isClicking) {
			// Pressed in, away from the camera, for the first half of the click; out for the second.
			float t = (Time.time - clickstart) / framesclick;
			if (t >= 1) {
				isClicking = false;
				z = clickrest;
			} else {
				z = clickrest + clickdepth * (t < 0.5f ? t * 2 : 2 - t * 2);
			}
		}
	}
}
