using DroneController.Physics;

/// <summary>
/// 一个全新版本的游戏逻辑，轻量化处理
/// </summary>
public class DroneMovement : DroneMovementScript
{
    /// <summary>
    /// Creates the instance of the <see cref="DroneMovementScript"/>.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }

    UnityEngine.Transform end;
    bool isCalled;

    private void Start()
    {
        // The scene needs an object tagged "End". Otherwise the lookup returns null and reading
        // transform throws.
        end = UnityEngine.GameObject.FindGameObjectWithTag("End").transform;
    }


    UnityEngine.Rigidbody rigidbody;
    bool finished;
    /// <summary>
    /// This FixedUpdate method checks if <see cref="isStart"/> is true and if <see cref="isAlive"/> is true.<br/>
    /// If both is true, it does all the Physics based elements.
    /// </summary>
    void FixedUpdate()
    {
        // Flight physics runs only after the start, while the drone is alive, and before the
        // finish.
        if (DroneGameManager.Instance.isStart && DroneGameManager.Instance.isAlive && !DroneGameManager.Instance.isFinish)
        {
            GetVelocity();
            ClampingSpeedValues();

            MovementUpDown();
            MovementLeftRight();
            Rotation();
            MovementForward();

            SettingControllerToInputSettings();
            BasicDroneHoverAndRotation();

            // Gravity is set on every flying step because the finish branch turns it off.
            gameObject.GetComponent<UnityEngine.Rigidbody>().useGravity = true;
        } 

        if (DroneGameManager.Instance.isFinish)//游戏结束
        {
            // Once finished, the drone hangs in place with rotation frozen. Here deltaTime is the
            // fixed step, so a 0.02 step removes 2% of the velocity per step, easing it toward
            // zero without ever reaching it.
            rigidbody = gameObject.GetComponent<UnityEngine.Rigidbody>();
            rigidbody.useGravity = false;
            rigidbody.freezeRotation = true;
            rigidbody.velocity = UnityEngine.Vector3.Lerp(rigidbody.velocity, UnityEngine.Vector3.zero, UnityEngine.Time.deltaTime);
        
            GameFinish();
        }



    }


    void GameFinish()
    {
        // This branch runs every physics step after the finish, so the flag limits the manager's
        // GameFinish to a single call.
        if (!finished) {
            finished = true;
            
            DroneGameManager.Instance.GameFinish();
            
        }

    }



    /// <summary>
    /// This Update method checks if <see cref="isStart"/> is true and if <see cref="isAlive"/> is true.<br/>
    /// If both is true, it does all the Physics based elements.
    /// </summary>
    void Update()
    {
        // Per-frame input, animation and sound follow the same gate as the physics.
        if (DroneGameManager.Instance.isStart && DroneGameManager.Instance.isAlive && !DroneGameManager.Instance.isFinish)
        {
            RotationUpdateLoop_TrickRotation();
            Animations();
            DroneSound();

            CameraCorrectPickAndTranslatingInputToWSAD();
        }

    }

    void MoveToEnd()
    { 
        transform.GetComponent<UnityEngine.Rigidbody>().MovePosition(end.position);
        isCalled = true;
    }
}
