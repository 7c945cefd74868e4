using UnityEngine;

/// <summary>
/// On the vozHoku object, beside its AudioSource. Callers send vozHoku(n) and then play the
/// source, so n picks which of Hoku's lines is heard: clip n of voces, counted from 1
/// (voces[0] is line 1; the level sends 2, 3 and 4).
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class E2_vozHoku : MonoBehaviour {

	public AudioClip[] voces;

	void vozHoku (int n) {
		if(voces == null || n < 1 || n > voces.Length){
			Debug.Log("vozHoku: no hay clip " + n);
			return;
		}
		audio.clip = voces[n - 1];
	}
}
