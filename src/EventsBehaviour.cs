/*
 * Runs a scripted-event state machine. Update calls EventMachine every frame, which acts on
 * currentEvent. Other scripts, such as trigger volumes, the flashlight pickup and the player's
 * Escape key, call SwitchEvent to start an event. The intro chain START, OBJECTIVE,
 * SHOW_OBJECTIVES advances by itself from a timer, the narration clip and the TAB key. Scare
 * events reveal hidden props, play the scare clip and lower the heart HUD's timeToHit. This speeds
 * up the heartbeat, and once timeToHit reaches 0.3 or less PlayerBehaviour kills the player. The
 * fog events ramp RenderSettings.fogDensity toward 1 and then back to the value captured in Start.
 */
using UnityEngine;

/// <summary>
/// START is the first value, so it is the default; a fresh component begins the intro chain unless
/// currentEvent is set otherwise in the inspector.
/// </summary>
public enum Events{
START,
OBJECTIVE,
SHOW_OBJECTIVES,
CLOTILDE,
FLASHLIGHT,
RETURNFLASHLIFHT,
TRAPSKULL,
BACK_DARK,
BACK_DARK_END,
MONSTER1,
MONSTER2,
SKULL1,
SKULL2,
TRIGGERMADRUGA,
MADRUGA,
BOXS,
NOKEY,
KIKO,
CHAVES,
NONE,
QUIT
}

public class EventsBehaviour : MonoBehaviour {
	public TextMesh MensagemPlayer;
	public Events currentEvent;
	public float TimeToStart = 3;
	/// <summary>
	/// Seconds accumulated while in START. It is never reset, so entering START again advances on
	/// the very next frame.
	/// </summary>
	private float currentTimeToStart;
	public float timeToback;
	/// <summary>
	/// Shared by BACK_DARK and BACK_DARK_END. Each phase resets it to 0 when it ends, so the second
	/// phase times from zero.
	/// </summary>
	private float currentTimeToBack;
	public GameObject monster1,monster2,madruga,kiko,chaves,skull1,skull2;
	public Collider triggerMadruga;
	public AudioClip speakObjective,speakGate,speakNoKey;
	public AudioClip eventClotilde,eventLanterna,susto1;
	private float startFog;
	public PlayerBehaviour player;
	public HeartHudBehaviour heart;
	
	
	
	void Start () {
		MensagemPlayer.text = string.Empty;
		// The fog density is captured before any event changes it; BACK_DARK_END later lerps back
		// to this value.
		startFog = RenderSettings.fogDensity;
		// Scare props stay hidden until their event fires.
		monster1.SetActiveRecursively(false);
		monster2.SetActiveRecursively(false);
		skull1.SetActiveRecursively(false);
		skull2.SetActiveRecursively(false);
		madruga.SetActiveRecursively(false);
		chaves.SetActiveRecursively(false);
		kiko.SetActiveRecursively(false);
		// The collider stays off until the TRIGGERMADRUGA event enables it, so its trigger cannot
		// fire before that point in the sequence.
		triggerMadruga.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		EventMachine();
	}
	
