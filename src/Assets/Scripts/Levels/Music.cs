/*
 * Keeps the music object alive across scene loads and applies Save.Music_volume every frame.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad(this);
	}

	void Update () {
		gameObject.GetComponent<AudioSource>().volume=Save.Music_volume;
	}
}
