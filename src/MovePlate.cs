/*
 * Holds GameManager.pausePlate true exactly while this component is enabled.
 */
using UnityEngine;

public class MovePlate : MonoBehaviour
{

    void OnEnable()
    {
        GameManager.pausePlate = true;
    }

    void OnDisable()
    {
        GameManager.pausePlate = false;
    }

}
