using System;
using UnityEngine;
using UnityEngine.UI;

// This script will move a texture towards a direction at a speed given in the inspector.
[System.Serializable]
public class MovingTexture : MonoBehaviour {
    public float offsetSpeed;
    internal Renderer rend;

    public void Start () {
        // Update assumes a Renderer on this object.
        rend = GetComponent<Renderer>();
    }
	
    public void Update () {
        // Both axes advance by offsetSpeed * deltaTime each frame, so at speed 0.5 and 60 fps each
        // gains about 0.0083 per frame.
        rend.material.mainTextureOffset = new Vector2(rend.material.mainTextureOffset.x, (rend.material.mainTextureOffset.y + offsetSpeed * Time.deltaTime));
        rend.material.mainTextureOffset = new Vector2((rend.material.mainTextureOffset.x + offsetSpeed * Time.deltaTime), rend.material.mainTextureOffset.y);
    }
}
