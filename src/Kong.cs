/*
 * Hooks into the Kongregate page API: Awake asks the page's support script to initialize it and
 * call OnKongregateAPILoaded, which sets isKongregate, and report submits a named stat.
 */
using UnityEngine;

public class Kong : MonoBehaviour {
	public bool isKongregate = false;
	public void report(string name, int amount)
	{
		Application.ExternalCall("kongregate.stats.submit", name, amount);
	}
	void OnKongregateAPILoaded() {
		isKongregate = true;
	}
	void Awake()
	{
		Application.ExternalEval (
			"if(typeof(kongregateUnitySupport) != 'undefined'){" +
			" kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" +
			"}");
	}
}
