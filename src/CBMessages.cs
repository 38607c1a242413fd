/*
 * Unity component whose Start and showInterstitial methods have empty bodies.
 */
using UnityEngine;

public class CBMessages : MonoBehaviour
{
    void Start()
    {
     
    }
    
    public void showInterstitial()
    {

    }
}
