using UnityEngine;

public class TurnScript : MonoBehaviour {

    public float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the Y axis at speed degrees per second, independent of frame rate.
		transform.Rotate(0,Time.deltaTime*speed,0);
	}
}
