/*
 * Runs a voiced tutorial as a per-frame state machine keyed by tutorialPart. Each stage shows its
 * subtitle and starts its voice clip once, guarded by messagePlayed, then waits for the clip to
 * end. The player stage counts moves from PlayerMovement and the camera stage counts rotation from
 * CameraMovement, lighting progress dots as the player goes. Finishing the camera stage loads
 * Level1 after two seconds, while every other stage resumes music through AudioScript and destroys
 * this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {

	public enum TutorialPart { none, player, camera, statics, mimics, frosts, dark, collapse };
	public static Tutorial tutorial;
	public TutorialPart tutorialPart;
	private PlayerMovement playerMovement;

	private CameraMovement cameraMovement;

	private float rotatedByTime;

	private bool messagePlayed;

	public AudioSource playerMessage;
	public AudioSource cameraMessage;
	public AudioSource staticsMessage;
	public AudioSource mimicsMessage;
	public AudioSource frostsMessage;
	public AudioSource darkMessage;
	public AudioSource collapseMessage;

	public Text subtitleText;
	public Canvas subtitleCanvas;
	public Image[] progressDots;
	public Image holderImage;
	public Color activeColor;
	public Color inactiveColor;

	private const int MOVES_NEEDED_TO_PROCEED = 5;
	public const float ROTATION_NEEDED_TO_PROCEED = 200.0f;

	private int lastNumMoves;
	private float lastRotation;

	// Subtitles
	private const string playerMessageSubtitles = "The teal colored crystal is called the Kinetic. Swipe on the right side of the screen to move it.";
	private const string cameraMessageSubtitles = "Change the view angle of the board by swiping up or down on the left side of the screen.";
	private const string staticsMessageSubtitles = "Red crystals are called Statics. Use the Kinetic to push this one onto the target. To pass a level, all crystals other than the Kinetic must be on a target.";
	private const string mimicsMessageSubtitles = "Yellow crystals are Mimics. They will mirror the Kinetic's movement and behavior. This means they can push other crystals just as the Kinetic can.";
	private const string frostsMessageSubtitles = "Light blue crystals are frosts. Frosts will not stop moving until they collide, so plan your next move carefully!";
	private const string darkMessageSubtitles = "Hope you've got a good memory. The lights are going off for this next one.";
	private const string collapseMessageSubtitles = "Plan your route, the floor will collapse behind you.";

	/// <summary>
	/// The newest instance takes over the static slot, and any earlier instance's whole GameObject
	/// is destroyed first.
	/// </summary>
	void Awake(){
		if (Tutorial.tutorial != null) {
			Destroy (Tutorial.tutorial.gameObject);
		}
		Tutorial.tutorial = this;
	}

	// Use this for initialization
	void Start () {
		// Only the player stage turns this holder back on, so a tutorial starting at a later stage
		// never shows it.
		holderImage.gameObject.SetActive (false);

		messagePlayed = false;

		playerMovement = GameObject.FindObjectOfType<PlayerMovement> ();
		cameraMovement = GameObject.FindObjectOfType<CameraMovement> ();

		lastNumMoves = 0;
	}
	
	// Update is called once per frame
	void Update () {

		switch (tutorialPart) {
		case TutorialPart.player:
			if(!messagePlayed){
				holderImage.gameObject.SetActive (true);
				subtitleText.text = playerMessageSubtitles;
				playerMessage.Play ();
				messagePlayed = true;
			}

			// Dots are recomputed only on frames where the move count went up; dot i lights once
			// numMoves exceeds i, so three moves light dots 0 to 2. progressDots needs at least
			// five entries.
			if(lastNumMoves < playerMovement.numMoves){
				for(int i = 0; i < MOVES_NEEDED_TO_PROCEED; i++){
					if(playerMovement.numMoves > i){
						progressDots[i].color = activeColor;
					}
				}
			}

			// Reaching five moves is not enough on its own: the stage also waits until the voice
			// clip has finished.
			if ((playerMovement.numMoves >= MOVES_NEEDED_TO_PROCEED) && messagePlayed && !playerMessage.isPlaying) {
				tutorialPart = TutorialPart.camera;
				messagePlayed = false;
				// Zeroing the total means the camera stage counts only rotation made after it
				// begins.
				cameraMovement.totalRotationAmount = 0.0f;

				// Reset progress dots
				for(int i = 0; i < MOVES_NEEDED_TO_PROCEED; i++){
					progressDots[i].color = inactiveColor;
				}
			}

			lastNumMoves = playerMovement.numMoves;

			break;
		case TutorialPart.camera:
			if(!messagePlayed){
				subtitleText.text = cameraMessageSubtitles;
				cameraMessage.Play ();
				messagePlayed = true;
			}

			if(lastRotation < cameraMovement.totalRotationAmount){
				for(int i = 0; i < MOVES_NEEDED_TO_PROCEED; i++){
					// Each dot marks a fifth of 200, which is 40: dot 0 lights above 40 and dot 4
					// above 200.
					if(cameraMovement.totalRotationAmount > (i + 1)*ROTATION_NEEDED_TO_PROCEED/MOVES_NEEDED_TO_PROCEED){
						progressDots[i].color = activeColor;
					}
				}
			}

			// The test is strictly greater than 200, and it also waits for the camera clip to end.
			if (cameraMovement.totalRotationAmount > ROTATION_NEEDED_TO_PROCEED && messagePlayed && !cameraMessage.isPlaying) {
				for(int i = 0; i < MOVES_NEEDED_TO_PROCEED; i++){
					progressDots[i].color = inactiveColor;
				}

				subtitleCanvas.enabled = false;
				// With tutorialPart at none, no case matches, so Update does nothing while the
				// delayed load is pending.
				tutorialPart = TutorialPart.none;
				messagePlayed = false;
				// Invoke finds the method by this string, so renaming StartLevel1 breaks the call
				// without a compile error.
				Invoke ("StartLevel1", 2.0f);
			}

			break;
		case TutorialPart.statics:
			if(!messagePlayed){
				subtitleText.text = staticsMessageSubtitles;
				staticsMessage.Play ();
				messagePlayed = true;
			}

			// Once the clip ends, subtitles are hidden, music resumes and the object is destroyed,
			// which stops this Update for good.
			if (messagePlayed && !staticsMessage.isPlaying) {
				subtitleCanvas.enabled = false;
				AudioScript.audioScript.PlayMusic ();
				Destroy (this.gameObject);
			}
			break;

		case TutorialPart.mimics:
			if(!messagePlayed){
				subtitleText.text = mimicsMessageSubtitles;
				mimicsMessage.Play ();
				messagePlayed = true;
			}

			// This has the same ending as the statics stage, with only the message differing.
			if (messagePlayed && !mimicsMessage.isPlaying) {
				subtitleCanvas.enabled = false;
				AudioScript.audioScript.PlayMusic ();
				Destroy (this.gameObject);
			}
			break;
		case TutorialPart.frosts:
			if(!messagePlayed){
				subtitleText.text = frostsMessageSubtitles;
				frostsMessage.Play ();
				messagePlayed = true;
			}

			if (messagePlayed && !frostsMessage.isPlaying) {
				subtitleCanvas.enabled = false;
				AudioScript.audioScript.PlayMusic ();
				Destroy (this.gameObject);
			}
			break;
		case TutorialPart.dark:
			if(!messagePlayed){
				subtitleText.text = darkMessageSubtitles;
				darkMessage.Play ();
				messagePlayed = true;
			}

			if (messagePlayed && !darkMessage.isPlaying) {
				subtitleCanvas.enabled = false;
				AudioScript.audioScript.PlayMusic ();
				Destroy (this.gameObject);
			}
			break;
		case TutorialPart.collapse:
			if(!messagePlayed){
				subtitleText.text = collapseMessageSubtitles;
				collapseMessage.Play ();
				messagePlayed = true;
			}

			if (messagePlayed && !collapseMessage.isPlaying) {
				subtitleCanvas.enabled = false;
				AudioScript.audioScript.PlayMusic ();
				Destroy (this.gameObject);
			}
			break;
		}
	}

	void StartLevel1(){
		// The scene named Level1 must be in the build settings for LoadLevel to find it.
		Application.LoadLevel ("Level1");
	}
}
