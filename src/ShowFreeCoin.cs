/*
 * Component with empty Start, Update and SetPress; it does nothing.
 */
using UnityEngine;

public class ShowFreeCoin : MonoBehaviour
{    
    

    void Start()
    {
        
    }

    public void SetPress()
    {
        
    }

	void Update () {
	
	}
}
