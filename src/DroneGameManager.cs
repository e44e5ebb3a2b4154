using UnityEngine;

/// <summary>
/// One in each level scene: it starts the level, counts the time flown and watches the drone reach
/// the end or fall to the ground.
/// </summary>
public class DroneGameManager : MonoBehaviour
{
    public static DroneGameManager Instance;

    public bool isStart;
    public bool isAlive = true;
    public bool isFinish;
    public float timeSpend;
    // this run's stars, from the time
    public int stars;

    Transform drone;
    Transform end;

    void Awake()
    {
        Instance = this;
        GlobalManager.Instance.isMenu = false;
    }

    void Start()
    {
        drone = GameObject.FindGameObjectWithTag("Player").transform;
        end = GameObject.FindGameObjectWithTag("End").transform;
        isStart = true;
    }

    void FixedUpdate()
    {
        if (!isStart || !isAlive || isFinish)
            return;
        timeSpend += Time.deltaTime;
        if (Vector3.Distance(drone.position, end.position) < 2f)
        {
            isFinish = true;
        }
        else if (drone.position.y <= 0f)
        {
            // fallen to the ground: the result shows its fail half
            isAlive = false;
            UIManager.Instance.SetPresentPanel("Result_P");
        }
    }

    /// <summary>
    /// Called once by DroneMovement after the finish: records the run and shows the result.
    /// </summary>
    public void GameFinish()
    {
        stars = timeSpend <= 10f ? 3 : timeSpend <= 20f ? 2 : 1;
        PlayerData.SetLevelRecord(GlobalManager.Instance.level, timeSpend, stars);
        UIManager.Instance.SetPresentPanel("Result_P");
    }
}
