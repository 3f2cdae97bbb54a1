/*
 * Drives the player every frame. It raycasts from the screen centre for Interact-tagged items,
 * which E then messages, and shows objectives while TAB is held. It also drains and toggles the
 * flashlight, handles sprint stamina with a field-of-view change, and times death and the restart.
 * AddLight counts WinGameBehaviour objects reached and loads YouWin when all are found. Losing
 * lives through AddHorror, or heart.timeToHit falling to 0.3, calls killPlayer, and YouLose loads
 * timeToRestar seconds later.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Each AddHorror takes one life, and death comes below 1, so the default of 4 survives three
	/// horrors.
	/// </summary>
	public int life=4;
	
	public AudioClip walk,run,lastWords,voiceDeadWin;
	public AudioClip audioFear;
	public AudioSource music;
	
	/// <summary>
	/// Rolled once in Start between minTimeToHorror and maxTimeToHorror.
	/// </summary>
	private float timeToHorror;
	private float currentTimeToHorror;
	public float minTimeToHorror = 200f;
	public float maxTimeToHorror = 300f;
	
	//--Multiplayer
	public string idPlayer;
	
	//-----Light to WIn
	private int totalLights = 3;
	public int ligthFounded;
	
	public bool haveKey;
	
	//-------Sound
	public AudioSource otherSounds;
	public CharacterMotor motor;
	private float startVelocity;
	public float runVelocity;
	public float runView = 30;
	private float startView;
	/// <summary>
	/// Seconds spent sprinting. Past timeSprint the player can no longer run until this drains to
	/// 0.
	/// </summary>
	private float curretSprint;
	public float timeSprint = 5;
	private float currentTimeToSprint;
	public float decreaseSprint = 0.5f;
	public Rigidbody lanterna;
	public Animation animationCam;
	public Animation horrorAnim;
	/// <summary>
	/// Seconds since the last sprinting frame. Once it exceeds timeSprint, stamina resets in full.
	/// </summary>
	private float currentTimeToRecoverSprint;
	//-------MESAGE
	public float timeToDisplayMessage = 3f;
	private float currentTimeToDisplayMessage;
	private bool showMessage;
	//-----Death
	public Renderer blood;
	public float timeToRestar = 4;
	private float currentTimeToRestart;
	private bool playSoundDie;
	public float audioMusicIncrease = 0.02f;
	
	
	
	public bool canScary;
	
	
	Ray rayItens;
	RaycastHit hitItens;
	private bool findInten;
	
	public GameObject selectedItem;
	//----Flashlight
	private int totalImagesToShow = 1;
	
	public Light lightFlash;
	
	public GameObject handLanterna;

	
	public HudFLashLightBehaviour hudFlashLight;
	/// <summary>
	/// Drains at half a unit per second while lit, so the default 10 gives 20 seconds of light.
	/// </summary>
	public float chargeFlashLight = 10f;
	//----Skin
	public GUISkin skinHUD;
	
	public Renderer Key;
	
	public ObjectivesBehaviour objectives;
	
	public Texture handTexture;
	
	public HeartHudBehaviour heart;
	
	private EventsBehaviour events;
	private bool isDead;
	// Use this for initialization
	void Start () {
		// The walk speed and field of view are captured so that sprinting can restore them.
		startVelocity = motor.movement.maxForwardSpeed;
		startView = Camera.mainCamera.fieldOfView;
		
		timeToHorror = Random.Range(minTimeToHorror,maxTimeToHorror);
        Screen.showCursor = false;
        Screen.lockCursor = true;
		// Counted at Start, before any light is reached and destroyed; this count replaces the
		// default of 3.
		totalLights = FindObjectsOfType(typeof(WinGameBehaviour)).Length;
		handLanterna.SetActiveRecursively(false);
		hudFlashLight.gameObject.SetActiveRecursively(false);
		lightFlash.enabled = false;
		Key.enabled = false;
		events = FindObjectOfType(typeof(EventsBehaviour)) as EventsBehaviour;
	}
	
	void Awake () {
		// Awake runs before Start, so motor is ready when Start reads its speed.
		motor = GetComponent<CharacterMotor>();
	}
	
	public void AddLight(){
		ligthFounded ++;
		// Checks for exact equality against the count taken at Start.
		if(ligthFounded == totalLights){
			Application.LoadLevel("YouWin");
		}
		showMessage=true;
		music.volume += audioMusicIncrease;
	}
	
	public void AddHorror(){
		// Each horror shortens the heartbeat interval by 0.5. Three horrors take the default 2
		// down to 0.5, and one more 0.2 scare then reaches the 0.3 death threshold.
		heart.timeToHit -=0.5f;
		horrorAnim.Play();
		// Each horror costs a life, and the player dies once none is left.
		life --;
		totalImagesToShow --;
		if(life < 1){
			killPlayer();
		}
		PlaySoundFear();
	}
	
	// Update is called once per frame
	void Update () {
		// The ray goes through the screen centre and reaches 3 units.
		rayItens = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0));	
		
		if(Physics.Raycast(rayItens, out hitItens, 3f)){			
			if(hitItens.collider.gameObject.CompareTag("Interact")){
				findInten = true;
				selectedItem = hitItens.collider.gameObject;
			}else{
				selectedItem = null;
			}
		}else{
			selectedItem = null;
		}
		
		// GetKey repeats while E is held, so the item receives Interact on every frame until it
		// leaves the ray.
		if(Input.GetKey(KeyCode.E) && selectedItem != null){
			selectedItem.SendMessage("Interact",SendMessageOptions.DontRequireReceiver);
		}
		
		if(Input.GetKey(KeyCode.Tab)){
			objectives.ShowObjectives();
		}else{
			objectives.HideObjectives();
		}
		
		//Key
		if(haveKey){
			Key.enabled = true;
		}else{
			Key.enabled = false;
		}
		
		
		//lightflash
		if(chargeFlashLight > 0 && lightFlash.enabled)
		{
			// The HUD bar is updated with the drained charge in the same frame.
			chargeFlashLight -= Time.deltaTime/2;
			hudFlashLight.SetValueBar(chargeFlashLight);
		}
		
		//horror
		currentTimeToHorror += Time.deltaTime;
		if(currentTimeToHorror > timeToHorror){
			// Once the random delay has passed, canScary turns true, and nothing here sets it back
			// to false.
			canScary = true;
		}
		
		
		//Player Control
		
		Vector3 moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if( moveDirection != Vector3.zero && !isDead)
		{
			// Normalizes the input and then scales it by its squared magnitude, capped at 1. A
			// stick at 0.5 gives a length of 0.25, and the keyboard diagonal (1,1) gives unit
			// length, so moving diagonally is not faster.
			float magnitude = moveDirection.magnitude;
			moveDirection /= magnitude;
			magnitude = Mathf.Min(1, magnitude);
			var curve = magnitude * magnitude;
						
			moveDirection *= curve;
			GetComponent<AudioSource>().mute = false;
			
			// After timeSprint seconds of sprinting, running stays off until stamina recovers.
			if(curretSprint > timeSprint)
				canRun = false;
				
			if(Input.GetKey(KeyCode.LeftShift) && canRun){
				motor.movement.maxForwardSpeed = runVelocity;	
				curretSprint += Time.deltaTime;
				if(GetComponent<AudioSource>().clip == walk){
					GetComponent<AudioSource>().clip = run;
					GetComponent<AudioSource>().Play();
				}
				// The field of view narrows one degree per frame down to runView while sprinting
				// and widens back to startView otherwise.
				if(Camera.mainCamera.fieldOfView > runView)
					Camera.mainCamera.fieldOfView -=1;
				currentTimeToRecoverSprint = 0;
			}else{
				motor.movement.maxForwardSpeed = startVelocity;
				if(GetComponent<AudioSource>().clip == run){
					GetComponent<AudioSource>().clip = walk;
					GetComponent<AudioSource>().Play();
				}
				if(Camera.mainCamera.fieldOfView < startView)
					Camera.mainCamera.fieldOfView +=1;
			}
			
			if(!animationCam.isPlaying)
				animationCam.Play();
		}
		else
		{
			GetComponent<AudioSource>().mute = true;
			animationCam.Stop();
		}
		
		// This counter is reset by every sprinting frame, so it only passes timeSprint after a
		// full timeSprint of not sprinting.
		currentTimeToRecoverSprint += Time.deltaTime;
		
		// When exhausted, sprint time drains at double speed: 5 seconds of sprint take 2.5 seconds
		// to reach 0 and re-enable running.
		if(!canRun)
			curretSprint -=Time.deltaTime*2;
		
		//stop sprint or recover
		if(curretSprint <= 0f || currentTimeToRecoverSprint > timeSprint){
			curretSprint = 0f;
			canRun = true;
		}
		
		
		// This death check can be reached through event scares as well as horrors, because both
		// lower the same interval.
		if(heart.timeToHit <= 0.3){
			killPlayer();
		}
		
		
		motor.inputMoveDirection = transform.rotation * moveDirection;
		motor.inputJump = Input.GetButton("Jump");
		
		if(isDead)
			currentTimeToRestart += Time.deltaTime;
		
		// With timeToRestar 4, YouLose loads 4 seconds after death. The death voice plays once,
		// about 1.33 seconds in.
		if(currentTimeToRestart > timeToRestar)
			Application.LoadLevel("YouLose");
		
		if(currentTimeToRestart > timeToRestar/3 && !playSoundDie){
			GetComponent<AudioSource>().mute = false;
			GetComponent<AudioSource>().clip = voiceDeadWin;
			GetComponent<AudioSource>().Play();
			playSoundDie = true;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			events.SwitchEvent(Events.QUIT);
		}
		
		//lanterna effect
		if(Input.GetKeyDown(KeyCode.F) && handLanterna.active){
			lightFlash.enabled = !lightFlash.enabled;
			hudFlashLight.gameObject.SetActiveRecursively(lightFlash.enabled);
		}
		// With no charge left, the light and bar are forced off every frame, which undoes any F
		// toggle in the same frame.
		if(chargeFlashLight <= 0){
			lightFlash.enabled=false;
			hudFlashLight.gameObject.SetActiveRecursively(false);
		}
	}
	
	
	public void killPlayer (){
		// The isDead guard makes the death effects run only once, however many times killPlayer is
		// called.
		if(!isDead){
			motor.canControl = false;
			GetComponent<CharacterController>().height = 0.1f;
			
			GetComponent<AudioSource>().mute = false;
			otherSounds.clip = lastWords;
			otherSounds.Play();
			isDead = true;
			blood.enabled = true;
			
			// The flashlight is detached and turned into a solid, gravity-driven rigidbody so that
			// it drops to the ground.
			lanterna.transform.parent = null;
			lanterna.collider.isTrigger = false;
			lanterna.isKinematic = false;
			lanterna.useGravity = true;
			
		}
	}
	
	public void PlaySoundFear(){
		otherSounds.Play();
	}
	private bool canRun = true;
	
	void OnGUI(){
		if(showMessage){
			GUI.Label(new Rect(Screen.width/2, 10, 100,100), "Lights "+ligthFounded+"/"+totalLights);
			
			currentTimeToDisplayMessage += Time.deltaTime;
			if(currentTimeToDisplayMessage > timeToDisplayMessage){
				showMessage = false;
				currentTimeToDisplayMessage = 0;
			}
		}
		
		if(selectedItem != null){
			// Items with a DragRigidbody show a hand icon, and all other items show the text
			// prompt.
			if(selectedItem.GetComponent<DragRigidbody>() != null)
				GUI.Label(new Rect(Screen.width/2 -25,Screen.height/2,50,50),handTexture);
			else
				GUI.Label(new Rect(Screen.width/2 - 100,Screen.height/2 - 30,300,100), "Pressione E para interagir", skinHUD.GetStyle("Label"));
		}
	}
	
	
	/// <summary>
	/// Receives the noAr broadcast from MultiplayerController and names this object after the local
	/// network player.
	/// </summary>
	void noAr () {
		idPlayer = Network.player.ToString();
		transform.name = "Player - " + idPlayer;
	}
}
