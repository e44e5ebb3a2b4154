using UnityEngine;

public class CameraController : MonoBehaviour
{
    GameObject target;
    Vector3 offSet;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        offSet = new Vector3(0f, 1f, 4f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        if(!DroneGameManager.Instance.isAlive)
        {
            CameraFollowDrone();
        }
    }

    void CameraFollowDrone()
    {
        // In FixedUpdate deltaTime is the fixed step; at 0.02 s, t = 0.1, closing a tenth of the
        // gap each step.
        transform.position = Vector3.Lerp(transform.position,target.transform.position+offSet,Time.deltaTime*5f);
    }
}
