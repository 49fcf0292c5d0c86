/*
 * Model holding three int-to-int dictionaries, each created empty and exposed through a property.
 */
using UnityEngine;
using System.Collections.Generic;


public class BackpackModel:ModelsBase
{
	/// <summary>
	/// Each setter replaces the whole dictionary, so a reference taken earlier from the getter no
	/// longer follows the model.
	/// </summary>
	private Dictionary<int,int> m_dictBackpackInfo = new Dictionary<int, int>();
	private Dictionary<int,int> m_dictFoodInfo = new Dictionary<int, int>();
	private Dictionary<int,int> m_dictPropInfo = new Dictionary<int, int>();

	public Dictionary<int,int> DictBackpackInfo{
		get{return m_dictBackpackInfo;}
		set{m_dictBackpackInfo = value;}
	}

	public Dictionary<int,int> DictFoodInfo{
		get{return m_dictFoodInfo;}
		set{m_dictFoodInfo = value;}
	}

	public Dictionary<int,int> DictPropInfo{
		get{return m_dictPropInfo;}
		set{m_dictPropInfo = value;}
	}
	
}
