/*
 * Holds one integer, Tag, starting at 0, with no logic.
 */
using UnityEngine;

public class ReNameModels : ModelsBase
{
    private int tag;

    public int Tag
    {
        get { return tag; }
        set { tag = value; }
    }
}
