using DroneController.Propelers;
using UnityEngine;

/// <summary>
/// 一个主控UI界面的动画界面
/// </summary>
public class DronePropelers : ElisaScript
{
    /// <summary>
    /// Creates the instance of the <see cref="ElisaScript"/>.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }


    /// <summary>
    ///  This update method checks if game <see cref="isAlive"/> is true.<br/>
    ///  If it is true this calls <see cref="RotationInputs"/> and <see cref="RotationDifferentials"/> methods.
    /// </summary> 
    void Update()
    {
        // In the menu the propellers always spin. In play they stop updating once the drone is no
        // longer alive.
        if (GlobalManager.Instance.isMenu)
        {
            RotationInputs();
            RotationDifferentials();
        }
        else
        {
            if (DroneGameManager.Instance.isAlive)
            {
                RotationInputs();
                RotationDifferentials();
            }

        }
    }

}
