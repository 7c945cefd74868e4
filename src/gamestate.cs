/*
 * Draws and drives the game's overlay with Unity's immediate-mode GUI. It covers a pause menu with
 * options and credits pages, a feedback form that posts to a web service, two corner buttons, a
 * version label, and a loading splash with a spinner while a scene loads asynchronously.
 * LateUpdate turns Escape presses into state changes, and OnGUI then draws the one screen those
 * states select: cargando first, then feedbackActivo, then whether Time.timeScale is zero. Pause
 * state is shared through the time scale, AudioListener.pause, a grayscale filter on the main
 * camera, static flags here and static input flags on Control_personaje. Every size is scaled from
 * a 1920-pixel-wide reference layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.Mail;

/// <summary>
/// Single component that holds all overlay state; other classes reach it through Instance or
/// through the static flags pausado and feedbackActivo.
/// </summary>
public class gamestate : MonoBehaviour {
	
    /// <summary>
    /// cargando is true from the moment a Back button starts a scene load until the Start(int)
    /// coroutine sees the load finish. While it is true, OnGUI shows only the version label, splash
    /// and spinner, and both corner buttons are hidden.
    /// </summary>
    private bool cargando = false , f5 = false;

    /// <summary>
    /// Holds the operation returned by Application.LoadLevelAsync so Start(int) can poll isDone
    /// each frame.
    /// </summary>
    private AsyncOperation async;
    
    /// <summary>
    /// Backing field for Instance; only the Instance getter assigns it and OnApplicationQuit clears
    /// it.
    /// </summary>
    private static gamestate instance;
	
	/// <summary>
	/// Time scale in force when PauseGame stopped time; UnPauseGame writes it back, so a game
	/// running at another speed resumes at that speed. PauseGame must have run first, or the float
	/// default of 0 would leave time stopped after resuming.
	/// </summary>
	private float savedTimeScale;
    /// <summary>
    /// Looked up again from Camera.main in Start, startState and on every Escape press, so after a
    /// scene change the filter on the new main camera is the one toggled; PauseGame and UnPauseGame
    /// skip it when the lookup found nothing.
    /// </summary>
    public GrayscaleEffect pauseFilter;

    //Boton para salir de la demo
    public GameObject start;
    // States of the pause menu
    public enum Page {
        /// <summary>
        /// None means no menu and the game running; Escape from None pauses and opens Main, Escape
        /// from Options or Credits returns to Main, and Escape from Main resumes.
        /// </summary>
        None,
        Main,
        Options,
        Credits
    }
    /// <summary>
    /// PauseGame sets Main, UnPauseGame sets None, and the menu buttons set Options, Credits or
    /// Main; OnGUI reads it only while time is stopped.
    /// </summary>
    private Page currentPage;   // what should it currently display?
	
    // Declare a new GUIContent object
    private GUIContent content = new GUIContent();

    /// <summary>
    /// Textures and skins below are loaded by path from a Resources folder when the component is
    /// constructed; the cast yields null when no asset matches the path.
    /// </summary>
    public Texture2D fondo_Pausa_Texture = (Texture2D) Resources.Load("Pause/fondo/PNG_menu_pause_vacio", typeof(Texture2D));
    public Texture2D fondo_Creditos_Texture = (Texture2D) Resources.Load("Pause/fondo/PNG_menu_pause_creditos_content", typeof(Texture2D));
    public Texture2D boton_Vacio_Texture = (Texture2D) Resources.Load("Pause/botones/boton_normal/PNG_boton_vacio", typeof(Texture2D));
    public Texture2D barra_Texture = (Texture2D) Resources.Load("Pause/Miscelaneos/PNG_barra_boton", typeof(Texture2D));

    /// <summary>
    /// OnGUI picks one of these three loading screens by the screen's rounded aspect ratio, falling
    /// back to splash16_9 for any ratio other than 16:9, 16:10 or 4:3.
    /// </summary>
    public Texture2D splash16_9 = (Texture2D) Resources.Load("_ScrrenSplash/16_9/loading_screen", typeof(Texture2D));
    public Texture2D splash16_10 = (Texture2D) Resources.Load("_ScrrenSplash/16_10/JPG_loading_carga_16-10", typeof(Texture2D));
    public Texture2D splash4_3 = (Texture2D) Resources.Load("_ScrrenSplash/4_3/JPG_pantalla_carga_carga_4-3", typeof(Texture2D));

    //TEXTURAS FEEDBACK

    public Texture2D fondo_feedback_Texture = (Texture2D) Resources.Load("FeedBack/fondoGui", typeof(Texture2D));

    //Estilos
    public GUISkin botonStyle = (GUISkin) Resources.Load("GUIStyles/buttonStyle", typeof(GUISkin));
    /// <summary>
    /// Used only by mostrarVersionJuego, which also sets this skin's label font size to 15 on every
    /// call.
    /// </summary>
    public GUISkin autoSaveStyle = (GUISkin)Resources.Load("GUIStyles/autoSave", typeof(GUISkin));
    /// <summary>
    /// Its customStyles entries 0 to 28 hold the spinner frames; the spinner code reads
    /// customStyles[indice].normal.background and wraps indice after 28, so the skin needs at least
    /// 29 custom styles.
    /// </summary>
    public GUISkin spinnerStyle = (GUISkin)Resources.Load("GUIStyles/spinnerStyle", typeof(GUISkin));
    public GUISkin botonEstrellaStyle = (GUISkin)Resources.Load("GUIStyles/estrellaButtonStyle", typeof(GUISkin));
    public GUISkin botonFeedBackStyle = (GUISkin)Resources.Load("GUIStyles/feedbackButtonStyle", typeof(GUISkin));

    //Estilos FOODBACK
    public GUISkin toggleBugStyle = (GUISkin)Resources.Load("GUIStyles/toggleBugStyle", typeof(GUISkin));
    /// <summary>
    /// Each form control switches GUI.skin to its own skin right before it is drawn, so a control's
    /// look comes from the skin set just above it.
    /// </summary>
    public GUISkin toggleIdeaStyle = (GUISkin)Resources.Load("GUIStyles/toggleIdeaStyle", typeof(GUISkin));
    public GUISkin toggleAuthorizeStyle = (GUISkin)Resources.Load("GUIStyles/toggleAuthorizeStyle", typeof(GUISkin));
    public GUISkin textAreaStyle = (GUISkin)Resources.Load("GUIStyles/textareaStyle", typeof(GUISkin));
    public GUISkin textFieldStyle = (GUISkin)Resources.Load("GUIStyles/textfieldStyle", typeof(GUISkin));
    public GUISkin submitStyle = (GUISkin)Resources.Load("GUIStyles/submitStyle", typeof(GUISkin));

    /// <summary>
    /// Pixel sizes of the three backgrounds as drawn on a 1920-wide screen. At runtime each width
    /// is scaled to the real screen width and each height keeps the same ratio: at 1280 wide, the
    /// pause background becomes 493.3 by 558 pixels.
    /// </summary>
    private float anchoFondoPausa = 740, altoFondoPausa = 837;
    private float anchoFondoFeedback = 728, altoFondoFeedback = 930;
    private float anchoFondoCreditos = 700, altoFondoCreditos = 797;

    /// <summary>
    /// Reference sizes for a 1920-wide screen, like the backgrounds. Being public, they are
    /// serialized, so values set in the Unity inspector replace these initializers.
    /// </summary>
    public float anchoBoton = 363, altoBoton = 113;
    public float anchoGraphicsAudioBoton = 385, altoGraphicsAudio = 80;

    public float anchoFondoSlider = 600, altoFondoSlider = 65;

    public float anchoSlider = 450, altoSlider = 85;
    public float anchoSliderThumb = 68, altoSliderThumb = 46;

    public float anchoBotonIncDec = 195, altoBotonIncDec = 62;
    public float anchoBotonQualities = 300, altoBotonQualities = 85;

    public float anchoBarra = 512, altoBarra = 16;
    public float anchoBotonToggle = 195, altoBotonToggle = 70;

    //Spinner

    public float anchoSpinner = 80, altoSpinner = 82;

    /// <summary>
    /// Reference width that every calcularAnchoTexturaPorcentual call divides by; on a screen
    /// exactly this wide, elements are drawn at their listed sizes.
    /// </summary>
    private float maximoAnchoPantalla = 1920;
    private float maximoAltoPantalla = 1080;

    //Elementvos FEEDBACK
    private float anchoSubmitButton = 200, altoSubmitButton = 83;
    private float anchoAuthorizedToglle = 30, altoAuthorizedToglle = 30;

    private float anchoBugButton = 200, altoBugButton = 84;

    private float gldepth = -0.5f;

    /// <summary>
    /// IsBeginning compares Time.time with this 0.1-second window. Inside it, Escape on the Main
    /// page does not resume, and UnPauseGame reactivates the start object.
    /// </summary>
    float startTime = 0.1f;	// settle the game
    /// <summary>
    /// State of the three audio toggles in ShowOptions: turning Mute on clears FX and Music,
    /// turning it off sets both back on, and turning FX or Music on clears Mute.
    /// </summary>
    bool muteBool = false;
    bool fxBool = true, musicBool = true;

    #region Inicializacion de variables

    /// <summary>
    /// Form state. inicializarGuiFeedback sets Idea on and Bug off, and the two toggles always
    /// change both flags together, so exactly one of ideaBool and bugBool stays true.
    /// </summary>
    private bool bugBool = false, ideaBool = false, autorizoBool = false;
    /// <summary>
    /// ideaText and bugText are the two report types sent as tipoFeedBack; feedbackText and
    /// emailText start as placeholder prompts that borrarTextoPorDefecto empties on first focus.
    /// </summary>
    private string ideaText = "Idea", bugText = "Bug", feedbackText, feedbackTextOld,
                   emailText, autorizeText;

    /// <summary>
    /// Passed as maxLength to GUI.TextArea, which stops accepting typed characters beyond 750 for
    /// the message and 40 for the e-mail.
    /// </summary>
    private int maxLenghtFeedback = 750;
    private int maxLengthMail = 40;
    /// <summary>
    /// Holds ideaText or bugText, kept in step with the two toggles, and read by llamarPost.
    /// </summary>
    private string tipoReporte;

    /// <summary>
    /// Static pause flag readable from other classes; it mirrors PauseGame and UnPauseGame, but
    /// this class itself tests pause through IsGamePaused, which reads Time.timeScale.
    /// </summary>
    public static bool pausado = false;
    /// <summary>
    /// While true and no scene is loading, OnGUI draws the feedback form instead of the pause menu;
    /// Escape or sending the form clears it and resumes the game.
    /// </summary>
    public static bool feedbackActivo = false;
    /// <summary>
    /// Current spinner frame, 0 to 28; shared by cargarSpinner and the splash code in OnGUI, and
    /// reset to 0 by startState.
    /// </summary>
    private int indice = 0;
    private int count = 0;
    /// <summary>
    /// Set once a field has been focused, so its placeholder is wiped only on the first focus and
    /// typed text survives later focus changes; inicializarGuiFeedback clears both flags again.
    /// </summary>
    private bool primerClickTextArea = false;
    private bool primerClickEmail = false;

    #endregion

    /// <summary>
    /// Returns the stored instance, creating a new GameObject named gamestate with this component
    /// on first use or after OnApplicationQuit. A gamestate already placed in a scene is not
    /// returned here unless created through this getter, because only this getter fills the field.
    /// </summary>
    public static gamestate Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("gamestate").AddComponent<gamestate>();
            return instance;
        }
    }

    /// <summary>
    /// Clearing the static reference means a later Instance call builds a new object instead of
    /// returning one Unity has destroyed.
    /// </summary>
    public void OnApplicationQuit()
    {
        // release reference on exit
        instance = null;
    }


    #region Pantalla de settings
    /// <summary>
    /// Resets the overlay to running, unpaused state: time at normal speed, grey filter off,
    /// spinner frame 0, no feedback form. It needs Camera.main with a GrayscaleEffect on it,
    /// otherwise switching off the grey filter fails.
    /// </summary>
    public void startState()
    {
        feedbackActivo = false;
        // Sets normal speed directly rather than restoring savedTimeScale, so any earlier speed
        // setting is dropped.
        Time.timeScale = 1.0f;
        pauseFilter = Camera.main.GetComponent<GrayscaleEffect>();
        pauseFilter.enabled = false;
        // Restarts the spinner animation at its first frame.
        indice = 0;
        pausado = false;
        count = 0;
    }

    void Start()
    {
        // Re-applies the same limits as the field initializers. The fields are private, so they
        // are not serialized and the inspector cannot change them.
        maxLenghtFeedback = 750;
        maxLengthMail = 40;

        Time.timeScale = 1.0f;
        // Same camera precondition as startState; if it fails, the exception also skips
        // inicializarGuiFeedback below.
        pauseFilter = Camera.main.GetComponent<GrayscaleEffect>();
        pauseFilter.enabled = false;
        inicializarGuiFeedback();
    }
    #endregion

    /// <summary>
    /// Restores the form to its opening state: Idea selected, hardware permission ticked,
    /// placeholder texts back and first-focus flags reset. The next time the form opens, the
    /// prompts are again cleared on focus.
    /// </summary>
    private void inicializarGuiFeedback()
    {
        #region Estado inicial del FeedBack
        bugBool = false; ideaBool = true; autorizoBool = true;
        ideaText = "Idea"; bugText = "Bug"; feedbackText = "Your Feedback"; feedbackTextOld = string.Empty;
        emailText = "Your e-mail (will not be published)"; autorizeText = string.Empty;
        tipoReporte = ideaText; primerClickTextArea = false; primerClickEmail = false;
        #endregion
    }

    /// <summary>
    /// Runs after the frame's Update calls and checks Escape once per frame. A press while the form
    /// is open closes the form instead of moving between menu pages.
    /// </summary>
    void LateUpdate()
    {

        // if the player hits escape...
        if (Input.GetKeyDown("escape"))
        {
            // Fetched on each press so that, after a scene load, PauseGame and UnPauseGame toggle
            // the filter on the current main camera.
            pauseFilter = Camera.main.GetComponent<GrayscaleEffect>();
            // Escape on the form discards what was typed, because inicializarGuiFeedback resets
            // every form field before the game resumes.
            if (feedbackActivo)
            {
                feedbackActivo = false;
                inicializarGuiFeedback();
                UnPauseGame();
            }
            else
            {
                switch (currentPage)
                {
                    // if we're not in any menu, we should pause
                    case Page.None:
                        PauseGame();
                        break;
                    // From Main, Escape resumes, except within the first 0.1 seconds of Time.time,
                    // when the menu stays open.
                    case Page.Main:
                        if (!IsBeginning())
                            UnPauseGame();
                        break;
                    // Options or Credits step back to Main; time stays stopped.
                    default:
                        currentPage = Page.Main;
                        break;
                }
            }
        }
    }

    #region Spinner
    /// <summary>
    /// Draws one spinner frame and advances to the next. OnGUI can run several times per frame,
    /// once per GUI event, so the index moves once per call rather than once per rendered frame. At
    /// 1280x720 the spinner is 53.3 by 54.7 pixels, placed at x = 640 - 26.7 = 613.3 and y = 720 -
    /// 136.7 = 583.3.
    /// </summary>
    public void cargarSpinner()
    {
        float newAncho = 0, newAlto = 0, posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0;

        GUI.skin = spinnerStyle;
        Texture t = GUI.skin.customStyles[indice].normal.background;
        indice++;
        if (indice > 28)
        {
            indice = 0;
        }

        count++;

        newAncho = calcularAnchoTexturaPorcentual(anchoSpinner);
        newAlto = calcularAltoTexturaPorcentual(anchoSpinner, altoSpinner, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height - (newAlto * 2.5f);

        GUI.DrawTexture(new Rect(
                posicionAnchoCoordenada,
                posicionAltoCoordenada,
                newAncho, newAlto), t, ScaleMode.StretchToFill);
    }
    #endregion

    /// <summary>
    /// Draws the version label in the bottom-right corner at a fixed 240 by 17 pixels, not scaled
    /// like the rest. At 1920x1080 it starts at x = 1920 - 261.6 = 1658.4 and y = 1080 - 28.9 =
    /// 1051.1.
    /// </summary>
    private void mostrarVersionJuego()
    {
        float newAncho = 240, newAlto = 17,
		      posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0;

        GUI.skin = autoSaveStyle;
        GUI.skin.label.fontSize = 15;

        posicionAnchoCoordenada = Screen.width - (newAncho * 1.09f);
        posicionAltoCoordenada = Screen.height - (newAlto * 1.7f);

        GUI.Label(new Rect(
                posicionAnchoCoordenada,
                posicionAltoCoordenada,
                newAncho, newAlto), "alpha version · kickstarter edition");
    }

    /// <summary>
    /// Draws the top-right feedback button; clicking it opens the form and pauses the game, and
    /// OnGUI shows the form from the next GUI pass on.
    /// </summary>
    private void mostrarFeedback()
    {
        float posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0, newAncho = 0, newAlto = 0;
        float anchoInicial = 100, altoInicial = 100;

        newAncho = calcularAnchoTexturaPorcentual(anchoInicial);
        newAlto = calcularAltoTexturaPorcentual(anchoInicial, altoInicial, newAncho);
        // Screen.width / 30 is integer division, so the right margin is whole pixels. At 1920
        // wide, the 100-pixel button sits at x = 1920 - (100 + 64) = 1756.
        posicionAnchoCoordenada = Screen.width - (newAncho + (Screen.width / 30));
        posicionAltoCoordenada = Screen.height / 30;

        GUI.skin = botonFeedBackStyle;
        // GUI.depth orders separate scripts' OnGUI output against each other; within this method,
        // later calls draw over earlier ones.
        GUI.depth = 10;
        if(GUI.Button(new Rect(
              posicionAnchoCoordenada,
              posicionAltoCoordenada,
              newAncho, newAlto), string.Empty))
        {
            feedbackActivo = true;
            PauseGame();
        }
    }

    /// <summary>
    /// Top-left counterpart of the feedback button, sized the same; a click only sets
    /// Estrella_Guia.teletransporte_bool to true and leaves pause state alone.
    /// </summary>
    private void mostrarEstrellaGuia()
    {
        float posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0, newAncho = 0, newAlto = 0;
        float anchoInicial = 100, altoInicial = 100;

        newAncho = calcularAnchoTexturaPorcentual(anchoInicial);
        newAlto = calcularAltoTexturaPorcentual(anchoInicial, altoInicial, newAncho);
        posicionAnchoCoordenada = Screen.width / 30;
        posicionAltoCoordenada = Screen.height / 30;
        
        GUI.skin = botonEstrellaStyle;
        GUI.depth = 10;
        if(GUI.Button(new Rect(
              posicionAnchoCoordenada,
              posicionAltoCoordenada,
              newAncho, newAlto), string.Empty))
        {
            Estrella_Guia.teletransporte_bool = true;
        }

    }

    /// <summary>
    /// The star is hidden in cinematic mode, while paused, while a scene is loading, and in scenes
    /// 0 and 1.
    /// </summary>
    private bool debeMostrarEstrellaGuia()
    {
        if (Control_personaje.modo_cinematica || IsGamePaused() || Application.loadedLevel == 0 || Application.loadedLevel == 1 || cargando)
            return false;
        return true;
    }

    /// <summary>
    /// Same test as debeMostrarEstrellaGuia except that scene 1 is allowed, so in scene 1 the
    /// feedback button shows but the star does not.
    /// </summary>
    private bool debeMostrarFeedback()
    {
        if (Control_personaje.modo_cinematica || IsGamePaused() || Application.loadedLevel == 0 || cargando)
            return false;
        return true;
    }
  
    /// <summary>
    /// Called by Unity for each GUI event. It draws the version label, then the corner buttons when
    /// allowed, then at most one full screen; the loading splash takes precedence over the feedback
    /// form, and the form over the pause menu.
    /// </summary>
    void OnGUI()
    {
        mostrarVersionJuego();
        if (debeMostrarEstrellaGuia())
            mostrarEstrellaGuia();
        if (debeMostrarFeedback())
            mostrarFeedback();

        #region Splash Screen
        if (cargando)
        {
            // The ratio is rounded to two places and compared as invariant-culture text, so the
            // decimal separator is always a point. 1920x1080 gives 1.7778, then "1.78"; 1680x1050
            // gives 1.6, printed "1.6" with no trailing zero; 1024x768 gives "1.33"; 1280x1024
            // gives "1.25" and falls to the default.
            float aspectRatio = (float)Screen.width / (float)Screen.height;
            aspectRatio = Round(aspectRatio, 2);

            string aspectRatioString = aspectRatio.ToString(System.Globalization.CultureInfo.InvariantCulture);
            switch(aspectRatioString)
            {
                case "1.78":
                    GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), splash16_9);
                    break;
                case "1.6":
                    GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), splash16_10);
                    break;
                case "1.33":
                    GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), splash4_3);
                    break;
                default:
                    GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), splash16_9);
                    break;
            }

			// Same frame advance and placement as cargarSpinner, drawn here over the splash.
			float newAncho = 0, newAlto = 0, posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0;

			GUI.skin = spinnerStyle;
			Texture t = GUI.skin.customStyles[indice].normal.background;
			indice++;
			if (indice > 28)
			{
				indice = 0;
			}
		
			count++;
		
			newAncho = calcularAnchoTexturaPorcentual(anchoSpinner);
			newAlto = calcularAltoTexturaPorcentual(anchoSpinner, altoSpinner, newAncho);
			posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
			posicionAltoCoordenada = Screen.height - (newAlto * 2.5f);

			GUI.DrawTexture(new Rect(
					posicionAnchoCoordenada,
					posicionAltoCoordenada,
					newAncho, newAlto), t, ScaleMode.StretchToFill);
        }
        #endregion
        #region Pantalla de feedback
        else if(feedbackActivo)
        {
             mostrarFeedbackGui();
        }
        #endregion
        #region juego
        else if (IsGamePaused())
        {
            // Paused with currentPage None draws nothing; this happens when Time.timeScale reaches
            // 0 without PauseGame having set a page.
            switch (currentPage)
            {
                case Page.Main:
                    MainPauseMenu();
                    break;
                case Page.Options:
                    ShowOptions();
                    break;
                case Page.Credits:
                    ShowCredits();
                    break;
            }
        }
        #endregion
    }

    #region Modulo de opciones
    /// <summary>
    /// Draws the options page. It has a Graphics section with the current quality name and
    /// Increase/Decrease buttons, an Audio section with a volume slider and three toggles, and a
    /// Back button. Most rows are placed relative to the screen centre, while the first bar and the
    /// Graphics label follow the top of the background.
    /// </summary>
    void ShowOptions()
    {
        float newAncho = 0,
              newAlto = 0,
              posicionAnchoCoordenada = 0,
              posicionAltoCoordenada = 0;

        float verticalSpace = Screen.height / 50;

        #region fondo menu seccion: genericos
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoPausa);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoPausa, altoFondoPausa, newAncho);
        float targetAlto = newAlto * 1;
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto / 2);

        // Esta imagen no tiene barra, es el fondo para las opciones de audio y graficos
        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), fondo_Pausa_Texture, ScaleMode.StretchToFill);
        #endregion
        #region Barra decorativa
        newAncho = calcularAnchoTexturaPorcentual(anchoBarra);
        newAlto = calcularAltoTexturaPorcentual(anchoBarra, altoBarra, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);

        // The first bar hangs below the background's top edge by a fixed share of its height: 837
        // / 3.6 = 232.5 pixels at 1920x1080, putting it at y = 121.5 + 232.5 = 354.
        posicionAltoCoordenada = posicionAltoCoordenada + (targetAlto / 3.6f);
        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), barra_Texture, ScaleMode.StretchToFill);
        #endregion
        #region Boton graficos
        newAncho = calcularAnchoTexturaPorcentual(anchoGraphicsAudioBoton);
        newAlto = calcularAltoTexturaPorcentual(anchoGraphicsAudioBoton, altoGraphicsAudio, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);

        // Moves the Graphics label up from the bar by about a third of its own height, so it sits
        // just above the bar line.
        posicionAltoCoordenada = posicionAltoCoordenada - (newAlto / 2.9f);

        GUI.skin = botonStyle;
        GUI.skin.label.fontSize = Pantalla.tamanoFuenteGui("graphics/audio");
        GUI.Label(new Rect(
                        posicionAnchoCoordenada,
                        posicionAltoCoordenada,
                        newAncho, newAlto), "Graphics");
        #endregion
        #region seccion: quality settings
        // Qualities draws with the skin left by the Graphics label, botonStyle.
        Qualities();
        #region Boton increase
        newAncho = calcularAnchoTexturaPorcentual(anchoBotonIncDec);
        newAlto = calcularAltoTexturaPorcentual(anchoBotonIncDec, altoBotonIncDec, newAncho);
        // Both quality buttons share an x left of centre; Increase sits 2.1 and Decrease 1.2
        // button heights above the centre line.
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho * 1.3f);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto * 2.1f);

        GUI.skin = botonStyle;
        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("incerease/decrease");
        if(GUI.Button(new Rect(
                posicionAnchoCoordenada,
                posicionAltoCoordenada,
                newAncho, newAlto), "Increase"))
        {
            // Changes Unity's global quality level at once. Qualities already drew this pass, so
            // its label shows the new level on the next GUI pass.
            QualitySettings.IncreaseLevel();
        }
        #endregion
        #region Boton decrease
        newAncho = calcularAnchoTexturaPorcentual(anchoBotonIncDec);
        newAlto = calcularAltoTexturaPorcentual(anchoBotonIncDec, altoBotonIncDec, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho * 1.3f);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto * 1.2f);

        GUI.skin = botonStyle;
        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("incerease/decrease");
        if(GUI.Button(new Rect(
             posicionAnchoCoordenada,
             posicionAltoCoordenada,
             newAncho, newAlto), "Decrease"))
        {
            QualitySettings.DecreaseLevel();
        }
        #endregion
        #endregion
        #region Barra decorativa
        newAncho = calcularAnchoTexturaPorcentual(anchoBarra);
        newAlto = calcularAltoTexturaPorcentual(anchoBarra, altoBarra, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 2.3f);

        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), barra_Texture, ScaleMode.StretchToFill);
        #endregion
        #region Boton audio
        newAncho = calcularAnchoTexturaPorcentual(anchoGraphicsAudioBoton);
        newAlto = calcularAltoTexturaPorcentual(anchoGraphicsAudioBoton, altoGraphicsAudio, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);

        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 0.1f);

        GUI.skin = botonStyle;
        GUI.skin.label.fontSize = Pantalla.tamanoFuenteGui("graphics/audio");
        GUI.Label(new Rect(
                        posicionAnchoCoordenada,
                        posicionAltoCoordenada,
                        newAncho, newAlto), "Audio");
        #endregion
        #region seccion: Sound volume
        #region Fondo Slider
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoSlider);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoSlider, altoFondoSlider, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 1.5f);

        GUI.DrawTexture(new Rect(
                        posicionAnchoCoordenada,
                        posicionAltoCoordenada,
                        newAncho, newAlto), boton_Vacio_Texture, ScaleMode.StretchToFill);
        #endregion
        #region Slider
        newAncho = calcularAnchoTexturaPorcentual(anchoSlider);
        newAlto = calcularAltoTexturaPorcentual(anchoSlider, altoSlider, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 1f);
        	
        // Writes the thumb padding into the shared botonStyle asset each pass, scaled to screen
        // width and truncated to int: 68 at 1920 wide, and 45.33, so 45, at 1280.
        botonStyle.horizontalSliderThumb.padding.left = (int)calcularAnchoTexturaPorcentual(anchoSliderThumb);
        GUI.skin = botonStyle;
        // Reads and writes AudioListener.volume, the global listener volume from 0 to 1, so the
        // slider shows the value currently in effect and a drag applies immediately.
        AudioListener.volume = GUI.HorizontalSlider(new Rect(
                               posicionAnchoCoordenada,
                               posicionAltoCoordenada,
                               newAncho, newAlto), AudioListener.volume, 0, 1);
        #endregion
        #endregion
        #region seccion: togles

        #region toggle: mute
        newAncho = calcularAnchoTexturaPorcentual(anchoBotonToggle);
        newAlto = calcularAltoTexturaPorcentual(anchoBotonToggle, altoBotonToggle, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho * 1.5f);
        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 2.4f);

        GUI.skin.toggle.fontSize = Pantalla.tamanoFuenteGui("mute/fx/music");
        // GUI.Toggle returns the state after this pass's input; comparing it with muteBool tells
        // whether the player just switched it, and only a change touches the other flags.
        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), muteBool, " Mute"))
        {
            if(!muteBool)
            {
                muteBool = true;
                fxBool = false;
                musicBool = false;
            }
        }
        else
        {
            if(muteBool)
            {
                muteBool = false;
                fxBool = true;
                musicBool = true;
            }
        }
        #endregion
        #region toggle: fx
        newAncho = calcularAnchoTexturaPorcentual(anchoBotonToggle);
        newAlto = calcularAltoTexturaPorcentual(anchoBotonToggle, altoBotonToggle, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 2.4f);

        GUI.skin.toggle.fontSize = Pantalla.tamanoFuenteGui("mute/fx/music");
        // Turning FX on clears Mute. Turning it off leaves Mute as it is, so switching both FX and
        // Music off does not tick Mute.
        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), fxBool, " FX"))
        {
            if(!fxBool)
            {
                fxBool = true;
                muteBool = false;
            }
        }
        else
        {
            if(fxBool)
            {
                fxBool = false;
            }
        }
        #endregion
        #region toggle : music
        newAncho = calcularAnchoTexturaPorcentual(anchoBotonToggle);
        newAlto = calcularAltoTexturaPorcentual(anchoBotonToggle, altoBotonToggle, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 + (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 2.4f);

        GUI.skin.toggle.fontSize = Pantalla.tamanoFuenteGui("mute/fx/music");
        // Mirrors the FX toggle's rules for Music.
        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), musicBool, " Music"))
        {
            if(!musicBool)
            {
                musicBool = true;
                muteBool = false;
            }
        }
        else
        {
            if(musicBool)
            {
                musicBool = false;
            }
        }

        #endregion
        #endregion
        #region seccion: botones
        #region boton back
        newAncho = calcularAnchoTexturaPorcentual(anchoBotonQualities);
        newAlto = calcularAltoTexturaPorcentual(anchoBotonQualities, altoBotonQualities, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 + (newAlto * 3f);

        GUI.skin = botonStyle;
        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("qualities/back");
        if(GUI.Button(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), "Back"))
        {
            // Back keeps the game paused and returns to the main page.
            currentPage = Page.Main;
        }
        #endregion
        #endregion

    }
    #endregion

    #region Modulo de creditos
    /// <summary>
    /// Draws the credits page: the shared pause background, the credits image drawn from the same
    /// top-left corner at its own 700 by 797 reference size, and one Back button.
    /// </summary>
    void ShowCredits()
    {
        float newAncho = 0,
              newAlto = 0,
              posicionAnchoCoordenada = 0,
              posicionAltoCoordenada = 0;

        float verticalSpace = Screen.height / 50;

        #region fondo: seccion: generica
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoPausa);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoPausa, altoFondoPausa, newAncho);
        float targetAlto = newAlto * 1;
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto / 2);

        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), fondo_Pausa_Texture, ScaleMode.StretchToFill);
        // Only the size changes here; the position is still the pause background's top-left
        // corner, so the 700-wide credits image is not centred on the 740-wide background.
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoCreditos);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoCreditos, altoFondoCreditos, newAncho);

        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), fondo_Creditos_Texture, ScaleMode.StretchToFill);
        #endregion
        #region Boton back
        newAncho = calcularAnchoTexturaPorcentual(anchoBoton);
        newAlto = calcularAltoTexturaPorcentual(anchoBoton, altoBoton, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);

        // Back goes where the fourth main-menu button would be: the first-button offset plus three
        // steps of button height and spacing. At 1920x1080 that is 121.5 + 235.8 + 3 × (113 + 21)
        // = 759.3.
        posicionAltoCoordenada = posicionAltoCoordenada + (targetAlto / 3.55f);
        posicionAltoCoordenada = posicionAltoCoordenada + ((newAlto + verticalSpace) * 3f);
     
        GUI.skin = botonStyle;
        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("generic");
        if (GUI.Button(new Rect(
                posicionAnchoCoordenada,
                posicionAltoCoordenada,
                newAncho, newAlto), "Back"))
        {
            currentPage = Page.Main;
        }
        #endregion

    }
    #endregion

    #region Modulo de qualities
    /// <summary>
    /// Draws the current quality level's name just left of the screen centre, using whatever
    /// GUI.skin the caller set; a level outside the six named QualityLevel values draws no text.
    /// </summary>
    void Qualities()
    {
        float posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0, newAncho = 0, newAlto = 0;
        newAncho = calcularAnchoTexturaPorcentual(anchoBotonQualities);
        newAlto = calcularAltoTexturaPorcentual(anchoBotonQualities, altoBotonQualities, newAncho);
        posicionAnchoCoordenada = Screen.width / 2.1f;
        posicionAltoCoordenada = Screen.height / 2 - (newAlto * 1.3f);

        switch (QualitySettings.currentLevel)
        {
            case QualityLevel.Fastest:
                GUI.Label(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Fastest");
                break;
            case QualityLevel.Fast:
                GUI.Label(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Fast");
                break;
            case QualityLevel.Simple:
                GUI.Label(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Simple");
                break;
            case QualityLevel.Good:
                GUI.Label(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Good");
                break;
            case QualityLevel.Beautiful:
                GUI.Label(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Beautiful");
                break;
            case QualityLevel.Fantastic:
                GUI.Label(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Fantastic");
                break;
        }
    }
    #endregion

    #region Calculos de posiciones en pantalla
    /// <summary>
    /// Time.time is scaled game time and does not advance while time is stopped, so a pause opened
    /// before 0.1 seconds keeps this true until the game runs again.
    /// </summary>
    private bool IsBeginning()
    {
        return Time.time < startTime;
    }

    //Funcionde calcularAncho y calcularAlt es para calcular el espacio con respecto a la 
    //resolucion actual que el usuario esta profausa
    public float calcularAnchoTexturaPorcentual(float anchoOriginal)
    {
        // Scales a 1920-based width to the current screen by proportion, width × Screen.width /
        // 1920: 363 on a 1366-wide screen gives 363 × 1366 / 1920 = 258.3.
        float anchoCalculado = 0;

        anchoCalculado = (anchoOriginal * Screen.width) / maximoAnchoPantalla;

        return anchoCalculado;
    }
    public float calcularAltoTexturaPorcentual(float anchoOriginal, float altoOriginal, float nuevoAncho)
    {
        float altoCalculado = 0;

        // Keeps the element's reference aspect, height = originalHeight / originalWidth ×
        // newWidth: 113 / 363 × 258.3 = 80.4. Heights follow screen width only, so on a 4:3 screen
        // a stack of elements takes a smaller share of the height. This is float division, so a
        // zero reference width yields Infinity or NaN rather than an exception.
        altoCalculado = (altoOriginal / anchoOriginal) * nuevoAncho;

        return altoCalculado;
    }

    /**Round utlizado para convertir los decimales de la relacion de aspecto*/
    public static float Round(float value, int digits)
    {
        // Multiplies by 10 to the power digits, rounds to a whole number and divides back:
        // Round(1.7778, 2) gives 177.78, then 178, then 1.78. Mathf.Round sends exact halves to
        // the even neighbour.
        float mult = Mathf.Pow(10.0f, digits);
        return Mathf.Round(value * mult) / mult;
    }

    #endregion

    #region Modulo de feedback
    /// <summary>
    /// Picks one of the three form layouts with the same rounded-ratio text test as the splash
    /// screen; unmatched ratios use the 16:9 layout.
    /// </summary>
    private void mostrarFeedbackGui()
    {
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        aspectRatio = Round(aspectRatio, 2);

        string aspectRatioString = aspectRatio.ToString(System.Globalization.CultureInfo.InvariantCulture);
        switch (aspectRatioString)
        {
            case "1.78":
                guiFeedback16_9();
                break;
            case "1.6":
                guiFeedback16_10();
                break;
            case "1.33":
                guiFeedback4_3();
                break;
            default:
                guiFeedback16_9();
                break;
        }
    }

    /// <summary>
    /// Draws the feedback form for 16:9: a centred background, Idea and Bug toggles side by side, a
    /// message area, an e-mail field, a permission toggle and a send button. Vertical positions are
    /// fixed fractions of screen height, which is why each aspect ratio has its own copy with
    /// different divisors.
    /// </summary>
    private void guiFeedback16_9()
    {
        float newAncho = 0, newAlto = 0,
              posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0;

        float verticalSpace = Screen.height / 50;

        #region fondoFeedback(x,y)
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoFeedback);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoFeedback, altoFondoFeedback, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto / 2);

        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), fondo_feedback_Texture, ScaleMode.StretchToFill);
        #endregion

        #region tipos de reporte
        GUI.skin = toggleIdeaStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoBugButton);
        newAlto = calcularAltoTexturaPorcentual(anchoBugButton, altoBugButton, newAncho);

        posicionAnchoCoordenada = Screen.width / 2.7f;
        posicionAltoCoordenada = Screen.height / 3.55f;

        // Idea and Bug act as a pair of radio buttons. Switching either one on or off flips both
        // flags and sets tipoReporte to the type left on, so clicking the active button selects
        // the other type.
        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), ideaBool, string.Empty))
        {
            if (!ideaBool)
            {
                bugBool = false;
                ideaBool = true;
                tipoReporte = ideaText;
            }
        }
        else
        {
            if (ideaBool)
            {
                bugBool = true;
                ideaBool = false;
                tipoReporte = bugText;
            }
        }

        #region bugToggle
        GUI.skin = toggleBugStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoBugButton);
        newAlto = calcularAltoTexturaPorcentual(anchoBugButton, altoBugButton, newAncho);
       
        posicionAnchoCoordenada = Screen.width / 1.95f;
        posicionAltoCoordenada = Screen.height / 3.55f;

        if (GUI.Toggle(new Rect(
                   posicionAnchoCoordenada,
                   posicionAltoCoordenada,
                   newAncho, newAlto), bugBool, string.Empty))
        {
            if (!bugBool)
            {
                ideaBool = false;
                bugBool = true;
                tipoReporte = bugText;
            }
        }
        else
        {
            if (bugBool)
            {
                ideaBool = true;
                bugBool = false;
                tipoReporte = ideaText;
            }
        }
        #endregion
