using UnityEngine;

/// <summary>
/// Internal, so these enums are visible only within this assembly.
/// </summary>
internal enum CarDriveType
{
    FrontWheelDrive,
    BackWheelDrive,
    FourWheelDrive
}


internal enum SpeedType
{
    MPH,
    KPH
}


/// <summary>
/// Drives the car through its Rigidbody along z, the side-on track: accel (0 to 1) pushes forward with
/// the full torque, a negative footbrake pushes in reverse, the handbrake slows it to a stop, and the
/// speed is held under m_Topspeed in the unit that m_SpeedType names.
/// </summary>
public class CarController : MonoBehaviour
{
    private SpeedType m_SpeedType = SpeedType.KPH;
    public float m_FullTorqueOverAllWheels;
    public float m_Topspeed = 200;

    private Rigidbody m_Rigidbody;

    void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Steering turns no wheels on a side-on track, so it is not used.
    /// </summary>
    public void Move(float steering, float accel, float footbrake, float handbrake)
    {
        accel = Mathf.Clamp(accel, 0, 1);
        footbrake = -1 * Mathf.Clamp(footbrake, -1, 0);
        handbrake = Mathf.Clamp(handbrake, 0, 1);

        m_Rigidbody.AddForce(Vector3.forward * (accel - footbrake) * m_FullTorqueOverAllWheels);

        Vector3 velocity = m_Rigidbody.velocity;
        velocity.z = Mathf.MoveTowards(velocity.z, 0, handbrake * m_FullTorqueOverAllWheels / m_Rigidbody.mass * Time.deltaTime);

        // 3.6 turns metres a second into KPH and 2.23693629 into MPH.
        float unitsPerSpeed = (m_SpeedType == SpeedType.KPH) ? 3.6f : 2.23693629f;
        float speed = velocity.magnitude * unitsPerSpeed;
        if (speed > m_Topspeed)
        {
            velocity = velocity * (m_Topspeed / speed);
        }
        m_Rigidbody.velocity = velocity;
    }
}
