/*
 * Keeps static tap timing: CalcTapTime stores Time.time and the gap since its previous call.
 */
using UnityEngine;

public class ClickTimeCheck : MonoBehaviour
{
    public static float time;
    public static float deltaTIme;
    
    void Start()
    {
        
    }

    private void CalcTapTime()
    {
        deltaTIme = Time.time - time;
        time = Time.time;
    }
}
