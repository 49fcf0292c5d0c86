/*
 * Backs the create-guild form: each frame it shows the slider value scaled by ten and rounded to a
 * whole number, and it records which power toggle was picked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CreateGuildViews : ViewBase<CreateGuildViews>
{
    public InputField m_InputName;
    private int m_PowerType;
    public Slider m_LevelSlide;
    public Text m_SlideText;
    public Text m_DiamondNum;
    private double m_x;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        m_SlideText.text = Round(m_LevelSlide.value * 10, 0) + "";
	}

    public void onChangeSlideValue()
    {
    }

    public void onClickToggle(int type)
    {
        m_PowerType = type;
    }

    public void onClickCreate()
    {
    }

    /// <summary>
    /// Rounds half away from zero to x decimals by scaling the absolute value by 10^x. For v = 4.7
    /// and x = 0, floor(5.2) gives 5, and -2.5 gives -3.
    /// </summary>
    private double Round(double v, int x)
    {
        bool b = false;
        if (v < 0)
        {
            b = true;
            v = -v;
        }
        int i = 1;
        for (int j = 1; j <= x; j++)
        {
            i *= 10;
        }
        double d = Math.Floor(v * i + 0.5);
        v = d / i;
        if (b)
        {
            v = -v;
        }
        return v;
    }
}
