using UnityEngine;

public class TestScript : MonoBehaviour {
	
	private float playedTime;
	private bool isNO = false;
	private bool isYES = true;
	
	private Transform selfTransform;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
