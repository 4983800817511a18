/*
 * On Start, looks up each listed child by name under this object and deactivates it along with its
 * descendants; names that match nothing are skipped.
 */
using UnityEngine;

public class MultiDisableOnStart : MonoBehaviour
{
    public string[] m_disabledGameObjects = new string[] { "car_col", "headlights", "headbeams", "brakelights", "reverselights" };

    void Start()
    {
        foreach (var disabledGO in m_disabledGameObjects)
        {
            GameObject curGO = GameUtil.FindChildByName(gameObject, disabledGO);
            if (curGO)
            {
                curGO.SetActiveRecursively(false);
            }
        }
    }

}
