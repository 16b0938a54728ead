/*
 * Carries one notification from an NPC state to its handler. Each constructor sets the kind and
 * one payload, and leaves the other fields at their defaults (0, zero vector or null), so the
 * handler must read the field that matches the kind.
 */
using UnityEngine;

//传递消息的类
public class NPCMessage {

	public NPCMessageEnum npcMessageEnum;  //消息类型
	public int value;  //numtool变化的具体值
	public float score;//Numtool变化的具体值
	public Vector3 startPos;  //numtool起始位置
	public GameObject npcObject;  //某个NPC的游戏对象，消除一切动作时候的判断条件

	
	//消息构造器 
	public NPCMessage(NPCMessageEnum n){
		this.npcMessageEnum = n;
	}
	
	public NPCMessage(NPCMessageEnum n, int v){
		this.npcMessageEnum = n;
		this.value = v;
	}
	
	//NPC的加权情况（正负权）
	public NPCMessage(NPCMessageEnum n, float s){
		this.npcMessageEnum = n;
		this.score = s;
	}
	
	//NPC的加权情况，复杂类型（会根据起始位置改变）
	public NPCMessage(NPCMessageEnum n, float s ,Vector3 p){
		this.npcMessageEnum = n;
		this.score = s;
		this.startPos = p;
	}
	
	//游戏结束情况
	public NPCMessage(NPCMessageEnum n, GameObject o){
		this.npcMessageEnum = n;
		this.npcObject = o;
	}

}
