/// <summary>
/// 可设种子的随机数（线性同余），同一种子得到同一序列，战斗回放按服务器给的种子重演
/// </summary>
public class RandomCustom
{
    private int seed;

    public RandomCustom(int seed)
    {
        this.seed = seed;
    }

    /// <summary>
    /// 取 [min, max) 之间的随机数，max 不大于 min 时返回 min
    /// </summary>
    public int RandomValue(int min, int max)
    {
        if (max <= min)
        {
            return min;
        }
        seed = (int)(((long)seed * 9301 + 49297) % 233280);
        if (seed < 0)
        {
            seed += 233280;
        }
        return min + (int)((long)seed * (max - min) / 233280);
    }
}
