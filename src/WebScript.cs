/*
 * On start, a web piece finds the "SpiderMan" object and sets itself as lastNode. Each frame it
 * pushes its Rigidbody forward by webSpeed scaled by frame time.
 */
using UnityEngine;

public class WebScript : MonoBehaviour
{ 
    public Vector3 hookTarget;
    public float webSpeed=1;
    public float distance=2;
    public GameObject nodePrefab;
    public GameObject player;
    public GameObject lastNode;
    public float forceValue;

    bool doOnce;

    // Use this for initialization
    void Start()
    {
        player=GameObject.Find("SpiderMan");
        lastNode=gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Rigidbody>().AddForce(transform.forward*webSpeed*Time.deltaTime);
    }

    /// <summary>
    /// Inside this parameterless method, the call with the game object resolves to
    /// UnityEngine.Object.Destroy, so the whole web piece is removed.
    /// </summary>
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
