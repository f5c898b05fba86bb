/*
 * On-screen overlay drawn from OnGUI that shows a frame-rate figure and memory statistics in red
 * at the top-left corner. The frame rate is the mean of per-call rates, refreshed once half a
 * second of delta time has accumulated. The memory text is rebuilt every five seconds and reused
 * in between.
 */
using UnityEngine;

namespace Core
{
    public sealed class FPS : MonoBehaviour
    {
        float mTimePassed = 0;
        float mAccum = 0;
        float mFps = 0;
        int mFrameCount = 0;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        private string mMemory = "";

        void OnGUI()
        {
            mFrameCount++;
            mTimePassed += Time.deltaTime;
            // Adds the instantaneous rate scaled by timeScale: with deltaTime 0.02 and timeScale 1
            // each call adds 50, and while timeScale is 0 the figure drops to 0.
            mAccum += Time.timeScale / Time.deltaTime;

            if (mTimePassed >= 0.5f)
            {
                // Mean of the accumulated rates, e.g. 25 calls summing 1250 gives 50; all counters
                // then restart for the next window.
                mFps = mAccum / mFrameCount;
                mTimePassed = 0f;
                mFrameCount = 0;
                mAccum = 0.0f;
            }

            mTimePassedMemory += Time.deltaTime;
            if (mTimePassedMemory >= 5f)
            {
                mTimePassedMemory = 0f;
                sb.Length = 0;
                long size = UnityEngine.Profiling.Profiler.GetMonoUsedSizeLong();
                if (size > 0)
                    sb.Append("MonoUsed:").Append(FormatToMByte(size) ).Append("M\n");
                size = UnityEngine.Profiling.Profiler.GetMonoHeapSizeLong();
                if (size > 0)
                    sb.Append("MonoHeap:").Append(FormatToMByte(size)).Append("M\n");
                size = UnityEngine.Profiling.Profiler.usedHeapSizeLong;
                if (size > 0)
                    sb.Append("UsedHeap:").Append(FormatToMByte(size)).Append("M\n");

                sb.Append("TotalAllocated:").Append(FormatToMByte(UnityEngine.Profiling.Profiler.GetTotalAllocatedMemoryLong())).Append("M\n");
                sb.Append("TotalUnusedReserved:").Append(FormatToMByte(UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemoryLong())).Append("M\n");
                sb.Append("TotalReserved:").Append(FormatToMByte( UnityEngine.Profiling.Profiler.GetTotalReservedMemoryLong())).Append("M\n");
                sb.Append("AssetBundle:").Append(ResourceManager.Instance.GetBundleCount());
                mMemory = sb.ToString();
            }

            GUIStyle fontStyle = new GUIStyle();
            fontStyle.normal.background = null;    //设置背景填充  
            fontStyle.normal.textColor = Color.red;   //设置字体颜色  
            // Font size scales with screen width against 1280: at 1920 pixels wide it is 42.
            fontStyle.fontSize = (int)(28.0f * (Screen.width / 1280f));       //字体大小  
            GUI.Label(new Rect(0, 0, 200, 200), string.Format("FPS:{0:F2}\n{1}", mFps, mMemory), fontStyle);
        }

        private string FormatToMByte(long size)
        {
            // Uses decimal megabytes, so 2,500,000 bytes prints "2.50".
            return string.Format("{0:F2}", size / (1000.0f * 1000.0f));
        }

        /// <summary>
        /// Starts above the 5-second threshold so the first OnGUI call builds the memory text at
        /// once instead of showing nothing.
        /// </summary>
        private float mTimePassedMemory = 10f;
    }
}
