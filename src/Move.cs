/*
 * Drives the knight from the on-screen joystick named Myjoystick and keeps a camera behind it.
 * OnEnable subscribes to EasyJoystick's static move and move-end events, and OnDestroy removes the
 * same handlers. Each move event turns the knight toward the stick direction, steps it forward,
 * sets the walk animation and repositions the camera. Touching the slime swaps to a side view for
 * 3.8 seconds, then removes the banner ad and restores the follow view. Start also preloads the
 * ads that StageMenu.ShowAd later shows.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 角色移动脚本，使用移动摇杆控制角色移动
/// </summary>
public class Move : MonoBehaviour
{
    /// <summary>
    /// 角色移动速度
    /// </summary>
    float Movespeed = 1.5f;

    /// <summary>
    /// 视角摄像机
    /// </summary>
	public GameObject ViewCamera;
    /// <summary>
    /// Filled in Start from the knight's own Animator; Cha_SlimeStage1 and Cha_SlimeStage2 also
    /// write to it at the end of a stage.
    /// </summary>
    public Animator anim;

    /// <summary>
    /// Footstep audio, enabled only while the stick is pushed.
    /// </summary>
    public AudioSource jiaobu;
    // Use this for initialization
    void Start()
	{
        // Places the camera immediately so the first frame already uses the follow view; this
        // needs ViewCamera assigned.
        CAMERA();
        Vungle.loadAd("VUNGLE_PLACEMENT_ID_1");
        Vungle.loadAd("VUNGLE_PLACEMENT_ID_2");
        admob.Admob.Instance().loadInterstitial();
        anim = GetComponent<Animator>();
        jiaobu.enabled = false;
    }
    void OnEnable()
    {
        EasyJoystick.On_JoystickMove += OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
    }
    /// <summary>
    /// 摇杆放松回调，角色静止
    /// </summary>
    /// <param name="move"></param>
    void OnJoystickMoveEnd(MovingJoystick move)
    {
        // The events are static and fire for every joystick, so only Myjoystick is handled.
        if (move.joystickName == "Myjoystick")
        {
            anim.SetFloat("walk", 0);
            jiaobu.enabled = false;
            // Freezing everything on release keeps physics from moving the knight while idle.
            GameObject.Find("Cha_Knight").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;  
        }
    }
    /// <summary>
    /// 摇杆拨动回调，角色响应
    /// </summary>
    /// <param name="move"></param>
    void OnJoystickMove(MovingJoystick move)
    {
        if (move.joystickName != "Myjoystick")
        {
            return;
        }
        //读取摇杆坐标输入值
        float joyPositionX = move.joystickAxis.x;
        float joyPositionY = move.joystickAxis.y;
        // A centred stick reports (0, 0), which leaves the knight where it is.
        if (joyPositionY != 0 || joyPositionX != 0)
        {
            // While moving, height and all rotation stay locked so collisions cannot lift or tip
            // the knight; only X and Z position are free.
            GameObject.Find("Cha_Knight").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            //角色转向摇杆方向
            transform.LookAt(new Vector3(transform.position.x + joyPositionX, transform.position.y, transform.position.z + joyPositionY));
            //角色向前方移动
            transform.Translate(Vector3.forward * Time.deltaTime * Movespeed);
            //角色移动动画
            anim.SetFloat("walk", 1);
            jiaobu.enabled = true;
        }
        //传入视角摄像机
        if (ViewCamera != null)
        {
            // The camera follows on every move event, including zero-axis ones.
            CAMERA();    //瞬间追踪
        }

    }
    /// <summary>
    /// 摄像机跟随逻辑
    /// </summary>
	public void CAMERA()
	{
        //视角偏移量 
        Vector3 cameraOffset = (Vector3.up * 1.5f + Vector3.back) * 2;
        //跟随视角
        ViewCamera.transform.position = transform.position + cameraOffset;
        // The offset works out to (0, 3, -2), three up and two behind in world space, and the
        // camera looks at a point 0.8 above the knight's origin.
        ViewCamera.transform.LookAt(transform.position + Vector3.up * 0.8f);
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Slime")
        {
            // 3.8 seconds matches the slime script's 1.5 + 0.3 + 2 second delay before the result
            // screen.
            StartCoroutine(wait(3.8f));
        }
    }
    IEnumerator wait(float waittime)
    {
        // The side of the knight, square to the line toward the slime, on the ground plane.
        Vector3 direction = Vector3.Cross(GameObject.Find("Cha_Slime").transform.position - transform.position, Vector3.up).normalized;
        // The camera sits 5 units out along that side and 1.5 up, then looks at a point slightly
        // above the knight and toward world +X.
        ViewCamera.transform.position = transform.position + new Vector3(direction.x * 5, 1.5f, direction.z * 5);
        ViewCamera.transform.LookAt(transform.position + new Vector3(0.4f, 0.2f,0));
        yield return new WaitForSeconds(waittime);
        // ShowAd here only removes the AdMob banner named defaultBanner; it shows no interstitial.
        ShowAd();
        CAMERA();
    }
    void OnCollisionExit(Collision col)
    {
    }
    void OnDestroy()
    {
        // Unsubscribing is needed because the static events would otherwise keep calling this
        // destroyed component.
        EasyJoystick.On_JoystickMove -= OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
    }
    public void ShowAd()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
    }
}
