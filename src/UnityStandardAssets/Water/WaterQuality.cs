/*
 * Three quality levels whose integer values order them from Low (0) to High (2).
 */
namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0,
    }
}
