/*
 * Marks a rendered object with a garbage ID, a garbage type and an image type. It can copy the
 * type and texture of another grid, reset to a transparent texture with no garbage, and destroy
 * itself on touching a garbage-position grid that holds garbage.
 */
using UnityEngine;

public class G6Grid : MonoBehaviour
{

    public int m_GarbageID;

    public GarbageType m_GarbageType;

    public ImageType m_ImageType;

    public void SetGarbage(GarbageType _type)
    {
        m_GarbageType = _type;
    }

    public void SetImage(ImageType _type)
    {
        m_ImageType = _type;
    }

    public GarbageType GetGarbageType()
    {
        return m_GarbageType;
    }

    public ImageType GetImageType()
    {
        return m_ImageType;
    }

    public void OnTriggerEnter(Collider other)
    {
        // Any collider except "floor" must carry a G6Grid, or GetComponent returns null and the
        // call throws.
        if (other.name != "floor" && other.GetComponent<G6Grid>().GetImageType() == ImageType.GarbagePos && other.GetComponent<G6Grid>().GetGarbageType() != GarbageType.none)
        {
            GameObject.Destroy(gameObject);
        }
    }

    public void SetG6GridPos(GameObject _box)
    {
        GarbageType _type = _box.GetComponent<G6Grid>().GetGarbageType();
        Texture _texture = _box.GetComponent<Renderer>().material.mainTexture;

        SetGarbage(_type);
        transform.GetComponent<Renderer>().material.mainTexture = _texture;

        // Scale follows the texture's pixel size, for example 128x64 gives (128, 64, 1).
        transform.localScale = new Vector3(_texture.width / 1, _texture.height / 1, 1);
    }

    public void ResetInfo()
    {
        GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("ui/Game_02/touMing");
        SetGarbage(GarbageType.none);
    }

}
