/*
 * While an object named Controller stays in the trigger, pushes its parent's Rigidbody on every
 * physics step. It pushes up by power when jump is set, otherwise forward by power when isPowerUp
 * is set, otherwise back by a quarter of power (power 40 gives 10).
 */
using UnityEngine;

public class WindEffector : MonoBehaviour {

    public float power;
    public bool isPowerUp;
    public bool jump;
    // Use this for initialization
    void Start()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Controller")
        {
            if (jump)
            {
                other.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * power);
            }
            else
            {
                Debug.Log(other.name);
                if (isPowerUp)
                {
                    other.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward * power);
                }
                else
                {
                    other.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.back * (power / 4f));
                }
            }
        }
    }
}
