using UnityEngine;

/// <summary>
/// Holds no fields, and Start and Update have empty bodies.
/// </summary>
public class StatisticModels : ModelsBase
{
    
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
    }
}
