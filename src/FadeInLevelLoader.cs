/*
 * Fades the screen to black, then loads a scene. LoadLevel arms the fade, and Update raises the
 * overlay alpha by 0.025 each time the Timer reaches Delay. OnGUI draws that alpha over the whole
 * screen. Once alpha passes 1, the textoFinEscena coroutine runs. For levels above 1 on its first
 * pass, it saves progress, shows the level's closing text for four seconds in cinematic mode, and
 * then loads the stored level index.
 */
using UnityEngine;
using System.Collections;



public class FadeInLevelLoader : MonoBehaviour {
	
	private Texture2D texture;
	private Rect area;
	private Timer timer;
	private float alpha;
	private bool load;
	private int nivel;
	private AsyncOperation async;
	
	public int Delay = 25;

	int actualLevel;

	bool textofinal_bool = false;

	public string[] textos_final;

	public GUISkin autoSaveStyle;

	public int fuenteAutoSave;


	bool textoFinEscena_bool;

	Pantalla pantalla_obj;

	bool faseFinalizada;
	
	private void Start () {
		faseFinalizada = true;
		autoSaveStyle = (GUISkin)Resources.Load("GUIStyles/autoSave", typeof(GUISkin));
		pantalla_obj = new Pantalla();
		

		actualLevel = Application.loadedLevel;
		textofinal_bool = false;
		texture = new Texture2D(1, 1);
		area = new Rect(0, 0, Screen.width, Screen.height);
		timer = new Timer();

		// The array is indexed by the loaded level number, so level N shows entry N; its five
		// entries cover levels 0 through 4.
		textos_final = new string[]{"Escena Menu", "Escena Hoguera", 
			"YOU 'LL HAVE A CHANCE TO SAVE YOUR\nPOWER ANIMAL IN THE COMPLETE GAME\n\n...\n\nYOU 'LL ALSO HAVE A CHANCE TO KNOW HIS NAME", 
			"THIS IS JUST THE FIRST DOOR.\nWHAT LIES DEEP INSIDE THE TEMPLE OF KAIKALA?\n\n...\n\nMORE DOORS (AMONG OTHER THINGS)", 
			"THE FOG IS GONE\n\nAND SO YOU ARE\n\nBUT NOT THIS PATH\n\nTHE GAME GOES ON"};

		textoFinEscena_bool = false;

	}

	void FaseFinalizada(bool siNo)
	{
		faseFinalizada = siNo;
		guardarSaveGames(Application.loadedLevel);
	}

	IEnumerator textoFinEscena()
	{
		if( textoFinEscena_bool )
		{

			yield return new WaitForSeconds(.01f);

			if( actualLevel > 1 &&  faseFinalizada) // siendo faseFinalizada==true demostramos que no se ha ejecutado esto anteriormente
			{
				FaseFinalizada(false);
				Control_personaje.modo_cinematica = true;
				textofinal_bool = true;
				yield return new WaitForSeconds(4f);
				Control_personaje.modo_cinematica = false;
				textoFinEscena_bool = false;

				yield return new WaitForSeconds(1f);
			}

			Debug.Log("empiezo a cargar");
			Application.LoadLevel(nivel);
		}
	}

	void Update () {

		// With Delay at 25 and a step of 0.025, alpha needs about forty Delay periods to exceed 1.
		if (load && timer.Value >= Delay) {
			alpha += 0.025f;

	
			if (alpha > 1) {

				Control_personaje.agente_velocidad = 3.0f;
				//Si no se ha ejecutado los textos de Fin de escena o se supone que tiene que hacerlo, 
				//este script esta en las escenas empiezo los textos de fin de escena
				if(!textofinal_bool)
				{
					textoFinEscena_bool = true;
					StartCoroutine("textoFinEscena");
				}
			}
			
			timer.Reset();
		}
	}
	
	/// <summary>
	/// Loads the given index asynchronously, yielding each frame until it completes, then clears
	/// load so OnGUI stops drawing the overlay.
	/// </summary>
	public IEnumerator Start (int indice) {
		async = Application.LoadLevelAsync(indice);
		
		while (!async.isDone) {
			yield return true;
		}
		
		load = false;
	}
	
	private void OnGUI () {
		if (load) {
			
			// A 1×1 texture stretched by GUI.Box over the full screen gives a black overlay; Apply
			// uploads the changed pixel before drawing.
			texture.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, alpha));
			texture.Apply();
			
			GUI.skin.box.normal.background = texture;
			GUI.Box(area, GUIContent.none);
			
		}
		if(textofinal_bool)
		{
			Screen.showCursor = false;
			GUI.skin = autoSaveStyle;
			// The font size is twice the Pantalla text size, and the label shows the current
			// level's closing text.
			GUI.skin.label.fontSize = pantalla_obj.tamanoTexto()*2;
			GUI.Label(new Rect(0,0,Screen.width,Screen.height), textos_final[actualLevel]);
		}
	}
	
	/// <summary>
	/// This only arms the fade; the actual load happens in textoFinEscena after alpha exceeds 1.
	/// </summary>
	public void LoadLevel (int numero) {
		load = true;
		nivel = numero;
		timer.Reset();
	}

	//Guardar algo en SavedGames
	public void guardarSaveGames(int numeroNivel)
	{
		saveGames guardarDatos = new saveGames();

		// Level numbers not listed here, such as 0, write nothing to the save file.
		switch(numeroNivel)
		{
			case 1:
				guardarDatos.slot1.hoguera.terminada = "true";
				playerPrefsXml.Instancia.guardarDatosSaveGames("saveGames.xml", "slot1", "hoguera", "1", guardarDatos);
				break;

			case 4:
				guardarDatos.slot1.espiritu.espiritu_2.terminada = "true";
				playerPrefsXml.Instancia.guardarDatosSaveGames("saveGames.xml", "slot1", "espiritu", "2", guardarDatos);

				break;

			case 3:
				guardarDatos.slot1.sabiduria.sabiduria_2.terminada = "true";
				playerPrefsXml.Instancia.guardarDatosSaveGames("saveGames.xml", "slot1", "sabiduria", "2", guardarDatos);
				break;
			case 2:
				guardarDatos.slot1.valor.valor_4.terminada = "true";
				playerPrefsXml.Instancia.guardarDatosSaveGames("saveGames.xml", "slot1", "valor", "4", guardarDatos);
				break;
		}
	}
	
}
