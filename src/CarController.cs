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
