/*
 * Moves an object along a looping waypoint route. Update turns toward the current target, keeps
 * only yaw, moves forward and spins the wheels. Entering a WayPoint trigger advances the target
 * once per waypoint per lap. Touching the Player stops it and advances the objective. The object
 * named "EscapingTheif" also falls, has the player web it, and reports 3 s later.
 */
using System.Collections.Generic;
using UnityEngine;
using Invector;
using UnityStandardAssets.Utility;

public class WayPoints : MonoBehaviour
{
    public Transform[] wayPoints;
    public Transform[] wheels;
    public float speed;
    public float rotationSpeed;
    public float wheelRotationSpeed;
    public int currentTargetIndex;
    public Transform currentTarget;
    public bool move=true;

    Quaternion targetRotation;
    List<Transform> coveredWayPoints=new List<Transform>();
    bool callOnce=true;
    // Use this for initialization
    void Start()
    {
        // currentTargetIndex must be a valid index into wayPoints at start.
        currentTarget=wayPoints[currentTargetIndex];
    }

    // Update is called once per frame
    void Update()
    {
        if (!move)
        {
            return;
        }
        targetRotation=Quaternion.LookRotation(currentTarget.position-transform.position);
        // The turn rate scales with speed as well as rotationSpeed, e.g. 2 × 10 × 0.02 s turns 0.4
        // of the remaining angle in one frame.
        transform.rotation=Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed*speed*Time.deltaTime);
        transform.eulerAngles=new Vector3(0, transform.eulerAngles.y, 0);
        transform.Translate(transform.forward*speed*Time.deltaTime, Space.World);
        foreach (Transform wheel in wheels)
        {
            // Each wheel turns wheelRotationSpeed degrees per frame, not per second.
            wheel.Rotate(Vector3.right*wheelRotationSpeed);
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("WayPoint"))
        {
            // Recording covered waypoints stops a trigger touched twice in one lap from advancing
            // the target twice.
            if (!coveredWayPoints.Contains(other.transform))
            {
                coveredWayPoints.Add(other.transform);
                ChangeTarget();
            }
        }
        else if (other.CompareTag("Player") && transform.name!="EscapingTheif")
        {
            if (callOnce)
            {
                callOnce=false;
                move=false;
                GetComponent<Rigidbody>().isKinematic=true;
                GameManager.instance.updateObjective();
            }
        }
        else if (other.CompareTag("Player") && transform.name=="EscapingTheif" && callOnce)
        {
            callOnce=false;
            move=false;
            GetComponent<Animator>().SetTrigger("Fall");
            GetComponent<Rigidbody>().isKinematic=true;
            // The Player must carry SpiderManController; the web is aimed at this object's first
            // child.
            other.GetComponent<SpiderManController>().ShootWeb(transform.GetChild(0));
            Invoke("InvokeVictory", 3);       
        }
    }

    void InvokeVictory()
    {
        GameManager.instance.updateObjective();
    }
    void ChangeTarget()
    {
        currentTargetIndex++;
        // With 4 waypoints, index 3 advances to 4, wraps to 0, and clears the covered list so the
        // next lap can trigger them again.
        if (currentTargetIndex>=wayPoints.Length)
        {
            currentTargetIndex=0;
            coveredWayPoints.Clear();
        }
        currentTarget=wayPoints[currentTargetIndex];
    }
}
