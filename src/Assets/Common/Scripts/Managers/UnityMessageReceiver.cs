/*
 * Routes a JSON message to the method named in its messageName field. The raw JSON is passed to
 * that method on this object and on its children.
 */
using UnityEngine;

public class UnityMessageReceiver : MonoBehaviour {
	
	public class MessageBase{
		public string messageName;
	}

	

	void OnUnityMessageReceive(string json){
		MessageBase msg = JsonUtility.FromJson<MessageBase>(json);
		BroadcastMessage(msg.messageName, json, SendMessageOptions.DontRequireReceiver);
	}

}
