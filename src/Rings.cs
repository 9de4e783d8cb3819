/*
 * A collectible trigger. The first Player contact plays ringSound through GameManager, advances
 * the objective, and hides the ring. callOnce blocks counting it twice.
 */
using UnityEngine;

public class Rings : MonoBehaviour {

    public AudioClip ringSound;
    bool callOnce=true;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && callOnce)
        {
            callOnce=false;
            GameManager.instance.PlayAudioClip(ringSound);
            GameManager.instance.updateObjective();
            this.gameObject.SetActive(false);
        }
    }
}
