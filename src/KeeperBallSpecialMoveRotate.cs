/*
 * Spins the body, eyes and mouth of two child models together about their x axis, and plays a
 * closing sound.
 */
using UnityEngine;

public class KeeperBallSpecialMoveRotate : MonoBehaviour {

	GameObject tagTeam1;
	GameObject tagTeam1Eyes;
	GameObject tagTeam1Mouth;

	GameObject tagTeam2;
	GameObject tagTeam2Eyes;
	GameObject tagTeam2Mouth;

	SoundScript sound;
	public AudioClip endSound;

	public void Start () {
		// Each child path must exist. Transform.Find returns null when a path is missing, and
		// reading .gameObject from null throws.
		tagTeam1 = transform.Find ("TagTeam1/NinoLaVida").gameObject;
		tagTeam1Eyes = transform.Find ("TagTeam1/NinoLaVidaEyes").gameObject;
		tagTeam1Mouth = transform.Find ("TagTeam1/NinoLaVidaMouth").gameObject;

		tagTeam2 = transform.Find ("TagTeam2/NinoLaVida").gameObject;
		tagTeam2Eyes = transform.Find ("TagTeam2/NinoLaVidaEyes").gameObject;
		tagTeam2Mouth = transform.Find ("TagTeam2/NinoLaVidaMouth").gameObject;

		sound = (SoundScript)GetComponent (typeof(SoundScript));
	}

	/// <summary>
	/// The rotation is scaled by frame time, so calling this every frame turns the models 500
	/// degrees per second. At 60 fps that is about 8.3 degrees per call.
	/// </summary>
	public void RotateLeft () {
		tagTeam1.transform.Rotate (-500 * Time.deltaTime, 0, 0);
		tagTeam1Eyes.transform.Rotate (-500 * Time.deltaTime, 0, 0);
		tagTeam1Mouth.transform.Rotate (-500 * Time.deltaTime, 0, 0);

		tagTeam2.transform.Rotate (-500 * Time.deltaTime, 0, 0);
		tagTeam2Eyes.transform.Rotate (-500 * Time.deltaTime, 0, 0);
		tagTeam2Mouth.transform.Rotate (-500 * Time.deltaTime, 0, 0);
	}

	/// <summary>
	/// This mirrors RotateLeft with the opposite sign. Calling both in the same frame cancels out.
	/// </summary>
	public void RotateRight () {
		tagTeam1.transform.Rotate (500 * Time.deltaTime, 0, 0);
		tagTeam1Eyes.transform.Rotate (500 * Time.deltaTime, 0, 0);
		tagTeam1Mouth.transform.Rotate (500 * Time.deltaTime, 0, 0);

		tagTeam2.transform.Rotate (500 * Time.deltaTime, 0, 0);
		tagTeam2Eyes.transform.Rotate (500 * Time.deltaTime, 0, 0);
		tagTeam2Mouth.transform.Rotate (500 * Time.deltaTime, 0, 0);
	}

	public void PlayEndSound () {
		sound.PlayInstantly (endSound, 0.5f);
	}
}
