using UnityEngine;

/// <summary>
/// The HUD adds this component; nothing calls it.
/// </summary>
public class minimapController : MonoBehaviour
{
}
