/*
 * Keeps the GameObject holding this component alive across scene loads, starting from Awake.
 */
using UnityEngine;
using DG.Tweening;

public class DontDestroyOnSwitch : MonoBehaviour
{
	void Awake ()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
