/*
 * Plays the assigned click clip from an AudioSource, added at Start, each time the pointer presses
 * this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler  {

	public AudioClip click;
	AudioSource source;

	void Start () {
		source = gameObject.AddComponent<AudioSource>();
		source.clip = click;
		source.loop = false;
	}
	

	public void OnPointerDown(PointerEventData eventData)
	{
		source.Play();
	}
}
