/*
 * On player contact, hides the pickup, plays its sound and particle, destroys it after a second,
 * and grants either extra timer seconds or saved coins.
 */
using UnityEngine;

public class vPickupItem : MonoBehaviour {

	AudioSource _audioSource;
	public AudioClip _audioClip;
	public GameObject _particle;
    public bool timeAdd;
    public float timeToAdd=30f;
	// Use this for initialization
	void Start () {
		_audioSource = GetComponent<AudioSource> ();
	}
	
	void OnTriggerEnter(Collider other){
		// The isPlaying check stops repeat pickups while the hidden object waits out its
		// one-second destruction delay.
		if (other.tag.Equals ("Player") && !_audioSource.isPlaying) {
			Renderer[] renderers = this.GetComponentsInChildren<Renderer> ();
			
			foreach (Renderer item in renderers) {
				item.enabled = false;
			}
			
			_audioSource.PlayOneShot (_audioClip);
			
			Instantiate (_particle, other.transform.position, other.transform.rotation);

			Destroy (gameObject, 1);

			if (gameObject.name == "FinalMedalPick") {
				GameUIController.instance.GameCompleted ();
			}
            if(timeAdd)
            {
                TimeManager.instance.timer = TimeManager.instance.timer + timeToAdd;
            }
            else
            {
                // Integer Random.Range excludes the maximum, so this adds 500 to 999 coins.
                PlayerPrefs.SetInt(Constants.totalCoins, PlayerPrefs.GetInt(Constants.totalCoins) + Random.Range(500, 1000));
            }
		}
	}
}
