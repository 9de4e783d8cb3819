/*
 * Adds web shooting and web swinging to the third-person character. In FixedUpdate, pressing "X"
 * while airborne pins the body to a HingeJoint and draws a LineRenderer web. It also disables
 * melee input, switches the camera to the swing view, and schedules BreakWeb 1.3 s later. BreakWeb
 * launches the body forward, removes the joint and line, and calls UndoSwinging after 0.5 s to
 * allow the next swing. ShootWeb is called by other scripts to draw a short-lived web toward a
 * target. Update keeps the web's start on hookTargetObject and starts the delayed game over once
 * when the controller reports death.
 */
using UnityEngine;
using Invector.CharacterController;
using CnControls;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

public class SpiderManController : MonoBehaviour
{
    public GameObject mainCam;
    public Transform normalCamPos;
    public Transform swingCamPos;
    public GameObject hook;
    public Transform hookTargetObject;
    public float smoothing;
    public float swingUpForce;
    public float rotationSpeed;
    public float swingEndSpeed;
    public float rotationSpeedHorizontal;
    public Material webMat;

    vThirdPersonController pc;
    Rigidbody rb;
    Animator animator;
    vMeleeCombatInput charInput;
    Vector3 hookTarget;
    bool swinging;
    Vector3 webAttachPoint;
    /// <summary>
    /// Cleared when a swing starts and set again by UndoSwinging 0.5 s after BreakWeb, so swings
    /// begin at least 1.8 s apart (1.3 + 0.5).
    /// </summary>
    public bool canSwing=true;
    LineRenderer webLine;
    /// <summary>
    /// isDead stays true on every later frame, and this flag limits CallDelayedGameOver to one
    /// call.
    /// </summary>
    bool gameOverOnce=true;

    // Use this for initialization
    void Start ()
    {
        pc=GetComponent<vThirdPersonController>();
        charInput=GetComponent<vMeleeCombatInput>();
        rb=GetComponent<Rigidbody>();
        animator=GetComponent<Animator>();
	}

    // Update is called once per frame
    void Update()
    {
        if (swinging)
        {
            // While swinging, the start of the line follows hookTargetObject each frame and the
            // far end stays on the fixed attach point.
            webLine.SetPosition(0, hookTargetObject.position);
            webLine.SetPosition(1, webAttachPoint);
        }
        if (pc.isDead && gameOverOnce)
        {
            gameOverOnce=false;
            GameManager.instance.CallDelayedGameOver();
        }
    }

