/*
 * Attribute holding one integer, set by the constructor and read or changed through Pet.
 */
using System;

//一、定义attribute类
public class MyTypeAttribute : System.Attribute{
    protected int m_thePet;
    public MyTypeAttribute(int pet){
        m_thePet = pet;
    }

    public int Pet{
        get {
            return m_thePet;
        }
        set {
            m_thePet = value;
        }
    }
}
