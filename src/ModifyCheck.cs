/*
 * Applies a car's saved customisation when it starts. CheckModifySettings uses the U1 setting to
 * pick one of three materials from that car's Resources folder. It uses U2 and U3 to turn on one
 * of three children under child 0 and under child 1. When the grandparent carries CarUserControl,
 * CheckPowers sets the grandparent's torque and top speed from the P1 level and its flipPower from
 * the P2 level, with a separate table per car. Settings keys use carIndex as is, while resource
 * folders use carIndex plus one.
 */
using UnityEngine;

public class ModifyCheck : MonoBehaviour
{
	/// <summary>
	/// For carIndex 2 the keys read are Car2U1, Car2P1 and so on, while the materials come from
	/// folder Car3.
	/// </summary>
	public int carIndex;

	public Material mat1;
	public Material mat2;
	public Material mat3;

	void Start()
	{
		// The two calls read separate keys and change separate objects (this body versus its
		// grandparent), so their order does not affect the result.
		CheckModifySettings();
		CheckPowers();
	}

	public void CheckPowers()
	{
		// Each link is checked before use, so a body without a parent or grandparent, or whose
		// grandparent lacks CarUserControl, is left unchanged. The grandparent is also expected to
		// carry a CarController.
		if(transform.parent != null)
		{
			if(transform.parent.parent != null)
			{
				if(transform.parent.parent.gameObject.GetComponent<CarUserControl>() != null)
				{
					// PlayerPrefs.GetInt returns 0 for a missing key, so a car that was never
					// upgraded gets its level 0 values.
					int p1 = PlayerPrefs.GetInt("Car" + carIndex.ToString() + "P1");
					int p2 = PlayerPrefs.GetInt("Car" + carIndex.ToString() + "P2");
					int p3 = PlayerPrefs.GetInt("Car" + carIndex.ToString() + "P3");

					// A carIndex outside 0 to 4, or a P1 or P2 level outside 0 to 3, leaves the
					// existing values in place.
					switch(carIndex)
					{
						// Car 0: each P1 level adds 250 torque and 10 top speed, from 1500 and 500
						// up to 2250 and 530; each P2 level adds 0.2 flip power, from 2 to 2.6.
						case 0:

							if(p1 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 1500;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 500;
							}
							else if(p1 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 1750;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 510;
							}
							else if(p1 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2000;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 520;
							}
							else if(p1 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2250;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 530;
							}

							if(p2 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 2;
							}
							else if(p2 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 2.2f;
							}
							else if(p2 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 2.4f;
							}
							else if(p2 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 2.6f;
							}

							break;

						// Car 1: torque runs from 1750 to 2500 and top speed from 520 to 550 in
						// steps of 250 and 10; flip power runs from 3.3 to 3.6 in steps of 0.1.
						case 1:
							
							if(p1 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 1750;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 520;
							}
							else if(p1 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2000;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 530;
							}
							else if(p1 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2250;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 540;
							}
							else if(p1 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2500;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 550;
							}
							
							if(p2 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.3f;
							}
							else if(p2 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.4f;
							}
							else if(p2 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.5f;
							}
							else if(p2 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.6f;
							}
							
							break;

						// Car 2: torque runs from 2000 to 2750 and top speed from 540 to 570 in
						// the same steps; flip power runs from 3.0 to 3.3.
						case 2:
							
							if(p1 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2000;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 540;
							}
							else if(p1 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2250;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 550;
							}
							else if(p1 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2500;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 560;
							}
							else if(p1 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2750;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 570;
							}
							
							if(p2 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3;
							}
							else if(p2 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.1f;
							}
							else if(p2 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.2f;
							}
							else if(p2 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.3f;
							}
							
							break;

						// Car 3 has uneven torque steps of 1400, 1700, 1900 and 2000, with top
						// speed from 480 to 510 and flip power from 3.3 to 3.6.
						case 3:
							
							if(p1 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 1400;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 480;
							}
							else if(p1 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 1700;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 490;
							}
							else if(p1 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 1900;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 500;
							}
							else if(p1 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2000;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 510;
							}
							
							if(p2 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.3f;
							}
							else if(p2 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.4f;
							}
							else if(p2 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.5f;
							}
							else if(p2 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.6f;
							}
							
							break;

						// Car 4: torque runs from 2000 to 2750 in steps of 250, top speed goes
						// 600, 620, 640 then 650, and flip power runs from 3.4 to 3.7.
						case 4:
							
							if(p1 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2000;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 600;
							}
							else if(p1 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2250;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 620;
							}
							else if(p1 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2500;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 640;
							}
							else if(p1 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarController>().m_FullTorqueOverAllWheels = 2750;
								transform.parent.parent.gameObject.GetComponent<CarController>().m_Topspeed = 650;
							}
							
							if(p2 == 0)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.4f;
							}
							else if(p2 == 1)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.5f;
							}
							else if(p2 == 2)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.6f;
							}
							else if(p2 == 3)
							{
								transform.parent.parent.gameObject.GetComponent<CarUserControl>().flipPower = 3.7f;
							}
							
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Expects materials Mat1, Mat2 and Mat3 in the car's Resources folder, a Renderer on this
	/// object, and at least three children under each of its first two children.
	/// </summary>
	public void CheckModifySettings()
	{
		// A missing asset loads as null rather than throwing, and the as cast also yields null for
		// anything that is not a Material.
		mat1 = Resources.Load("Car" + (carIndex+1).ToString() + "/Mat1", typeof(Material)) as Material;
		mat2 = Resources.Load("Car" + (carIndex+1).ToString() + "/Mat2", typeof(Material)) as Material;
		mat3 = Resources.Load("Car" + (carIndex+1).ToString() + "/Mat3", typeof(Material)) as Material;

		// A U1 value of 0, 1 or 2 assigns mat1, mat2 or mat3; any other value keeps the renderer's
		// current material.
		if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U1") == 0)
		{
			transform.GetComponent<Renderer>().material = mat1;
		}
		else if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U1") == 1)
		{
			transform.GetComponent<Renderer>().material = mat2;
		}
		else if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U1") == 2)
		{
			transform.GetComponent<Renderer>().material = mat3;
		}
		
		// U2 turns on exactly one of the first three children under child 0 and turns the other
		// two off; any other value keeps what the scene set.
		if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U2") == 0)
		{
			transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U2") == 1)
		{
			transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U2") == 2)
		{
			transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
		}
		
		// U3 does the same for the children under child 1.
		if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U3") == 0)
		{
			transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
			transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
			transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U3") == 1)
		{
			transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
			transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Car" + carIndex.ToString() + "U3") == 2)
		{
			transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
			transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
		}
	}

	void Update()
	{
		
	}
}
