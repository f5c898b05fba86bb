/*
 * Ordered sprite list for one frame animation; GetFrame returns null outside the range, while
 * GetFirstFrame throws on an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameModel
{
    private List<Sprite> photoList;

    public FrameModel()
    {
        photoList = new List<Sprite>();
    }

    public void AddFrame(Sprite framePhoto)
    {
        photoList.Add(framePhoto);
    }

    public Sprite GetFirstFrame()
    {
        return photoList[0];
    }

    public Sprite GetFrame(int index)
    {
        if (index >= 0 && index < photoList.Count)
        {
            return photoList[index];
        }
        return null;
    }

    public int Count
    {
        get { return photoList.Count; }
    }

}
