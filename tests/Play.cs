using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene of the example afresh, as the start does, and finds what is in it.</summary>
static class Play {
	public static void Load(string scene) {
		Scenes.Register();
		Host.Step(0);	// lets go of the keys that the last test held
		Host.quit = false;
		Host.printed.Clear();
		Network.peerType = NetworkPeerType.Disconnected;
		Host.Load(scene);
	}

	// GamePlay 1 once the opening is over and Tab has given control back.
	public static PlayerBehaviour Opened() {
		Load("GamePlay 1");
		Host.Run(6);
		Host.Run(0, KeyCode.Tab);
		Host.Run(0);
		return Find<PlayerBehaviour>();
	}

	public static T Find<T>() where T : Component {
		return (T)Object.FindObjectOfType(typeof(T));
	}

	public static GameObject Named(string name) {
		return Host.scene.FirstOrDefault(g => g.name == name);
	}
}
