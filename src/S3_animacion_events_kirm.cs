/*
 * Drives the character's Animator from string commands and manages four gong sticks. Start records
 * each stick's starting position and rotation. The pick-up command hides and detaches all four
 * sticks, stops their animations, puts them back at their recorded pose and shows the stick the
 * character carries. The drop command shows the stick named by the static queStick again and hides
 * the carried one. The shared static S3_gong.stickCogido tracks whether a stick is held, and
 * S3_gong reads it before allowing a strike.
 */
using UnityEngine;
using System.Collections;

public class S3_animacion_events_kirm : MonoBehaviour {

	public Transform stick_1;
	private Vector3 stick_1_posicion;
	private Quaternion stick_1_rotacion;
	
	public Transform stick_2;
	private Vector3 stick_2_posicion;
	private Quaternion stick_2_rotacion;
	
	public Transform stick_3;
	private Vector3 stick_3_posicion;
	private Quaternion stick_3_rotacion;
	
	public Transform stick_4;
	private Vector3 stick_4_posicion;
	private Quaternion stick_4_rotacion;
	
	public static string queStick;
	public Transform stick_kirm;
	
	protected Animator animator;
	
	/// <summary>
	/// Both stick commands in disparador read these saved poses, so the four transforms must be
	/// assigned before Start runs.
	/// </summary>
	void Start () {
		animator = GetComponent <Animator>();
		stick_1_posicion = stick_1.position;
		stick_1_rotacion = stick_1.rotation;
		
		stick_2_posicion = stick_2.position;
		stick_2_rotacion = stick_2.rotation;
		
		stick_3_posicion = stick_3.position;
		stick_3_rotacion = stick_3.rotation;
		
		stick_4_posicion = stick_4.position;
		stick_4_rotacion = stick_4.rotation;
	}
	
	
	IEnumerator esperar() {
		yield return new WaitForSeconds (0.75f);
		animator.SetBool("cogido_stick",true);
	}
	
	/// <summary>
	/// S3_gong and S3_gong_marca reach this through SendMessage. The Animator trigger stays set
	/// until a transition consumes it.
	/// </summary>
	void golpear_gong () {
		animator.SetTrigger ("S3_GolpearGong");
	}
	
	/// <summary>
	/// Maps a command string to an Animator parameter or a stick change. An unmatched string,
	/// including null, falls to default and does nothing.
	/// </summary>
	public void disparador (string accion)
	{
		
		switch (accion) {
			case "salto1":
			animator.SetTrigger ("salto1");
			break;
			
			case "parado_true":
			animator.SetBool ("parado",true);
			break;
			
			case "parado_false":
			animator.SetBool ("parado",false);
			break;
			
			case "coger_stick_gong":
			animator.SetBool ("coger_stick",true);
			break;
			
			case "coger_stick_gong_patada":
			stick_1.SendMessage ("coger_stick_stick");
			break;
			
			case "coger_stick_gong_cogido":
			stick_1.renderer.enabled = false;
			// collider.transform is the stick's own transform, so this unparents the stick before
			// it is put back at its start pose; afterwards it no longer follows a parent.
			stick_1.collider.transform.parent = null;
			stick_1.animation.Stop();
			stick_1.position = stick_1_posicion;
			stick_1.rotation = stick_1_rotacion;
			
			stick_2.renderer.enabled = false;
			stick_2.collider.transform.parent = null;
			stick_2.animation.Stop();
			stick_2.position = stick_2_posicion;
			stick_2.rotation = stick_2_rotacion;
			
			stick_3.renderer.enabled = false;
			stick_3.collider.transform.parent = null;
			stick_3.animation.Stop();
			stick_3.position = stick_3_posicion;
			stick_3.rotation = stick_3_rotacion;
			
			stick_4.renderer.enabled = false;
			stick_4.collider.transform.parent = null;
			stick_4.animation.Stop();
			stick_4.position = stick_4_posicion;
			stick_4.rotation = stick_4_rotacion;
			
			
			
			// Only the carried stick stays visible. Clearing coger_stick takes the Animator out of
			// the pick-up state, and S3_gong checks stickCogido before any strike.
			stick_kirm.renderer.enabled = true;
			animator.SetBool ("parado", false);
			animator.SetBool ("cogido_stick",true);
			animator.SetBool ("coger_stick",false);
			
			S3_gong.stickCogido = true;
			break;
			
			case "coger_stick_gong_soltar":
			// queStick picks which single stick to show again. If it matches none of the four
			// names, no stick reappears, but the carried stick is still hidden and the flag
			// cleared.
			if (queStick == "stick_gong1") {				
				stick_1.position = stick_1_posicion;
				stick_1.rotation = stick_1_rotacion;				
				stick_1.renderer.enabled = true;
			}
			if (queStick == "stick_gong2") {				
				stick_2.position = stick_1_posicion;
				stick_2.rotation = stick_1_rotacion;				
				stick_2.renderer.enabled = true;
			}
			if (queStick == "stick_gong3") {			
				stick_3.position = stick_1_posicion;
				stick_3.rotation = stick_1_rotacion;
				stick_3.renderer.enabled = true;
			}
			if (queStick == "stick_gong4") {
				stick_4.position = stick_1_posicion;
				stick_4.rotation = stick_1_rotacion;
				stick_4.renderer.enabled = true;
			}
			
			
			stick_kirm.renderer.enabled = false;
			animator.SetBool ("cogido_stick",false);
			
			S3_gong.stickCogido = false;
			break;
				
			default:
			break;
		
		}
		}
	}