	private void EventMachine(){
		
		// The current case runs once per frame. One-shot cases switch to NONE in the same pass, so
		// their sound and HUD changes are not repeated on later frames.
		switch(currentEvent){
			case Events.START:
				// The player stays disabled and muted for the whole intro; only the TAB press in
				// SHOW_OBJECTIVES gives control back.
				player.enabled = false;
				player.audio.mute = true;
				currentTimeToStart += Time.deltaTime;
				// With TimeToStart 3 at about 60 fps, this takes roughly 180 frames before the
				// objective narration starts.
				if(currentTimeToStart > TimeToStart){
					SwitchEvent(Events.OBJECTIVE);
					audio.clip = speakObjective;
					audio.Play();
				}
				break;
			
			case Events.OBJECTIVE:
				// Waits until the objective narration clip has finished before prompting for TAB.
				if(!audio.isPlaying)
					SwitchEvent(Events.SHOW_OBJECTIVES);
				break;
				
			case Events.SHOW_OBJECTIVES:
				MensagemPlayer.text = "Aperte TAB para mostrar os objetivos!";
				if(Input.GetKey(KeyCode.Tab)){
					player.enabled = true;
					player.audio.mute = false;
					SwitchEvent(Events.NONE);
				}
				
				break;
				
			case Events.CLOTILDE:
				audio.clip = eventClotilde;
				audio.Play();
				SwitchEvent(Events.NONE);
				break;
			
			case Events.BOXS:
				audio.clip = speakGate;
				audio.Play();
				SwitchEvent(Events.NONE);
				break;
				
			case Events.NOKEY:
				// A new NOKEY only plays the clip if the source is silent, so repeated triggers
				// never restart or stack the line.
				if(!audio.isPlaying){
					audio.clip = speakNoKey;
					audio.Play();
				}
				SwitchEvent(Events.NONE);
				break;
			
			
			
			
			
			case Events.FLASHLIGHT:
				MensagemPlayer.text = "Aperte F para ligar a lanterna";
				// The prompt text stays up through RETURNFLASHLIFHT, because only NONE clears it
				// and that state is reached only when F is pressed.
				SwitchEvent(Events.RETURNFLASHLIFHT);
				break;
			
			case Events.RETURNFLASHLIFHT:
				if(Input.GetKey(KeyCode.F)){
					SwitchEvent(Events.NONE);
					audio.clip = eventLanterna;
					audio.Play();
				}
				
				break;
				
			
			
			
			
			
			case Events.TRAPSKULL:
				audio.clip = susto1;
				audio.Play();
				// This is a small scare: the beat interval drops by 0.2, for example from 2 to
				// 1.8. Scares stack with each other and with PlayerBehaviour.AddHorror.
				heart.timeToHit -= 0.2f;
				SwitchEvent(Events.NONE);
				break;
			
			
			case Events.MONSTER1:
				monster1.SetActiveRecursively(true);
				SwitchEvent(Events.NONE);
				break;
			
			case Events.MONSTER2:
				monster2.SetActiveRecursively(true);
				SwitchEvent(Events.NONE);
				break;
			
			case Events.TRIGGERMADRUGA:
				triggerMadruga.enabled = true;
				SwitchEvent(Events.NONE);
				break;
				
			case Events.MADRUGA:
				madruga.SetActiveRecursively(true);
				// The component is added by its string name, then fetched by type so its
				// timeToDestroy can be set to 2.
				madruga.AddComponent("DestroyAfterTimeBehaviour");
				madruga.GetComponent<DestroyAfterTimeBehaviour>().timeToDestroy = 2;
				audio.clip = susto1;
				audio.Play();
				// The character scares cost 0.3 of the heart interval, while the skull scares cost
				// 0.2.
				heart.timeToHit -= 0.3f;
				SwitchEvent(Events.NONE);
				break;
			
			case Events.CHAVES:
				chaves.SetActiveRecursively(true);
				chaves.AddComponent("DestroyAfterTimeBehaviour");
				chaves.GetComponent<DestroyAfterTimeBehaviour>().timeToDestroy = 2;
				audio.clip = susto1;
				audio.Play();
				heart.timeToHit -= 0.3f;
				SwitchEvent(Events.NONE);
				break;
			
			case Events.SKULL1:
				skull1.SetActiveRecursively(true);
				skull1.AddComponent("DestroyAfterTimeBehaviour");
				skull1.GetComponent<DestroyAfterTimeBehaviour>().timeToDestroy = 2;
				audio.clip = susto1;
				audio.Play();
				heart.timeToHit -= 0.2f;
				SwitchEvent(Events.NONE);
				break;
				
			case Events.SKULL2:
				skull2.SetActiveRecursively(true);
				skull2.AddComponent("DestroyAfterTimeBehaviour");
				skull2.GetComponent<DestroyAfterTimeBehaviour>().timeToDestroy = 2;
				audio.clip = susto1;
				audio.Play();
				heart.timeToHit -= 0.2f;
				SwitchEvent(Events.NONE);
				break;
				
			case Events.KIKO:
				kiko.SetActiveRecursively(true);
				kiko.AddComponent("DestroyAfterTimeBehaviour");
				kiko.GetComponent<DestroyAfterTimeBehaviour>().timeToDestroy = 2;
				audio.clip = susto1;
				audio.Play();
				heart.timeToHit -= 0.3f;
				SwitchEvent(Events.NONE);
				break;
			
			case Events.QUIT:
				MensagemPlayer.text = "Deseja sair? S / N";
				// S quits the application. N returns to NONE, which clears this prompt on the next
				// frame.
				if(Input.GetKeyDown(KeyCode.S)){
					Application.Quit();
				}else if(Input.GetKeyDown(KeyCode.N)){
					SwitchEvent(Events.NONE);
				}
				
				break;
						
			case Events.BACK_DARK:
				currentTimeToBack += Time.deltaTime;
				// Mathf.Lerp clamps t to 1, and t is the accumulated time, so fog reaches density
				// 1 within one second. If timeToback is 2, the fog stays at 1 for the last second.
				RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity,1,currentTimeToBack);
				if(currentTimeToBack > timeToback){
					player.GetComponent<MouseLook>().rotationX = 90;
					currentTimeToBack = 0;
					SwitchEvent(Events.BACK_DARK_END);
				}
				break;
			
			case Events.BACK_DARK_END:
				currentTimeToBack += Time.deltaTime;
				// Uses the same accumulated-time lerp as BACK_DARK, this time easing back toward
				// startFog.
				RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity,startFog,currentTimeToBack);
				if(currentTimeToBack > timeToback){
					currentTimeToBack = 0;
					SwitchEvent(Events.NONE);
				}
				break;
			
			
			case Events.NONE:
				// Clears the message every frame, which wipes any prompt left by an earlier state.
				MensagemPlayer.text = string.Empty;
				break;
		}
		
		
		
	}
	
	/// <summary>
	/// Only stores the new state; its effects run on the next EventMachine pass. A later call in
	/// the same frame replaces an earlier one before that pass runs.
	/// </summary>
	public void SwitchEvent(Events newEvent){
		currentEvent = newEvent;
	}
	
	
	
}
