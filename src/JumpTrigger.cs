/*
 * When an object named Controller enters this trigger, it tells the JumpBlock on its parent to
 * jump, so the parent must carry one.
 */
using UnityEngine;

public class JumpTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Controller")
        {
            transform.parent.gameObject.GetComponent<JumpBlock>().JumpEvent();
        }
    }
}
