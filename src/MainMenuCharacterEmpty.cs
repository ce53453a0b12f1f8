/*
 * Spawns one of four menu character prefabs as a child of this object, caches its eye and mouth
 * renderers and its Animation, then plays a three-second happy reaction. LoadCharacter fills every
 * field that Happy and DeleteCharacter read, so it has to run first. Happy is started from
 * LoadCharacter as a coroutine. When this object is named for player one or two, it also finds
 * that player's crowd and starts its brief cheering.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuCharacterEmpty : MonoBehaviour {
    public GameObject keeperBall;
    public GameObject froBall;
    public GameObject solarBall;
    public GameObject roboBall;
    
    internal GameObject newCharacter;
    internal CrowdManager playerCrowd;
    internal GameObject playerCharacterEyes;
    internal GameObject playerCharacterMouth;
    internal Renderer charEyesRend;
    internal Renderer charMouthRend;
    internal Animation charAnim;
    
    /// <summary>
    /// Any name other than the four listed spawns nothing, and the steps after the chain reuse
    /// whatever the fields already hold.
    /// </summary>
    public virtual void LoadCharacter(string name ) {
        if( name == "KeeperBall" ) {
            newCharacter = Instantiate( keeperBall, gameObject.transform.position, Quaternion.Euler( 0, 45, 0 ) );
            newCharacter.transform.parent = gameObject.transform;
            // These paths work because Unity names the instance after its prefab plus "(Clone)",
            // and because the parenting on the line above has already made the instance a child of
            // this object.
            playerCharacterEyes = transform.Find( "Menu Nino La Vida(Clone)/NinoLaVidaEyes" ).gameObject;
            playerCharacterMouth = transform.Find( "Menu Nino La Vida(Clone)/NinoLaVidaMouth" ).gameObject;
        }
        else if( name == "FroBall" ) {
            newCharacter = Instantiate( froBall, gameObject.transform.position, Quaternion.Euler( 0, -90, 0 ) );
            newCharacter.transform.parent = gameObject.transform;
            playerCharacterEyes = transform.Find( "MenuFroBall(Clone)/FroBallEyes" ).gameObject;
            playerCharacterMouth = transform.Find( "MenuFroBall(Clone)/FroBallMouth" ).gameObject;
        }
        else if( name == "SolarBall" ) {
            newCharacter = Instantiate( solarBall, gameObject.transform.position, Quaternion.Euler( 0, -90, 0 ) );
            newCharacter.transform.parent = gameObject.transform;
            playerCharacterEyes = transform.Find( "MenuSolarBall(Clone)/SolarBallEyes" ).gameObject;
            playerCharacterMouth = transform.Find( "MenuSolarBall(Clone)/SolarBallMouth" ).gameObject;
        }
        else if( name == "RoboBall" ) {
            newCharacter = Instantiate( roboBall, gameObject.transform.position, Quaternion.Euler( 0, -90, 0 ) );
            newCharacter.transform.parent = gameObject.transform;
            playerCharacterEyes = transform.Find( "MenuRoboBall(Clone)/RoboBallEyes" ).gameObject;
            // RoboBall has no mouth, and the null set here is what the mouth checks below and in
            // Happy test for.
            playerCharacterMouth = null;
        }
        
        charEyesRend = playerCharacterEyes.GetComponent<Renderer>();
        if( playerCharacterMouth != null )
            charMouthRend = playerCharacterMouth.GetComponent<Renderer>();
        
        charAnim = newCharacter.GetComponent<Animation>();
        StartCoroutine( Happy(  ) );
        
        // Player two's crowd is checked for existence before use, but player one's crowd is
        // assumed to exist.
        if( gameObject.name == "Player1Empty" )
            playerCrowd = (CrowdManager)GameObject.Find( "Player1Crowd" ).GetComponent( typeof( CrowdManager ) );
        else if( gameObject.name == "Player2Empty" && GameObject.Find("Player2Crowd") )
            playerCrowd = (CrowdManager)GameObject.Find( "Player2Crowd" ).GetComponent( typeof( CrowdManager ) );
        // playerCrowd stays null for any other object name, so no cheering starts.
        if( playerCrowd != null )
            StartCoroutine( playerCrowd.BriefCheering(  ) );
    }
    
    /// <summary>
    /// Only the spawned instance is destroyed, and the cached renderers, animation and crowd
    /// references stay set.
    /// </summary>
    public virtual void DeleteCharacter() {
        Destroy( newCharacter );
    }
    
    /// <summary>
    /// The win clip and idle clip names are the same for every character. The texture offset moves
    /// to 0.45 on x while the character cheers, and after three seconds it is set to (1, 1).
    /// </summary>
    public virtual System.Collections.IEnumerator Happy() {
        if( playerCharacterEyes != null )
            charEyesRend.material.SetTextureOffset( "_MainTex", new Vector2( 0.45f, 0 ) );
        if( playerCharacterMouth != null )
            charMouthRend.material.SetTextureOffset( "_MainTex", new Vector2( 0.45f, 0 ) );
        if( newCharacter != null )
            charAnim.Play( "NinoLaVidaWin" );
        yield return new WaitForSeconds( 3 );
        if( playerCharacterEyes != null )
            charEyesRend.material.SetTextureOffset( "_MainTex", new Vector2( 1, 1 ) );
        if( playerCharacterMouth != null )
            charMouthRend.material.SetTextureOffset( "_MainTex", new Vector2( 1, 1 ) );
        if( newCharacter != null )
            charAnim.Play( "NinoLaVidaIdle" );
        // Only the z Euler angle is cleared, so the spawn yaw of 45 or -90 degrees is kept.
        if( newCharacter != null ) {
            Quaternion rotation = newCharacter.transform.localRotation;
            Vector3 angles = rotation.eulerAngles;
            angles.z = 0;
            rotation.eulerAngles = angles;
            newCharacter.transform.localRotation = rotation;
        }
    }
}