#endregion

        //posicionÇon textarea
        #region textarea
        GUI.skin = textAreaStyle;
        GUI.skin.textArea.fontSize = Pantalla.tamanoFuenteGui("textArea");
        newAncho = calcularAnchoTexturaPorcentual(545);
        newAlto = calcularAltoTexturaPorcentual(545, 250, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 1.92f);
        posicionAltoCoordenada = Screen.height / 2.66f; 

        // Naming the control lets borrarTextoPorDefecto recognise it through
        // GUI.GetNameOfFocusedControl.
        GUI.SetNextControlName("feedbackText");
        feedbackText = GUI.TextArea(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), feedbackText, maxLenghtFeedback);

        // Runs right after the field so that, in the pass where the field first gains focus, the
        // placeholder is replaced by an empty string.
        borrarTextoPorDefecto();
        #endregion
        #region textField mail
        GUI.skin = textFieldStyle;
        // Sets the textArea font rather than the textField one, because the e-mail box below is
        // also drawn with GUI.TextArea.
        GUI.skin.textArea.fontSize = Pantalla.tamanoFuenteGui("textField");
        newAncho = calcularAnchoTexturaPorcentual(545);
        newAlto = calcularAltoTexturaPorcentual(545, 40, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 1.92f);
        posicionAltoCoordenada = Screen.height / 1.6f;

        GUI.SetNextControlName("emailText");
        // A text area capped at 40 characters, so a longer address cannot be typed in full.
        emailText = GUI.TextArea(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), emailText, maxLengthMail);

        borrarTextoPorDefecto();
        #endregion

        #region togglAutorize
        GUI.skin = toggleAuthorizeStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoAuthorizedToglle);
        newAlto = calcularAltoTexturaPorcentual(anchoAuthorizedToglle, altoAuthorizedToglle, newAncho);
        posicionAnchoCoordenada = Screen.width / 2.845f;
        posicionAltoCoordenada = Screen.height / 1.44f;

        // The label is autorizeText, empty after inicializarGuiFeedback. The branches below just
        // store the toggle's new value in autorizoBool, which enviarFeedback reads to decide
        // whether hardware data is loaded.
        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), autorizoBool, autorizeText))
        {
            if (!autorizoBool)
            {
                autorizoBool = true;
            }
        }
        else
        {
            if (autorizoBool)
            {
                autorizoBool = false;
            }
        }

        #endregion

        #region button enviar feedback
        GUI.skin = submitStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoSubmitButton);
        newAlto = calcularAltoTexturaPorcentual(anchoSubmitButton, altoSubmitButton, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 1.27f;

        if (GUI.Button(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), string.Empty))
        {
            // The fields are sent as they stand, so a field never focused goes out with its
            // placeholder text.
            enviarFeedback();
        }

        #endregion
    }

    /// <summary>
    /// Same form as guiFeedback16_9 with divisors fitted to a 4:3 screen, such as height / 3 for
    /// the type toggles and height / 1.4 for the send button.
    /// </summary>
    private void guiFeedback4_3()
    {
        float newAncho = 0, newAlto = 0,
              posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0;

        float verticalSpace = Screen.height / 50;

        #region fondoFeedback(x,y)
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoFeedback);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoFeedback, altoFondoFeedback, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto / 2);

        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), fondo_feedback_Texture, ScaleMode.StretchToFill);
        #endregion

        #region tipos de reporte
        GUI.skin = toggleIdeaStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoBugButton);
        newAlto = calcularAltoTexturaPorcentual(anchoBugButton, altoBugButton, newAncho);

        posicionAnchoCoordenada = Screen.width / 2.7f;
        posicionAltoCoordenada = Screen.height / 3f;

        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), ideaBool, string.Empty))
        {
            if (!ideaBool)
            {
                bugBool = false;
                ideaBool = true;
                tipoReporte = ideaText;
            }
        }
        else
        {
            if (ideaBool)
            {
                bugBool = true;
                ideaBool = false;
                tipoReporte = bugText;
            }
        }

        #region bugToggle
        GUI.skin = toggleBugStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoBugButton);
        newAlto = calcularAltoTexturaPorcentual(anchoBugButton, altoBugButton, newAncho);
       
        posicionAnchoCoordenada = Screen.width / 1.95f;
        posicionAltoCoordenada = Screen.height / 3f;

        if (GUI.Toggle(new Rect(
                   posicionAnchoCoordenada,
                   posicionAltoCoordenada,
                   newAncho, newAlto), bugBool, string.Empty))
        {
            if (!bugBool)
            {
                ideaBool = false;
                bugBool = true;
                tipoReporte = bugText;
            }
        }
        else
        {
            if (bugBool)
            {
                ideaBool = true;
                bugBool = false;
                tipoReporte = ideaText;
            }
        }
        #endregion
        #endregion

        #region textarea
        GUI.skin = textAreaStyle;
        GUI.skin.textArea.fontSize = Pantalla.tamanoFuenteGui("textArea");
        newAncho = calcularAnchoTexturaPorcentual(545);
        newAlto = calcularAltoTexturaPorcentual(545, 250, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 1.92f);
        posicionAltoCoordenada = Screen.height / 2.45f; 

        GUI.SetNextControlName("feedbackText");
        feedbackText = GUI.TextArea(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), feedbackText, maxLenghtFeedback);

        borrarTextoPorDefecto();
        #endregion
