/*
 * Loads a texture by path under "ui/Game_06/" from Resources.
 */
using UnityEngine;

public static class G6Tool
{
    public static Texture GetGarbageImage(string _path)
    {
        string _prefixPath = "ui/Game_06/";
        Texture _texture = Resources.Load<Texture>(_prefixPath + _path);
        return _texture;
    }
}
