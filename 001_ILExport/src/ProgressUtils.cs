/*
 * Maps a value onto a 0–1 progress fraction where each threshold in stages owns an equal share.
 * Inside the stage currently being filled, it interpolates linearly. The int overload copies the
 * stages to floats and delegates.
 */
using UnityEngine;

public class ProgressUtils
{
    /// <summary>获取百分比进度，根据数组大小划分100%为等间距等差型</summary>
    public static float GetPercent(float value, out int point, params float[] stages)
    {
        // Empty stages, or a value above the last threshold, return 1 with point set to the number
        // of stages (0 when empty).
        if(stages.Length < 1 || value > stages[stages.Length - 1])
        {
            point = stages.Length;
            return 1f;
        }

        float splitValue = 1f / stages.Length;
        float percent = 0;
        point = 0;
        for(int i = 0; i < stages.Length; ++i)
        {
            if(value >= stages[i])
            {
                percent += splitValue;

                //第point个阶段不能大于stages.Length个阶段
                point++;
            }
            else
            {
                if(i > 0)
                {
                    // For example, stages {10,20,40} and value 30 pass two shares of 1/3 each.
                    // Then (30-20)/(40-20)/3 = 1/6 is added, giving 0.833 with point 2.
                    percent += (value - stages[i - 1]) / (stages[i] - stages[i - 1]) * splitValue;
                }
                else
                {
                    percent += (value) / stages[0] * splitValue;
                }

                break;
            }
        }

        return percent;
    }

    /// <summary>获取百分比进度，根据数组大小划分100%为等间距等差型</summary>
    public static float GetPercent(float value, out int point, params int[] stages)
    {
        float[] floatStages = new float[stages.Length];
        for(int i = 0; i < floatStages.Length; ++i)
        {
            floatStages[i] = stages[i];
        }

        return GetPercent(value, out point, floatStages);
    }
}
