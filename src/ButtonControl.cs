using UnityEngine;

/// <summary>
/// Button click sounds are played by EventControl when COMMON_BUTTON_CLICK fires.
/// </summary>
public class ButtonControl : ControlsBase<ButtonControl>
{
    private void Start()
    {

    }
    
    // Update is called once per frame
    private void Update()
    {
        
    }

    public void Init()
    { 
    }

    public void bindSound(GameObject btn)
    {
        Debug.Log(btn.name);
    }
}
