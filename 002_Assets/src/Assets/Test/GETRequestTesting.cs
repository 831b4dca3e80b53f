/*
 * When the scene starts, sends one GET request with a custom test header and logs either the error
 * or the response text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GETRequestTesting : MonoBehaviour {
	void Start () 
	{
		StartCoroutine( RequestTest() );
	}
	
	IEnumerator RequestTest()
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("testKey", "testValue");
		// Passing null post data makes WWW send a GET instead of a POST.
		WWW www = new WWW("http://www.request-test.example", null, headers);
		yield return www;
		//check for errors
		if (!string.IsNullOrEmpty(www.error)) 
		{
			Debug.Log(www.error);
		} else 
		{
			Debug.Log(www.text);    
		}
	}
}
