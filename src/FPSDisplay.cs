/*
 * Shows a smoothed frame time and frame rate in the top-left corner. Behind a Debug toggle, it
 * also shows recent messages captured through Unity's log callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	public bool TFR; 

	Rect rect;
	List<string> _log = new List<string>();
	bool EnableLog;

	private GUIStyle style = new GUIStyle();

	void Awake()
	{
		Application.RegisterLogCallback(HandleLog); 

		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = Screen.height * 2 / 100;
		style.normal.textColor = Color.white;
		
		int w = Screen.width, h = Screen.height;
		
		rect = new Rect(0, 0, w, h * 2 / 100);
		
		// TFR is read only here in Awake, so it must already be set, for example in the inspector,
		// to cap the frame rate at 60.
		if (TFR == true)
			Application.targetFrameRate = 60; 

	}
	
	void Update()
	{
		// This is an exponential moving average: each frame moves the estimate 10% toward the
		// latest frame time. For example, an average of 0.020 s and a frame of 0.030 s give 0.021
		// s.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width;
		int h = Screen.height;

		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);


		string totalstr = string.Empty; 

		foreach(string str in _log)
		{
			totalstr += (str); 
		}

		EnableLog = GUI.Toggle(new Rect(200, 0, 100, 30), EnableLog, "Debug"); 

		if (EnableLog == true)
			GUI.Label(new Rect(0, 40, w, h * 2 / 100), totalstr, style); 
	}

	public void HandleLog(string logString, string stackTrace, LogType logType)
	{
		string type = string.Empty; 
		switch (logType)
		{
			case LogType.Error: type = "[ERROR]"; break;
			// Warnings return before being stored, so only errors and other log types are kept,
			// and those other types get no prefix.
			case LogType.Warning: type = "[WARNING]"; return;
		}

		// Once the list passes 40 entries, the oldest is dropped before the new one is added, so
		// it holds at most 41 lines.
		if (_log.Count > 40)
		{
			_log.RemoveAt(0);
		}
		_log.Add(type+logString + "\n");
	}
}
