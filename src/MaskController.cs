/*
 * Reveals its object's first child when OpenMask is called.
 */
using UnityEngine;

public class MaskController : MonoBehaviour
{
	public void OpenMask()
	{
		transform.GetChild(0).gameObject.SetActive(true);
	}

	void Update()
	{
		
	}
}
