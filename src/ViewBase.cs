/*
 * Gives each view type one static instance. OpenView instantiates the prefab and adds a T
 * component, whose Awake registers itself as the instance. If an instance is already live,
 * OpenView only reactivates it. Awake throws when a second instance of the same type wakes.
 */
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Each closed type, such as ViewBase&lt;ShopViews&gt;, has its own separate static fields.
/// </summary>
public class ViewBase<T> : MonoBehaviour where T : ViewBase<T>
{
    protected static GameObject prefGo;
	public static bool Exists{ get; private set; }

	private static T _instance;
	public static T Instance
	{
		get
		{
			return _instance;
		}
	}

    public static void OpenView(string path)
    {
		// Unity's overloaded == makes a destroyed instance compare equal to null, so a destroyed
		// view is instantiated again.
		if (ViewBase<T>.Instance == null) {

			GameObject go = ResourcesLoad.Load (path) as GameObject;

			prefGo = UnityEngine.Object.Instantiate (go) as GameObject;
            prefGo.AddComponent<T>();

		} else {

			if(ViewBase<T>.Instance.gameObject.activeSelf==false)
				ViewBase<T>.Instance.gameObject.SetActive(true);
		}
    }

	protected virtual void Awake()
	{
		if (_instance == null) {

			_instance=(T)this;
			Exists = true;

		} else {
			
			// The throw comes from inside Awake, after the duplicate component already exists.
			if (_instance != this)
				throw new InvalidOperationException ("Can't have two instances of a view");
		}
	
	}

	protected virtual void OnDestroy()
	{
		// Only Exists is cleared; _instance keeps the destroyed object, which still compares equal
		// to null.
		if (_instance == this)
			Exists = false;
	}
}
