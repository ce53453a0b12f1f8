/*
 * Draws a beam from this object to the other player's root object while state is 1. In state 0 the
 * beam collapses to a point.
 */
using UnityEngine;

public class GunScript : MonoBehaviour {

	internal int state;
	GameObject opponent;
	LineRenderer lineRenderer;

	public void Awake () {
		state = 0;
	}

	public void Start () {
		// The opponent is chosen by this object's root name, so only the two player roots find
		// one.
		if (transform.root.name == "Player 1") {
			opponent = GameObject.Find ("Player 2");
		} else if (transform.root.name == "Player 2") {
			opponent = GameObject.Find ("Player 1");
		}

		lineRenderer = GetComponent<LineRenderer>();
	}

	public void Update () {
		switch (state) {
		case 0:
			lineRenderer.SetPosition (0, transform.position);
			lineRenderer.SetPosition (1, transform.position);
			break;
		case 1:
			lineRenderer.SetPosition (0, transform.position);
			lineRenderer.SetPosition (1, opponent.transform.localPosition);
			// The texture offset moves 2 units per second, which scrolls the beam.
			float offset = Time.time * 2;
			lineRenderer.material.SetTextureOffset ("_MainTex", new Vector2 (-offset, 0));
			break;
		}
	}
}
