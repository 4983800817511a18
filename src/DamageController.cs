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
		// Caps input at 100 and passes it straight to the bar value.
		m_damageBar.Value = Mathf.Min(carDamage, 100);
	}
}