#region textField mail
        GUI.skin = textFieldStyle;
        GUI.skin.textArea.fontSize = Pantalla.tamanoFuenteGui("textField");
        newAncho = calcularAnchoTexturaPorcentual(545);
        newAlto = calcularAltoTexturaPorcentual(545, 40, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 1.92f);
        posicionAltoCoordenada = Screen.height / 1.665f;

        GUI.SetNextControlName("emailText");
        emailText = GUI.TextArea(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), emailText, maxLengthMail);

        borrarTextoPorDefecto();
        #endregion

        #region togglAutorize
        GUI.skin = toggleAuthorizeStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoAuthorizedToglle);
        newAlto = calcularAltoTexturaPorcentual(anchoAuthorizedToglle, altoAuthorizedToglle, newAncho);
        posicionAnchoCoordenada = Screen.width / 2.845f;
        posicionAltoCoordenada = Screen.height / 1.55f;

        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), autorizoBool, autorizeText))
        {
            if (!autorizoBool)
            {
                autorizoBool = true;
            }
        }
        else
        {
            if (autorizoBool)
            {
                autorizoBool = false;
            }
        }
        #endregion

        #region button enviar feedback
        GUI.skin = submitStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoSubmitButton);
        newAlto = calcularAltoTexturaPorcentual(anchoSubmitButton, altoSubmitButton, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 1.4f;

        if (GUI.Button(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), string.Empty))
        {
            enviarFeedback();
        }

        #endregion
    }

    /// <summary>
    /// Same form again with divisors for 16:10; the message area shares the 16:9 position at height
    /// / 2.66.
    /// </summary>
    private void guiFeedback16_10()
    {
        float newAncho = 0, newAlto = 0,
              posicionAnchoCoordenada = 0, posicionAltoCoordenada = 0;

        float verticalSpace = Screen.height / 50;

        #region fondoFeedback(x,y)
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoFeedback);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoFeedback, altoFondoFeedback, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto / 2);

        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), fondo_feedback_Texture, ScaleMode.StretchToFill);
        #endregion

        #region tipos de reporte
        GUI.skin = toggleIdeaStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoBugButton);
        newAlto = calcularAltoTexturaPorcentual(anchoBugButton, altoBugButton, newAncho);

        posicionAnchoCoordenada = Screen.width / 2.7f;
        posicionAltoCoordenada = Screen.height / 3.41f;

        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), ideaBool, string.Empty))
        {
            if (!ideaBool)
            {
                bugBool = false;
                ideaBool = true;
                tipoReporte = ideaText;
            }
        }
        else
        {
            if (ideaBool)
            {
                bugBool = true;
                ideaBool = false;
                tipoReporte = bugText;
            }
        }

        #region bugToggle
        GUI.skin = toggleBugStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoBugButton);
        newAlto = calcularAltoTexturaPorcentual(anchoBugButton, altoBugButton, newAncho);
       
        posicionAnchoCoordenada = Screen.width / 1.95f;
        posicionAltoCoordenada = Screen.height / 3.41f;

        if (GUI.Toggle(new Rect(
                   posicionAnchoCoordenada,
                   posicionAltoCoordenada,
                   newAncho, newAlto), bugBool, string.Empty))
        {
            if (!bugBool)
            {
                ideaBool = false;
                bugBool = true;
                tipoReporte = bugText;
            }
        }
        else
        {
            if (bugBool)
            {
                ideaBool = true;
                bugBool = false;
                tipoReporte = ideaText;
            }
        }
        #endregion
        #endregion

        #region textarea
        GUI.skin = textAreaStyle;
        GUI.skin.textArea.fontSize = Pantalla.tamanoFuenteGui("textArea");
        newAncho = calcularAnchoTexturaPorcentual(545);
        newAlto = calcularAltoTexturaPorcentual(545, 250, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 1.92f);
        posicionAltoCoordenada = Screen.height / 2.66f;

        GUI.SetNextControlName("feedbackText");
        feedbackText = GUI.TextArea(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), feedbackText, maxLenghtFeedback);

        borrarTextoPorDefecto();
        #endregion
        #region textField mail
        GUI.skin = textFieldStyle;
        GUI.skin.textArea.fontSize = Pantalla.tamanoFuenteGui("textField");
        newAncho = calcularAnchoTexturaPorcentual(545);
        newAlto = calcularAltoTexturaPorcentual(545, 40, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 1.92f);
        posicionAltoCoordenada = Screen.height / 1.65f;

        GUI.SetNextControlName("emailText");
        emailText = GUI.TextArea(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), emailText, maxLengthMail);

        borrarTextoPorDefecto();
        #endregion

        #region togglAutorize
        GUI.skin = toggleAuthorizeStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoAuthorizedToglle);
        newAlto = calcularAltoTexturaPorcentual(anchoAuthorizedToglle, altoAuthorizedToglle, newAncho);
        posicionAnchoCoordenada = Screen.width / 2.845f;
        posicionAltoCoordenada = Screen.height / 1.475f;

        if (GUI.Toggle(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), autorizoBool, autorizeText))
        {
            if (!autorizoBool)
            {
                autorizoBool = true;
            }
        }
        else
        {
            if (autorizoBool)
            {
                autorizoBool = false;
            }
        }

        #endregion

        #region button enviar feedback
        GUI.skin = submitStyle;
        newAncho = calcularAnchoTexturaPorcentual(anchoSubmitButton);
        newAlto = calcularAltoTexturaPorcentual(anchoSubmitButton, altoSubmitButton, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 1.32f;

        if (GUI.Button(new Rect(
               posicionAnchoCoordenada,
               posicionAltoCoordenada,
               newAncho, newAlto), string.Empty))
        {
            enviarFeedback();
        }

        #endregion
    }

    /// <summary>
    /// Gathers the data to send, starts the upload coroutine, then closes the form and resumes.
    /// StartCoroutine runs llamarPost up to its first yield, so the form is filled from
    /// tipoReporte, feedbackText and emailText before inicializarGuiFeedback resets them; the reset
    /// must stay after the StartCoroutine call.
    /// </summary>
    private void enviarFeedback()
    {
        #region Verificacion envio de hardware
        // Starts the playerPrefsXml singleton before either file is read.
        playerPrefsXml.Instancia.StartInstance();
        // Without the permission tick, a freshly constructed userSettings goes to llamarPost in
        // place of the data from userSettings.xml.
        userSettings datosHardware = new userSettings();

        if (autorizoBool)
            datosHardware = playerPrefsXml.Instancia.cargarDatosHardwareUsuario("userSettings.xml");
        #endregion

        #region saveGames basicos
        saveGames datosSaveGames = new saveGames();
        // Save data is read from saveGames.xml whether or not permission was given, and its
        // missing values are filled in before the upload.
        datosSaveGames = playerPrefsXml.Instancia.cargarDatosSaveGames("saveGames.xml");
        datosSaveGames = valoresPorDefecto(datosSaveGames);
        #endregion

        StartCoroutine(llamarPost(datosHardware, datosSaveGames));
        inicializarGuiFeedback();
        feedbackActivo = false;
        UnPauseGame();
    }

    /// <summary>
    /// Replaces null completion flags with "false" and null scene times with "0" for slot1's
    /// sabiduria_2, valor_4, espiritu_2 and hoguera entries, so each form field gets text and the
    /// time sum can be parsed; slot1 and its nested objects must already exist.
    /// </summary>
    private saveGames valoresPorDefecto(saveGames datos)
    {
        if(datos.slot1.espiritu.espiritu_2.terminada == null)
            datos.slot1.espiritu.espiritu_2.terminada = "false";
        if(datos.slot1.sabiduria.sabiduria_2.terminada == null)
            datos.slot1.sabiduria.sabiduria_2.terminada = "false";
        if(datos.slot1.valor.valor_4.terminada == null)
            datos.slot1.valor.valor_4.terminada = "false";

        if(datos.slot1.sabiduria.sabiduria_2.tiempoEnEscena == null)
            datos.slot1.sabiduria.sabiduria_2.tiempoEnEscena = "0";
        if(datos.slot1.valor.valor_4.tiempoEnEscena == null)
            datos.slot1.valor.valor_4.tiempoEnEscena = "0";
        if(datos.slot1.espiritu.espiritu_2.tiempoEnEscena == null)
            datos.slot1.espiritu.espiritu_2.tiempoEnEscena = "0";
        if(datos.slot1.hoguera.tiempoEnEscena == null)
            datos.slot1.hoguera.tiempoEnEscena = "0";
        return datos;
    }

    /// <summary>
    /// Builds a POST form from the form fields, the save data and the hardware data, sends it with
    /// WWW, then logs the response or error. It runs as a coroutine on this component, so it stops
    /// if the component or its GameObject is destroyed.
    /// </summary>
    public IEnumerator llamarPost(userSettings datosHardware, saveGames datosSaveGames)
    {
        float tiempoTotal = 0f;
        try
        {
            // Sum of the four scene times. float.Parse follows the current culture's number
            // format, and if any value fails to parse the whole total becomes 0. For example,
            // "12.5", "3", "0" and "4.5" give 20.
            tiempoTotal = float.Parse(datosSaveGames.slot1.sabiduria.sabiduria_2.tiempoEnEscena) +
                float.Parse(datosSaveGames.slot1.valor.valor_4.tiempoEnEscena) +
                float.Parse(datosSaveGames.slot1.espiritu.espiritu_2.tiempoEnEscena) +
                float.Parse(datosSaveGames.slot1.hoguera.tiempoEnEscena);
        }
        catch
        {
            tiempoTotal = 0;
        }

        string urlFinal = "http://feedback.example/php/feedback/artfs_feedback.php";

        // WWWForm encodes each AddField as a form field, and handing it to WWW makes the request a
        // POST.
        WWWForm form = new WWWForm();
        //Codigo de acceso
        form.AddField("pass", "FEEDBACK_PASS_PLACEHOLDER");
        //Bug o Idea
        form.AddField("tipoFeedBack", tipoReporte);
        //Texto del feedback
        form.AddField("textoFeedBack", feedbackText);
        //El email
        form.AddField("email", emailText);
        //El nombre del Nivel
        form.AddField("nombreNivel", Application.loadedLevelName);
        //El tiempo total de juego
        form.AddField("tiempoTotalJuego", string.Empty + tiempoTotal);
        //Tiempo en espiritu, sabiduria, valor y hoguera
        form.AddField("tiempoEnEspiritu", datosSaveGames.slot1.espiritu.espiritu_2.tiempoEnEscena);
        // Per-scene times go as the stored strings, while the total above goes as the float's text
        // form.
        form.AddField("tiempoEnSabiduria", datosSaveGames.slot1.sabiduria.sabiduria_2.tiempoEnEscena);
        form.AddField("tiempoEnValor", datosSaveGames.slot1.valor.valor_4.tiempoEnEscena);
        form.AddField("tiempoEnHoguera", datosSaveGames.slot1.hoguera.tiempoEnEscena);

        //espirituTerminado
        //sabiduriaTerminado
        //valorTerminado
        form.AddField("espirituTerminado", datosSaveGames.slot1.espiritu.espiritu_2.terminada);
        // Completion flags for the three scenes, set to "false" by valoresPorDefecto when missing.
        form.AddField("sabiduriaTerminado", datosSaveGames.slot1.sabiduria.sabiduria_2.terminada);
        form.AddField("valorTerminado", datosSaveGames.slot1.valor.valor_4.terminada);
                     //deviceModel
        form.AddField("deviceModel", datosHardware.hardWareInfo.deviceModel);
        //deviceName
        form.AddField("deviceName", datosHardware.hardWareInfo.deviceName);
        //deviceType
        form.AddField("deviceType", datosHardware.hardWareInfo.deviceType);
        //deviceUniqueIdentifier
        form.AddField("deviceUniqueIdentifier", datosHardware.hardWareInfo.deviceUniqueIdentifier);
        //graphicsDeviceID
        form.AddField("graphicsDeviceID", datosHardware.hardWareInfo.graphicsDeviceID);
        //graphicsDeviceName
        form.AddField("graphicsDeviceName", datosHardware.hardWareInfo.graphicsDeviceName);
        //graphicsDeviceVendor
        form.AddField("graphicsDeviceVendor", datosHardware.hardWareInfo.graphicsDeviceVendor);
        //graphicsDeviceVendorID
        form.AddField("graphicsDeviceVendorID", datosHardware.hardWareInfo.graphicsDeviceVendorID);
        //graphicsDeviceVersion
        form.AddField("graphicsDeviceVersion", datosHardware.hardWareInfo.graphicsDeviceVersion);
        //graphicsMemorySize
        form.AddField("graphicsMemorySize", datosHardware.hardWareInfo.graphicsMemorySize);
        //graphicsPixelFillrate
        form.AddField("graphicsPixelFillrate", datosHardware.hardWareInfo.graphicsPixelFillrate);
        //graphicsShaderLevel
        form.AddField("graphicsShaderLevel", datosHardware.hardWareInfo.graphicsShaderLevel);
        //npotSupport
        form.AddField("npotSupport", datosHardware.hardWareInfo.npotSupport);
        //operatingSystem
        form.AddField("operatingSystem", datosHardware.hardWareInfo.operatingSystem);
        //processorCount                   
        form.AddField("processorCount", datosHardware.hardWareInfo.processorCount);
        //processorType
        form.AddField("processorType", datosHardware.hardWareInfo.processorType);
        //supportedRenderTargetCount 
        form.AddField("supportedRenderTargetCount", datosHardware.hardWareInfo.supportedRenderTargetCount);
        //supports3DTextures
        form.AddField("supports3DTextures", datosHardware.hardWareInfo.supports3DTextures);
        //supportsAccelerometer
        form.AddField("supportsAccelerometer", datosHardware.hardWareInfo.supportsAccelerometer);
        //supportsComputeShaders
        form.AddField("supportsComputeShaders", datosHardware.hardWareInfo.supportsComputeShaders);
        //supportsGyroscope
        form.AddField("supportsGyroscope", datosHardware.hardWareInfo.supportsGyroscope);
        //supportsImageEffects
        form.AddField("supportsImageEffects", datosHardware.hardWareInfo.supportsImageEffects);
        //supportsInstancing
        form.AddField("supportsInstancing", datosHardware.hardWareInfo.supportsInstancing);
        //supportsLocationService
        form.AddField("supportsLocationService", datosHardware.hardWareInfo.supportsLocationService);
        //supportsRenderTextures
        form.AddField("supportsRenderTextures", datosHardware.hardWareInfo.supportsRenderTextures);
        //supportsRenderToCubemap
        form.AddField("supportsRenderToCubemap", datosHardware.hardWareInfo.supportsRenderToCubemap);
        //supportsShadows
        form.AddField("supportsShadows", datosHardware.hardWareInfo.supportsShadows);
        //supportsStencil
        form.AddField("supportsStencil", datosHardware.hardWareInfo.supportsStencil);
        //supportsVibration
        form.AddField("supportsVibration", datosHardware.hardWareInfo.supportsVibration);
        //systemMemorySize
        form.AddField("systemMemorySize", datosHardware.hardWareInfo.systemMemorySize);

        //Request
        WWW www = new WWW(urlFinal, form);
        // A WWW object can be yielded: the coroutine resumes once the request has finished or
        // failed, independent of Time.timeScale.
        yield return www;
        print("Esperando respuesta del servicio...\n");
        // A null error means success. Either way the outcome is only logged and parsed into a
        // local JSONObject; nothing is shown to the player.
        if (www.error == null)
        {
            Debug.Log("Respuesta = " + www.text);
            JSONObject co = new JSONObject(www.text);
        }
        else
        {
            Debug.Log("Error: " + www.error);
            JSONObject co = new JSONObject(www.error);
        }
    }

    #endregion

    #region Modulo de pausa
    /// <summary>
    /// Draws the main pause page: the background plus Resume, Options, Credits and a final Back or
    /// Quit button, stacked at equal steps. At 1920x1080 the background is 740x837 with its top at
    /// 121.5, the first button starts 235.8 lower at 357.3, and each next button is 113 + 21 = 134
    /// pixels further down.
    /// </summary>
    private void MainPauseMenu()
    {
        float newAncho = 0,
              newAlto = 0,
              posicionAnchoCoordenada = 0,
              posicionAltoCoordenada = 0;

        float verticalSpace = Screen.height / 50;

        #region fondo: seccion: generica
        newAncho = calcularAnchoTexturaPorcentual(anchoFondoPausa);
        newAlto = calcularAltoTexturaPorcentual(anchoFondoPausa, altoFondoPausa, newAncho);
        float targetAlto = newAlto * 1;
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);
        posicionAltoCoordenada = Screen.height / 2 - (newAlto / 2);

        GUI.DrawTexture(new Rect(
                                posicionAnchoCoordenada,
                                posicionAltoCoordenada,
                                newAncho, newAlto), fondo_Pausa_Texture, ScaleMode.StretchToFill);

        #endregion
        #region botones
        #region Boton resume
        newAncho = calcularAnchoTexturaPorcentual(anchoBoton);
        newAlto = calcularAltoTexturaPorcentual(anchoBoton, altoBoton, newAncho);
        posicionAnchoCoordenada = Screen.width / 2 - (newAncho / 2);

        posicionAltoCoordenada = posicionAltoCoordenada + (targetAlto / 3.55f);

        GUI.skin = botonStyle;
        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("generic");
        if (GUI.Button(new Rect(
                posicionAnchoCoordenada,
                posicionAltoCoordenada,
                newAncho, newAlto), "Resume"))
        {
            UnPauseGame();
        }
        #endregion
        #region Boton Options
        posicionAltoCoordenada = posicionAltoCoordenada + newAlto + verticalSpace;

        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("generic");
        if (GUI.Button(new Rect(
                posicionAnchoCoordenada,
                posicionAltoCoordenada,
                newAncho, newAlto), "Options"))
        {
            currentPage = Page.Options;
        }
        #endregion
        #region Boton Credits
        posicionAltoCoordenada = posicionAltoCoordenada + newAlto + verticalSpace;

        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("generic");
        if (GUI.Button(new Rect(
                posicionAnchoCoordenada,
                posicionAltoCoordenada,
                newAncho, newAlto), "Credits"))
        {
            currentPage = Page.Credits;
        }
        #endregion
        #region Boton back/quit

        posicionAltoCoordenada = posicionAltoCoordenada + newAlto + verticalSpace;

        GUI.skin.button.fontSize = Pantalla.tamanoFuenteGui("generic");
        // In scene 0 the last button quits the application; from scene 1 Back loads scene 0, and
        // from any later scene it loads scene 1.
        if (Application.loadedLevel > 0)
        {
            if (GUI.Button(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Back"))
            {
                if (Application.loadedLevel > 1)
                {
                    // cargando is set first so OnGUI switches to the splash at once, and
                    // UnPauseGame runs before the load so time and audio are running normally
                    // while loading.
                    cargando = true;
                    UnPauseGame();
                    // Start(1) here is the coroutine overload defined below, not Unity's
                    // parameterless Start message.
                    StartCoroutine(Start(1));
                }
                else
                {
                    cargando = true;
                    UnPauseGame();
                    StartCoroutine(Start(0));
                }
            }
        }
        else
        {
            if (GUI.Button(new Rect(
                    posicionAnchoCoordenada,
                    posicionAltoCoordenada,
                    newAncho, newAlto), "Quit"))
            {
                // Application.Quit has no effect when running in the editor.
                Application.Quit();
            }
        }
        #endregion
        #endregion

    }

    /// <summary>
    /// Stops time and audio, greys the view, blocks character input and opens the Main page.
    /// </summary>
    void PauseGame()
    {
        pausado = true;

        // Stop time
        savedTimeScale = Time.timeScale;
        // A time scale of exactly 0 is what IsGamePaused tests, so this line is what makes OnGUI
        // draw the menu.
        Time.timeScale = 0;

        // Stop sounds
        AudioListener.pause = true;

        // Unity objects convert to false when missing or destroyed, so a camera without the filter
        // is skipped.
        if (pauseFilter)
            pauseFilter.enabled = true;

        // A click on the menu or the form must not send kirm walking
        desactivarControlKirm();

        // Update our state
        currentPage = Page.Main;
    }

    /// <summary>
    /// Reverses PauseGame step by step and closes any menu page; the start object is reactivated
    /// only in the first 0.1 seconds and only when one is assigned.
    /// </summary>
    void UnPauseGame()
    {
        pausado = false;

        // restore normal time
        Time.timeScale = savedTimeScale;

        // restore all sound
        AudioListener.pause = false;

        if (pauseFilter)
            pauseFilter.enabled = false;

        activarControlKirm();

        currentPage = Page.None;

        //Si sale del modo pausa que vuelva a activar la pantalla de inicio
        if (IsBeginning() && this.start != null)
        {
            start.active = true;
        }

    }

    /// <summary>
    /// Pause is detected purely by an exact timeScale of 0, so anything that sets Time.timeScale to
    /// 0 also counts as paused here.
    /// </summary>
    bool IsGamePaused()
    {
        return Time.timeScale == 0.0f;
    }
    /// <summary>
    /// Called by Unity when the application is paused or resumed; in either case, audio is kept
    /// paused while game time is stopped.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (IsGamePaused())
        {
            AudioListener.pause = true;
        }
    }
     
    /// <summary>
    /// Coroutine that loads scene nivel asynchronously, waiting one frame at a time until isDone,
    /// then clears cargando so the splash disappears. If the scene change destroys this object, the
    /// coroutine ends before reaching that line.
    /// </summary>
    public IEnumerator Start(int nivel)
    {

        async = Application.LoadLevelAsync(nivel);
        while ( !async.isDone)
        {
            // A yielded value that is not a special yield instruction just waits one frame.
            yield return true;
        }
        cargando = false;
    }
