/*
 * A server control GUI. While disconnected, a button starts a server on port 25000 that accepts up
 * to 10 connections. While connected, a button disconnects. The EcoSV RPC replies to its sender
 * through the EcoCL RPC, adding " logado!" to the received text.
 */
using UnityEngine;

public class ServerController : MonoBehaviour {
	string msg="Clique para startar";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 void OnGUI(){
		 // The field is redrawn from msg on every pass. While the server runs, msg is overwritten
		 // with the status text, so edits made then do not persist.
		 msg =GUI.TextField(new Rect(10,10,300,20), msg);
		 if(Network.peerType == NetworkPeerType.Disconnected)
		 {
		 	if(GUI.Button(new Rect(10,35,100,30), "Startar"))
			{
				Network.InitializeServer(10, 25000, false);
			}
		 }
		 if(Network.peerType != NetworkPeerType.Disconnected)
		 {	
			msg ="Servidor OK!";
			if(GUI.Button(new Rect(10,35,100,30), "Desligar"))
			{
				Network.Disconnect();
				msg="Clique para startar";
			}
		 }
		 
	 }
	 
	 [RPC]
	 void EcoSV(string recebidoS, NetworkMessageInfo info)
	{
		string EnvEc;
		EnvEc=recebidoS+"  logado!";
		networkView.RPC("EcoCL", info.sender,EnvEc);
	}
}
