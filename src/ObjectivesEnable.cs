/*
 * Refreshes the objective panel from ObjectivesManager whenever this object becomes active.
 */
using UnityEngine;

public class ObjectivesEnable : MonoBehaviour
{
    void OnEnable()
    {
        Singleton<ObjectivesManager>.Instance.LoadObjectives();

    }
}