#endregion

    #region Extras FEEDBACK

    /// <summary>
    /// Returns true when System.Net.Mail.MailAddress parses the text and its Address equals the
    /// input, so text with a display name before an address in angle brackets returns false. Null,
    /// empty or malformed text makes MailAddress throw, which returns false.
    /// </summary>
    private bool esValidoElMail(string email)
    {
        try
        {
            var addr = new System.Net.Mail.MailAddress(email);
            return addr.Address == email;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Clears a placeholder the first time its field has keyboard focus. Each field's flag limits
    /// this to once per form opening: a player who clicks the message box sees it empty, types,
    /// clicks away and back, and keeps the typed text.
    /// </summary>
    private void borrarTextoPorDefecto()
    {
        if (!primerClickTextArea && GUI.GetNameOfFocusedControl() == "feedbackText")
        {
            primerClickTextArea = true;
            feedbackText = string.Empty;
        }

        if (!primerClickEmail && GUI.GetNameOfFocusedControl() == "emailText")
        {
            primerClickEmail = true;
            emailText = string.Empty;
        }
    }

    /// <summary>
    /// Raises desactivarRaton and desactivarRatonSecundario on Control_personaje, and pararAgente
    /// too unless modo_cinematica is on, in which case pararAgente is left unchanged.
    /// </summary>
    private void desactivarControlKirm()
    {
        Control_personaje.desactivarRaton = true;
        Control_personaje.desactivarRatonSecundario = true;
        if(!Control_personaje.modo_cinematica)
            Control_personaje.pararAgente = true;
    }

    /// <summary>
    /// Inverse of desactivarControlKirm: clears the same flags, again leaving pararAgente untouched
    /// while modo_cinematica is on.
    /// </summary>
    private void activarControlKirm()
    {
        Control_personaje.desactivarRaton = false;
        Control_personaje.desactivarRatonSecundario = false;
        if(!Control_personaje.modo_cinematica)
            Control_personaje.pararAgente = false;
    }

    #endregion
}
