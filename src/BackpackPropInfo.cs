/*
 * Plain record of one prop: its id, type, num and action.
 */
using UnityEngine;

public class BackpackPropInfo 
{
	public int id;
	
	//ItemType
	public long type;
	
	public int num;
	
	//UptOrDown
	public long action;
}
