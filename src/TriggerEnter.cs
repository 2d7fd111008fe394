/*
 * Reads a coin amount from the name of whatever enters this trigger and reports it to the score
 * and spin wheel managers.
 */
using UnityEngine;

public class TriggerEnter : MonoBehaviour
{
    public static bool DetectColliderOnce = false;

    void Start()
    {
        DetectColliderOnce = true;
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider Coll)
    {

        if (DetectColliderOnce)
        {
            // Object names must be plain integers, or int.Parse throws.
            int coins = int.Parse(Coll.gameObject.name);

            if (ScoreManager.instance)
            {                
                ScoreManager.instance.SetPartyCoinsCount(coins);//пришлось разделить
            } 
            if (SpinWeelManager.instance)
            {
                SpinWeelManager.instance.ViewText(coins);
            }

        }

    }

}
