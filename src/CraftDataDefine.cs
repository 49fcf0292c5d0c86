/*
 * Plain record for one craftable item, with public fields that LitJson's JsonMapper can fill by
 * name, plus a ToString for logging.
 */
using UnityEngine;
public class CraftDataDefine
{
	public int ID;
	public int Item_ID;
    public string Item_CN;
    public string Item_EN;
    /// <summary>
    /// Materials, HorizontalSize, TableSize and Offsets are kept as raw strings; nothing here
    /// parses them.
    /// </summary>
    public string Materials;
    public int PlayerLevel;
    public int Limit;
    /// <summary>
    /// Flag-like fields such as Placable, Eatable and IsRug are ints, not bools.
    /// </summary>
    public int Placable;
    public int Eatable;
    public int HasTabletop;
    public int CanPlace;
    public int WallDecor;
    public int IsRug;
    public string Description;
    public string Effect;
	public string HorizontalSize;
	public string TableSize;
	public string Offsets;
    public float Zoom;

    public override string ToString()
    {
        return string.Format("ID: {0},Item_ID: {1} Item_CN: {2}, Item_EN: {3},Materials: {4},PlayerLevel: {5},Limit: {6},Placable: {7},Eatable: {8},HasTabletop: {9},CanPlace: {10},WallDecor: {11},IsRug: {12},Description: {13},Effect: {14},HorizontalSize: {15},TableSize: {16},Offsets: {17},Offsets: {18}",
										ID, Item_ID, Item_CN, Item_EN, Materials, PlayerLevel, Limit, Placable, Eatable,HasTabletop,CanPlace,WallDecor,IsRug,Description, Effect,HorizontalSize,TableSize,Offsets,Zoom);
    }
}
