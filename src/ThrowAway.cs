/*
 * Runs a timed sequence the first time the Player enters the trigger, chaining steps with Invoke
 * by method name. It fades in over 1 s. After 2 s it aligns the player, raises animator layer 7,
 * hides controls and fades out. After 2 s more it throws objectToThrow and lowers the layer. After
 * 1 s it advances the objective, restores controls and disables itself.
 */
using Invector.CharacterController;
using UnityEngine;

public class ThrowAway : MonoBehaviour
{
    public GameObject objectToThrow;
    public GameObject controlles;

    Transform player;
    bool callOnce=true;
    // Use this for initialization
    void Start ()
    {
		
	}
	
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && callOnce)
        {
            callOnce=false;
            player=other.transform;
            Fader.Instance.FadeIn(1);
            Invoke("FadeOut", 2);
        }
    }
    void FadeOut()
    {
        player.rotation=transform.rotation;
        player.GetComponent<Animator>().SetLayerWeight(7, 1);
        controlles.SetActive(false);
        Fader.Instance.FadeOut(1);
        Invoke("StartVisualStuff", 2);
    }
    void StartVisualStuff()
    {
        // The impulse is 12000 along world x, so the resulting speed is 12000 divided by the
        // Rigidbody's mass, e.g. mass 100 gives 120 units per second.
        objectToThrow.GetComponent<Rigidbody>().AddForce(Vector3.right*12000, ForceMode.Impulse);
        player.GetComponent<Animator>().SetLayerWeight(7, 0);
        Invoke("FadeOver", 1);
    }
    void FadeOver()
    {
        GameManager.instance.updateObjective();
        controlles.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
