// Stand-in for the drone-controller asset's three bases (DroneController.Physics.DroneMovementScript,
// DroneController.CameraMovement.CameraScript, DroneController.Propelers.ElisaScript), with the members
// that DroneMovement, DroneCamera and DronePropelers call. Flight is plain: the stick axes "Vertical"
// (forward), "Horizontal" (sideways), "UpDown" and "Turn" move and turn the Rigidbody under a top
// speed, and the hover holds it up against gravity. Animation, sound and tricks do nothing.
using UnityEngine;

namespace DroneController.Physics
{
    public class DroneMovementScript : MonoBehaviour
    {
        public float maxSpeed = 10f;
        public float acceleration = 20f;
        public float climbSpeed = 5f;
        public float turnSpeed = 90f;

        Rigidbody body;
        Vector3 velocity;
        float forward;
        float sideways;
        float upDown;
        float turn;
        float yaw;

        public virtual void Awake()
        {
            body = GetComponent<Rigidbody>();
        }

        public void CameraCorrectPickAndTranslatingInputToWSAD()
        {
            forward = Input.GetAxis("Vertical");
            sideways = Input.GetAxis("Horizontal");
            upDown = Input.GetAxis("UpDown");
            turn = Input.GetAxis("Turn");
        }

        public void GetVelocity()
        {
            velocity = body.velocity;
        }

        public void ClampingSpeedValues()
        {
            if (velocity.magnitude > maxSpeed)
                velocity = velocity.normalized * maxSpeed;
        }

        public void MovementUpDown()
        {
            velocity.y = upDown * climbSpeed;
        }

        public void MovementLeftRight()
        {
            velocity += new Vector3(System.MathF.Cos(yaw), 0f, -System.MathF.Sin(yaw)) * (sideways * acceleration * Time.deltaTime);
        }

        public void Rotation()
        {
            yaw += turn * turnSpeed * Time.deltaTime * System.MathF.PI / 180f;
        }

        public void MovementForward()
        {
            velocity += new Vector3(System.MathF.Sin(yaw), 0f, System.MathF.Cos(yaw)) * (forward * acceleration * Time.deltaTime);
        }

        public void SettingControllerToInputSettings()
        {
        }

        // the hover cancels the gravity of the coming physics step, and the air slows the drone
        public void BasicDroneHoverAndRotation()
        {
            body.velocity = new Vector3(velocity.x * 0.98f, velocity.y, velocity.z * 0.98f) - UnityEngine.Physics.gravity * Time.deltaTime;
        }

        public void RotationUpdateLoop_TrickRotation()
        {
        }

        public void Animations()
        {
        }

        public void DroneSound()
        {
        }
    }
}

namespace DroneController.CameraMovement
{
    public class CameraScript : MonoBehaviour
    {
        public Vector3 offset = new Vector3(0f, 2f, -6f);

        Transform drone;

        public virtual void Awake()
        {
            drone = GameObject.FindGameObjectWithTag("Player").transform;
        }

        // the camera follows the drone
        public void FPVTPSCamera()
        {
            transform.position = drone.position + offset;
        }

        public void ScrollMath()
        {
        }

        public void PickDroneToControl()
        {
        }
    }
}

namespace DroneController.Propelers
{
    public class ElisaScript : MonoBehaviour
    {
        public float idleSpeed = 720f;
        public float spin;

        float speed;

        public virtual void Awake()
        {
        }

        public void RotationInputs()
        {
            speed = idleSpeed * (1f + Input.GetAxis("UpDown"));
        }

        // the propellers turn
        public void RotationDifferentials()
        {
            spin = (spin + speed * Time.deltaTime) % 360f;
        }
    }
}
