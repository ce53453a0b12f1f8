using UnityEngine;

//the player does not touch the stumps, they do not
//have collision with the player

public class IceZoneStumps : MonoBehaviour {
}
