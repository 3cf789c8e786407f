using UnityEngine;

/// <summary>Small shared helpers: vectors, array copies, number padding, random draws and the 2D box
/// overlap test the bullets use.</summary>
public static class CTools
{
    public static Vector3 getVector3(float x, float y, float z)
    {
        return new Vector3(x, y, z);
    }

    public static void ArrayCopy(int[] dst, int[] src)
    {
        for (int i = 0; i < dst.Length && i < src.Length; i++)
            dst[i] = src[i];
    }

    public static void ArrayCopy(float[] dst, float[] src)
    {
        for (int i = 0; i < dst.Length && i < src.Length; i++)
            dst[i] = src[i];
    }

    /// <summary>Left-pads s with 0 to width characters.</summary>
    public static string getNumString(string s, int width)
    {
        return s.PadLeft(width, '0');
    }

    /// <summary>n distinct values in [min, max).</summary>
    public static int[] GetRandomN(int min, int max, int n)
    {
        int[] pool = new int[max - min];
        for (int i = 0; i < pool.Length; i++)
            pool[i] = min + i;
        int[] result = new int[n];
        for (int i = 0; i < n; i++)
        {
            int j = Random.Range(i, pool.Length);
            int t = pool[i]; pool[i] = pool[j]; pool[j] = t;
            result[i] = pool[i];
        }
        return result;
    }

    /// <summary>Fills box with the bounds' 2D rectangle: left, bottom, right, top.</summary>
    public static float[] BoundtoBox(float[] box, Bounds b)
    {
        box[0] = b.center.x - b.size.x / 2f;
        box[1] = b.center.y - b.size.y / 2f;
        box[2] = b.center.x + b.size.x / 2f;
        box[3] = b.center.y + b.size.y / 2f;
        return box;
    }

    /// <summary>Whether two boxes of BoundtoBox overlap.</summary>
    public static bool isCon(float[] a, float[] b)
    {
        return a[0] <= b[2] && b[0] <= a[2] && a[1] <= b[3] && b[1] <= a[3];
    }
}
