/*
 * Plain record for one material, with public fields that JsonMapper can fill by name and a
 * ToString for logging.
 */
using UnityEngine;
public class MaterialsDataDefine
{
	public int ID;
	public int Item_ID;
    public string Materials_CN;
    public string Materials_EN;
    public int Type;
    public int Location;
    public int Obtain_Weight;
    public int Require_Level;
    public int Price;
    public int Value;
    public string Description;
	public int time;
    /// <summary>
    /// string.Format renders a null string field such as Description as empty text.
    /// </summary>
    public override string ToString()
    {
		return string.Format("ID: {0},ID: {1}, Materials_CN: {2}, Materials_EN: {3},Type: {4},Location: {5}, Obtain_Weight: {6}, Require_Level: {7},Price: {8},Value: {9},Description: {10},Time: {11}",
										ID, Item_ID, Materials_CN, Materials_EN, Type, Location,Obtain_Weight,Require_Level,Price,Value, Description, time);
    }
}
