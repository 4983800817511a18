using UnityEngine;

/// <summary>
/// Shows car damage on the HUD_DAMAGEBAR progress bar.
/// </summary>
public class DamageController : MonoBehaviour
{
	private UIProgressBar m_damageBar;

	// Use this for initialization
	void Start ()
	{
        GameObject barGO = GameObject.Find("HUD_DAMAGEBAR");
        if ( barGO ) {
			m_damageBar = barGO.GetComponent<UIProgressBar>();
        }

		if (m_damageBar == null) {
			// OnCollision will throw later if the bar is missing.
			Debug.LogWarning("DamageController - Cannot find HUD_DAMAGEBAR in GameObject", this.gameObject);
		}
	}
	
	public void OnCollision(float carDamage)
	{
		// Damage runs from 0 to 100, capped there, and the bar from 0 to 1.
		m_damageBar.Value = Mathf.Min(carDamage, 100) / 100.0f;
	}
}
