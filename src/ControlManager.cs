using UnityEngine;
using Util;
using GameConfig;

public class ControlManager : Singleton<ControlManager>{

	/// <summary>
	/// Init is overridden with no body, so creating this singleton does no setup.
	/// </summary>
	protected override void Init ()
	{
	}


}
