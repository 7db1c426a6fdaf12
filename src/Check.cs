/*
 * Test harness for WriteIn's table calls. OnGUI draws a "Sent" button in the top-left corner that
 * calls Exists with a fixed argument. The debug coroutine runs GetTableLenght, then GetTheLastID,
 * then DelDate in sequence. It waits between calls for getDatetableFinish to set finish.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using cn.bmob.tools;
using cn.bmob.exception;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.api;
public class Check : MonoBehaviour {
	//声明Bmob DB的交互类
	WriteIn datebaseCtrl;
	public static Action finishGet;
	public double updatevalue;
	bool finish=false;
	Stopwatch stopwatch = new Stopwatch();
	void Start () {
		datebaseCtrl=GetComponent<WriteIn>();
		GameEvent.getDatetableFinish+=Finsh;
	}

	void OnDestroy () {
		GameEvent.getDatetableFinish-=Finsh;
	}
	

	void OnGUI () {
		if (GUI.Button (new Rect (0, 0, 50, 50), "Sent")) {
			
			datebaseCtrl.Exists("072c51371e");
			
		}
	}
	
	IEnumerator debug(){
		datebaseCtrl.GetTableLenght();
		// Each wait spins one frame at a time until Finsh runs. Clearing finish afterwards keeps
		// the next wait from being satisfied by the earlier completion.
		while(!finish){yield return null;}
		finish=false;
		Debug.Log(JumperGameDate.GetInstance().TableLength);
		
		
		datebaseCtrl.GetTheLastID();
		while(!finish){yield return null;}
		finish=false;
		Debug.Log(JumperGameDate.GetInstance().objectID);			
		// Deletes the record whose ID GetTheLastID stored in JumperGameDate.
		datebaseCtrl.DelDate(JumperGameDate.GetInstance().objectID);
		
	}
		
	void Finsh () {
		finish=true;
	}
}
