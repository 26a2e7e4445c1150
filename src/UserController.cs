/*
 * Controls the player's car along "Paths". Start adds the path mover and a gravity-free Rigidbody
 * and finds the BrakeLight child. Each frame KeyBoardControl turns the arrow keys into Down,
 * Pressed and Up events, which set a MoveState; Update then changes speed by CarInfo's rates and
 * clamps it to MinSpeed–MaxSpeed. A collision while enabled sends OnDie to the other object, plays
 * the crash sound and ends the game through SceneManagerController.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserController : MonoBehaviour {
    enum MoveState
    {
        Accelerator,//加速
        Run,//匀速
        Brakes,//减速
    }

    /// <summary>
    /// Brake effect spawned at each brake press.
    /// </summary>
    public UnityEngine.Object _Brake;
    GameObject _BrakeGameObj;
    GameObject _BrakeLightGameObj;//刹车灯
    PathMoveController _MoveController;
    CarInfo _CarInfo;
    MoveState _MoveState = MoveState.Run;

    void Start()
    {
        _MoveController = this.gameObject.AddComponent<PathMoveController>();
        _MoveController.PathName = "Paths";

        _CarInfo = this.gameObject.GetComponent<CarInfo>();

        // A Rigidbody is needed on one side of a contact for OnCollisionEnter to fire; gravity is
        // off so the path mover alone sets the height.
        Rigidbody rigibody = this.gameObject.AddComponent<Rigidbody>();
        rigibody.useGravity = false;

        // Needs a child named "BrakeLight"; it stays hidden until the brake is pressed.
        _BrakeLightGameObj = this.transform.FindChild("BrakeLight").gameObject;
        _BrakeLightGameObj.SetActive(false);
        _MoveState = MoveState.Run;
    }

    void Update()
    {
        //前一帧触发
        KeyBoardControl();
        //移动
        switch (_MoveState)
        {
            case MoveState.Accelerator:
                _MoveController.Speed += Time.deltaTime * _CarInfo.Accelerator;
                break;
            case MoveState.Run:
                // Eases toward SpeedNormal: at SpeedNormal 40, speed 60 and a 0.02 s frame, speed
                // changes by (40 − 60) × 0.04 = −0.8, to 59.2.
                _MoveController.Speed += (_CarInfo.SpeedNormal - _MoveController.Speed) * Time.deltaTime / 0.5f;
                break;
            case MoveState.Brakes:
                _MoveController.Speed -= Time.deltaTime * _CarInfo.Brakes;
                break;
            default:
                break;
        }
        //检查最大最小速度
        _MoveController.Speed = Mathf.Min(_CarInfo.MaxSpeed, _MoveController.Speed);
        // Max is applied last, so if MinSpeed were above MaxSpeed the result would be MinSpeed.
        _MoveController.Speed = Mathf.Max(_CarInfo.MinSpeed, _MoveController.Speed);
    }
    /// <summary>
    /// 处理键盘按键
    /// </summary>
    void KeyBoardControl()
    {
        // Only the first matching branch runs each frame, so accelerator events take priority.
        // With both arrows held, only the accelerator's Pressed is handled.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            StepOnAccelerator(PressedState.Down);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            StepOnBrakes(PressedState.Down);
        }
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            StepOnAccelerator(PressedState.Up);
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            StepOnBrakes(PressedState.Up);
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            StepOnAccelerator(PressedState.Pressed);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            StepOnBrakes(PressedState.Pressed);
        }
    }

    /// <summary>
    /// 踩下油门
    /// </summary>
    /// <param name="state"></param>
    void StepOnAccelerator(PressedState state)
    {
        switch (state)
        {
            case PressedState.Down:
                AudioManager.PlayMusic(this.gameObject, ResourceManager._ResourceManager.acceleratorClip);
                _MoveState = MoveState.Accelerator;
                break;
            case PressedState.Pressed:
                _MoveState = MoveState.Accelerator;
                break;
            case PressedState.Up:
                AudioManager.StopMusic(ResourceManager._ResourceManager.acceleratorClip);
                // Returns to Run only if still accelerating, so releasing the up arrow while
                // braking keeps the brake state.
                if (_MoveState == MoveState.Accelerator)
                {
                    _MoveState = MoveState.Run;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Counts down while the brake is held; the brake effect follows the car only for the first 0.5
    /// seconds.
    /// </summary>
    float BrakesTime;//刹车粒子时间
    /// <summary>
    /// 踩下刹车
    /// </summary>
    /// <param name="state"></param>
    void StepOnBrakes(PressedState state)
    {
        switch (state)
        {
            case PressedState.Down:
                _BrakeLightGameObj.SetActive(true);
                AudioManager.PlayAudio(this.gameObject, ResourceManager._ResourceManager.brakesClip);
                _BrakeGameObj = Instantiate(_Brake, this.transform.position, this.transform.rotation) as GameObject;
                // Parented to the car's parent rather than the car, so the effect stays behind
                // once it stops following.
                _BrakeGameObj.transform.parent = this.transform.parent;
                _MoveState = MoveState.Brakes;
                BrakesTime = 0.5f;
                break;
            case PressedState.Pressed:
                _MoveState = MoveState.Brakes;
                BrakesTime -= Time.deltaTime;
                if(BrakesTime > 0 && _BrakeGameObj != null)
                {
                    _BrakeGameObj.transform.position = this.transform.position;
                }
                break;
            case PressedState.Up:
                _BrakeLightGameObj.SetActive(false);
                if(_MoveState == MoveState.Brakes)
                {
                    _MoveState = MoveState.Run;
                }
                break;
            default:
                break;
        }
    }
    void OnDie()
    {
        AudioManager.StopMusic(ResourceManager._ResourceManager.acceleratorClip);
        AudioManager.PlayAudio(this.gameObject, ResourceManager._ResourceManager.crashClip, 0.5f);
        SceneManagerController._Controller.GameOver();
        _MoveController.enabled = false;
        this.enabled = false;
    }
    void OnCollisionEnter(Collision collision)
    {
        // OnDie disables this script, so later collisions do nothing and the game is ended only
        // once.
        if (this.enabled)
        {
            collision.gameObject.SendMessage("OnDie");
            OnDie();
        }
    }
}
