/*
 * An OnGUI menu built on the legacy Unity networking API. While disconnected, it lets the user
 * connect to IPServidor or start a server, both on port 25000. Once connected, a server shows its
 * own address. The Sair button disconnects and quits, and a server first tells clients to quit
 * through the DesligarCL RPC. After the server starts or a client connects, "noAr" is sent to
 * every GameObject; this component answers by network-instantiating the player prefab at its own
 * transform.
 */
using UnityEngine;

public class MultiplayerController : MonoBehaviour {
public Transform player;
	private GameObject playerClone;
	public string IPServidor="10.0.0.1";
	public string IPServ="10.0.0.1";
		
		
	void OnGUI () {
		if(Network.peerType == NetworkPeerType.Disconnected)
		{
			IPServidor =GUI.TextField(new Rect(120,10,100,20), IPServidor);
			
			if(GUI.Button(new Rect(10,10,100,30), "Conectar"))
			{
				Network.Connect(IPServidor, 25000);
			}
			if(GUI.Button(new Rect(10,50,100,30), "Start Servidor"))
			{
				// Allows up to 5 connections and does not use NAT punchthrough.
				Network.InitializeServer(5, 25000, false);
				// DontRequireReceiver lets the broadcast pass over objects that have no noAr
				// method without raising an error.
				foreach(GameObject Spawns in FindObjectsOfType(typeof(GameObject)) as GameObject[])
					Spawns.SendMessage("noAr",SendMessageOptions.DontRequireReceiver);
			}
			
		}else
		{
			if(Network.isServer)
			{
				IPServ = Network.player.ipAddress;
				// Refreshed on every GUI pass, so the label always shows the server's current
				// address.
				GUI.Label(new Rect(140,20,250,40), "Para jogador usar: "+IPServ);
			}
			if(GUI.Button(new Rect(10,10,100,30), "Sair"))
			{
				if(Network.isServer)
					networkView.RPC("DesligarCL", RPCMode.Others,"Vai desligar");
				Network.Disconnect();
				Application.Quit();
			}
		}
	}
	
	void OnConnectedToServer () {
		foreach(GameObject Spawns in FindObjectsOfType(typeof(GameObject)) as GameObject[])
			Spawns.SendMessage("noAr",SendMessageOptions.DontRequireReceiver);
	}
	
	[RPC]
	void DesligarCL (string recebido) {
		Application.Quit();
	}
	
	void noAr () {
		Network.Instantiate(player.gameObject, transform.position, transform.rotation,0);
	}
	
	void OnPlayerDisconnected(NetworkPlayer player) {
		// Removes the buffered RPCs and the network-instantiated objects of the player who left.
		Network.RemoveRPCs(player, 0);
		Network.DestroyPlayerObjects(player);
	}
}
