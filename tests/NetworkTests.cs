/*
 * Runs the gameplay and dedicated-server scenes as server and client through button clicks, typed
 * text and injected RPCs, and checks peer type, spawned players, printed RPC lines and quitting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests {
	[Fact]
	public void StartServidorSpawnsANetworkedPlayerAndSairTellsTheOthersAndQuits() {
		Play.Load("GamePlay 1");
		Host.click = "Start Servidor";
		Host.Run(0);
		Assert.True(Network.isServer);
		Assert.Equal("Player - 0", Play.Find<PlayerBehaviour>().name);
		GameObject spawned = Host.scene.Last();
		Assert.True(spawned.active && spawned.name == "NetPlayer");
		// The spawned NetPlayer is placed at the Spawner object's position.
		Assert.Equal(Play.Named("Spawner").transform.position, spawned.transform.position);
		Host.Run(0);
		Assert.Contains("Para jogador usar: 127.0.0.1", Host.shown);
		// Simulates this player disconnecting; after the next run its NetPlayer is gone from the
		// scene.
		Play.Named("Spawner").SendMessage("OnPlayerDisconnected", Network.player);
		Host.Run(0);
		Assert.DoesNotContain(spawned, Host.scene);
		Host.click = "Sair";
		Host.Run(0);
		// Host.printed records each outgoing RPC as its name, its target and its arguments.
		Assert.Contains("RPC DesligarCL to Others: Vai desligar", Host.printed);
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		Assert.True(Host.quit);
	}

	[Fact]
	public void ConectarSpawnsANetworkedPlayerAndDesligarCLQuits() {
		Play.Load("GamePlay 1");
		Host.typed = "localhost";
		Host.Run(0);
		// One run with Host.typed set fills IPServidor before Conectar is clicked.
		Assert.Equal("localhost", Play.Find<MultiplayerController>().IPServidor);
		Host.click = "Conectar";
		Host.Run(0);
		Assert.Equal(NetworkPeerType.Client, Network.peerType);
		Assert.Equal("NetPlayer", Host.scene.Last().name);
		Assert.Equal("Player - 0", Play.Find<PlayerBehaviour>().name);
		// Host.Rpc delivers the call at once, so the quit check needs no further run.
		Host.Rpc("DesligarCL", "Vai desligar");
		Assert.True(Host.quit);
	}

	[Fact]
	public void TheDedicatedServerStartsStopsAndAnswersEcoSVToItsSender() {
		Play.Load("Servidor");
		Host.click = "Startar";
		Host.Run(0);
		Host.Run(0);
		Assert.Equal(NetworkPeerType.Server, Network.peerType);
		Assert.Contains("Servidor OK!", Host.shown);
		Host.Rpc("EcoSV", "Ana");
		Assert.Contains("RPC EcoCL to player 1: Ana  logado!", Host.printed);
		Host.click = "Desligar";
		Host.Run(0);
		Host.Run(0);
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		Assert.Contains("Clique para startar", Host.shown);
	}
}
