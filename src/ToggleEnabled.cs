/*
 * Flips the renderer enabled flag on every listed object, each from its own current state.
 */
using UnityEngine;

public class ToggleEnabled : MonoBehaviour
{
    public GameObject[] m_Objects;

    private void Toggle()
    {
        foreach(GameObject go in m_Objects)
        {
            go.renderer.enabled = !go.renderer.enabled;
        }
    }
}
