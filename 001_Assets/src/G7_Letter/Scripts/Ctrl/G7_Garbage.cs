/*
 * Plain data record for one garbage item: id, name, texture, type.
 */
using UnityEngine;
using UnityEngine.UI;
public class Garbage
{
    public int m_ID;
    public string m_Name = string.Empty;
    public Texture m_Texture;
    public GarbageType m_Type;
}
