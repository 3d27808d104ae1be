using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class AS_SoundOnHit : MonoBehaviour {

	/// <summary>
	/// Stays null without an AudioSource or clips, and Update then skips the pitch work.
	/// </summary>
	private AudioSource audiosource;

	//array with soundeffects which can be choosen and played
	public AudioClip[] Sounds;

	// Use this for initialization
	void Start () {
		//find an Audiosource and make sure that the array of audio clips is not empty
		if(audio!=null && Sounds!=null && Sounds.Length > 0) {
			// Clips are picked with the int Random.Range, whose upper bound is excluded, so any
			// index from 0 to Length-1 can play.
			audiosource = audio;
		
			//set the pitch of the audioplayer-object to the timeScale to simulate the slowmotion in the sound effects
			audiosource.pitch=Time.timeScale;
			//can not go lower than 0.5 else it gets too distorted (well, not if you like that kind of sound effect >;)
			//this can be tweaked to your own needs
			if(audiosource.pitch<0.5f){
				audiosource.pitch=0.5f;
			}
			
			//randomly select one of the sound effects from the array and play it
			audiosource.PlayOneShot(Sounds[Random.Range(0,Sounds.Length)]);
		}
	}
	
	void Update () {

		
		//keep the pitch at timeScale to simulate the slowmotion in the sound effect
		if(audiosource!=null && Sounds!=null && Sounds.Length > 0) {
			audiosource.pitch=Time.timeScale;
			//can not go lower than 0.5 else it gets too distorted (well, not if you like that kind of sound effect >;)
			//can be tweaked to your own needs
			if(audiosource.pitch<0.5f){
				audiosource.pitch=0.5f;
			}
		}
	}
}
