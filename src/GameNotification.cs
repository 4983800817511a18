/*
 * Relays game events to listeners through static events, and INSTANCE points at the most recently
 * awakened object. Callers use the instance methods, and each one raises its event only when
 * something has subscribed, because invoking an event with no subscribers would throw.
 */
using UnityEngine;

public class GameNotification : MonoBehaviour {

    public static GameNotification INSTANCE = null;
    public static event System.Action<int> scoreUpdate;
    public static event System.Action<int> comboFinish;
    public static event System.Action<int> damageUpdate;
    public static event System.Action offTheTrack;

	void Awake () 
    {
        INSTANCE = this;
        // Renames the object to its class name, "GameNotification".
        name = GetType().ToString();
	}

    public void ScoreUpdate (int score) 
    {
        if (scoreUpdate != null)
        {
            scoreUpdate(score);
        }
    }

    public void ComboFinish(int comboValue)
    {
        if (comboFinish != null)
        {
            comboFinish(comboValue);
        }
    }

    public void DamageUpdate(int dmgAmount)
    {
        if (damageUpdate != null)
        {
            damageUpdate (dmgAmount);
        }
    }

    public void OffTheTrack()
    {
        if (offTheTrack != null)
        {
            offTheTrack();
        }
    }
}
