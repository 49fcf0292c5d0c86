/*
 * Declares a Util singleton whose Init override does nothing.
 */
using UnityEngine;
using Util;

public class ControlManager : Singleton<ControlManager>{

	protected override void Init ()
	{
	}


}
