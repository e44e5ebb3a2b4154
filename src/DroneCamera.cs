using DroneController.CameraMovement;


/// <summary>
/// 一个全新版本的摄像机控制
/// </summary>
public class DroneCamera : CameraScript
{
    /// <summary>
    /// Creates the instance of the <see cref="CameraScript"/>.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Checks the <see cref="CameraMovement"/> to be FPV or TPS.<br/>
    /// Also it checks the <see cref="ScrollMath"/>.
    /// </summary>
    void FixedUpdate()
    {
        // The camera follows only while the drone is alive. ScrollMath runs regardless.
        if (DroneGameManager.Instance.isAlive)
            FPVTPSCamera();
        ScrollMath();
    }


    /// <summary>
    /// Checks the <see cref="PickDroneToControl"/> in update loop.
    /// </summary>
    void Update()
    {
        // The controlled drone can be switched on any frame.
        PickDroneToControl();
    }
}
