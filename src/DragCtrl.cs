using UnityEngine;
using UnityEngine.EventSystems;
// This script implements the functionality to drag the background within the screen.
public class DragCtrl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Camera gameCamera;
	public float BoundX { get; set; }
	public float BoundY { get; set; }
	// X and Y which the camera can not exceed.
	public float ClampX { get; set; }
	public float ClampY { get; set; }
	bool dragging = false;
	bool rebound = false;
	float currentLerpTime;
	float percentLerp;
	Vector3 endCamPos;

	// Use this for initialization
	void Start () {
		rebound = false;
	}
	
	// Update is called once per frame
	void Update () {
		// If the camera exceeds the bounds, rebound it.
		if (rebound == true) {
			// Progress is read before this frame's time is added, so the first rebound frame stays
			// at endCamPos; the spring lasts 0.2 seconds.
			percentLerp = currentLerpTime / Globals.REBOUND_TIME;
			currentLerpTime += Time.deltaTime;
			Vector3 newCamPos = gameCamera.transform.position;
			if (newCamPos.x < -BoundX) {
				newCamPos.x = -BoundX;
			} else if (newCamPos.x > BoundX) {
				newCamPos.x = BoundX;
			}

			if (newCamPos.y < -BoundY) {
				newCamPos.y = -BoundY;
			} else if (newCamPos.y > BoundY) {
				newCamPos.y = BoundY;
			}
			gameCamera.transform.position = Vector3.Lerp (endCamPos, newCamPos, percentLerp);
			if (percentLerp >= 1) {
				rebound = false;
			}
		}
	}

	// Has called the player beginning drag?
	public bool IsDragging()
	{
		return dragging;
	}

	// Called when player beginning to drag.
	public void OnBeginDrag (PointerEventData data) {
		dragging = true;
		rebound = false;
	}

	// Called when player is dragging.
	public void OnDrag (PointerEventData data) {
		// A zero bound locks that axis. The camera moves against the pointer, so a 10-pixel delta
		// at 0.016 s shifts it 1.28 units.
		float x = (BoundX == 0) ? 0 : -data.delta.x * Globals.DRAG_SPEED * Time.deltaTime;
		float y = (BoundY == 0) ? 0 : -data.delta.y * Globals.DRAG_SPEED * Time.deltaTime;
		// ClampX/ClampY are hard limits while dragging; afterwards the camera springs back inside
		// BoundX/BoundY.
		gameCamera.transform.position = new Vector3 (Mathf.Clamp (gameCamera.transform.position.x + x, -ClampX, ClampX),
			Mathf.Clamp (gameCamera.transform.position.y + y, -ClampY, ClampY), gameCamera.transform.position.z);
	}
	
	// Called when player end drag.
	public void OnEndDrag (PointerEventData data) {
		endCamPos = gameCamera.transform.position;

		// Determines whether the camera exceeds the bounds and needs to rebound.
		if (endCamPos.x < -BoundX || endCamPos.x > BoundX || endCamPos.y < -BoundY || endCamPos.y > BoundY) {
			// Restarting progress makes a new rebound start from the release position.
			currentLerpTime = 0;
			percentLerp = 0;
			rebound = true;
		}
		dragging = false;
	}

}
