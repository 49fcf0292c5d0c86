/*
 * Holds a tips dialog's content text; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsDialogView : MonoBehaviour
{
    public Text m_Content;

	void Start ()
    {

    }

    void Update ()
    {

    }
}
