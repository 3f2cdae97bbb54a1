/*
 * Builds each scene in code, through builder methods that Program registers with Host by name;
 * Host.Load clears the scene and calls the matching builder. Every new GameObject adds itself to
 * Host.scene, so the order of creation here is the order in which components get Awake, Start and
 * Update each frame. Builders only create objects and set fields; no script runs until the first
 * Host.Step, which calls each component's Awake and then each behaviour's Start.
 */
using UnityEngine;

/// <summary>
/// The game's scenes, built in code as loading them would: the objects, their components and the
/// public fields an editor would set. The player starts at the origin looking along +z: the pickups
/// lie ahead (W), the key to the left (A) then the blackout zone, the box and the lights to the
/// right (D), and the scare zones behind (S), in the order they play.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The three menu-like scenes share one builder; a second Register under the same name replaces
	/// the first, and this must run before any Host.Load.
	/// </summary>
	public static void Register() {
		Host.Register("MainMenu", Menu);
		Host.Register("YouLose", Menu);
		Host.Register("YouWin", Menu);
		Host.Register("IntroGame1", Intro);
		Host.Register("GamePlay 1", GamePlay);
		Host.Register("Servidor", Server);
	}

	/// <summary>
	/// The position is set while there is no parent, and the parent setter moves nothing, so x and
	/// z are world coordinates, not offsets from the parent; after that the child follows each move
	/// of its parent.
	/// </summary>
	static GameObject Make(string name, float x = 0, float z = 0, Transform parent = null) {
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, 0, z);
		made.transform.parent = parent;
		return made;
	}

	static T Make<T>(string name, float x = 0, float z = 0, Transform parent = null) where T : Component {
		return Make(name, x, z, parent).AddComponent<T>();
	}

	/// <summary>
	/// The length is in seconds and sets how long AudioSource.isPlaying stays true after Play: a
	/// length of 2 keeps a source busy for 60 frames at 30 a second.
	/// </summary>
	static AudioClip Clip(string name, float length = 1) {
		return new AudioClip { name = name, length = length };
	}

	static AudioSource Sound(GameObject on, string clip, float length = 1) {
		AudioSource source = on.AddComponent<AudioSource>();
		source.clip = Clip(clip, length);
		return source;
	}

	static void Menu() {
		MainMenu menu = Make<MainMenu>("Menu");
		// The TextMesh sits on the menu's own object, so whatever the menu writes there lands in
		// Host.shown each frame.
		menu.textFeed = menu.gameObject.AddComponent<TextMesh>();
	}

	static void Intro() {
		GameObject quad = Make("Movie");
		quad.AddComponent<Renderer>();
		// Played from the source's Awake on the first frame, and busy for 3 seconds.
		Sound(quad, "intro", 3).playOnAwake = true;
		quad.AddComponent<MoiveBehaviour>().rateImages = 0.5f;
	}

	static void Server() {
		GameObject server = Make("Server");
		server.AddComponent<NetworkView>();
		server.AddComponent<ServerController>();
	}

	static void GamePlay() {
		RenderSettings.fogDensity = 0.05f;
		// First in the scene, so the opening freezes the player before its first Update.
		GameObject director = Make("Events");
		GameObject body = Make("Player");
		body.tag = "Player";
		// At 2 units a second, 15 frames of 1/30 s with forward input move the player 1.0 along z.
		body.AddComponent<CharacterMotor>().movement.maxForwardSpeed = 2;
		body.AddComponent<CharacterController>();
		body.AddComponent<MouseLook>();
		body.AddComponent<Camera>();
		AudioSource steps = Sound(body, "walk");
		body.AddComponent<Animation>();
		PlayerBehaviour player = body.AddComponent<PlayerBehaviour>();
		player.walk = steps.clip;
		player.run = Clip("run");
		player.lastWords = Clip("lastWords", 2);
		player.voiceDeadWin = Clip("voiceDeadWin", 2);
		player.audioFear = Clip("fear");
		player.runVelocity = 4;
		player.animationCam = body.GetComponent<Animation>();
		player.music = Sound(Make("Music"), "music");
		player.music.volume = 0.5f;
		player.otherSounds = Make<AudioSource>("Voice", 0, 0, body.transform);
		player.otherSounds.clip = player.audioFear;
		player.horrorAnim = Make<Animation>("Horror", 0, 0, body.transform);
		player.blood = Make<Renderer>("Blood");
		player.blood.enabled = false;
		player.skinHUD = new GUISkin();
		player.handTexture = new Texture { name = "hand" };
		player.Key = Make<Renderer>("HudKey");

		GameObject hand = Make("Lantern", 0, 0, body.transform);
		player.handLanterna = hand;
		player.lanterna = hand.AddComponent<Rigidbody>();
		player.lanterna.isKinematic = true;
		player.lanterna.useGravity = false;
		// A trigger of radius 0.1 at the player's own position; Physics.Raycast passes over
		// colliders the ray starts inside, so neither this nor the body's CharacterController
		// blocks the player's look ray.
		Collider held = hand.AddComponent<Collider>();
		held.isTrigger = true;
		held.radius = 0.1f;
		hand.AddComponent<Animation>();
		player.lightFlash = hand.AddComponent<Light>();

		player.hudFlashLight = Make<HudFLashLightBehaviour>("HudFlashLight");
		player.hudFlashLight.bar = Make("Bar", 0, 0, player.hudFlashLight.transform).transform;
		player.hudFlashLight.totalCharge = 10;

		player.objectives = Make<ObjectivesBehaviour>("Objectives");
		// Objective ids count from one, so id 2 enables objectives[1].
		player.objectives.objectives = new Renderer[] { Make<Renderer>("Objective1"), Make<Renderer>("Objective2") };
		player.objectives.paper = Make<Renderer>("Paper");

		player.heart = Make<HeartHudBehaviour>("Heart");
		player.heart.gameObject.AddComponent<Animation>();
		Sound(player.heart.gameObject, "heartbeat", 0.3f);
		// Low enough that walking through every scare ends in death.
		player.heart.timeToHit = 1.7f;

		EventsBehaviour events = director.AddComponent<EventsBehaviour>();
		director.AddComponent<AudioSource>();
		events.MensagemPlayer = director.AddComponent<TextMesh>();
		events.timeToback = 2;
		events.player = player;
		events.heart = player.heart;
		events.monster1 = Make("Monster1");
		events.monster2 = Make("Monster2");
		events.madruga = Make("Madruga");
		events.kiko = Make("Kiko");
		events.chaves = Make("Chaves");
		events.skull1 = Make("Skull1");
		events.skull2 = Make("Skull2");
		events.speakObjective = Clip("speakObjective", 2);
		events.speakGate = Clip("speakGate");
		events.speakNoKey = Clip("speakNoKey");
		events.eventClotilde = Clip("eventClotilde");
		events.eventLanterna = Clip("eventLanterna");
		events.susto1 = Clip("susto1");

		GameObject flashlight = Pickup("Flashlight", 0, 2);
		flashlight.AddComponent<FlashLightBehaviour>();
		Make("FlashlightGlow", 0, 2, flashlight.transform);
		// The doll's id 2 is the second entry of the objectives list.
		Pickup("Doll", 0, 6).AddComponent<InteractObjectBehaviour>().indiceObjective = 2;
		Pickup("Key", -3, 2).AddComponent<KeyBehaviour>();
		Pickup("Box", 3, 2).AddComponent<DragRigidbody>();

		// Zone i sits at z = -4(i+1), from -4 to -48, so walking backwards meets the zones in this
		// order; MADRUGA is tenth, at z = -40, and its collider, not TRIGGERMADRUGA's, is the one
		// handed to the events object.
		Events[] line = { Events.CLOTILDE, Events.BOXS, Events.NOKEY, Events.MONSTER1, Events.MONSTER2, Events.TRIGGERMADRUGA,
			Events.TRAPSKULL, Events.SKULL1, Events.SKULL2, Events.MADRUGA, Events.CHAVES, Events.KIKO };
		for (int i = 0; i < line.Length; i++) {
			Collider zone = Zone(line[i], 0, -4 * (i + 1));
			if (line[i] == Events.MADRUGA)
				events.triggerMadruga = zone;
		}
		// Off the scare line, to the left at x = -8.
		Zone(Events.BACK_DARK, -8, 0);

		// The lights stand at x = 8, 12 and 16.
		for (int i = 1; i <= 3; i++)
			Make<WinGameBehaviour>("Light" + i, 4 + 4 * i).distanceToWin = 1;

		SoundsFear fear = Make<SoundsFear>("Ambience");
		fear.gameObject.AddComponent<AudioSource>();
		fear.soundsFears = new AudioClip[] { Clip("wind"), Clip("whisper"), Clip("creak") };
		Make<Renderer>("Water").gameObject.AddComponent<WaterBehaviour>();

		GameObject prefab = Make("NetPlayer");
		prefab.AddComponent<Renderer>();
		// Inactive, so Host.Live leaves it out and none of its components run; Network.Instantiate
		// makes active copies of it.
		prefab.SetActiveRecursively(false);
		MultiplayerController spawner = Make<MultiplayerController>("Spawner", 0, -50);
		spawner.gameObject.AddComponent<NetworkView>();
		spawner.player = prefab.transform;
		spawner.IPServidor = "127.0.0.1";
	}

	/// <summary>
	/// The Interact tag marks what the player can select. The collider is solid, with the default
	/// radius of 0.5, so look rays hit it, while Host.Triggers, which reacts only to triggers,
	/// ignores walking into it.
	/// </summary>
	static GameObject Pickup(string name, float x, float z) {
		GameObject pickup = Make(name, x, z);
		pickup.tag = "Interact";
		pickup.AddComponent<Renderer>();
		pickup.AddComponent<Collider>();
		Sound(pickup, "pickup");
		return pickup;
	}

	/// <summary>
	/// A radius of 1 plus the player's 0.5 means a zone fires on coming within 1.5 units: the
	/// first, at z = -4, fires when the player reaches z = -2.5, about 0.75 s of S from the origin
	/// at 2 units a second.
	/// </summary>
	static Collider Zone(Events fires, float x, float z) {
		GameObject zone = Make("Zone " + fires, x, z);
		Collider area = zone.AddComponent<Collider>();
		area.isTrigger = true;
		area.radius = 1;
		zone.AddComponent<TriggerEventBehaviour>().eventToActive = fires;
		return area;
	}
}
