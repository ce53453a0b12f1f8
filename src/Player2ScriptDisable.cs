/*
 * Reads playerAmount from MatchSettings on GameSystem. One player removes PlayerControl so
 * AIControl remains. Two players remove AIControl and the AITriggerMedium object. Other counts
 * leave both.
 */
using System;
using UnityEngine;

[Serializable]
public class Player2ScriptDisable : MonoBehaviour
{
    public virtual void Start()
    {
        this.matchSettings = (MatchSettings)GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
        if (this.matchSettings.playerAmount == 1)
        {
            UnityEngine.Object.Destroy((PlayerControl)base.GetComponent(typeof(PlayerControl)));
            return;
        }
        if (this.matchSettings.playerAmount == 2)
        {
            UnityEngine.Object.Destroy((AIControl)base.GetComponent(typeof(AIControl)));
            UnityEngine.Object.Destroy(GameObject.Find("AITriggerMedium"));
        }
    }

    internal MatchSettings matchSettings;
}
