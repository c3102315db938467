using UnityEngine;

/// <summary>
/// Scales the player uniformly from the x scale factor.
/// </summary>
public class Player : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(SetScale.xScale, SetScale.xScale);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
