/*
 * Static lookup tables for the vaccine game: each EmissionType maps to a Z rotation in degrees, a
 * base spawn position and a span width, and each NeedleType maps to a sprite path under Resources.
 * G7UIManager combines these values when it spawns a needle group, so the angle, position and
 * width for one direction need to agree with each other. GetTextureByString builds a Resources
 * path for the baby animation frames.
 */
using UnityEngine;

public class G7GameTool : MonoBehaviour
{
    /// <summary>
    /// Degrees about Z, used as the needle's local rotation. The four diagonal directions are 45
    /// degree steps, and any value outside the eight listed falls back to 0.
    /// </summary>
    public static float GetVaccineAngle(EmissionType _type)
    {
        switch (_type)
        {
            case EmissionType.Twelve:
                return 0;
            case EmissionType.Three:
                return -90;
            case EmissionType.Six:
                return 180;
            case EmissionType.Nine:
                return 90;
            case EmissionType.One_Fifteen:
                return -45;
            case EmissionType.Four_Fifteen:
                return -135;
            case EmissionType.Seven_Fifteen:
                return 135;
            case EmissionType.Ten_Fifteen:
                return 45;
            default:
                return 0;
        }
    }

	/// <summary>
	/// Span in pixels along which GetNeedlePos scatters needles: 1080 for Twelve and Six, 1920 for
	/// Three and Nine, and 1080 for every other direction.
	/// </summary>
	public static int GetScreenWeight(EmissionType _type)
	{
		switch (_type)
		{
		case EmissionType.Twelve:
		case EmissionType.Six:
            return 1080;
		case EmissionType.Three:
		case EmissionType.Nine:
            return 1920;
        default:
            return 1080;
		}
	}

    public static string GetVaccinePath(NeedleType _type)
    {
		// Integer Random.Range excludes its max, so index is 0 or 1 and picks one of the two good
		// sprites evenly. It is drawn for every type, even when it goes unused.
		int index = Random.Range (0, 2);
        switch (_type)
        {
            case NeedleType.BadNeedle:
                return "Game_07/Sprite/BadVaccine_1";
            case NeedleType.GoodNeedle:
			return index==0?"Game_07/Sprite/GoodVaccine_1":"Game_07/Sprite/GoodVaccine_2";
            default:
                return null;
        }
    }

    public static Vector3 GetVaccinePos(EmissionType _type)
    {
        switch (_type)
        {
            case EmissionType.Twelve:
                return new Vector3(0, 200, 0);
            case EmissionType.Three:
                return new Vector3(1280, 0, 0);
            case EmissionType.Six:
                return new Vector3(0, -2100, 0);
            case EmissionType.Nine:
                return new Vector3(-200, 0, 0);
            case EmissionType.One_Fifteen:
                return new Vector3(0, 200, 0);
            case EmissionType.Four_Fifteen:
                return new Vector3(0, 200, 0);
            case EmissionType.Seven_Fifteen:
                return new Vector3(0, 200, 0);
            case EmissionType.Ten_Fifteen:
                return new Vector3(0, 200, 0);
            default:
                return Vector3.zero;
        }
    }

    public static Texture GetTextureByString(int _index, BabyAniType _type, string _name)
    {
        // Example: _index 0 and _name "a" give the path Baby_1/<type name>/a. A missing asset
        // makes Resources.Load return null.
        string tempStr = "Game_07/Sprite/BabyAni/Baby_" + (_index + 1) + "/" + _type.ToString() + "/" + _name;
        Texture texture = Resources.Load<Texture>(tempStr);
        return texture;
   }
}
