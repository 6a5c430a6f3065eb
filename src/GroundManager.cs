/*
 * Maps world positions to ground types by sampling a colour map. The XZ position is scaled into
 * texture coordinates with groundLimit, and the pixel colour is matched against groundColors. The
 * matching index is both the groundIds value and the index into groundTypes, so groundColors,
 * groundTypes and the enum must stay in the same order.
 */
using UnityEngine;

public class GroundManager : MonoBehaviour {
    public enum groundIds
    {
        TRACK,
        WATER, 
        GRASS, 
        SAND, 
        DUST,
        MUD,
        LUNAR_DUST,
        SPACE
    };
	public Texture2D mapGround;
    public GroundType[] groundTypes;
    public Color[] groundColors;

    /// <summary>
    /// x is the lowest world X, y the highest world Z and z the side length of the mapped square.
    /// For example, X = 0 gives fx = (0 + 80) / 160 = 0.5, and Z = 80 gives fy = 1 + 0 = 1.
    /// </summary>
    public Vector3 groundLimit = new Vector3(-80,80,160);

    public void applyGroundToWheel(WheelPixelDetection wpd)
    {
        float fx = (wpd.transform.position.x - groundLimit.x)/groundLimit.z;
        float fy = 1+(wpd.transform.position.z - groundLimit.y) / groundLimit.z;
        Color pixelColor = mapGround.GetPixelBilinear(fx, fy);

        // Colours are compared exactly, so a bilinear blend between two ground colours matches
        // none of them and the wheel keeps its previous ground. A ground is only reapplied when
        // the index differs from the wheel's stored type.
        for (int i = 0; i < groundColors.Length; i++)
        {
            if (pixelColor == groundColors[i])
            {
                if ((int)wpd.groundType != i)
                {
                    groundTypes[i].applyGround(wpd);
                    wpd.groundType = (groundIds)i;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Reapplies the wheel's stored ground without sampling the map, for example after a steering
    /// block ends.
    /// </summary>
    public void forceApplyGroundToWheel(WheelPixelDetection wpd)
    {
        groundTypes[(int)wpd.groundType].applyGround(wpd);
    }

    public groundIds getGroundAtPoint(Vector3 pos)
    {
        float fx = (pos.x - groundLimit.x) / groundLimit.z;
        float fy = 1 + (pos.z - groundLimit.y) / groundLimit.z;
        Color pixelColor = mapGround.GetPixelBilinear(fx, fy);

        for (int i = 0; i < groundColors.Length; i++)
        {
            if (pixelColor == groundColors[i])
            {
                return (groundIds)i;
            }
        }
        // Any colour not in groundColors counts as TRACK.
        return groundIds.TRACK;
    }
}
