using UnityEngine;

public class CPC_DEMO_UpDown : MonoBehaviour {
	
	Vector3 startPos = Vector3.zero;
	public float height;
	public float speed;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves between startPos minus height and plus height, once every 2π/speed seconds.
		transform.position = startPos + Vector3.up * height * Mathf.Sin(Time.time * speed);
	}
}
