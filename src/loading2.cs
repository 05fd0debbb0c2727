/*
 * Advances a slider each frame and loads scene index 1 once it reaches 99.
 */
using UnityEngine;
using UnityEngine.UI;

public class loading2 : MonoBehaviour {

	public Slider loading; 
	
	void Start () {
		Time.timeScale = 1;
		loading.value = loading.minValue;
	}
	void Update () {
		loading.value = loading.value + Time.timeScale*0.4f;
		if(loading.value >= 99)
		{
			Application.LoadLevel(1);
		}
	}
}