    public void ShootWeb(Transform target)
    {
        transform.LookAt(target);
        // Keeps only the yaw from LookAt, so a target above or below turns the character without
        // tilting it.
        transform.eulerAngles=new Vector3(0, transform.eulerAngles.y, 0);
        // Layer 7 is raised for the web-shoot animation and lowered again two seconds later by
        // DestroyLineRenderer.
        animator.SetLayerWeight(7, 1f);
        animator.SetTrigger("ShootWebSling");
        webLine=WebLine();
        webLine.material=webMat;
        webLine.SetPosition(0, hookTargetObject.position);
        webLine.SetPosition(1, target.position);
        webLine.SetWidth(.05f, .05f);
        // Invoke calls by method name, so DestroyLineRenderer must keep that name.
        Invoke("DestroyLineRenderer", 2f);
    }
    // The web and the swing draw on the one LineRenderer that an object can hold.
    LineRenderer WebLine()
    {
        LineRenderer line=GetComponent<LineRenderer>();
        return line ? line : gameObject.AddComponent<LineRenderer>();
    }
    void DestroyLineRenderer()
    {
        animator.SetLayerWeight(7, 0f);
        // A swing started meanwhile keeps the line, and BreakWeb removes it.
        if (!swinging)
        {
            Destroy(GetComponent<LineRenderer>());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Explosion"))
        {
            // An explosion trigger sets the controller's health to 0 directly.
            pc.currentHealth=0;
        }
    }

    void FixedUpdate()
    {
        if (CrossPlatformInputManager.GetButtonDown("X") && !pc.isGrounded && canSwing)
        {
            canSwing=false;
            // The anchor is in the character's local space, 30 up and 10 forward; the joint's
            // connectedAnchor is then read as the fixed far end of the web.
            gameObject.AddComponent<HingeJoint>().anchor=new Vector3(0, 30, 10);
            webAttachPoint=GetComponent<HingeJoint>().connectedAnchor;

            webLine=WebLine();
            webLine.material=webMat;
            webLine.SetPosition(0, hookTargetObject.position);
            webLine.SetPosition(1, webAttachPoint);
            webLine.SetWidth(.05f, .05f);
            swinging=true;

            // Melee input is off for the swing and is switched back on by BreakWeb and by the
            // not-swinging branch below.
            charInput.enabled=false;

            ChangeCamTarget(swingCamPos);
            animator.SetLayerWeight(6, 1);
            Invoke("BreakWeb", 1.3f);            
        }
        if (CrossPlatformInputManager.GetAxis("Horizontal")!=0 && swinging)
        {
            // Horizontal input yaws the character during a swing, scaled by frame time.
            transform.Rotate(Vector3.up*rotationSpeedHorizontal* CrossPlatformInputManager.GetAxis("Horizontal")*Time.deltaTime);
        }
        // After a swing, leftover pitch eases back toward 0 each step, and a forward force of
        // swingUpForce is applied while any pitch remains.
        if (transform.eulerAngles.x!=0 && !swinging)
        {
            transform.eulerAngles=new Vector3(Mathf.LerpAngle(transform.eulerAngles.x, 0, Time.deltaTime*smoothing), transform.eulerAngles.y, 0);
            GetComponent<Rigidbody>().AddForce(transform.forward*swingUpForce);
        }
        if (swinging)
        {
            // During a swing the body pitches about its local x axis at rotationSpeed degrees per
            // second, which produces the arc.
            transform.Rotate(-Vector3.right*rotationSpeed*Time.deltaTime);
        }
        // Touching ground switches the camera back to the normal view on every step.
        if (pc.isGrounded)
        {
            ChangeCamTarget(normalCamPos);
        }
        if (!swinging)
        {
            // Outside a swing, physics and input are restored on every step.
            rb.isKinematic=false;
            charInput.enabled=true;
        }
    }
    public void BreakWeb()
    {
        // The swing ends with a set velocity along the facing direction, e.g. swingEndSpeed 20
        // gives 20 units per second forward.
        rb.velocity=transform.forward*swingEndSpeed;
        swinging=false;
        Destroy(GetComponent<HingeJoint>());
        Destroy(GetComponent<LineRenderer>());
        charInput.enabled=true;
        Invoke("UndoSwinging", .5f);
        animator.SetLayerWeight(6, 0);
        // The swing camera pivot's local rotation is reset so the next swing starts from a neutral
        // view.
        swingCamPos.localEulerAngles=Vector3.zero;
    }
    void UndoSwinging()
    {
        canSwing=true;
    }

    /// <summary>
    /// Copies distance, height and both damping values from the target's CamTargetFollowData into
    /// SmoothFollow, then retargets it, so each camera target must carry that component.
    /// </summary>
    void ChangeCamTarget(Transform target)
    {
        CamTargetFollowData data=target.GetComponent<CamTargetFollowData>();
        mainCam.GetComponent<SmoothFollow>().distance=data.distance;
        mainCam.GetComponent<SmoothFollow>().height=data.height;
        mainCam.GetComponent<SmoothFollow>().rotationDamping=data.rotationDamping;
        mainCam.GetComponent<SmoothFollow>().heightDamping=data.heightDamping;
        mainCam.GetComponent<SmoothFollow>().target=target;
    }
}
